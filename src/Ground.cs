/*
 * Wraps one ground tile's transform and sprite renderer; Init caches both and must run before the
 * position or sprite setters are used.
 */
using UnityEngine;

public class Ground : MonoBehaviour {

	Transform _transform;
	SpriteRenderer _spriterenderer;
	
	public void Init(Sprite sprite)
	{
		_transform = transform;
		_spriterenderer = GetComponent<SpriteRenderer>();
		SetSprite(sprite);
	}
	
	public Vector2 GetPosition()
	{
		return _transform.position;
	}
	
	public void SetPosition(Vector2 pos)
	{
		_transform.position = pos;
	}
	
	public void SetSprite(Sprite sprite)
	{
		_spriterenderer.sprite = sprite;
	}
}

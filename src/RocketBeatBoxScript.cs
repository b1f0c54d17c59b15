/*
 * Handles hits for a beat-box rocket. A Player who is attacking destroys it and leaves its effects
 * playing behind; otherwise the player takes damage.
 */
using UnityEngine;

public class RocketBeatBoxScript : MonoBehaviour {
	public ParticleSystem missileparticle;
	public ParticleSystem destroyEffect;
	public Animator squareEffect;

	public void Reset(){
		destroyEffect.transform.position = transform.position;
		squareEffect.transform.position=transform.position;
		destroyEffect.transform.parent = transform;
		squareEffect.transform.parent = transform;
	}

	void OnTriggerEnter2D(Collider2D c){
		if (c.tag == "Player") {
			if (GameManager._this.player.IsAttacking()) {
						Enable (false);
						// Detaching lets the effects play at the hit spot instead of following the
						// hidden rocket.
						destroyEffect.transform.parent = null;
						squareEffect.transform.parent = null;
						destroyEffect.Play ();
						squareEffect.Play ("square");
				} else {
						GameManager._this.player.DoDamage ();
				}
		}
	}

	/// <summary>
	/// Enable shows or hides the sprite, collider and trail particle together.
	/// </summary>
	public void Enable(bool enabled){
		GetComponent<SpriteRenderer> ().enabled = enabled;
		GetComponent<BoxCollider2D> ().enabled = enabled;
		missileparticle.gameObject.SetActive (enabled);
	}
}

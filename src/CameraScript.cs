using UnityEngine;

/// <summary>
/// Follows the player along x, keeping the x offset and the height it had at start, and shakes
/// on a hit.
/// </summary>
public class CameraScript : MonoBehaviour {

	private Transform _transform;
	private Transform target;
	private float offsetx;
	private float height;
	private float shakeamount;
	private float shaketime;

	void Start () {
		_transform = transform;
		target = GameManager._this.player.transform;
		offsetx = _transform.position.x - target.position.x;
		height = _transform.position.y;
	}

	/// <summary>
	/// Runs after the player has moved this frame, so the camera never lags a frame behind.
	/// </summary>
	void LateUpdate () {
		Vector3 position = new Vector3(target.position.x + offsetx, height, _transform.position.z);

		if(shaketime > 0){
			shaketime -= Time.deltaTime;
			position.x += Random.Range(-shakeamount, shakeamount);
			position.y += Random.Range(-shakeamount, shakeamount);
		}

		_transform.position = position;
	}

	/// <summary>
	/// Example: ShakeCam(1, 0.4f) moves the camera up to 1 unit off its place each frame for 0.4 s.
	/// </summary>
	public void ShakeCam (float amount, float time) {
		shakeamount = amount;
		shaketime = time;
	}

	/// <summary>
	/// Puts the camera back on the player at once and ends any shake; the flag only matches the
	/// other Reset calls.
	/// </summary>
	public void Reset (bool resetcheckpoint) {
		shaketime = 0;
		_transform.position = new Vector3(target.position.x + offsetx, height, _transform.position.z);
	}
}

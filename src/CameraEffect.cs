/*
 * Drives a twirl overlay tied to a stretch of the level. Init builds a second camera with a
 * TwirlEffect under the main camera. Update eases the twirl angle and radius toward target values.
 * The targets jump to angle and radius when the player's x enters [item x, item x +
 * effectEndDistance], and drop to zero once the player passes the end. The overlay is switched off
 * after both have faded near zero. Reset zeroes the values at once and hides the overlay.
 */
using UnityEngine;

[System.Serializable]
public class CameraEffect : Item,Iitems{

	public float lerp;
	public float angle;
	public Vector2 radius;
	public Vector2 center;
	public float effectEndDistance;
	private Vector2 currradius=Vector2.zero;
	private TwirlEffect t;
	private float currangle;
	private Transform camera;
	private bool effectstarted;
	private bool effectcompleted;

	public void Init(GameObject g){
		base.Init (g);
		camera = new GameObject ("CameraEffect").transform;

		CameraScript c=GameManager._this.cameraScript;
		Tools.AddComponent<Camera> (camera.gameObject, c.GetComponent<Camera> ());
		// One depth above the main camera makes this camera render afterward, and clearing only
		// depth keeps the main image underneath.
		camera.GetComponent<Camera> ().depth=c.GetComponent<Camera>().depth+1;
		camera.GetComponent<Camera> ().clearFlags = CameraClearFlags.Depth;
		t = camera.gameObject.AddComponent<TwirlEffect> ();
		camera.position = c.transform.position;
		// Parenting keeps the overlay aligned with the main camera as it moves.
		camera.parent = c.transform;
	}
	public void Reset(bool resetcheckpoint){
		base.Reset (resetcheckpoint);
		effectstarted = false;
		effectcompleted = false;
		t.center = center;
		ResetValue (true);
		camera.gameObject.SetActive (false);
	}
	public void FixedUpdate(){
	}
	public void Update(){
		if (IsPlaying) {
						// Each frame closes a fraction Time.deltaTime*lerp of the remaining gap.
						// With lerp 3 at 60 fps, that is 5% per frame.
						t.angle = Mathf.Lerp (t.angle, currangle, Time.deltaTime * lerp);
						t.radius = Vector2.Lerp (t.radius, currradius, Time.deltaTime * lerp);

						if (!effectcompleted) {
								float playerposx = GameManager._this.player.GetPlayerPosition (). x;
								if (MyTransform.position.x <= playerposx && playerposx <= (MyTransform.position.x + effectEndDistance) && !effectstarted) {
										effectstarted = true;
										camera.gameObject.SetActive (true);
										currangle = angle;
										currradius = radius;
								}

								if (playerposx >= MyTransform.position.x + effectEndDistance && !effectcompleted) {
										effectcompleted = true;
										ResetValue (false);
								}
						} else {
								// After completion the targets are zero, so the overlay stays on
								// until the fade-out has nearly finished.
								if (camera.gameObject.activeSelf && t.angle < 0.01f && t.radius.x < 0.01f && t.radius.y < 0.01f) {
										camera.gameObject.SetActive (false);
								}
						}
				}
	}
	private void ResetValue(bool instantly){
		currangle = 0;
		currradius = Vector2.zero;
		if (instantly) {
			t.angle=currangle;
			t.radius=currradius;
		}
	}
}

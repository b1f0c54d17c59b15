/*
 * The same timed launch as the plain rocket, but with a beat-box rocket whose RocketBeatBoxScript
 * handles visibility and hits. Init spawns it as a child. Update launches it when the player is
 * within activationDistance to the left, aiming it to reach the item as the player does. It keeps
 * moving while no more than 20 units past the item.
 */
using UnityEngine;

[System.Serializable]
public class RocketBeatBox : Item,Iitems{
	public float rocketSpeed=15;
	public GameObject rocketBeatBoxPrefab;
	private bool launched;
	private float speed;
	private Transform rocketBeatBox;
	private float activationDistance=20;

	public void Init(GameObject g){
		
		base.Init (g);
		GameObject r = Object.Instantiate (rocketBeatBoxPrefab, MyTransform.position,Quaternion.identity)as GameObject;
		rocketBeatBox = r.transform;
		rocketBeatBox.parent = MyTransform;
	}
	
	public void Reset(bool checkpointreset){
		
		base.Reset (checkpointreset);
		rocketBeatBox.position = MyTransform.position;
		launched = false;
		// Reset reattaches the destroy effects before hiding, since a destroyed rocket leaves them
		// detached.
		rocketBeatBox.GetComponent<RocketBeatBoxScript> ().Reset ();
		rocketBeatBox.GetComponent<RocketBeatBoxScript> ().Enable (false);
	}
	
	public void Update(){
		if (IsPlaying) {
						if (rocketBeatBox.position.x >= MyTransform.position.x - 20) {
								float playerposx = GameManager._this.player.GetPlayerPosition ().x;

								float distance = Vector2.Distance (new Vector2 (playerposx, 0), new Vector2 (MyTransform.position.x, 0));

								if (distance <= activationDistance) {
										if (playerposx < MyTransform.position.x && !launched) {
												// Example: with distance 10 and player speed 5, time
												// is 2. The rocket starts 15 units right and moves
												// at 7.5 per second.
												float time = distance / GameManager._this.player.GetCurrentSpeed ();
												rocketBeatBox.position = new Vector2 (MyTransform.position.x + rocketSpeed, MyTransform.position.y);
												speed = rocketSpeed / time;
												launched = true;
												rocketBeatBox.GetComponent<RocketBeatBoxScript> ().Enable (true);
										}
								}
								if (launched) {
										rocketBeatBox.Translate (-Vector2.right * speed * Time.deltaTime);
								}
								rocketBeatBox.position = new Vector3 (rocketBeatBox.position.x, MyTransform.position.y);
						}
				}
	}
}

/*
 * A rocket that flies left toward the item's spot so that it arrives when the player does. Init
 * spawns the rocket as a child, and Reset hides it at the item. Update launches it when the player
 * is within activationDistance to the left, and keeps moving it while it is no more than 20 units
 * past the item.
 */
using UnityEngine;

[System.Serializable]
public class Rocket : Item,Iitems{
	public float rocketSpeed=15;
	public GameObject rocketPrefab;
	private bool launched;
	private float speed;
	private Transform rocket;
	private float activationDistance=20;

	public void Init(GameObject g){
		
		base.Init (g);
		GameObject r = Object.Instantiate (rocketPrefab, MyTransform.position,Quaternion.identity)as GameObject;
		rocket = r.transform;
		rocket.parent = MyTransform;
	}

	public void Reset(bool checkpointreset){

		base.Reset (checkpointreset);
		rocket.position = MyTransform.position;
		launched = false;
		rocket.GetComponent<BoxCollider2D> ().enabled = false;
		rocket.GetComponent<SpriteRenderer> ().enabled = false;
		rocket.GetChild (0).gameObject.SetActive(false);
	}

	public void Update(){
		if (IsPlaying) {
			if(rocket.position.x>=MyTransform.position.x-20){
				float playerposx=GameManager._this.player.GetPlayerPosition().x;
				
				float distance=Vector2.Distance(new Vector2(playerposx,0),new Vector2(MyTransform.position.x,0));

				if(distance<=activationDistance){
					if(playerposx<MyTransform.position.x && !launched){
						// Example: a player 20 units away at speed 10 gives time 2. Starting 15
						// units to the right at speed 7.5, the rocket reaches the item's x in
						// those 2 seconds.
						float time=distance/GameManager._this.player.GetCurrentSpeed();
						rocket.position=new Vector2(MyTransform.position.x+rocketSpeed,MyTransform.position.y);
						speed=rocketSpeed/time;
						launched=true;
						rocket.GetComponent<BoxCollider2D>().enabled=true;
						rocket.GetComponent<SpriteRenderer>().enabled=true;
						rocket.GetChild(0).gameObject.SetActive(true);
					}
				}
				if(launched){		
					rocket.Translate(-Vector2.right*speed*Time.deltaTime);
				}
				// Pins the rocket to the item's height, which follows its platform.
				rocket.position=new Vector3(rocket.position.x,MyTransform.position.y);
			}
		}
	}
}

/*
 * Damages the player on contact, then disables its collider so each launch hits at most once.
 */
using UnityEngine;

public class RocketScript : MonoBehaviour {
	
	void OnTriggerEnter2D(Collider2D c){
		if (c.tag == "Player") {
			c.GetComponent<Player>().DoDamage();
			GetComponent<BoxCollider2D>().enabled=false;
		}
	}
}

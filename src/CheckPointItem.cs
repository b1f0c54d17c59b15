/*
 * Component shell that forwards FixedUpdate and Iitems calls to its CheckPoint, and sends trigger
 * entries by objects tagged Player to OnHit.
 */
using UnityEngine;

public class CheckPointItem : MonoBehaviour,Iitems {
	public CheckPoint checkPoint=new CheckPoint();

	void FixedUpdate(){
		checkPoint.FixedUpdate ();
	}
	
	public void Init(GameObject g){
		checkPoint.Init (g);
	}
	public void Reset(bool checkpointreset){
		checkPoint.Reset (checkpointreset);
	}
	public void Play(){	
		checkPoint.Play ();
	}
	public void Resume(){
		checkPoint.Resume ();
	}
	public void Stop(){
		checkPoint.Stop ();
	}
	public void Pause(){
		checkPoint.Pause ();
	}
	void OnTriggerEnter2D(Collider2D c){
		if (c.tag == "Player") {
			checkPoint.OnHit();
		}
	}
	
}

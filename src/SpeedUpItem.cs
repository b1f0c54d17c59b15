using UnityEngine;

/// <summary>
/// Component shell that forwards Update, FixedUpdate and Iitems calls to its SpeedUp, and calls
/// OnHit when an object tagged Player enters its trigger.
/// </summary>
public class SpeedUpItem : MonoBehaviour,Iitems {
	public SpeedUp speedup=new SpeedUp();
	
	void FixedUpdate(){
		speedup.FixedUpdate ();
	}
	void Update(){
		speedup.Update ();
	}
	public void Init(GameObject g){
		speedup.Init (g);
	}
	public void Reset(bool checkpointreset){
		speedup.Reset (checkpointreset);
		
	}
	public void Play(){	
		speedup.Play ();
	}
	public void Resume(){
		speedup.Resume ();
	}
	public void Stop(){
		speedup.Stop ();
	}
	public void Pause(){
		speedup.Pause ();
	}
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "Player") {
			speedup.OnHit();
		}
	}
}

using UnityEngine;

/// <summary>
/// Component shell that forwards Update, FixedUpdate and Iitems calls to its Tesla.
/// </summary>
public class TeslaItem : MonoBehaviour,Iitems {
	public Tesla tesla=new Tesla();
	
	void Update(){
		tesla.Update ();
	}
	void FixedUpdate(){
		tesla.FixedUpdate ();
	}
	public void Init(GameObject g){
		tesla.Init (g);
	}
	public void Reset(bool checkpointreset){
		tesla.Reset (checkpointreset);
	}
	public void Play(){	
		tesla.Play ();
	}
	public void Resume(){
		tesla.Resume ();
	}
	public void Stop(){
		tesla.Stop ();
	}
	public void Pause(){
		tesla.Pause ();
	}
	/// <summary>
	/// Stay rather than Enter repeats the check every physics step, so a player who jumps in can
	/// still be hit after landing inside.
	/// </summary>
	void OnTriggerStay2D(Collider2D col){
		if (col.tag == "Player") {
			tesla.OnHit();
		}
	}
}

using UnityEngine;

/// <summary>
/// Component shell that forwards FixedUpdate and Iitems calls to its Gravity, and calls
/// SwitchGravity when an object tagged Player enters its trigger.
/// </summary>
public class GravityItem : MonoBehaviour,Iitems {
	public Gravity gravity=new Gravity();

	void FixedUpdate(){
		gravity.FixedUpdate ();
	}
	
	public void Init(GameObject g){
		gravity.Init (g);
	}
	public void Reset(bool checkpointreset){
		gravity.Reset (checkpointreset);
	}
	public void Play(){	
		gravity.Play ();
	}
	public void Resume(){
		gravity.Resume ();
	}
	public void Stop(){
		gravity.Stop ();
	}
	public void Pause(){
		gravity.Pause ();
	}
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "Player") {
						gravity.SwitchGravity ();
				}
	}
}

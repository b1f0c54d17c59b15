using UnityEngine;

/// <summary>
/// Component shell that forwards Update, FixedUpdate and Iitems calls to its Rocket, and draws the
/// rocket icon in the editor.
/// </summary>
public class RocketItem : MonoBehaviour ,Iitems {
	public Rocket rocket=new Rocket();
	
	void FixedUpdate(){
		rocket.FixedUpdate ();
	}
	void Update(){
		rocket.Update ();
	}
	public void Init(GameObject g){
		rocket.Init (g);
	}
	public void Reset(bool checkpointreset){
		rocket.Reset (checkpointreset);
	}
	public void Play(){	
		rocket.Play ();
	}
	public void Resume(){
		rocket.Resume ();
	}
	public void Stop(){
		rocket.Stop ();
	}
	public void Pause(){
		rocket.Pause ();
	}
	void OnDrawGizmos(){
		Gizmos.DrawIcon (transform.position, "Rocket.png");
	}
}

using UnityEngine;

/// <summary>
/// Component shell that forwards Update, FixedUpdate and Iitems calls to its PoliceMan. It sends
/// trigger entries by objects tagged Player to OnHit and draws an editor icon 0.7 units above the
/// item.
/// </summary>
public class PoliceManItem : MonoBehaviour,Iitems {
	public PoliceMan policeMan=new PoliceMan();

	void Update(){
		policeMan.Update ();
	}
	void FixedUpdate(){
		policeMan.FixedUpdate ();
	}
	
	public void Init(GameObject g){
		policeMan.Init (g);
	}
	public void Reset(bool checkpointreset){
		policeMan.Reset (checkpointreset);
	}
	public void Play(){	
		policeMan.Play ();
	}
	public void Resume(){
		policeMan.Resume ();
	}
	public void Stop(){
		policeMan.Stop ();
	}
	public void Pause(){
		policeMan.Pause ();
	}
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "Player") {
			policeMan.OnHit();
		}
	}
	void OnDrawGizmos(){
		Gizmos.DrawIcon (new Vector2 (transform.position.x, transform.position.y + 0.7f), "PoliceMan.png");
	}
}

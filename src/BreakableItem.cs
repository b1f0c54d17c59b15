using UnityEngine;

/// <summary>
/// Component wrapper forwarding to Breakable; Player-tagged triggers break it under an attack.
/// </summary>
public class BreakableItem : MonoBehaviour,Iitems {
	public Breakable breakable=new Breakable();

	void FixedUpdate(){
		breakable.FixedUpdate ();
	}
	
	public void Init(GameObject g){
		breakable.Init (g);
	}
	public void Reset(bool checkpointreset){
		breakable.Reset (checkpointreset);
	}
	public void Play(){	
		breakable.Play ();
	}
	public void Resume(){
		breakable.Resume ();
	}
	public void Stop(){
		breakable.Stop ();
	}
	public void Pause(){
		breakable.Pause ();
	}
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "Player") {
			breakable.OnHit();
		}
	}
}

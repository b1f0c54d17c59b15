using UnityEngine;

/// <summary>
/// Component wrapper forwarding to Breakable, the same logic as BreakableItem; Player-tagged
/// triggers break it under an attack.
/// </summary>
public class BeatBoxMoneyItem : MonoBehaviour,Iitems {
	public Breakable beatboxmoney=new Breakable();

	void FixedUpdate(){
		beatboxmoney.FixedUpdate ();
	}
	
	public void Init(GameObject g){
		beatboxmoney.Init (g);
	}
	public void Reset(bool checkpointreset){
		beatboxmoney.Reset (checkpointreset);
	}
	public void Play(){	
		beatboxmoney.Play ();
	}
	public void Resume(){
		beatboxmoney.Resume ();
	}
	public void Stop(){
		beatboxmoney.Stop ();
	}
	public void Pause(){
		beatboxmoney.Pause ();
	}
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "Player") {
			beatboxmoney.OnHit();
		}
	}
}

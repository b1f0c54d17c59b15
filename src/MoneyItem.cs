using UnityEngine;

/// <summary>
/// Component shell that forwards FixedUpdate and Iitems calls to its Money, and calls OnEat when an
/// object tagged Player enters its trigger.
/// </summary>
public class MoneyItem : MonoBehaviour,Iitems {
	public Money money=new Money();

	void FixedUpdate(){
		money.FixedUpdate ();
	}
	
	public void Init(GameObject g){
		money.Init (g);
	}
	public void Reset(bool checkpointreset){
		money.Reset (checkpointreset);
	}
	public void Play(){	
		money.Play ();
	}
	public void Resume(){
		money.Resume ();
	}
	public void Stop(){
		money.Stop ();
	}
	public void Pause(){
		money.Pause ();
	}
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "Player") {
			money.OnEat();
		}
	}
}

/*
 * Component shell that forwards FixedUpdate and Iitems calls to its Jumper, and calls Jump when an
 * object tagged Player enters its trigger.
 */
using UnityEngine;

public class JumperItem : MonoBehaviour,Iitems {	
	public Jumper jumper=new Jumper();
	
	void FixedUpdate(){
		jumper.FixedUpdate ();
	}
	
	public void Init(GameObject g){
		jumper.Init (g);
	}
	public void Reset(bool checkpointreset){
		jumper.Reset (checkpointreset);
	}
	public void Play(){	
		jumper.Play ();
	}
	public void Resume(){
		jumper.Resume ();
	}
	public void Stop(){
		jumper.Stop ();
	}
	public void Pause(){
		jumper.Pause ();
	}
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "Player") {
			jumper.Jump();
		}
	}
}

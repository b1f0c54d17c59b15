/*
 * Component shell for Music that requires an AudioSource, forwards Iitems calls, plays on Player
 * trigger entry and draws a music icon. It forwards no FixedUpdate, which matters because Music
 * has no platform.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class MusicItem : MonoBehaviour,Iitems {
	public Music music=new Music();

	public void Init(GameObject g){
		music.Init (g);
	}
	public void Reset(bool checkpointreset){
		music.Reset (checkpointreset);
	}
	public void Play(){			
		music.Play ();
	}
	public void Resume(){
		music.Resume ();
	}
	public void Stop(){
		music.Stop ();
	}
	public void Pause(){
		music.Pause ();
	}
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "Player") {
			music.OnHit();
		}
	}	
	void OnDrawGizmos(){
		Gizmos.DrawIcon (transform.position, "Music.png",true);
	}
}

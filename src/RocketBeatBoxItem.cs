using UnityEngine;

/// <summary>
/// Component shell that forwards Update, FixedUpdate and Iitems calls to its RocketBeatBox, and
/// draws the rocket icon in the editor. Hits are handled by RocketBeatBoxScript on the spawned
/// rocket.
/// </summary>
public class RocketBeatBoxItem : MonoBehaviour ,Iitems {
	public RocketBeatBox rocketBeatBox=new RocketBeatBox();
	
	void FixedUpdate(){
		rocketBeatBox.FixedUpdate ();
	}
	void Update(){
		rocketBeatBox.Update ();
	}
	public void Init(GameObject g){
		rocketBeatBox.Init (g);
	}
	public void Reset(bool checkpointreset){
		rocketBeatBox.Reset (checkpointreset);
	}
	public void Play(){	
		rocketBeatBox.Play ();
	}
	public void Resume(){
		rocketBeatBox.Resume ();
	}
	public void Stop(){
		rocketBeatBox.Stop ();
	}
	public void Pause(){
		rocketBeatBox.Pause ();
	}
	void OnDrawGizmos(){
		Gizmos.DrawIcon (transform.position, "RocketBeatBox.png", true);
	}
}

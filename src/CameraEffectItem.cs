/*
 * Component shell that forwards Unity's Update and FixedUpdate, and every Iitems call, to its
 * serialized CameraEffect. It also draws a twirl icon at its position in the editor.
 */
using UnityEngine;

public class CameraEffectItem : MonoBehaviour,Iitems {
	public CameraEffect cameraEffect=new CameraEffect();

	void Update(){
		cameraEffect.Update ();
	}
	void FixedUpdate(){
		cameraEffect.FixedUpdate ();
	}
	public void Init(GameObject g){
		cameraEffect.Init (g);
	}
	public void Reset(bool checkpointreset){
		cameraEffect.Reset (checkpointreset);
	}
	public void Play(){
		cameraEffect.Play ();
	}
	public void Resume(){
		cameraEffect.Resume ();
	}
	public void Stop(){
		cameraEffect.Stop ();
	}
	public void Pause(){
		cameraEffect.Pause ();
	}
	void OnDrawGizmos(){
		Gizmos.DrawIcon (transform.position, "Twirl.png",true);
	}
}

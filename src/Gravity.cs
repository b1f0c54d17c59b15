/*
 * Flips the main camera's picture upside down the first time the player enters while playing, by
 * scaling the projection's y by -1. Reset puts back an unflipped projection.
 */
using UnityEngine;

[System.Serializable]
public class Gravity : Item,Iitems{
	public void Reset(bool checkpointreset){
		base.Reset (checkpointreset);
		GameManager._this.maincamera.ResetWorldToCameraMatrix ();
		GameManager._this.maincamera.ResetProjectionMatrix();
		GameManager._this.maincamera.projectionMatrix=GameManager._this.maincamera.projectionMatrix*Matrix4x4.Scale(new Vector3(1,1,1));
	}
	public void SwitchGravity(){
		if (IsPlaying && !Triggered) {
			Triggered=true;
			// The matrices are reset before scaling, so repeated switches never stack one flip on
			// another.
			GameManager._this.maincamera.ResetWorldToCameraMatrix ();
			GameManager._this.maincamera.ResetProjectionMatrix();
			GameManager._this.maincamera.projectionMatrix=GameManager._this.maincamera.projectionMatrix*Matrix4x4.Scale(new Vector3(1,-1,1));
		}
	}
}

/*
 * On the first player contact after a reset, plays the jump animation and sound, and launches the
 * player with height.
 */
using UnityEngine;

[System.Serializable]
public class Jumper : Item,Iitems {

	public float height=1;	
	
	public void Reset(bool checkpointreset){
		
		base.Reset (checkpointreset);
		MyAnimator.Play ("idle");
	}
	public void Jump(){
		if (IsPlaying && !Triggered) {
			Triggered=true;
			MyAnimator.Play("jump");
			GameManager._this.player.Jump(height);
			MyTransform.audio.Play ();
		}
	}
}

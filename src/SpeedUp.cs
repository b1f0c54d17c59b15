/*
 * On the first player contact after a reset, adds speedPlus to the player's speed. The boost is
 * removed after speedTime when speedTime is positive; otherwise it is kept.
 */
using UnityEngine;

[System.Serializable]
public class SpeedUp : Item,Iitems {
			
	[Range(0,30)]
	public int speedTime;
	[Range(-50,50)]
	public float speedPlus;
	public void OnHit(){
		if (IsPlaying && !Triggered ) {
			Triggered=true;
			if(speedTime>0){
				GameManager._this.player.IncrementCurrentSpeedAndDecAfter(speedPlus,speedTime);
			}else{
				GameManager._this.player.IncrementCurrentSpeed(speedPlus);
			}
		}
	}
}

/*
 * Damages the player once per reset when touched while the item's platform is in the Middle
 * position and the player isn't jumping.
 */
using UnityEngine;

[System.Serializable]
public class Tesla : Item,Iitems {
	public void OnHit(){
		if (IsPlaying && !Triggered ) {
			if(MyPlatform.CurrentPlatformPosition==PlatformPosition.Middle){
				if (!GameManager._this.player.IsJumping()) {
					Triggered=true;
					GameManager._this.player.DoDamage();
				}
			}
		}
	}
}

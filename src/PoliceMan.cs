/*
 * An enemy that plays its show-up animation once the player comes within distanceToShow. After
 * showing up, it damages the player on the first touch.
 */
using UnityEngine;

[System.Serializable]
public class PoliceMan : Item,Iitems {
	public float distanceToShow;
	private bool showedup;
	public void Reset(bool checkpointreset){
		base.Reset (checkpointreset);
		showedup = false;
		MyAnimator.Play ("empty");
	}
	public void Update(){
		// The check runs whether or not IsPlaying is set, and fires once per reset.
		if (Vector2.Distance (GameManager._this.player.GetPlayerPosition (), MyTransform.position) < distanceToShow && !showedup) {
			MyAnimator.SetTrigger("showup");
			showedup=true;
		}
	}
	public void OnHit(){
		if (IsPlaying && !Triggered  && showedup) {
			Triggered =true;
			MyAnimator.SetTrigger("hit");
			GameManager._this.player.DoDamage();
		}
	}
}

/*
 * Records a checkpoint when the player touches it. The square effect plays on every touch, but
 * only the first touch while playing saves the progress of the player, money, platforms, level and
 * on-screen text.
 */
using UnityEngine;

[System.Serializable]
public class CheckPoint : Item,Iitems {
	public ParticleSystem particle;
	public Animator squareparticle;
	private bool waschecked;
	public void Reset(bool checkpointreset){
		base.Reset (checkpointreset);
		// waschecked is cleared only by a full checkpoint reset, so a restart from this checkpoint
		// keeps it marked as checked.
		if (checkpointreset) {
			waschecked=false;
			MyAnimator.Play("empty");
		}
	}
	public void OnHit(){
		if (squareparticle) {
			squareparticle.Play("square");				
		}
		if (IsPlaying && !waschecked) {
			MyAnimator.SetTrigger("checked");
			GameManager._this.player.UpdateCheckPointPlayerPosition();
			GameManager.moneyCollector.UpdateCheckPointMoneyCollected();
			GameManager.platformManager.UpdateCheckPointPlatformInitialPosition();
			GameManager._this.GetCurrentLevel().UpdateCheckPointLevel();
			if(GameObject.Find("TextInfo")){
				TextInfoItem t=GameObject.Find("TextInfo").GetComponent<TextInfoItem>();
				if(t){
					t.textinfo.UpdateIndex();
				}
			}
			if(particle){
				particle.Play ();
			}
			waschecked=true;
		}
	}
}

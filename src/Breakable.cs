using UnityEngine;

[System.Serializable]
public class Breakable : Item,Iitems {
	public int moneyNumber;
	/// <summary>
	/// Breaks only under an attack, once per reset, and adds its coins; a plain touch does nothing.
	/// </summary>
	public void OnHit(){
		if (IsPlaying && !Triggered && GameManager._this.player.IsAttacking()) {
			Triggered=true;
			MoneyCollector.MoneyCollected+=moneyNumber;
		}
	}
}

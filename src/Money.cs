/*
 * A collectible coin. Init spawns a child impact particle and records the starting scale. OnEat,
 * once per reset, counts the coin, grows it by 0.25, and plays the particle, a random clip and the
 * eat animation. Reset restores the scale and the idle animation.
 */
using UnityEngine;

[System.Serializable]
public class Money : Item,Iitems {
	public AudioSource audio;
	public AudioClip[] moneySound;
	public ParticleSystem impact;
	private ParticleSystem moneyeat;
	private Vector3 initialscale;

	public void Init(GameObject g){
		base.Init (g);
		moneyeat = Object.Instantiate (impact, g.transform.position,Quaternion.identity)as ParticleSystem;
		initialscale = MyTransform.localScale;
		
		moneyeat.transform.parent = MyTransform;
	}
	public void Reset(bool checkpointreset){
		base.Reset (checkpointreset);
		MyAnimator.Play ("moneyidleanim");
		MyTransform.localScale = initialscale;
	}
	public void OnEat(){
		if (IsPlaying && !Triggered) {
			Triggered=true;
			MoneyCollector.MoneyCollected++;
			MyTransform.localScale+=new Vector3(0.25f,0.25f);
			moneyeat.Play();
			if (audio && audio.enabled) {
				// Random.Range with ints excludes the top, so any index can be picked; the array
				// needs at least one clip.
				audio.clip=moneySound[Random.Range(0,moneySound.Length)];
				if(audio.clip){
					audio.Play();
				}
			}
			MyAnimator.Play("moneyeatanim");
		}
	}
}

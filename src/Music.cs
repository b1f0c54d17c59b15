/*
 * Plays one clip on the first player contact after a reset: a random entry of sounds, or the only
 * one.
 */
using UnityEngine;

[System.Serializable]
public class Music:Item,Iitems {
	public AudioClip[] sounds;

	public void Init(GameObject g){
		// Init sets only the transform and looks up no platform, so FixedUpdate must not run on
		// this item.
		MyTransform = g.transform;
	}
	public void OnHit(){
		if (IsPlaying && !Triggered) {
			Triggered=true;
			if (MyTransform.audio && sounds.Length>0){
				if(sounds.Length>1){
					MyTransform.audio.clip=sounds[Random.Range(0,sounds.Length)];
				}else{
					MyTransform.audio.clip=sounds[0];
				}
				MyTransform.audio.Play ();
			}
		}
	}
}

/*
 * Shows a sequence of text sprites on screen. Each entry appears once the player's x reaches its
 * xPosition and stays for showTime seconds, while the sprite follows the camera at camOffset. A
 * checkpoint saves the current index through UpdateIndex. A reset that is not a checkpoint reset
 * resumes from the saved index, while a checkpoint reset restarts at zero.
 */
using UnityEngine;

[System.Serializable]
public class TextInfoAttributes{
	public Sprite sprite;
	public float xPosition;
	public float showTime;
}
[System.Serializable]
public class TextInfo: Item,Iitems {
	public TextInfoAttributes[] textinfos;
	public Vector2 camOffset;
	private int currindex;
	private int lastsavedindex;
	private float nextdisable;
	private SpriteRenderer spriterenderer;
	private Transform cameratransform;

	/// <summary>
	/// Sets only the transform, animator and sprite renderer, and looks up no platform.
	/// </summary>
	public void Init(GameObject g){
		MyTransform = g.transform;
		if (g.GetComponent<Animator>()) {
			MyAnimator=g.GetComponent<Animator>();
		}
		spriterenderer=MyTransform.GetComponent<SpriteRenderer>();
		cameratransform=GameManager._this.cameraScript.transform;
	}
	public void Reset(bool checkpointreset){
		base.Reset (checkpointreset);
		if (checkpointreset) {
			lastsavedindex=currindex=0;
		} else {
			currindex=lastsavedindex;
		}
		MyTransform.parent=null;
		Disable ();
	}
	public void UpdateIndex(){
		lastsavedindex=currindex;
	}
	public void Disable(){
		if(spriterenderer.enabled){
			spriterenderer.enabled=false;
		}
	}
	public void Enable(){
		if(!spriterenderer.enabled){
			spriterenderer.enabled=true;
		}
	}

	public void Update(){
		if (IsPlaying) {
			// currindex -1 means every entry has been shown. Only one entry advances per frame, so
			// passing several positions at once shows them in successive frames.
			if (textinfos.Length > 0 && currindex>=0) {
				if(textinfos[currindex].xPosition<=GameManager._this.player.GetPlayerPosition().x){
					nextdisable=Time.time+textinfos[currindex].showTime;
					Enable();
					spriterenderer.sprite=textinfos[currindex].sprite;
					if(currindex+1>=textinfos.Length){
						currindex=-1;
					}else{
						currindex++;
					}
				}
			}
			if(Time.time>nextdisable){
				Disable();
			}
			MyTransform.position=new Vector3(camOffset.x+cameratransform.position.x,camOffset.y+cameratransform.position.y,0);
		} else {
			Disable ();
		}
	}
}

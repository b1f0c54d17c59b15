/*
 * Component shell that forwards Update and Iitems calls to its TextInfo. CheckPoint finds the
 * object named TextInfo and reaches textinfo through this component.
 */
using UnityEngine;

public class TextInfoItem : MonoBehaviour ,Iitems {
	public TextInfo textinfo=new TextInfo();
	
	public void Init(GameObject g){
		textinfo.Init (g);
	}
	public void Reset(bool checkpointreset){
		textinfo.Reset (checkpointreset);
	}
	void Update(){
		textinfo.Update();
	}
	public void Play(){	
		textinfo.Play ();
	}
	public void Resume(){
		textinfo.Resume ();
	}
	public void Stop(){
		textinfo.Stop ();
	}
	public void Pause(){
		textinfo.Pause ();
	}
	public void Disable(){
		textinfo.Disable();
	}
}

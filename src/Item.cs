/*
 * Holds the base state shared by level items: a play flag, a one-shot Triggered flag, the cached
 * transform and animator, and the platform the item sits on. Init looks up the platform under the
 * item and stores the vertical gap to it. FixedUpdate then keeps the item at that gap as the
 * platform moves.
 */
using UnityEngine;

public abstract class Item:Iitems{

	private bool isplaying;
	public bool IsPlaying{
		set{isplaying=value;}
		get{return isplaying;}
	}
	/// <summary>
	/// Triggered starts true, so hit handlers gated on !Triggered do nothing until the first Reset.
	/// </summary>
	private bool triggered=true;
	public bool Triggered{
		set{triggered=value;}
		get{return triggered;}
	}
	private Platform myPlatform;
	public Platform MyPlatform{
		set{myPlatform=value;}
		get{return myPlatform;}
	}
	
	private Animator myAnimator;
	public Animator MyAnimator{
		get{return myAnimator;}
		set{myAnimator=value;}
	}
	
	private Transform myTransform;
	public Transform MyTransform{
		get{return myTransform;}
		set{myTransform=value;}
	}
	public void Init(GameObject g){
		myTransform = g.transform;
		if (g.GetComponent<Animator>()) {
			myAnimator=g.GetComponent<Animator>();
		}
		myPlatform = GameManager.platformManager.GetMyPlatform (myTransform.position);
		CalculateDistance ();
	}
	public void Reset(bool checkpointreset){
		triggered = false;
	}
	public void Play(){
		isplaying = true;
	}
	public void Resume(){
		isplaying = true;
	}
	public void Stop(){
		isplaying = false;
	}
	public void Pause(){
		isplaying = false;
	}
	public void Update(){
	}
	public void FixedUpdate(){
		FolowPlatfom ();
	}
	
	private float distancefromplatform;
	private void FolowPlatfom(){
		// For example, an item at y 3 over a platform at y 1 keeps a gap of 2; when the platform
		// reaches 1.5, the item is set to 3.5. Init must have set myPlatform before this runs.
		if (myTransform.position.y != myPlatform.GetPlatformPosition ().y + distancefromplatform) {
			myTransform.position = new Vector2 (myTransform.position.x, myPlatform.GetPlatformPosition ().y + distancefromplatform);
		}
	}
	
	private void CalculateDistance(){
		distancefromplatform=myTransform.position.y-myPlatform.GetPlatformPosition().y;
	}

	public void SetDistanceFromPlatform(float distance){
		distancefromplatform=distance;
	}
}

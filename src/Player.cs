/*
 * Drives the runner character. After Init has run, each frame while GameManager's state is
 * Started, it moves right by currentspeed and reads Space for attacks; in any live state it
 * toggles the speed particles and passes the speed to the animator. A jump is two chained HOTween
 * tweens: a rise, then a fall to a fixed ground height. Reset respawns the character at the
 * checkpoint or at the start, Pause and Resume freeze and continue the tweens, and speed boosts
 * undo themselves through a coroutine.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class Player : MonoBehaviour {

	public float playerSpeed = 10.0f;
	/// <summary>
	/// Seconds after the key press before the attack starts to count as a hit; see IsAttacking.
	/// </summary>
	public float attackCanDamageAfter = 0.3f;
	public float attackdamageDuration = 0.3f;
	/// <summary>
	/// Minimum seconds between accepted attack presses.
	/// </summary>
	public float attackCold = 0.8f;
	public float jumpTime;
	public ParticleSystem flashEffect;
	public ParticleSystem hightSpeedParticle;
	public TextMesh attempts;

	/// <summary>
	/// Set to 1 on a full reset and raised by one on each respawn.
	/// </summary>
	private int currentatempts = 1;
	public int Currentatempts{
		get{return currentatempts;}
	}

	private Animator animator;
	private Tweener falltween;
	private Tweener jumptween;
	private Transform _transform;
	private float currentspeed;
	private bool isdead = false;
	/// <summary>
	/// X position to respawn at; it is used only when it lies past
	/// GameManager.playerInitialPosition.
	/// </summary>
	private float lastcheckpoint;
	/// <summary>
	/// Makes IsFinished report true only once, until Play or Reset(true) clears it.
	/// </summary>
	private bool finishflag = false;
	private float nextattackhit;
	private float attackdamagetime;
	private bool isjumping;

	public void Init () {
		animator = GetComponent<Animator>();
		_transform = transform;

		if(!flashEffect){
			flashEffect = GameObject.Find("Flash Effect").particleSystem;
		}

		if(hightSpeedParticle){
			hightSpeedParticle.Pause();
		}

		// Replaces the prefab reference with a scene copy, kept hidden until the first respawn.
		// Init must run before Update, because animator and _transform are set only here.
		attempts = Instantiate (attempts, new Vector3 (), Quaternion.identity) as TextMesh;
		attempts.gameObject.SetActive (false);
	}

	void Update () {

		if(isdead){
			return;
		}

		if(GameManager._this.GameState == GameState.Started){

			// With attackCold 0.8, a press at t=5 sets nextattackhit to 5.8, so presses before 5.8
			// are ignored.
			if ( Input.GetKeyDown(KeyCode.Space) && Time.time > nextattackhit) {
				
				nextattackhit = Time.time + attackCold;
				attackdamagetime = Time.time;
				
				animator.SetTrigger("attack");
			}

			_transform.position += new Vector3(currentspeed * Time.deltaTime , 0);
			
			if(attempts.gameObject.activeSelf){
				// Keeps the attempts counter level with the camera horizontally.
				attempts.transform.position = new Vector3(GameManager._this.cameraScript.transform.position.x , attempts.transform.position.y , attempts.transform.position.z);
			}
		}

		if(hightSpeedParticle){
			// Plays the particles above speed 11 and pauses them at 11 or below, so a boost over
			// the base speed shows them.
			if(currentspeed > 11 && hightSpeedParticle.isPaused){
				hightSpeedParticle.Play();
			}

			if(currentspeed <= 11 && hightSpeedParticle.isPlaying){
				hightSpeedParticle.Pause();
			}
		}

		animator.SetFloat("speed" , currentspeed );
	}

	public bool IsAttacking(){
		// With the defaults, a press at t=10 counts as a hit only for times strictly between 10.3
		// and 10.6.
		return Time.time > attackdamagetime + attackCanDamageAfter && Time.time < attackdamagetime + attackCanDamageAfter + attackdamageDuration ;
	}

	public bool IsJumping(){
		return isjumping;
	}

	public bool IsFinished(){
		if(finishflag){
			return false;
		}

		if(GameManager._this.GetCurrentLevel() != null){
			if(_transform.position.x >= GameManager._this.GetCurrentLevel().endingLine){
				finishflag = true;
				return true;
			}
		}

		return false;
	}

	public void DoDamage () {

		// The isdead check makes repeated hits act only once. The hit knocks the character back 1
		// unit over 0.5 seconds, shakes the camera and stops the game.
		if(GameManager.dieMotherFuckerDie && !isdead){
			isdead = true;
			animator.SetTrigger("hit");
			HOTween.To(_transform , 0.5f , new TweenParms().Prop("position" , new PlugVector3X(_transform.position.x - 1f)));
			GameManager._this.cameraScript.ShakeCam(1 , 0.4f);
			flashEffect.Play();
			GameManager._this.StopGame();
		}

	}

	public void PlayEntryAnimaion () {
		animator.SetTrigger("entry");
	}

	public void Dead () {
		GameManager._this.GameState = GameState.Finished;
		GameManager._this.spaceToRetry.SetActive(true);
		// Shows the retry prompt 2 units left of the camera at height 5.5.
		GameManager._this.spaceToRetry.transform.position = new Vector3(GameManager._this.cameraScript.transform.position.x - 2, 5.5f, 0);
	}

	private void ActivateAttempts () {

		attempts.gameObject.SetActive(true);
		// The counter drops in from y 8 to 5.7. Cancelling a pending hide restarts the 2-second
		// timer when respawns come quickly.
		attempts.transform.position = new Vector3(attempts.transform.position.x , 8 , attempts.transform.position.z);
		attempts.text = " Attempts " + currentatempts;
		HOTween.To(attempts.transform ,0.5F , new TweenParms().Prop("position" , new PlugVector3Y(5.7f)).Ease(EaseType.EaseOutBack));

		if(IsInvoking("DesactivateAttempts"))
		{
			CancelInvoke("DesactivateAttempts");
		}

		Invoke("DesactivateAttempts" , 2);
	}

	private void DesactivateAttempts () {
		HOTween.To(attempts.transform ,0.5F , new TweenParms().Prop("position" , new PlugVector3Y(8)).Ease(EaseType.EaseInBack));
	}

	public void Jump (float jumpheight) {
		
		// Stops a rise or fall in progress so the new rise starts from the current height.
		if(jumptween != null){
			jumptween.Kill();
		}

		if(falltween != null){
			falltween.Kill();
		}
        
		isjumping = true;
		// The rise target is relative to the current y, and jumpTime is split evenly between rise
		// and fall; with jumpTime 1 and height 2, the character rises 2 units in 0.5 seconds, then
		// Fall takes 0.5 seconds.
		jumptween = HOTween.To(transform,jumpTime * 0.5f, new TweenParms().Prop("position" , new PlugVector3Y(jumpheight + transform.position.y)).Ease(EaseType.EaseOutExpo).OnComplete(Fall));
		// The integer upper bound is exclusive, so this yields 1 or 2.
		int randomAnimation = Random.Range(1 , 3);
		animator.SetTrigger("jump" + randomAnimation);


	}

	private void Fall () {
		// Whatever the jump height, the fall ends at the same ground y that Reset uses.
		falltween = HOTween.To(transform,jumpTime * 0.5f, new TweenParms().Prop("position" , new PlugVector3Y(PlatformManager.middleInitialPosition.y - 0.35f)).Ease(EaseType.EaseInCubic).OnComplete(Falled));
	}

	private void Falled () {
		// Cleared only when a fall completes; a jump that interrupts a fall keeps it true.
		isjumping = false;
	}

	public void Reset (bool resetcheckpoint) {

		// True means a full restart back to the start position; false means a respawn after death,
		// counted as an attempt.
		if(resetcheckpoint){
			finishflag = false;
			lastcheckpoint = GameManager.playerInitialPosition;
			currentatempts = 1;
		}else {
			currentatempts++;
			if(attempts){
				ActivateAttempts();
			}
					
			animator.SetTrigger("respawn");
		}

		if(lastcheckpoint > GameManager.playerInitialPosition){
			_transform.position = new Vector2 (lastcheckpoint , PlatformManager.middleInitialPosition.y -  0.35f);
		}else {
			_transform.position = new Vector2 (GameManager.playerInitialPosition , PlatformManager.middleInitialPosition.y -  0.35f);
		}

		
		
		GameManager._this.cameraScript.Reset(resetcheckpoint);
		// Lets Update run again.
		isdead = false;

		flashEffect.Play();
	}

	public void Stop () {
		// Unlike Pause, leaves any jump tweens running.
		currentspeed = 0;
	}

	public void Pause () {
		if(jumptween != null){
			jumptween.Pause();
		}
			
		if(falltween != null){
			falltween.Pause();
		}

		// Resume continues the frozen tweens mid-jump.
		currentspeed = 0;

	}

	public void Play () {
		finishflag = false;
		// Restores the base speed, discarding any boosts.
		currentspeed = playerSpeed;
		animator.Play("run");
	}
	
	public void Resume () {

		if(jumptween != null){
			jumptween.Play();
		}
		
		if(falltween != null){
			falltween.Play();
		}

		currentspeed = playerSpeed;
		animator.Play("run");
	}

	public void PlayGame () {
		GameManager._this.PlayGame();
	}
	
	public void UpdateCheckPointPlayerPosition () {


		lastcheckpoint = _transform.position.x;

		flashEffect.Play();
	}

	public float GetCurrentSpeed () {
		return currentspeed;
	}

	public void SetCurrentSpeed (float speed) {
		currentspeed = speed;
	}

	public void IncrementCurrentSpeed (float speed) {
		currentspeed += speed;
	}

	/// <summary>
	/// With speed 10, a boost of 3 for 2 seconds gives 13, then 10 again.
	/// </summary>
	public void IncrementCurrentSpeedAndDecAfter (float speed , float time) {
		currentspeed += speed;
		StartCoroutine(DecrementCurrentSpeed(speed,time));
	}

	IEnumerator DecrementCurrentSpeed (float speed , float time) {
		yield return new WaitForSeconds(time);
		currentspeed -= speed;
	}

	public Vector3 GetPlayerPosition () {
		return _transform.position;
	}
}

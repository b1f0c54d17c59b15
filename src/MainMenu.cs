/*
 * Runs the menu flow through an Animator whose current state ("mainmenu", "option", "credit",
 * "start", "stageplayed") gates every button handler. Init spawns one level card per level; on the
 * "start" screen the cards slide with HOTween on arrow keys or swipes, canswipe blocks input until
 * a slide ends, and each move refreshes the track label and plays that level's music as a preview.
 * PlayButton starts the chosen unlocked level, and the pause and end-game handlers drive
 * GameManager. While in "start" with sound on, it sums the music spectrum into 14 bands read by
 * LevelUIWave.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

	/// <summary>
	/// Static, so every instance and other classes see the same settings.
	/// </summary>
	public static bool sound = true;
	public static bool controlinverted = true;

	Animator myAnimator;

	public Transform levelUIPosition;
	public float marge;
	public float swipeEaseAnimTime;

	public Animator menuPause;

	public GameObject levelUI;
	public TextMesh levelNumber;

	public Transform soundButton, controlButton,arrows;

	/// <summary>
	/// One card per level, indexed like the level list; cards before the current one sit one marge
	/// left, later ones one marge right.
	/// </summary>
	private Transform[] levelui;
	/// <summary>
	/// False before the cards finish appearing and while a slide tween runs.
	/// </summary>
	private bool canswipe =true;
	private int currentlevelindex;

	Holoville.HOTween.Tweener levelUiTweener;


	/// <summary>
	/// Buffer of 1024 samples filled by AudioWaveForm; its length must be a power of two for
	/// GetSpectrumData.
	/// </summary>
	float[] spectrum;

	/// <summary>
	/// Float fields default to 0, so all fourteen bands start at 0.
	/// </summary>
	float f1, f2, f3, f4, f5, f6, f7, f8, f9, f10, f11, f12, f13, f14 = 0.0f;
	
	// Use this for initialization
	public void Init () 
	{
		// Update, the button handlers and the slide methods read myAnimator and levelui, so Init
		// must run before them.
		myAnimator = GetComponent<Animator>();

		spectrum = new float[1024];

		// With a level manager, one card per level; otherwise a single card.
		if(GameManager.lvlmanager)
			levelui = new Transform[LevelManager.levelcount];
		else
			levelui = new Transform[1];

		for(int i =0; i<levelui.Length; i++)
		{
			// Each card spawns one marge right of centre, turned 180° about Y; card 0 is then
			// moved to the centre.
			GameObject g = Instantiate(levelUI, new Vector3(levelUIPosition.position.x+marge, levelUIPosition.position.y, levelUIPosition.position.z), Quaternion.identity) as GameObject;
			levelui[i] = g.transform;

			levelui[i].eulerAngles = new Vector3(0.0f, 180.0f, 0.0f);
		}

		currentlevelindex = 0;

		levelui[currentlevelindex].position   = levelUIPosition.position;

		levelNumber.text = "Track-"+currentlevelindex;

		// Cards stay hidden until StartButton shows them.
		LeveUIMenuVisibility(false);
		canswipe = false;
	}

	void LeveUIMenuVisibility(bool show)
	{
		// Hiding turns off the label and arrows too; showing leaves them to PlayArrowAnim after
		// the cards have grown.
		if(!show)
		levelNumber.gameObject.SetActive(show);

		if(!show)
		arrows.gameObject.SetActive(show);

		foreach (Transform ltr in levelui)
			ltr.gameObject.SetActive(show);
	}

	// Update is called once per frame
	void Update () 
	{
		// Names describe card motion: the right arrow key, like a left swipe, slides cards left to
		// show the next level.
		if(Input.GetKeyDown(KeyCode.RightArrow))
			MoveLevelUILeft();

		if(Input.GetKeyDown(KeyCode.LeftArrow))
			MoveLevelUIRight();

		// Each handler checks the animator state, so only the one matching the current state acts.
		if(Input.GetKeyDown(KeyCode.Return))
			{
			StartButton();
			PlayButton();
			}

		if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("start"))
		{
			if(sound)
			AudioWaveForm();
		}

		if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("start"))
		{
			// Child 1 is hidden on the first card and child 0 on the last, so no arrow points past
			// either end.
			if(currentlevelindex == 0)
			arrows.GetChild(1).gameObject.SetActive(false);
			else
			arrows.GetChild(1).gameObject.SetActive(true);
			
			if(currentlevelindex == levelui.Length-1)
			arrows.GetChild(0).gameObject.SetActive(false);
			else
			arrows.GetChild(0).gameObject.SetActive(true);
		}
	}

	public void OnSwipe(SwipeDirection dir)
	{
		switch(dir)
		{
		case SwipeDirection.Left:
			MoveLevelUILeft();
			break;
		case SwipeDirection.Right :
			MoveLevelUIRight();
			break;
		}
	}

	public void MoveLevelUILeft()
	{
	
		// Ignored outside "start" or while a slide is running.
		if(!myAnimator.GetCurrentAnimatorStateInfo(0).IsName("start") || !canswipe)
			return;

		currentlevelindex++;

		// At the last card the index is clamped back and nothing animates.
		if(currentlevelindex>levelui.Length-1)
		{
			currentlevelindex = levelui.Length-1;
			return;
		}
		canswipe = false;

		// Only X is tweened: the old card moves one marge left, the new one to centre, and only
		// the second tween's completion sets canswipe again.
		Holoville.HOTween.HOTween.To(levelui[currentlevelindex-1], swipeEaseAnimTime,new Holoville.HOTween.TweenParms().
			Prop("position", new Holoville.HOTween.Plugins.PlugVector3X(levelUIPosition.position.x-marge)).
			Ease(Holoville.HOTween.EaseType.EaseInOutQuad)
			);

		Holoville.HOTween.HOTween.To(levelui[currentlevelindex], swipeEaseAnimTime,new Holoville.HOTween.TweenParms().
			Prop("position", new Holoville.HOTween.Plugins.PlugVector3X(levelUIPosition.position.x)).
			Ease(Holoville.HOTween.EaseType.EaseInOutQuad).
			OnComplete(OnCompleteSwipe)
			);
		// The label shrinks, then TrackAnimCompleted sets the new text and music.
		UpdateTrackIndex();
	}

	public void MoveLevelUIRight()
	{

		if(!myAnimator.GetCurrentAnimatorStateInfo(0).IsName("start") || !canswipe)
			return;

		currentlevelindex --;
		
		// From index 0 the decrement gives -1, which is reset to 0 with no animation.
		if(currentlevelindex < 0)
		{
				currentlevelindex = 0;
			return;
		}
		canswipe = false;

		Holoville.HOTween.HOTween.To(levelui[currentlevelindex+1], swipeEaseAnimTime,new Holoville.HOTween.TweenParms().
			Prop("position", new Holoville.HOTween.Plugins.PlugVector3X(levelUIPosition.position.x+marge)).
			Ease(Holoville.HOTween.EaseType.EaseInOutQuad)
			);
		
		Holoville.HOTween.HOTween.To(levelui[currentlevelindex], swipeEaseAnimTime,new Holoville.HOTween.TweenParms().
			Prop("position", new Holoville.HOTween.Plugins.PlugVector3X(levelUIPosition.position.x)).
			Ease(Holoville.HOTween.EaseType.EaseInOutQuad).
			OnComplete(OnCompleteSwipe)
			);
		UpdateTrackIndex();

	}


	void OnCompleteSwipe()
	{
		canswipe = true;
	}

	void MoveLevelUITo(int index)
	{

		// Snaps cards without tweens; for index 2 of 5, cards 0 and 1 sit at x-marge, 2 at centre,
		// 3 and 4 at x+marge. An out-of-range index is clamped and returns before anything moves.
		currentlevelindex = index;
		
		if(currentlevelindex < 0)
		{
			currentlevelindex = 0;

			return;
		}

		if(currentlevelindex > levelui.Length-1)
		{
			currentlevelindex = levelui.Length-1;

			return;
		}

		for(int i =0; i<levelui.Length; i++)
		{
			if(currentlevelindex < i)
				levelui[i].position   = new Vector3(levelUIPosition.position.x+marge, levelUIPosition.position.y, levelUIPosition.position.z);
			else if(currentlevelindex == i)
				levelui[i].position   = new Vector3(levelUIPosition.position.x, levelUIPosition.position.y, levelUIPosition.position.z);
			else
				levelui[i].position   = new Vector3(levelUIPosition.position.x-marge, levelUIPosition.position.y, levelUIPosition.position.z);
		}

		UpdateTrackIndex();

	}


	void UpdateTrackIndex()
	{
		// Shrinks the label's X scale to 0 in half the slide time, then swaps text and grows it
		// back.
		Holoville.HOTween.HOTween.To(levelNumber.transform, swipeEaseAnimTime*0.5f,new Holoville.HOTween.TweenParms().
			Prop("localScale", new Holoville.HOTween.Plugins.PlugVector3X(0.0f)).Ease(Holoville.HOTween.EaseType.EaseInOutCubic).OnComplete(TrackAnimCompleted)
			);
	}

	void TrackAnimCompleted()
	{
		// Shown number is one-based: index 0 reads "Track-1".
		levelNumber.text = "Track-"+(currentlevelindex+1);

		Holoville.HOTween.HOTween.To(levelNumber.transform, swipeEaseAnimTime*0.5f,new Holoville.HOTween.TweenParms().
		                             Prop("localScale", new Holoville.HOTween.Plugins.PlugVector3X(0.076f)).Ease(Holoville.HOTween.EaseType.EaseOutSine)
		                             );
		// The preview plays with the high-pass filter on; PlayButton turns it off before the level
		// starts.
		GameManager._this.music.GetComponent<AudioHighPassFilter>().enabled = true;

		if(GameManager.lvlmanager)
		GameManager._this.music.clip = GameManager.lvlmanager.GetLevel(currentlevelindex).levelmusic;

		GameManager._this.music.Play();
	}

	public void StartButton()
	{
		if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("mainmenu") || myAnimator.GetCurrentAnimatorStateInfo(0).IsName("option"))
		{
			// Read before the trigger fires; coming from "option" gives the cards a longer delay.
			bool animoption = myAnimator.GetCurrentAnimatorStateInfo(0).IsName("option");
			LeveUIMenuVisibility(true);

			//update levelui star

			for(int i =0; i<levelui.Length; i++)
			{
				// levelsData must have at least as many entries as there are cards.
				LevelData ld = GameManager._this.levelsData.levelsData[i];

				levelui[i].GetComponent<LevelUIStar>().UpdateLevelUIStar(ld.levelCompleted,ld.allMoneyCollected,ld.perfecRun);

				levelui[i].GetComponent<LevelUIStar>().UpdateLockUI(ld.levelUnlocked);
			}

			// Restores the layout around the last selected card.
			MoveLevelUITo(currentlevelindex);

			PlayLevelUIAnimation(animoption);

			myAnimator.SetTrigger("start");
		}
	}

	void PlayLevelUIAnimation(bool option)
	{
		foreach (Transform ltr in levelui)
		{
			// Each card collapses to zero height and grows back to its stored height after a 0.5 s
			// or 1.5 s delay. levelUiTweener ends up holding the last card's tween, and
			// PlayArrowAnim runs once per card.
			float height = ltr.localScale.y;

			ltr.localScale  = new Vector3(ltr.localScale.x, 0, ltr.localScale.z);

			float time = 0.5f;
			//special value for in option menu to the start screen
			if(option)
				time = 1.5f;
			levelUiTweener = Holoville.HOTween.HOTween.To(ltr, 0.5f,new Holoville.HOTween.TweenParms().
				Prop("localScale",new Holoville.HOTween.Plugins.PlugVector3Y(height)).Ease(Holoville.HOTween.EaseType.EaseInOutCubic).Delay(time).OnComplete(PlayArrowAnim)
				);
		}
	}

	void PlayArrowAnim()
	{
		arrows.gameObject.SetActive(true);
		levelNumber.gameObject.SetActive(true);
		arrows.animation.Play("open");
		canswipe = true;
	}

	public void PlayButton()
	{
		// Needs the "start" state, the last card's grow tween finished and the selected level
		// unlocked.
		if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("start") && levelUiTweener.isComplete && GameManager._this.levelsData.levelsData[currentlevelindex].levelUnlocked)
		{
			canswipe = false;
			LeveUIMenuVisibility(false);
			GameManager._this.music.Stop();
			GameManager._this.music.GetComponent<AudioHighPassFilter>().enabled = false;

			if(GameManager.lvlmanager)
				GameManager.lvlmanager.JumpToLevel(currentlevelindex);
			
			// The level is chosen before ResetGame runs.
			GameManager._this.ResetGame(true);
				
			myAnimator.SetTrigger("play");
		}
	}

	public void LaunchEntryAnim()
	{
		GameManager._this.player.PlayEntryAnimaion();
	}

	public void OptionButton()
	{
		if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("mainmenu"))
			myAnimator.SetTrigger("option");
	}

	public void BackButton()
	{
		// Cards are hidden first in every state; in "stageplayed" this toggles pause, and in
		// "mainmenu" it quits.
		LeveUIMenuVisibility(false);
		if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("start"))
		{
			GameManager._this.music.Stop();
			myAnimator.SetTrigger("backtomainmenu");
		}
		else if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("option"))
			myAnimator.SetTrigger("backtomainmenu");
		else if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("credit"))
			myAnimator.SetTrigger("backtomainmenu");
		else if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("stageplayed"))
				{
					if(GameManager._this.GameState ==  GameState.Started)
						PauseButton();
					else if(GameManager._this.GameState ==  GameState.Paused)
						ResumeButton();
				}
		else if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("mainmenu"))
			Application.Quit();
	}

	public void CreditButton()
	{
		if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("option"))
			myAnimator.SetTrigger("credit");
	}

	public void SoundButton()
	{
		if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("option") || myAnimator.GetCurrentAnimatorStateInfo(0).IsName("credit"))
			{
			if(sound)
			{
			// Muting flips the button 180° about X and sets the global listener volume to 0; the
			// other branch restores both.
			Holoville.HOTween.HOTween.To(soundButton, 0.5f,new Holoville.HOTween.TweenParms().
				Prop("localRotation", new Vector3(180.0f,0,0)));
			sound = false;
			AudioListener.volume = 0.0f;
			}
			else
			{
			Holoville.HOTween.HOTween.To(soundButton, 0.5f,new Holoville.HOTween.TweenParms().
			Prop("localRotation", new Vector3(0,0,0)));
			sound = true;
			AudioListener.volume = 1.0f;
			}
		  }
	}

	public void ControlButton()
	{
		if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("option") || myAnimator.GetCurrentAnimatorStateInfo(0).IsName("credit"))
		{
			// Only the flag and the button's rotation change here.
			if(controlinverted)
			{
			Holoville.HOTween.HOTween.To(controlButton, 0.5f,new Holoville.HOTween.TweenParms().
				Prop("localRotation", new Vector3(180.0f,0,0)));
				controlinverted = false;
			}
			else
			{
			Holoville.HOTween.HOTween.To(controlButton, 0.5f,new Holoville.HOTween.TweenParms().
				Prop("localRotation", new Vector3(0,0,0)));
					controlinverted = true;
			}
		}
	}

	public void MainMenuButton()
	{
		if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("stageplayed"))
		{

			// Acts only while the pause menu is showing; it closes it and returns to the main menu
			// after ResumeGame and StopGame.
			if(menuPause.GetCurrentAnimatorStateInfo(0).IsName("pausemenuin") )
				{
				menuPause.SetTrigger("pausemenuout");
				myAnimator.SetTrigger("backtomainmenu");
				GameManager._this.ResumeGame();
				GameManager._this.StopGame();
				GameManager._this.GetCurrentLevel().Desactivate();

				}
		}
	}

	public void MainMenuButtonEndGame()
	{
		if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("stageplayed"))
		{	
			// Closes the end-game menu and deactivates the level before going back to the main
			// menu.
			GameManager.endGameManager.CloseEndGameMenu();
			GameManager._this.GetCurrentLevel().Desactivate();
			myAnimator.SetTrigger("backtomainmenu");
		}
	}

	public void NextLevelEndGame()
	{
		if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("stageplayed"))
		{	
			GameManager.endGameManager.CloseEndGameMenu();
			// Called with no null check on GameManager.lvlmanager, so this path needs one.
			GameManager.lvlmanager.NextLevel();
			GameManager._this.ResetGame(true);
			GameManager._this.PlayGame();
			

		}
	}

	
	
	public void ResumeButton()
	{
		if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("stageplayed"))
		{

			if(menuPause.GetCurrentAnimatorStateInfo(0).IsName("pausemenuin") )
			{
				menuPause.SetTrigger("pausemenuout");
				GameManager._this.ResumeGame();
			}
		}
	}

	public void RestartButton()
	{
		if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("stageplayed"))
		{

			if(menuPause.GetCurrentAnimatorStateInfo(0).IsName("pausemenuin") )
			{
				// Restart from pause: reset, resume, stop, then replay the player's entry
				// animation.
				menuPause.SetTrigger("pausemenuout");
				GameManager._this.ResetGame(true);
				GameManager._this.ResumeGame();
				GameManager._this.StopGame();
				LaunchEntryAnim();
			}
		}

	}

	public void RestartButtonEndGame()
	{
		if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("stageplayed"))
		{	
		
			GameManager.endGameManager.CloseEndGameMenu();
			GameManager._this.ResetGame(true);
			GameManager._this.StopGame();
			LaunchEntryAnim();
			
		}

	}

	public void PauseButton()
	{
		if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("stageplayed"))
		{

			// Pauses only when the pause menu is out, so repeated presses don't retrigger it.
			if(menuPause.GetCurrentAnimatorStateInfo(0).IsName("pausemenuout") || menuPause.GetCurrentAnimatorStateInfo(0).IsName("out"))
			{
				menuPause.SetTrigger("pausemenuin");
				GameManager._this.PauseGame();
			}
		}
	}
	
	void AudioWaveForm()
	{
		// Fills the buffer from channel 0 with a Hamming window; each band then sums seven
		// neighbouring bins, e.g. f2 covers bins 7 to 13, so only bins 0 to 97 are used.
		GameManager._this.music.GetSpectrumData(spectrum, 0, FFTWindow.Hamming);
		
		f1 = spectrum[0]+spectrum[1]+spectrum[2]+spectrum[3]+spectrum[4]+spectrum[5]+spectrum[6];
		f2 = spectrum[7]+spectrum[8]+spectrum[9]+spectrum[10]+spectrum[11]+spectrum[12]+spectrum[13];
		f3 = spectrum[14]+spectrum[15]+spectrum[16]+spectrum[17]+spectrum[18]+spectrum[19]+spectrum[20];
		f4 = spectrum[21]+spectrum[22]+spectrum[23]+spectrum[24]+spectrum[25]+spectrum[26]+spectrum[27];
		f5 = spectrum[28]+spectrum[29]+spectrum[30]+spectrum[31]+spectrum[32]+spectrum[33]+spectrum[34];
		f6 = spectrum[35]+spectrum[36]+spectrum[37]+spectrum[38]+spectrum[39]+spectrum[40]+spectrum[41];
		f7 = spectrum[42]+spectrum[43]+spectrum[44]+spectrum[45]+spectrum[46]+spectrum[47]+spectrum[48];
		f8 = spectrum[49]+spectrum[50]+spectrum[51]+spectrum[52]+spectrum[53]+spectrum[54]+spectrum[55];
		f9 = spectrum[56]+spectrum[57]+spectrum[58]+spectrum[59]+spectrum[60]+spectrum[61]+spectrum[62];
		f10 = spectrum[63]+spectrum[64]+spectrum[65]+spectrum[66]+spectrum[67]+spectrum[68]+spectrum[69];
		f11 = spectrum[70]+spectrum[71]+spectrum[72]+spectrum[73]+spectrum[74]+spectrum[75]+spectrum[76];
		f12 = spectrum[77]+spectrum[78]+spectrum[79]+spectrum[80]+spectrum[81]+spectrum[82]+spectrum[83];
		f13 = spectrum[84]+spectrum[85]+spectrum[86]+spectrum[87]+spectrum[88]+spectrum[89]+spectrum[90];
		f14 = spectrum[91]+spectrum[92]+spectrum[93]+spectrum[94]+spectrum[95]+spectrum[96]+spectrum[97];

	}

   public float[] GetSpectrumValue()
	{
		// A new array each call; index 0 holds f1 and index 13 holds f14.
		return new float[] {f1,f2,f3,f4,f5,f6,f7,f8,f9,f10,f11,f12,f13,f14};
	}

	public bool InMainMenu()
	{
		// True on the main menu and on the level-select screen.
		return myAnimator.GetCurrentAnimatorStateInfo(0).IsName("mainmenu") || myAnimator.GetCurrentAnimatorStateInfo(0).IsName("start");
	}

}

using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using Xunit;

/// <summary>
/// Playing a track: the lanes, the items, the attack, death and retry, the pause menu and the end
/// of the track, on the example's track 1 (and track 2 at the end).
/// </summary>
public class PlayTests : GameTest {

	Player Runner {
		get { return game.player; }
	}

	float X {
		get { return game.player.transform.position.x; }
	}

	/// <summary>
	/// Puts the player at x on its own height, as if it had run there.
	/// </summary>
	void MoveTo (float x) {
		Vector3 p = game.player.transform.position;
		game.player.transform.position = new Vector3(x, p.y, p.z);
	}

	/// <summary>
	/// Runs frames until the player reaches x (or gives up after a minute of play).
	/// </summary>
	void RunTo (float x) {
		for(int i = 0; i < 3600 && X < x; i++){
			host.Frame();
		}
	}

	/// <summary>
	/// The item of the current track with that name at about that x.
	/// </summary>
	static Transform Item (string name, float x) {
		Transform track = GameManager._this.GetCurrentLevel().transform;
		for(int i = 0; i < track.childCount; i++){
			Transform t = track.GetChild(i);
			if(t.name == name && Mathf.Abs(t.position.x - x) < 0.5f){
				return t;
			}
		}
		return null;
	}

	static string Money {
		get { return GameManager.moneyCollector.GetComponent<TextMesh>().text; }
	}

	/// <summary>
	/// The lane of each platform slot, e.g. "UMD" at the start.
	/// </summary>
	static string Lanes {
		get {
			string s = "";
			foreach(Platform p in GameManager.platformManager.Platforms){
				s += p.CurrentPlatformPosition.ToString()[0];
			}
			return s;
		}
	}

	static float Height (char lane) {
		return lane == 'U' ? PlatformManager.upInitialPosition.y : lane == 'M' ? PlatformManager.middleInitialPosition.y : PlatformManager.downInitialPosition.y;
	}

	static string Stars () {
		EndGameManager end = GameManager.endGameManager;
		string s = "";
		foreach(MeshRenderer star in new MeshRenderer[] { end.start1, end.start2, end.start3 }){
			s += star.material.color.Equals(end.successColor) ? "*" : "-";
		}
		return s;
	}

	LevelData Saved (int track) {
		XmlSerializer serializer = new XmlSerializer(typeof(LevelsData));
		using(FileStream stream = File.OpenRead(Path.Combine(dataPath, "levelsdata.xml"))){
			return ((LevelsData)serializer.Deserialize(stream)).levelsData[track];
		}
	}

	[Fact]
	public void KeysAndSwipesCycleTheLanesAndItemsFollowTheirPlatform () {
		Play(0);
		// A coin on each slot: 44 starts Up, 4 Middle, 60 Down.
		Transform[] coins = { Item("Coin", 44), Item("Coin", 4), Item("Coin", 60) };
		float[] start = { GameScene.Up, GameScene.Mid, GameScene.Down };
		System.Action<System.Action, string> step = (input, lanes) => {
			input();
			host.Wait(0.3f);
			Assert.Equal(lanes, Lanes);
			for(int i = 0; i < 3; i++){
				Assert.Equal(Height(lanes[i]), GameManager.platformManager.Platforms[i].GetPlatformPosition().y, 0.001f);
				Assert.Equal(Height(lanes[i]) + start[i] - Height("UMD"[i]), coins[i].position.y, 0.001f);
			}
		};
		// Inverted (the default): up brings the Up lane's platform down to the middle.
		step(() => host.Key(KeyCode.UpArrow), "MDU");
		step(() => host.Key(KeyCode.DownArrow), "UMD");
		step(() => host.Swipe(SwipeDirection.Up), "MDU");
		step(() => host.Swipe(SwipeDirection.Down), "UMD");
		MainMenu.controlinverted = false;
		step(() => host.Key(KeyCode.UpArrow), "DUM");
		step(() => host.Key(KeyCode.DownArrow), "UMD");
		step(() => host.Swipe(SwipeDirection.Up), "DUM");
		step(() => host.Swipe(SwipeDirection.Down), "UMD");
	}

	[Fact]
	public void CoinsCountTheJumperLiftsAndTheMusicTriggerSounds () {
		Play(0);
		Transform coin = Item("Coin", 4);
		float scale = coin.localScale.x;
		RunTo(5);
		Assert.Equal("1/9", Money);
		Assert.Equal(scale + 0.25f, coin.localScale.x, 3);
		Assert.Equal("moneyeatanim", coin.GetComponent<Animator>().currentState);
		RunTo(8);
		Assert.Equal("2/9", Money);

		float ground = Runner.transform.position.y;
		Transform jumper = Item("Jumper", 10);
		RunTo(9.5f);
		Assert.True(Runner.IsJumping());
		Assert.Equal("jump", jumper.GetComponent<Animator>().currentState);
		Assert.True(jumper.GetComponent<AudioSource>().isPlaying);
		RunTo(11.5f);
		Assert.True(Runner.transform.position.y > ground + 1);
		RunTo(14.5f);
		Assert.False(Runner.IsJumping());
		Assert.Equal(ground, Runner.transform.position.y, 0.001f);

		Transform sound = Item("Sound", 16);
		Assert.False(sound.GetComponent<AudioSource>().isPlaying);
		RunTo(15.5f);
		Assert.True(sound.GetComponent<AudioSource>().isPlaying);
		Assert.Same(sound.GetComponent<MusicItem>().music.sounds[0], sound.GetComponent<AudioSource>().clip);

		// A jump during a rise takes over from it: a pause then holds the player where it is.
		Runner.Jump(2);
		host.Wait(0.15f);
		Runner.Jump(2);
		host.Wait(0.1f);
		host.Click(ButtonType.BackButton);
		float y = Runner.transform.position.y;
		host.Wait(0.5f);
		Assert.Equal(y, Runner.transform.position.y);
	}

	[Fact]
	public void SpeedUpAddsSpeedForItsTimeOrForGood () {
		Play(0);
		MoveTo(17.2f);
		host.Wait(0.1f);
		Assert.Equal(12, Runner.GetCurrentSpeed());
		host.Wait(1);
		Assert.Equal(8, Runner.GetCurrentSpeed());

		Item("SpeedUp", 18).GetComponent<SpeedUpItem>().speedup.speedTime = 0;
		game.ResetGame(true);
		game.PlayGame();
		MoveTo(17.2f);
		host.Wait(1.5f);
		Assert.Equal(12, Runner.GetCurrentSpeed());
	}

	[Fact]
	public void GravityFlipsTheViewAndTheTwirlComesAndGoes () {
		Play(0);
		Camera cam = game.maincamera;
		RunTo(22.5f);
		Assert.True(cam.projectionMatrix[1, 1] > 0);
		RunTo(24);
		Assert.True(cam.projectionMatrix[1, 1] < 0);

		GameObject fx = null;
		for(int i = 0; i < cam.transform.childCount; i++){
			if(cam.transform.GetChild(i).name == "CameraEffect"){
				fx = cam.transform.GetChild(i).gameObject;
			}
		}
		RunTo(25.5f);
		Assert.False(fx.activeSelf);
		RunTo(26.5f);
		Assert.True(fx.activeSelf);
		Camera twirlCam = fx.GetComponent<Camera>();
		Assert.Equal(cam.orthographicSize, twirlCam.orthographicSize);
		Assert.Equal(cam.depth + 1, twirlCam.depth);
		Assert.Equal(CameraClearFlags.Depth, twirlCam.clearFlags);
		RunTo(30);
		Assert.True(fx.GetComponent<TwirlEffect>().angle > 10);
		// Standing past the range, the twirl eases out and its camera goes off.
		Runner.SetCurrentSpeed(0);
		host.Wait(5);
		Assert.False(fx.activeSelf);

		// A retry resets the view.
		Runner.DoDamage();
		host.Wait(0.6f);
		host.Key(KeyCode.Space);
		Assert.True(cam.projectionMatrix[1, 1] > 0);
	}

	[Fact]
	public void HintsShowAtTheirPlaceForTheirTime () {
		Play(0);
		SpriteRenderer hint = GameObject.Find("TextInfo").GetComponent<SpriteRenderer>();
		TextInfo info = hint.GetComponent<TextInfoItem>().textinfo;
		Assert.False(hint.enabled);
		RunTo(2);
		Assert.True(hint.enabled);
		Assert.Same(info.textinfos[0].sprite, hint.sprite);
		Transform cam = game.maincamera.transform;
		// Placed before the camera's own move of the frame: a frame's run behind.
		Assert.Equal(cam.position.x, hint.transform.position.x, 0.2f);
		Assert.Equal(cam.position.y + 3, hint.transform.position.y, 0.001f);
		host.Wait(1.9f);
		Assert.True(hint.enabled);
		host.Wait(0.2f);
		Assert.False(hint.enabled);
		RunTo(30);
		Assert.True(hint.enabled);
		Assert.Same(info.textinfos[1].sprite, hint.sprite);
	}

	[Fact]
	public void TeslaAndPoliceManHitOnTheMiddleLane () {
		Play(0);
		// The Up lane's platform comes to the middle and the tesla's goes down: it is passed.
		host.Key(KeyCode.UpArrow);
		host.Wait(0.3f);
		MoveTo(37);
		RunTo(42);
		Assert.Equal(GameState.Started, game.GameState);

		Animator police = Item("PoliceMan", 56).GetComponent<Animator>();
		RunTo(47.5f);
		Assert.Equal("empty", police.currentState);
		RunTo(48.5f);
		Assert.Equal("showup", police.currentState);
		host.Wait(1.5f);
		Assert.Equal("hit", police.currentState);
		Assert.Equal(GameState.Finished, game.GameState);
		Assert.InRange(X, 54, 56);

		// Retried from the start, the tesla's platform is in the middle again.
		host.Key(KeyCode.Space);
		Assert.Equal("UMD", Lanes);
		MoveTo(37);
		host.Wait(1);
		Assert.Equal(GameState.Finished, game.GameState);
		Assert.InRange(X, 38, 40);
	}

	[Fact]
	public void RocketsHitOnTheirLaneAndAnAttackDestroysTheBeatBox () {
		Play(0);
		// The Down lane's platform, with the rockets' markers, comes to the middle.
		host.Key(KeyCode.DownArrow);
		host.Wait(0.3f);
		MoveTo(66);
		host.Wait(1.6f);
		Assert.Equal(GameState.Finished, game.GameState);
		Assert.InRange(X, 72, 74);

		host.Key(KeyCode.Space);
		host.Key(KeyCode.DownArrow);
		host.Wait(0.3f);
		MoveTo(66);
		host.Wait(0.5f);
		host.Key(KeyCode.Space);
		host.Wait(0.7f);
		RocketBeatBoxScript beatBox = Item("RocketBeatBoxMarker", 74).GetComponentInChildren<RocketBeatBoxScript>();
		Assert.False(beatBox.GetComponent<SpriteRenderer>().enabled);
		Assert.True(beatBox.destroyEffect.isPlaying);
		Assert.Equal(GameState.Started, game.GameState);
		Assert.True(X > 75);

		Transform rocket = Item("RocketMarker", 84).GetComponentInChildren<RocketScript>().transform;
		Assert.True(rocket.GetComponent<SpriteRenderer>().enabled);
		Assert.True(rocket.position.x > 84);
		host.Wait(1.7f);
		Assert.Equal(GameState.Finished, game.GameState);
		Assert.InRange(X, 81, 84);
	}

	[Fact]
	public void BreakableGivesItsCoinsOnlyToAnAttack () {
		Play(0);
		host.Key(KeyCode.UpArrow);
		host.Wait(0.3f);
		MoveTo(42.6f);
		RunTo(46);
		Assert.Equal("1/9", Money);
		RunTo(49.5f);
		Assert.Equal("1/9", Money);

		MoveTo(43.4f);
		host.Key(KeyCode.Space);
		RunTo(49.5f);
		Assert.Equal("3/9", Money);
	}

	[Fact]
	public void AttackHurtsInItsWindowAndCoolsDown () {
		Play(0);
		host.Key(KeyCode.Space);
		host.Wait(Runner.attackCanDamageAfter - 0.05f);
		Assert.False(Runner.IsAttacking());
		host.Wait(0.1f);
		Assert.True(Runner.IsAttacking());
		host.Wait(Runner.attackdamageDuration - 0.1f);
		Assert.True(Runner.IsAttacking());
		host.Wait(0.1f);
		Assert.False(Runner.IsAttacking());

		// 0.67 s after the first: within attackCold (0.8), so no new attack.
		host.Key(KeyCode.Space);
		host.Wait(Runner.attackCanDamageAfter + 0.05f);
		Assert.False(Runner.IsAttacking());
		host.Key(KeyCode.Space);
		host.Wait(Runner.attackCanDamageAfter + 0.05f);
		Assert.True(Runner.IsAttacking());
	}

	[Fact]
	public void DeathStopsTheRunAndSpaceRetriesFromTheCheckpoint () {
		Play(0);
		// Where the track's background stood at each x of the player.
		Transform background = Object.FindObjectOfType<BackgroundLevel>().transform;
		System.Collections.Generic.Dictionary<float, float> backgroundAt = new System.Collections.Generic.Dictionary<float, float>();
		while(X < 35){
			backgroundAt[X] = background.position.x;
			host.Frame();
		}
		Assert.Equal("2/9", Money);
		// Past the checkpoint: another lane, a coin, then the police man hits and the camera shakes.
		host.Key(KeyCode.UpArrow);
		host.Wait(0.3f);
		RunTo(45);
		Assert.Equal("3/9", Money);
		while(game.GameState == GameState.Started){
			host.Frame();
		}
		float x = X;
		host.Frame();
		Assert.NotEqual(X + 5, game.maincamera.transform.position.x, 3);
		// The retry is offered once the hit has played; the player is knocked back, not running on.
		for(int i = 0; game.GameState != GameState.Finished && i < 120; i++){
			host.Frame();
		}
		Assert.Equal(GameState.Finished, game.GameState);
		Assert.True(game.spaceToRetry.activeSelf);
		Assert.Equal("space to retry", game.spaceToRetry.GetComponent<TextMesh>().text);
		Assert.True(X <= x);

		// Space on that very frame.
		host.Key(KeyCode.Space);
		host.Frame();
		Assert.Equal(GameState.Started, game.GameState);
		Assert.False(game.spaceToRetry.activeSelf);
		// Where the player met the checkpoint's box (x 33.5 to 34.5).
		Assert.InRange(X, 33, 33.5f);
		Assert.True(Runner.attempts.gameObject.activeSelf);
		Assert.Equal("Attempts 2", Runner.attempts.text.Trim());
		Assert.Equal("2/9", Money);
		Assert.Equal("UMD", Lanes);
		Assert.Equal(X + 5, game.maincamera.transform.position.x, 3);
		float checkpoint = backgroundAt[System.Linq.Enumerable.First(backgroundAt.Keys, k => k >= 33)];
		Assert.InRange(background.position.x, checkpoint - 0.15f, checkpoint + 0.15f);
		// It runs on from the checkpoint.
		host.Wait(0.6f);
		Assert.Equal(GameState.Started, game.GameState);
		Assert.InRange(X, 34, 38.5f);
	}

	[Fact]
	public void PauseMenuPausesResumesRestartsAndLeaves () {
		Play(0);
		Animator pause = GameManager.mainMenu.menuPause;
		RunTo(5);
		host.Click(ButtonType.BackButton);
		Assert.Equal("pausemenuin", pause.currentState);
		Assert.Equal(GameState.Paused, game.GameState);
		Assert.False(game.music.isPlaying);
		float x = X;
		Transform background = Object.FindObjectOfType<BackgroundLevel>().transform;
		float held = background.position.x;
		host.Wait(0.5f);
		Assert.Equal(x, X);
		Assert.Equal(held, background.position.x);

		host.Click(ButtonType.ResumeButton);
		Assert.Equal("pausemenuout", pause.currentState);
		Assert.Equal(GameState.Started, game.GameState);
		Assert.True(game.music.isPlaying);
		host.Wait(0.5f);
		Assert.True(X > x + 3);
		Assert.True(background.position.x > held + 1.5f);

		host.Click(ButtonType.BackButton);
		Assert.Equal(GameState.Paused, game.GameState);
		host.Click(ButtonType.RestartButton);
		host.Frame();
		Assert.Equal("pausemenuout", pause.currentState);
		Assert.Equal(GameState.Started, game.GameState);
		Assert.True(X < 1);
		Assert.InRange(background.position.x, 0, 0.3f);
		Assert.Equal("0/9", Money);

		host.Click(ButtonType.BackButton);
		host.Click(ButtonType.MainMenuButton);
		host.Frame();
		Assert.Equal("mainmenu", MenuState);
		Assert.Equal("pausemenuout", pause.currentState);
		Assert.Equal(GameState.Stoped, game.GameState);
		Assert.False(game.GetCurrentLevel().gameObject.activeSelf);
		Assert.False(GameManager.moneyCollector.GetComponent<MeshRenderer>().enabled);
	}

	[Fact]
	public void EndOfTrackGivesStarsSavesProgressAndGoesOn () {
		Play(0);
		MoveTo(95);
		host.Wait(0.7f);
		Assert.Equal(GameState.Stoped, game.GameState);
		host.Wait(4);
		EndGameManager end = GameManager.endGameManager;
		Assert.Equal("endgamemenuin", end.GetComponent<Animator>().currentState);
		Assert.Equal("*-*", Stars());
		Assert.Equal("0 / 9", end.moneyCollected.text);
		Assert.True(end.nextLevelButton.activeSelf);
		LevelData first = Saved(0);
		Assert.True(first.levelCompleted && first.perfecRun && !first.allMoneyCollected);
		Assert.True(Saved(1).levelUnlocked);

		host.Click(ButtonType.NextLevelEndGame);
		host.Frame();
		Assert.Equal(1, GameManager.lvlmanager.GetCurrentIndex());
		Assert.Equal(GameState.Started, game.GameState);
		Assert.Equal("0/3", Money);
		// One death on track 2, then all its coins.
		RunTo(10);
		Runner.DoDamage();
		host.Wait(0.6f);
		host.Key(KeyCode.Space);
		RunTo(30);
		host.Wait(4.2f);
		Assert.Equal("**-", Stars());
		Assert.Equal("3 / 3", end.moneyCollected.text);
		Assert.False(end.nextLevelButton.activeSelf);
		LevelData second = Saved(1);
		Assert.True(second.levelCompleted && second.allMoneyCollected && !second.perfecRun);
		Assert.Equal(3, second.moneyCollected);
		Assert.True(Saved(0).perfecRun);
	}

	[Fact]
	public void EndOfTrackRestartsOrGoesToTheMainMenu () {
		Play(0);
		Animator end = GameManager.endGameManager.GetComponent<Animator>();
		MoveTo(95);
		host.Wait(4.8f);
		host.Click(ButtonType.RestartButtonEndGame);
		host.Frame();
		Assert.Equal("endgameout", end.currentState);
		Assert.Equal(GameState.Started, game.GameState);
		Assert.True(X < 1);
		Assert.Equal("0/9", Money);

		MoveTo(95);
		host.Wait(4.8f);
		Assert.Equal("endgamemenuin", end.currentState);
		host.Click(ButtonType.MainMenuButtonEndGame);
		host.Frame();
		Assert.Equal("endgameout", end.currentState);
		Assert.Equal("mainmenu", MenuState);
		Assert.False(game.GetCurrentLevel().gameObject.activeSelf);
	}
}

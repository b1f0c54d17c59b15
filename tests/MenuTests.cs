/*
 * Each test starts from the scene GameTest built, drives it through host clicks, keys, swipes,
 * frames and timed waits, and then checks the static GameManager objects, the main menu Animator's
 * state and the text from host.Show. Checks that depend on an animation come after a wait: 1.2 s
 * once the cards open and 0.6 s after each track change. The helpers read a track's music clip,
 * the spectrum bar heights and the menu background's texture offset.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The menus around the tracks: start-up, track select, options, the start of a run, the saved
/// progress, the spectrum bars and the menu background.
/// </summary>
public class MenuTests : GameTest {

	static MainMenu Menu {
		get { return GameManager.mainMenu; }
	}

	/// <summary>
	/// Tests compare this clip by reference with the music source's clip to tell which track is
	/// previewing.
	/// </summary>
	static AudioClip TrackMusic (int index) {
		return GameManager.lvlmanager.GetLevel(index).levelmusic;
	}

	static float[] Bars () {
		Transform[] bars = Object.FindObjectOfType<LevelUIWave>().samplesTransform;
		float[] heights = new float[bars.Length];
		for(int i = 0; i < bars.Length; i++){
			heights[i] = bars[i].localScale.y;
		}
		return heights;
	}

	/// <summary>
	/// Scrolling shows as this offset growing.
	/// </summary>
	static float BackgroundOffset () {
		return GameObject.Find("MenuBackground").GetComponent<MeshRenderer>().materials[0].mainTextureOffset.x;
	}

	[Fact]
	public void StartUpLoadsTracksByIndexOnTheMainMenuWithOnlyTrackOneUnlocked () {
		// A current index of -1 means no track has been played yet.
		Assert.Equal(2, LevelManager.levelcount);
		Assert.Equal(0, GameManager.lvlmanager.GetLevel(0).index);
		Assert.Equal(1, GameManager.lvlmanager.GetLevel(1).index);
		Assert.Equal(-1, GameManager.lvlmanager.GetCurrentIndex());

		Assert.Equal("mainmenu", MenuState);
		Assert.Equal(GameState.Initiated, game.GameState);
		Assert.False(Menu.levelNumber.gameObject.activeSelf);
		Assert.False(GameManager.moneyCollector.GetComponent<MeshRenderer>().enabled);

		Assert.True(game.levelsData.levelsData[0].levelUnlocked);
		Assert.False(game.levelsData.levelsData[1].levelUnlocked);
	}

	[Fact]
	public void TrackSelectOpensTheCardsAndMovesBetweenTracksWithinBothEnds () {
		// The menu state changes on the click itself, and both cards show before any wait.
		host.Click(ButtonType.StartButton);
		Assert.Equal("start", MenuState);
		Assert.Contains(" cards=open:---,locked:--- ", host.Show());
		host.Wait(1.2f);
		Assert.Equal("Track-1", Menu.levelNumber.text);
		Assert.Same(TrackMusic(0), game.music.clip);
		Assert.True(game.music.isPlaying);
		// Arrow child 1 is hidden while the first track is shown.
		Assert.False(Menu.arrows.GetChild(1).gameObject.activeSelf);

		// Each move: the input, then the track it shows.
		(System.Action input, int track)[] moves = {
			(() => host.Key(KeyCode.RightArrow), 1),
			(() => host.Key(KeyCode.RightArrow), 1),
			(() => host.Swipe(SwipeDirection.Right), 0),
			(() => host.Swipe(SwipeDirection.Right), 0),
			(() => host.Swipe(SwipeDirection.Left), 1),
			(() => host.Key(KeyCode.LeftArrow), 0),
		};
		// Right arrow and left swipe move up a track, left arrow and right swipe move down, and a
		// move past either end changes nothing: the second RightArrow, already on track 2, still
		// expects Track-2.
		foreach((System.Action input, int track) in moves){
			input();
			host.Wait(0.6f);
			Assert.Equal("Track-" + (track + 1), Menu.levelNumber.text);
			Assert.Same(TrackMusic(track), game.music.clip);
			Assert.True(game.music.isPlaying);
			Assert.Equal(track == 0, !Menu.arrows.GetChild(1).gameObject.activeSelf);
			Assert.Equal(track == 1, !Menu.arrows.GetChild(0).gameObject.activeSelf);
		}

		host.Click(ButtonType.BackButton);
		Assert.Equal("mainmenu", MenuState);
		Assert.False(game.music.isPlaying);
		Assert.DoesNotContain(" cards=", host.Show());

		// Return on the main menu opens the cards just as the Start button does.
		host.Key(KeyCode.Return);
		Assert.Equal("start", MenuState);
		Assert.Contains(" cards=open:---,locked:--- ", host.Show());
	}

	[Fact]
	public void OptionsShowTheirScreensMuteTheSoundAndInvertTheControl () {
		host.Click(ButtonType.OptionButton);
		Assert.Equal("option", MenuState);

		host.Click(ButtonType.SoundButton);
		Assert.False(MainMenu.sound);
		Assert.Equal(0, AudioListener.volume);
		host.Wait(0.5f);
		// The sound button's turn to 180 degrees on x has finished within 0.5 s.
		Assert.Equal(180, Menu.soundButton.localRotation.eulerAngles.x, 3);

		host.Click(ButtonType.ControlButton);
		Assert.False(MainMenu.controlinverted);

		// On the credit screen both buttons still toggle, bringing the static settings back to
		// their start values.
		host.Click(ButtonType.CreditButton);
		Assert.Equal("credit", MenuState);
		host.Click(ButtonType.SoundButton);
		Assert.True(MainMenu.sound);
		Assert.Equal(1, AudioListener.volume);
		host.Click(ButtonType.ControlButton);
		Assert.True(MainMenu.controlinverted);

		host.Click(ButtonType.BackButton);
		Assert.Equal("mainmenu", MenuState);
	}

	[Fact]
	public void PlayStartsAnUnlockedTrackAfterTheEntryAnimationButNotALockedOne () {
		// Play(1) lands on the locked second track, so its Return leaves the menu on start and no
		// track becomes current.
		Play(1);
		Assert.Equal("start", MenuState);
		Assert.Equal(GameState.Initiated, game.GameState);
		Assert.Equal(-1, GameManager.lvlmanager.GetCurrentIndex());

		host.Key(KeyCode.LeftArrow);
		host.Wait(0.6f);
		// Return on track 1 plays it at once, but the run starts only after the entry animation.
		host.Key(KeyCode.Return);
		Assert.Equal("stageplayed", MenuState);
		Assert.Equal(0, GameManager.lvlmanager.GetCurrentIndex());
		Assert.NotEqual(GameState.Started, game.GameState);

		host.Wait(0.1f);
		Assert.Equal(GameState.Started, game.GameState);
		Assert.Equal("run", game.player.GetComponent<Animator>().currentState);
		float x = game.player.transform.position.x;
		host.Wait(0.25f);
		// About 2 units in 0.25 s, 8 a second, with the camera kept 5 units ahead.
		Assert.Equal(x + 2, game.player.transform.position.x, 1);
		Assert.Equal(game.player.transform.position.x + 5, game.maincamera.transform.position.x, 3);
		Assert.True(GameManager.moneyCollector.GetComponent<MeshRenderer>().enabled);
		Assert.Equal("0/9", GameManager.moneyCollector.GetComponent<TextMesh>().text);
	}

	[Fact]
	public void ANewStartShowsTheProgressSavedByAFinishedTrack () {
		Play(0);
		// Straight to the ending line: finished on the first attempt with no money.
		game.player.transform.position = new Vector3(99, game.player.transform.position.y, 0);
		host.Wait(4.5f);

		// The scene is rebuilt on the same save folder, so track 2's unlock can only come from
		// what the finished run saved.
		Start();
		Assert.True(game.levelsData.levelsData[1].levelUnlocked);
		host.Key(KeyCode.Return);
		// Completed and perfect, not all the money; the second track open.
		Assert.Contains(" cards=open:*-*,open:--- ", host.Show());
	}

	[Fact]
	public void SpectrumBarsFollowThePreviewMusic () {
		// One frame after Return the music has not started, so every bar rests at 0.1.
		host.Key(KeyCode.Return);
		host.Frame();
		Assert.False(game.music.isPlaying);
		Assert.All(Bars(), h => Assert.Equal(0.1f, h));

		// Track 1 plays a 440 Hz tone and track 2 a 660 Hz one: the tallest bar moves up the bands.
		host.Wait(1.2f);
		Assert.True(game.music.isPlaying);
		int first = Tallest();
		Assert.True(Bars()[first] > 0.2f);
		host.Key(KeyCode.RightArrow);
		host.Wait(0.6f);
		Assert.True(Tallest() > first);
	}

	int Tallest () {
		float[] bars = Bars();
		// The first bar of greatest height wins a tie.
		return System.Array.IndexOf(bars, bars.Max());
	}

	[Fact]
	public void MenuBackgroundScrollsOnlyWhileTheGameIsNotStarted () {
		float offset = BackgroundOffset();
		host.Wait(0.5f);
		// 0.05 in 0.5 s is a scroll of 0.1 a second; it holds during a run and resumes on pause.
		Assert.Equal(offset + 0.05f, BackgroundOffset(), 3);

		Play(0);
		Assert.Equal(GameState.Started, game.GameState);
		offset = BackgroundOffset();
		host.Wait(0.5f);
		Assert.Equal(offset, BackgroundOffset());

		host.Click(ButtonType.BackButton);
		Assert.Equal(GameState.Paused, game.GameState);
		offset = BackgroundOffset();
		host.Wait(0.5f);
		Assert.Equal(offset + 0.05f, BackgroundOffset(), 3);
	}
}

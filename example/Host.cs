/*
 * Drives the engine for a text interface. Each input method sets the engine's key, mouse or touch
 * input and then steps frames of FrameTime. Run parses one command, performs it and returns Show's
 * summary. Show reads the GameManager statics and MainMenu's private card array, so it works only
 * on a scene built by GameScene once GameManager has set those statics.
 */
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Drives a scene built by GameScene: runs frames of 1/60 s, feeds keys, clicks and swipes, and
/// tells in one line what the game shows.
/// </summary>
public class Host {

	public const float FrameTime = 1f / 60;

	public void Frame () {
		Engine.Frame(FrameTime);
	}

	public void Wait (float seconds) {
		// Rounds to whole frames: wait 1 runs 60 frames, while wait 0.005 or a negative time runs
		// none.
		for(int i = (int)Math.Round(seconds / FrameTime); i > 0; i--){
			Frame();
		}
	}

	public void Key (KeyCode key) {
		Engine.PressKey(key);
		Frame();
	}

	/// <summary>
	/// Mouse down on the button's object for one frame, then up for one frame. A hidden button
	/// is not clicked.
	/// </summary>
	public void Click (ButtonType button) {
		// GameScene names each button after its ButtonType, and Unity's GameObject.Find skips
		// inactive objects, so a hidden button gives null.
		GameObject b = GameObject.Find(button.ToString());
		if(b == null){
			return;
		}
		Engine.SetMouse(ScreenPoint(b), true, true, false);
		Frame();
		// The screen point is recomputed for the release, since the camera can move during the
		// first frame.
		Engine.SetMouse(ScreenPoint(b), false, false, true);
		Frame();
	}

	Vector3 ScreenPoint (GameObject g) {
		return GameManager._this.maincamera.WorldToScreenPoint(g.transform.position);
	}

	/// <summary>
	/// A touch drag of 100 pixels from the middle of the screen, where no button is.
	/// </summary>
	public void Swipe (SwipeDirection dir) {
		Vector2 from = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
		Vector2 to = from;
		switch(dir){
		case SwipeDirection.Left:
			to.x -= 100;
			break;
		case SwipeDirection.Right:
			to.x += 100;
			break;
		case SwipeDirection.Up:
			to.y += 100;
			break;
		case SwipeDirection.Down:
			to.y -= 100;
			break;
		}
		// Three frames: the touch begins at the centre, moves 100 pixels, and ends where it moved
		// to.
		Finger(TouchPhase.Began, from);
		Finger(TouchPhase.Moved, to);
		Finger(TouchPhase.Ended, to);
	}

	void Finger (TouchPhase phase, Vector2 position) {
		Touch t = new Touch();
		t.phase = phase;
		t.position = position;
		Engine.SetTouches(t);
		Frame();
	}

	public string Show () {
		GameManager gm = GameManager._this;
		MainMenu menu = GameManager.mainMenu;
		Player player = gm.player;
		string s = "menu=" + menu.GetComponent<Animator>().currentState;
		if(menu.levelNumber.gameObject.activeSelf){
			s += " label=" + menu.levelNumber.text;
		}
		// MainMenu keeps its cards in a private field, read here by reflection; they are listed
		// only while the first card is active.
		Transform[] cards = (Transform[])typeof(MainMenu).GetField("levelui", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(menu);
		if(cards != null && cards.Length > 0 && cards[0].gameObject.activeSelf){
			s += " cards=";
			for(int i = 0; i < cards.Length; i++){
				LevelUIStar card = cards[i].GetComponent<LevelUIStar>();
				Material[] m = card.meshRenderer.materials;
				s += (i > 0 ? "," : "") + (card.lockUI.enabled ? "locked:" : "open:");
				// Stars are read from material slots 1, 2 and 0 in that order, so a card reads
				// like open:*-- .
				s += Star(m[1].color, card.successColor) + Star(m[2].color, card.successColor) + Star(m[0].color, card.successColor);
			}
		}
		s += " game=" + gm.GameState + " track=" + GameManager.lvlmanager.GetCurrentIndex();
		s += " x=" + player.transform.position.x.ToString("0.00", CultureInfo.InvariantCulture) + (player.IsJumping() ? " jumping" : "");
		s += " lanes=";
		foreach(Platform p in GameManager.platformManager.Platforms){
			// One character per platform: the first character of its position name, or '-' where
			// the platform is missing or destroyed.
			s += p ? p.CurrentPlatformPosition.ToString()[0] : '-';
		}
		if(GameManager.moneyCollector.GetComponent<MeshRenderer>().enabled){
			s += " money=" + GameManager.moneyCollector.GetComponent<TextMesh>().text;
		}
		Transform camera = gm.maincamera.transform;
		// With the camera at height 0 and size 7, the attempts text counts only below y 7, the top
		// edge of the view.
		if(player.attempts.gameObject.activeSelf && player.attempts.transform.position.y < camera.position.y + gm.maincamera.orthographicSize){
			s += " attempts=\"" + player.attempts.text.Trim() + "\"";
		}
		s += " pause=" + menu.menuPause.currentState;
		EndGameManager end = GameManager.endGameManager;
		if(end.gameObject.activeSelf){
			s += " end=" + end.GetComponent<Animator>().currentState + " stars=";
			s += Star(end.start1.material.color, end.successColor) + Star(end.start2.material.color, end.successColor) + Star(end.start3.material.color, end.successColor);
			s += end.moneyCollected.text.Length > 0 ? " " + end.moneyCollected.text : "";
		}else{
			s += " end=off";
		}
		s += " sound=" + (MainMenu.sound ? "on" : "off") + " control=" + (MainMenu.controlinverted ? "inverted" : "normal");
		return s;
	}

	static string Star (Color c, Color success) {
		// Exact match on red, green and blue; alpha is ignored.
		return c.r == success.r && c.g == success.g && c.b == success.b ? "*" : "-";
	}

	/// <summary>
	/// One typed command: key NAME, click BUTTON, swipe up|down|left|right, wait SECONDS, show.
	/// </summary>
	public string Run (string line) {
		// Splits on any whitespace; words after the second are ignored.
		string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		string arg = w.Length > 1 ? w[1] : "";
		switch(w.Length > 0 ? w[0] : ""){
		case "key":
			KeyCode key;
			// Names match without regard to case, and Enum.TryParse also accepts numbers, so key
			// 32 passes.
			if(!Enum.TryParse(arg, true, out key)){
				return "no key " + arg;
			}
			Key(key);
			break;
		case "click":
			ButtonType button;
			if(!Enum.TryParse(arg, true, out button)){
				return "no button " + arg;
			}
			// Reports a hidden button instead of letting Click return silently.
			if(GameObject.Find(button.ToString()) == null){
				return button + " is hidden";
			}
			Click(button);
			break;
		case "swipe":
			SwipeDirection dir;
			if(!Enum.TryParse(arg, true, out dir)){
				return "swipe up, down, left or right";
			}
			Swipe(dir);
			break;
		case "wait":
			float seconds;
			// Invariant culture, so the dot is always the decimal point.
			if(!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)){
				return "wait SECONDS";
			}
			Wait(seconds);
			break;
		case "show":
			break;
		default:
			return "unknown command '" + line.Trim() + "': key NAME, click BUTTON, swipe DIR, wait SECONDS, show";
		}
		return Show();
	}
}

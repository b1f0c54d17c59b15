/*
 * Assembles the whole game in code and returns its GameManager. Build makes the camera, music,
 * player and manager first, then the buttons, menus, platform, level and gesture managers, the
 * money counter, the end screen and the two track prefabs. The button objects are made once, in an
 * array indexed by ButtonType. BuildMenu and BuildEndGame both take buttons from it, and
 * BuildEndGame moves some of them. Make places objects in world coordinates and UI places them in
 * the camera's space; the other helpers supply the components and sounds the builders share.
 */
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Builds in code what Unity's scene and prefabs would hold: the camera, the menus, the buttons,
/// the managers and the player, and two track prefabs under Resources "Levels". Art is blank.
/// </summary>
public static class GameScene {

	// Start heights of items on the three platform slots: Up, Middle and Down.
	public const float Up = 2.43f, Mid = -0.9f, Down = -4.23f;

	/// <summary>
	/// Wires each object into the fields its script reads, so no scene file is needed; the player
	/// is built before the manager, which keeps a reference to it.
	/// </summary>
	public static GameManager Build (string dataPath) {
		Engine.Clear();
		// A null path, which Program passes when given no argument, leaves the persistent data
		// path, and so the save file's folder, as it was.
		if(dataPath != null){
			Application.persistentDataPath = dataPath;
		}

		// The camera looks at the player from 5 units ahead; the buttons ride along as its children.
		GameObject cam = new GameObject("Main Camera");
		// CameraScript takes its x offset and height from this start place against the player at x
		// 0, so it keeps the camera 5 units ahead at height 0.
		cam.transform.position = new Vector3(5, 0, -10);
		Camera camera = cam.AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 7;
		CameraScript cameraScript = cam.AddComponent<CameraScript>();

		GameObject music = new GameObject("Music");
		AudioSource musicSource = music.AddComponent<AudioSource>();
		music.AddComponent<AudioHighPassFilter>();
		GameObject spaceToRetry = new GameObject("SpaceToRetry");
		spaceToRetry.AddComponent<TextMesh>().text = "space to retry";

		Player player = BuildPlayer();

		GameObject gm = new GameObject("GameManager");
		GameManager manager = gm.AddComponent<GameManager>();
		manager.player = player;
		manager.maincamera = camera;
		manager.cameraScript = cameraScript;
		manager.music = musicSource;
		manager.spaceToRetry = spaceToRetry;

		// Each button sits at the index of its ButtonType value, which the later builders use to
		// pick the sound, control and end-screen buttons.
		GameObject[] buttons = BuildButtons(cam.transform);
		BuildMenu(buttons);

		GameObject platforms = new GameObject("PlatformManager");
		PlatformManager pm = platforms.AddComponent<PlatformManager>();
		GameObject ground = new GameObject("Ground");
		ground.AddComponent<SpriteRenderer>();
		ground.AddComponent<Ground>();
		Engine.MakeAsset(ground);
		// The ground object is made an asset and handed to the platform manager as its prefab.
		pm.groundPrefab = ground;
		pm.platformSprites = new Sprite[] { new Sprite(), new Sprite(), new Sprite() };
		pm.switchTime = 0.2f;
		pm.switchEaseType = EaseType.EaseOutQuad;
		new GameObject("LevelManager").AddComponent<LevelManager>();
		new GameObject("GestureManager").AddComponent<GestureManager>();

		GameObject money = UI("MoneyCollector", cam.transform, -11, 4);
		money.AddComponent<MoneyCollector>();
		// UI positions are local, so the icon sits 1 unit left of the money counter, which itself
		// sits at camera-local (-11, 4).
		UI("MoneyIcon", money.transform, -1, 0).AddComponent<SpriteRenderer>();

		BuildEndGame(cam.transform, buttons);

		// The track with index 1 comes first, so that only the sort by index puts it second.
		BuildTrack2();
		BuildTrack1();
		return manager;
	}

	/// <summary>
	/// Sets the world position after parenting, so x and y are world coordinates wherever the
	/// parent is.
	/// </summary>
	static GameObject Make (string name, Transform parent, float x, float y) {
		GameObject g = new GameObject(name);
		if(parent != null){
			g.transform.parent = parent;
		}
		g.transform.position = new Vector3(x, y, 0);
		return g;
	}

	/// <summary>
	/// A child of the camera, placed in front of it in its own space.
	/// </summary>
	static GameObject UI (string name, Transform cam, float x, float y) {
		GameObject g = new GameObject(name);
		g.transform.parent = cam;
		g.transform.localPosition = new Vector3(x, y, 5);
		return g;
	}

	/// <summary>
	/// Starts the animator in the given state; callers fill its table, pairing a trigger with a
	/// state, as play with stageplayed, and a state with an event name, as stageplayed with
	/// LaunchEntryAnim.
	/// </summary>
	static Animator Anim (GameObject g, string first) {
		Animator a = g.AddComponent<Animator>();
		a.table = new AnimatorTable { defaultState = first };
		return a;
	}

	static ParticleSystem Particles (string name, Transform parent) {
		return Make(name, parent, 0, 0).AddComponent<ParticleSystem>();
	}

	static MeshRenderer Mesh (GameObject g, int materials) {
		MeshRenderer r = g.AddComponent<MeshRenderer>();
		Material[] m = new Material[materials];
		for(int i = 0; i < materials; i++){
			m[i] = new Material();
		}
		r.sharedMaterials = m;
		return r;
	}

	/// <summary>
	/// Half-amplitude mono sine at 8000 samples a second; the count truncates rate times seconds,
	/// so a 0.2 s ding has 1600 samples and a 30 s tune 240000.
	/// </summary>
	static AudioClip Tone (string name, float hz, float seconds) {
		int rate = 8000;
		int n = (int)(rate * seconds);
		float[] data = new float[n];
		for(int i = 0; i < n; i++){
			data[i] = 0.5f * Mathf.Sin(2 * Mathf.PI * hz * i / rate);
		}
		AudioClip clip = AudioClip.Create(name, n, 1, rate, false);
		clip.SetData(data, 0);
		return clip;
	}

	static Player BuildPlayer () {
		GameObject g = Make("Player", null, 0, PlatformManager.middleInitialPosition.y - 0.35f);
		// BreakableItem and BeatBoxMoneyItem react only to colliders tagged Player, so this tag
		// lets the player break them.
		g.tag = "Player";
		g.AddComponent<BoxCollider2D>().size = Vector2.one;
		Animator a = Anim(g, "idle");
		a.table.events.Add("entry", "PlayGame");
		a.table.events.Add("hit", "Dead");
		// The hit clip lasts as long as the knock-back; its Dead event comes at its end.
		a.table.lengths.Add("hit", 0.5f);
		Player player = g.AddComponent<Player>();
		player.jumpTime = 0.6f;
		player.flashEffect = Particles("Flash Effect", g.transform);
		player.hightSpeedParticle = Particles("High Speed", g.transform);
		GameObject attempts = new GameObject("Attempts");
		player.attempts = attempts.AddComponent<TextMesh>();
		// The attempts text is a separate asset, not a child of the player; Host.Show prints it
		// only while it is active and below the top of the view.
		Engine.MakeAsset(attempts);
		return player;
	}

	/// <summary>
	/// One clickable object per button kind, in two rows at the top and bottom of the view.
	/// </summary>
	static GameObject[] BuildButtons (Transform cam) {
		// Sized by the value of NextLevelEndGame plus one, so every ButtonType from 0 up to it
		// gets an object; this holds only if it is the last value.
		GameObject[] buttons = new GameObject[(int)ButtonType.NextLevelEndGame + 1];
		for(int i = 0; i < buttons.Length; i++){
			ButtonType type = (ButtonType)i;
			// Eight columns 3 units apart, from x -10.5 to 10.5, with the first eight buttons on
			// top and the rest below: index 9 goes to (-7.5, -5.5).
			GameObject b = UI(type.ToString(), cam, -10.5f + (i % 8) * 3, i < 8 ? 5.5f : -5.5f);
			b.tag = "Button";
			b.AddComponent<BoxCollider>().size = new Vector3(2, 1, 1);
			b.AddComponent<Buttons>().Button = type;
			buttons[i] = b;
		}
		return buttons;
	}

	static void BuildMenu (GameObject[] buttons) {
		GameObject g = new GameObject("MainMenu");
		Animator a = Anim(g, "mainmenu");
		foreach(string s in new string[] { "start", "option", "credit" }){
			a.table.triggers.Add(s, s);
		}
		a.table.triggers.Add("play", "stageplayed");
		a.table.triggers.Add("backtomainmenu", "mainmenu");
		a.table.events.Add("stageplayed", "LaunchEntryAnim");
		MainMenu menu = g.AddComponent<MainMenu>();
		menu.levelUIPosition = Make("LevelUIPosition", null, 5, 0).transform;
		menu.marge = 20;
		menu.swipeEaseAnimTime = 0.5f;

		GameObject pause = new GameObject("PauseMenu");
		Animator p = Anim(pause, "out");
		p.table.triggers.Add("pausemenuin", "pausemenuin");
		p.table.triggers.Add("pausemenuout", "pausemenuout");
		menu.menuPause = p;

		// The track card: stars in material slots 0 to 2 and a lock beside them.
		GameObject card = new GameObject("LevelUI");
		LevelUIStar star = card.AddComponent<LevelUIStar>();
		star.successColor = Color.yellow;
		star.notSuccessColor = Color.gray;
		star.meshRenderer = Mesh(card, 3);
		star.lockUI = Mesh(Make("Lock", card.transform, 0, 0), 1);
		Engine.MakeAsset(card);
		menu.levelUI = card;

		GameObject number = Make("LevelNumber", null, 5, -3);
		menu.levelNumber = number.AddComponent<TextMesh>();
		GameObject arrows = Make("Arrows", null, 5, 0);
		arrows.AddComponent<Animation>();
		// Make uses world positions, so the arrows sit 4 units either side of x 5, not offset from
		// their parent.
		Make("ArrowRight", arrows.transform, 9, 0);
		Make("ArrowLeft", arrows.transform, 1, 0);
		menu.arrows = arrows.transform;

		menu.soundButton = buttons[(int)ButtonType.SoundButton].transform;
		menu.controlButton = buttons[(int)ButtonType.ControlButton].transform;

		GameObject wave = Make("LevelUIWave", null, 5, 3);
		LevelUIWave w = wave.AddComponent<LevelUIWave>();
		w.mat = new Material();
		w.samplesTransform = new Transform[14];
		for(int i = 0; i < 14; i++){
			w.samplesTransform[i] = Make("Bar" + i, wave.transform, i * 0.5f, 3).transform;
		}

		GameObject background = Make("MenuBackground", null, 5, 0);
		background.AddComponent<UVAnimator>().speed = 0.1f;
		background.GetComponent<MeshRenderer>().sharedMaterials = new Material[] { new Material() };
	}

	static void BuildEndGame (Transform cam, GameObject[] buttons) {
		// The end screen and its stage-complete banner are both children of the camera, at
		// camera-local (0, 0) and (0, 2).
		GameObject g = UI("EndGame", cam, 0, 0);
		Animator a = Anim(g, "out");
		a.table.triggers.Add("endgamein", "endgamemenuin");
		EndGameManager end = g.AddComponent<EndGameManager>();
		GameObject complete = UI("StageComplete", cam, 0, 2);
		end.endgameStageComplete = Anim(complete, "closed");
		end.successColor = Color.yellow;
		end.notsuccessColor = Color.gray;
		end.start1 = Mesh(UI("Star1", g.transform, -2, 1), 1);
		end.start2 = Mesh(UI("Star2", g.transform, 0, 1), 1);
		end.start3 = Mesh(UI("Star3", g.transform, 2, 1), 1);
		// The end screen's buttons show and hide with it.
		for(int i = (int)ButtonType.RestartButtonEndGame; i <= (int)ButtonType.NextLevelEndGame; i++){
			// This needs the end-screen ButtonType values to be contiguous. Once the end screen is
			// inactive, GameObject.Find misses these buttons and Host reports them hidden.
			buttons[i].transform.parent = g.transform;
		}
		end.nextLevelButton = buttons[(int)ButtonType.NextLevelEndGame];
		end.moneyCollected = UI("EndMoney", g.transform, 0, -1).AddComponent<TextMesh>();
	}

	/// <summary>
	/// Index 0 gives the backdrop name Background1 and the resource path
	/// BackgroundLevels/Background1; the music is a 30 s tone at the given pitch.
	/// </summary>
	static GameObject Track (string name, int index, float endingLine, float speed, float hz) {
		GameObject g = new GameObject(name);
		Level level = g.AddComponent<Level>();
		level.index = index;
		level.endingLine = endingLine;
		level.initialspeed = speed;
		level.levelmusic = Tone(name, hz, 30);
		level.backgroundLevelPrefabName = "Background" + (index + 1);
		GameObject bg = new GameObject(level.backgroundLevelPrefabName);
		bg.AddComponent<BackgroundLevel>().speed = 4;
		Engine.MakeAsset(bg);
		Engine.AddResource("BackgroundLevels/" + bg.name, bg);
		return g;
	}

	static void Register (GameObject track) {
		Engine.MakeAsset(track);
		Engine.AddResource("Levels/" + track.name, track);
	}

	/// <summary>
	/// An item: a direct child of the track with a trigger box.
	/// </summary>
	static GameObject Item (GameObject track, string name, float x, float y) {
		GameObject g = Make(name, track.transform, x, y);
		BoxCollider2D box = g.AddComponent<BoxCollider2D>();
		box.size = Vector2.one;
		// Triggers report overlaps without pushing the player; the item wrappers act in
		// OnTriggerEnter2D.
		box.isTrigger = true;
		return g;
	}

	static void Coin (GameObject track, float x, float y, ParticleSystem impact, AudioClip sound) {
		GameObject g = Item(track, "Coin", x, y);
		Anim(g, "moneyidleanim");
		MoneyItem m = g.AddComponent<MoneyItem>();
		m.money.audio = g.AddComponent<AudioSource>();
		m.money.moneySound = new AudioClip[] { sound };
		m.money.impact = impact;
	}

	static ParticleSystem Impact () {
		ParticleSystem impact = Particles("CoinImpact", null);
		Engine.MakeAsset(impact.gameObject);
		return impact;
	}

	/// <summary>
	/// Track 1, at 8 units a second from x 0. Slot 1 (Middle) runs to the tesla at 40, slot 0 (Up)
	/// to the police man at 56, slot 2 (Down) to the rocket at 84, then slot 1 again to the end.
	/// </summary>
	static void BuildTrack1 () {
		GameObject t = Track("Track1", 0, 100, 8, 440);
		ParticleSystem impact = Impact();
		AudioClip ding = Tone("Ding", 880, 0.2f);

		GameObject info = Item(t, "TextInfo", 0, Up);
		info.AddComponent<SpriteRenderer>();
		TextInfo ti = info.AddComponent<TextInfoItem>().textinfo;
		ti.camOffset = new Vector2(0, 3);
		ti.textinfos = new TextInfoAttributes[] {
			new TextInfoAttributes { sprite = new Sprite(), xPosition = 2, showTime = 2 },
			new TextInfoAttributes { sprite = new Sprite(), xPosition = 30, showTime = 2 },
		};

		Coin(t, 4, Mid, impact, ding);
		Coin(t, 7, Mid, impact, ding);

		GameObject jumper = Item(t, "Jumper", 10, Mid);
		Anim(jumper, "idle");
		jumper.AddComponent<AudioSource>().clip = ding;
		jumper.AddComponent<JumperItem>().jumper.height = 2;

		GameObject sound = Item(t, "Sound", 16, Mid);
		sound.AddComponent<MusicItem>().music.sounds = new AudioClip[] { ding };

		SpeedUp speed = Item(t, "SpeedUp", 18, Mid).AddComponent<SpeedUpItem>().speedup;
		speed.speedPlus = 4;
		speed.speedTime = 1;

		Item(t, "Gravity", 24, Mid).AddComponent<GravityItem>();

		CameraEffect fx = Item(t, "Twirl", 26, Mid).AddComponent<CameraEffectItem>().cameraEffect;
		fx.lerp = 2;
		fx.angle = 60;
		fx.radius = new Vector2(0.5f, 0.5f);
		fx.center = new Vector2(0.5f, 0.5f);
		fx.effectEndDistance = 4;

		// The only checkpoint, placed before the tesla, the police man and the rockets.
		GameObject check = Item(t, "CheckPoint", 34, Mid);
		Anim(check, "empty");
		check.AddComponent<CheckPointItem>();

		// Switch lanes before it (or jump over it).
		Item(t, "Tesla", 40, Mid).AddComponent<TeslaItem>();

		Coin(t, 44, Up, impact, ding);
		// Breakable.OnHit pays its 2 coins only if the player is attacking, and only once until a
		// reset.
		Item(t, "Breakable", 48, Up).AddComponent<BreakableItem>().breakable.moneyNumber = 2;

		// It shows up as the player comes near; switch lanes before it.
		GameObject police = Item(t, "PoliceMan", 56, Up);
		Anim(police, "empty");
		police.AddComponent<PoliceManItem>().policeMan.distanceToShow = 8;

		Coin(t, 60, Down, impact, ding);
		Item(t, "BeatBoxMoney", 64, Down).AddComponent<BeatBoxMoneyItem>().beatboxmoney.moneyNumber = 2;

		// Flies at the player: attack it in time.
		GameObject beat = new GameObject("RocketBeatBox");
		beat.AddComponent<SpriteRenderer>();
		BoxCollider2D bb = beat.AddComponent<BoxCollider2D>();
		bb.size = Vector2.one;
		bb.isTrigger = true;
		RocketBeatBoxScript bs = beat.AddComponent<RocketBeatBoxScript>();
		bs.missileparticle = Particles("Missile", beat.transform);
		bs.destroyEffect = Particles("Destroy", beat.transform);
		bs.squareEffect = Anim(Make("Square", beat.transform, 0, 0), "empty");
		// Made once as an asset, which the marker at x 74 holds; it is not a child of the track.
		Engine.MakeAsset(beat);
		Item(t, "RocketBeatBoxMarker", 74, Down).AddComponent<RocketBeatBoxItem>().rocketBeatBox.rocketBeatBoxPrefab = beat;

		// Flies at the player on its lane: switch lanes before it.
		GameObject rocket = new GameObject("Rocket");
		rocket.AddComponent<SpriteRenderer>();
		BoxCollider2D rb = rocket.AddComponent<BoxCollider2D>();
		rb.size = Vector2.one;
		rb.isTrigger = true;
		rocket.AddComponent<RocketScript>();
		Particles("Trail", rocket.transform);
		Engine.MakeAsset(rocket);
		Item(t, "RocketMarker", 84, Down).AddComponent<RocketItem>().rocket.rocketPrefab = rocket;

		Coin(t, 92, Mid, impact, ding);
		Register(t);
	}

	static void BuildTrack2 () {
		GameObject t = Track("Track2", 1, 30, 8, 660);
		ParticleSystem impact = Impact();
		AudioClip ding = Tone("Ding", 990, 0.2f);
		Coin(t, 8, Mid, impact, ding);
		Coin(t, 14, Mid, impact, ding);
		Coin(t, 20, Mid, impact, ding);
		Register(t);
	}
}

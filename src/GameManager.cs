using UnityEngine;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// Starts the game's managers in order, holds the game state and drives play, pause, stop,
/// reset and retry, and keeps the saved progress of the tracks.
/// </summary>
public class GameManager : MonoBehaviour {

	public static GameManager _this;
	public static MainMenu mainMenu;
	public static PlatformManager platformManager;
	public static LevelManager lvlmanager;
	public static MoneyCollector moneyCollector;
	public static EndGameManager endGameManager;
	/// <summary>
	/// False makes the player ignore every hit.
	/// </summary>
	public static bool dieMotherFuckerDie = true;
	public static float playerInitialPosition;

	public Player player;
	public Camera maincamera;
	public CameraScript cameraScript;
	public AudioSource music;
	public GameObject spaceToRetry;
	public LevelsData levelsData;

	private GameState gamestate = GameState.NotInitiated;
	public GameState GameState{
		get{return gamestate;}
		set{gamestate = value;}
	}

	private const string levelDataFileName = "levelsdata.xml";

	/// <summary>
	/// The managers are found here, before any Start runs, because EndGameManager hides its
	/// object in its own Start and inactive objects are not found.
	/// </summary>
	void Awake () {
		_this = this;
		mainMenu = FindObjectOfType<MainMenu>();
		platformManager = FindObjectOfType<PlatformManager>();
		lvlmanager = FindObjectOfType<LevelManager>();
		moneyCollector = FindObjectOfType<MoneyCollector>();
		endGameManager = FindObjectOfType<EndGameManager>();
		playerInitialPosition = player.transform.position.x;
	}

	void Start () {
		// Items look up their platform when a level loads, and loading a level reads the
		// player and the music, so the platforms and the player come first. The menu needs the
		// level count.
		platformManager.Init();
		player.Init();
		lvlmanager.Init();
		mainMenu.Init();
		moneyCollector.Init();
		LoadLevelData();
		spaceToRetry.SetActive(false);
		GameState = GameState.Initiated;
	}

	void Update () {
		if(GameState == GameState.Started){
			if(player.IsFinished()){
				StopGame();
				endGameManager.LaunchEndGameMenu();
			}
		}else if(GameState == GameState.Finished){
			// After a death, Space respawns the player at the last checkpoint.
			if(Input.GetKeyDown(KeyCode.Space)){
				spaceToRetry.SetActive(false);
				ResetGame(false);
				PlayGame();
			}
		}
	}

	public Level GetCurrentLevel () {
		return lvlmanager.GetCurrentLevel();
	}

	/// <summary>
	/// True goes back to the start of the track; false to the last checkpoint.
	/// </summary>
	public void ResetGame (bool resetcheckpoint) {
		player.Reset(resetcheckpoint);
		GetCurrentLevel().ResetLevel(resetcheckpoint);
		moneyCollector.ResetMoney(resetcheckpoint);
		spaceToRetry.SetActive(false);
		GameState = GameState.Initiated;
	}

	public void PlayGame () {
		GameState = GameState.Started;
		player.Play();
		GetCurrentLevel().Play();
	}

	public void StopGame () {
		GameState = GameState.Stoped;
		player.Stop();
		GetCurrentLevel().Stop();
	}

	public void PauseGame () {
		GameState = GameState.Paused;
		player.Pause();
		GetCurrentLevel().Pause();
	}

	public void ResumeGame () {
		GameState = GameState.Started;
		player.Resume();
		GetCurrentLevel().Resume();
	}

	public void UpdateLevelData (int index, bool unlocked) {
		UpdateLevelData(index, unlocked, false, 0, false, false);
	}

	/// <summary>
	/// Only adds progress: a flag once true stays true and the best money is kept. An index
	/// outside the tracks (the one after the last) is ignored.
	/// </summary>
	public void UpdateLevelData (int index, bool unlocked, bool completed, int money, bool allMoney, bool perfectRun) {
		if(index < 0 || index >= levelsData.levelsData.Length){
			return;
		}

		LevelData ld = levelsData.levelsData[index];
		if(unlocked){
			ld.levelUnlocked = true;
		}
		if(completed){
			ld.levelCompleted = true;
		}
		if(allMoney){
			ld.allMoneyCollected = true;
		}
		if(perfectRun){
			ld.perfecRun = true;
		}
		if(money > ld.moneyCollected){
			ld.moneyCollected = money;
		}
	}

	public void SaveLevelData () {
		XmlSerializer serializer = new XmlSerializer(typeof(LevelsData));
		using(FileStream stream = new FileStream(Path.Combine(Application.persistentDataPath, levelDataFileName), FileMode.Create)){
			serializer.Serialize(stream, levelsData);
		}
	}

	/// <summary>
	/// With no save file, or fewer entries than tracks, every track starts
	/// afresh with only the first unlocked.
	/// </summary>
	void LoadLevelData () {
		string path = Path.Combine(Application.persistentDataPath, levelDataFileName);
		levelsData = null;
		if(File.Exists(path)){
			XmlSerializer serializer = new XmlSerializer(typeof(LevelsData));
			using(FileStream stream = new FileStream(path, FileMode.Open)){
				levelsData = serializer.Deserialize(stream) as LevelsData;
			}
		}

		if(levelsData == null || levelsData.levelsData.Length < LevelManager.levelcount){
			levelsData = new LevelsData();
			levelsData.levelsData = new LevelData[LevelManager.levelcount];
			for(int i = 0; i < levelsData.levelsData.Length; i++){
				levelsData.levelsData[i] = new LevelData();
			}
			if(levelsData.levelsData.Length > 0){
				levelsData.levelsData[0].levelUnlocked = true;
			}
		}
	}
}

using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the example's scene with a fresh save folder and runs its first frame, as the program
/// does; the menu settings, which are static, go back to their start values.
/// </summary>
public abstract class GameTest : IDisposable {

	protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	protected readonly Host host = new Host();
	protected GameManager game;

	protected GameTest () {
		MainMenu.sound = true;
		MainMenu.controlinverted = true;
		AudioListener.volume = 1;
		Start();
	}

	/// <summary>
	/// A start of the program on the same save folder.
	/// </summary>
	protected void Start () {
		game = GameScene.Build(dataPath);
		host.Frame();
	}

	protected static string MenuState {
		get { return GameManager.mainMenu.GetComponent<Animator>().currentState; }
	}

	/// <summary>
	/// From the main menu: Return opens the cards, the arrow keys pick the track, Return plays it,
	/// and the entry animation starts the run.
	/// </summary>
	protected void Play (int track) {
		host.Key(KeyCode.Return);
		host.Wait(1.2f);
		for(int i = 0; i < track; i++){
			host.Key(KeyCode.RightArrow);
			host.Wait(0.6f);
		}
		host.Key(KeyCode.Return);
		host.Wait(0.1f);
	}

	public void Dispose () {
		if(Directory.Exists(dataPath)){
			Directory.Delete(dataPath, true);
		}
	}
}

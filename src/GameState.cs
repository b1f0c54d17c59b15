/// <summary>
/// Lists the game's lifecycle states, from NotInitiated through Finished.
/// </summary>
public enum GameState {
	NotInitiated = 0,
	Initiated = 1,
	Started = 2,
	Paused = 3,
	Stoped = 4,
	Finished = 5,
}

/// <summary>
/// One track's saved progress. Public fields only, so the save file can be written and read
/// back as they are.
/// </summary>
[System.Serializable]
public class LevelData {
	public bool levelUnlocked;
	public bool levelCompleted;
	public bool allMoneyCollected;
	public bool perfecRun;
	public int moneyCollected;
}

/// <summary>
/// Holds one entry per track, in track index order.
/// </summary>
[System.Serializable]
public class LevelsData {
	public LevelData[] levelsData;
}

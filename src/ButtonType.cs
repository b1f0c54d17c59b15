/// <summary>
/// Lists the kinds of menu, pause and end-game buttons, numbered 0 to 14.
/// </summary>
public enum ButtonType {
	StartButton = 0,
	PlayButton = 1,
	OptionButton = 2,
	BackButton = 3,
	CreditButton = 4,
	SoundButton = 5,
	ControlButton = 6,
	MainMenuButton = 7,
	ResumeButton = 8,
	RestartButton = 9,
	MoveLevelUILeft = 10,
	MoveLevelUIRight = 11,
	RestartButtonEndGame = 12,
	MainMenuButtonEndGame = 13,
	NextLevelEndGame = 14,
}

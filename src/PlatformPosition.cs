/// <summary>
/// Names three platform positions: up, down and middle.
/// </summary>
public enum PlatformPosition {
	Up = 0,
	Down = 1,
	Middle = 2,
}

/// <summary>
/// Values are fixed; code may store or compare them as numbers.
/// </summary>
public enum SwipeDirection {
	Left = 0,
	Right = 1,
	Up = 2,
	Down = 3,
}

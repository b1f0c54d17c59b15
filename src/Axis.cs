/// <summary>
/// Names two axes, X as 0 and Y as 1.
/// </summary>
public enum Axis {
	X = 0,
	Y = 1,
}

/// <summary>
/// Three difficulty levels, numbered 0 to 2 in rising order.
/// </summary>
public enum Difficulty : int {
	Easy = 0,
	Medium = 1,
	Hard = 2,
}

/// <summary>
/// Three platforms numbered in sequence, from Google at 41 to Amazon at 43.
/// </summary>
public enum Platform
{
	Google = 41,
	Apple,
	Amazon
}

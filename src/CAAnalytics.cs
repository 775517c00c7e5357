/// <summary>
/// Three analytics backends numbered 1 to 3, starting with FireBaseAnalytics.
/// </summary>
public enum CAAnalytics
{
	FireBaseAnalytics = 1,
	GoogleAnalytics,
	FlurryAnalytics
}

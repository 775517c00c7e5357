/*
 * Three status bar modes, Ignore 0, RespectButtons 1 and Respect 2, with Ignore as the default.
 */
namespace ChartboostSDK
{
	public enum CBStatusBarBehavior
	{
		Ignore,
		RespectButtons,
		Respect
	}
}

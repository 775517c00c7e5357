/*
 * Gender values with Undefined as the zero default, followed by male and female.
 */
namespace GameAnalyticsSDK
{
	public enum GAGender
	{
		Undefined,
		male,
		female
	}
}

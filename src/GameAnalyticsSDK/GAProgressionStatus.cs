/*
 * Progression states where the default is Undefined at 0, followed by Start, Complete and Fail.
 */
namespace GameAnalyticsSDK
{
	public enum GAProgressionStatus
	{
		Undefined,
		Start,
		Complete,
		Fail
	}
}

/*
 * Resource flow direction values, Undefined 0, Source 1 and Sink 2.
 */
namespace GameAnalyticsSDK
{
	public enum GAResourceFlowType
	{
		Undefined,
		Source,
		Sink
	}
}

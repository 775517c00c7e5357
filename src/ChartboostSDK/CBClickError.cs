/*
 * Four click error kinds, from UriInvalid at 0 to Internal at 3.
 */
namespace ChartboostSDK
{
	public enum CBClickError
	{
		UriInvalid,
		UriUnrecognized,
		AgeGateFailure,
		Internal
	}
}

/// <summary>
/// Lists ad formats numbered from 1, INTERSTITIAL, through 7, NATIVE.
/// </summary>
public enum AdFormat
{
	INTERSTITIAL = 1,
	VIDEO,
	REWARDED,
	BANNER,
	POPUP,
	OFFERWALL,
	NATIVE
}

/// <summary>
/// Gives banner network names fixed, nonconsecutive integer codes, with NONE as -1.
/// </summary>
public enum AdNetworkNameBanner
{
	NONE = -1,
	ADMOBBANNER = 28,
	APPLOVINBANNER = 42,
	FACEBOOKBANNER = 43,
	INMOBIBANNERAD = 49,
	MYTARGETBANNERAD = 53
}

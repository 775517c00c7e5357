/*
 * An internal choice between two native ad kinds, NativeAd 0 and NativeBannerAd 1.
 */
namespace AudienceNetwork
{
	internal enum NativeAdType
	{
		NativeAd,
		NativeBannerAd
	}
}

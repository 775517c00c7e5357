/*
 * A public interstitial callback signature that hands over one error message string.
 */
using UnityEngine;

namespace AudienceNetwork
{
	public delegate void FBInterstitialAdBridgeErrorCallback(string error);
}

/*
 * A public interstitial callback signature that has no parameters and no return value.
 */
using UnityEngine;

namespace AudienceNetwork
{
	public delegate void FBInterstitialAdBridgeCallback();
}

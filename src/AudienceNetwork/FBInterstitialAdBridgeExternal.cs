/*
 * An internal interstitial callback signature whose only argument is an integer unique id.
 */
using UnityEngine;

namespace AudienceNetwork
{
	internal delegate void FBInterstitialAdBridgeExternalCallback(int uniqueId);
}

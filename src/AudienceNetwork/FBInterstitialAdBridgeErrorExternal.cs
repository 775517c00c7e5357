/*
 * An internal interstitial callback signature that takes a unique id and an error string.
 */
using UnityEngine;

namespace AudienceNetwork
{
	internal delegate void FBInterstitialAdBridgeErrorExternalCallback(int uniqueId, string error);
}

/*
 * An internal native ad callback signature that passes a unique id along with an error.
 */
using UnityEngine;

namespace AudienceNetwork
{
	internal delegate void FBNativeAdBridgeErrorExternalCallback(int uniqueId, string error);
}

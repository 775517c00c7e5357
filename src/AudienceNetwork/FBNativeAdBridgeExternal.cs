/*
 * An internal native ad callback signature that passes just one integer unique id.
 */
using UnityEngine;

namespace AudienceNetwork
{
	internal delegate void FBNativeAdBridgeExternalCallback(int uniqueId);
}

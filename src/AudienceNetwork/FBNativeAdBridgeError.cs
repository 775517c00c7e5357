/*
 * A public native ad callback signature that takes a single error string.
 */
using UnityEngine;

namespace AudienceNetwork
{
	public delegate void FBNativeAdBridgeErrorCallback(string error);
}

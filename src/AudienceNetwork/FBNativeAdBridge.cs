/*
 * A public native ad callback signature that has no parameters and returns nothing.
 */
using UnityEngine;

namespace AudienceNetwork
{
	public delegate void FBNativeAdBridgeCallback();
}

/*
 * A public callback signature for ad views that takes no arguments and returns nothing.
 */
using UnityEngine;

namespace AudienceNetwork
{
	public delegate void FBAdViewBridgeCallback();
}

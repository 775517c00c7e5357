/*
 * A public callback signature for ad views that passes a single error string.
 */
using UnityEngine;

namespace AudienceNetwork
{
	public delegate void FBAdViewBridgeErrorCallback(string error);
}

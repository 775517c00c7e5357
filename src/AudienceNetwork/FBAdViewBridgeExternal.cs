/*
 * An internal ad view callback signature that receives only an integer unique id.
 */
using UnityEngine;

namespace AudienceNetwork
{
	internal delegate void FBAdViewBridgeExternalCallback(int uniqueId);
}

/*
 * An internal ad view callback signature that carries an integer unique id plus an error string.
 */
using UnityEngine;

namespace AudienceNetwork
{
	internal delegate void FBAdViewBridgeErrorExternalCallback(int uniqueId, string error);
}

/*
 * An internal rewarded video callback signature whose single parameter is an integer unique id.
 */
using UnityEngine;

namespace AudienceNetwork
{
	internal delegate void FBRewardedVideoAdBridgeExternalCallback(int uniqueId);
}

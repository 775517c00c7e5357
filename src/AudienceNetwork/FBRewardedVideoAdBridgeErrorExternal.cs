/*
 * An internal rewarded video callback signature that takes an integer unique id and an error
 * string.
 */
using UnityEngine;

namespace AudienceNetwork
{
	internal delegate void FBRewardedVideoAdBridgeErrorExternalCallback(int uniqueId, string error);
}

/*
 * A public rewarded video callback signature that has no parameters and no result.
 */
using UnityEngine;

namespace AudienceNetwork
{
	public delegate void FBRewardedVideoAdBridgeCallback();
}

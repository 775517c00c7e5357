/*
 * A public rewarded video callback signature that reports one error string.
 */
using UnityEngine;

namespace AudienceNetwork
{
	public delegate void FBRewardedVideoAdBridgeErrorCallback(string error);
}

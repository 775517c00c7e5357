/*
 * An internal contract with two operations: register a test device id and set a URL prefix.
 */
using UnityEngine;

namespace AudienceNetwork
{
	internal interface IAdSettingsBridge
	{
		void addTestDevice(string deviceID);

		void setUrlPrefix(string urlPrefix);
	}
}

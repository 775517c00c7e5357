/*
 * Holds a single native ad kind, CustomTemplate, which is also the zero value.
 */
using System.Diagnostics.CodeAnalysis;

namespace GoogleMobileAds.Api
{
	public enum NativeAdType
	{
		CustomTemplate
	}
}

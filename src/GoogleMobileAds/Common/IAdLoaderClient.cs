/*
 * A loader contract in which LoadAd takes a request and each outcome comes back through either the
 * failure event or the custom native template loaded event.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
	public interface IAdLoaderClient
	{
		event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

		void LoadAd(AdRequest request);
	}
}

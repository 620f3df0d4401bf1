// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): the ad request and the event
// arguments named by the game's own GoogleMobileAds files.
#if UNITY_ANDROID || UNITY_IOS

using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		AdRequest() { }

		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	/// <summary>Named by IAdLoaderClient; the game loads no native ads, so it carries nothing.</summary>
	public class AdFailedToLoadEventArgs : EventArgs { }

	/// <summary>Named by IAdLoaderClient; the game loads no native ads, so it carries nothing.</summary>
	public class CustomNativeEventArgs : EventArgs { }
}
#endif

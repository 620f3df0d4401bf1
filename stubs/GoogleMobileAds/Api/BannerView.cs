// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): AdSize and BannerView.
// No ad network here: it prints what it is asked ("[ads] banner show" ...).
#if UNITY_ANDROID || UNITY_IOS

using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize(320, 50);

		public int Width { get; private set; }
		public int Height { get; private set; }

		public AdSize(int width, int height)
		{
			Width = width;
			Height = height;
		}
	}

	public class BannerView
	{
		readonly string ad_unit_id;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			ad_unit_id = adUnitId;
			Debug.Log("[ads] banner create " + adUnitId + " " + adSize.Width + "x" + adSize.Height + " " + position);
		}

		public void LoadAd(AdRequest request)
		{
			Debug.Log("[ads] banner load " + ad_unit_id);
		}

		public void Show()
		{
			Debug.Log("[ads] banner show");
		}

		public void Hide()
		{
			Debug.Log("[ads] banner hide");
		}

		public void Destroy()
		{
			Debug.Log("[ads] banner destroy");
		}
	}
}
#endif

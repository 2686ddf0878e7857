/*
 * Sets up Appodeal interstitial and video ads with caching done by hand. It keeps both ad types
 * loaded by re-requesting them on a frame counter, and picks which one to show when SetShowAd is
 * called. The banner is hidden after setup, at each cache check and after each show request.
 */
using UnityEngine;

public class AdEvent : MonoBehaviour {

	const int AD_INTERSTITIAL = 1;
	const int AD_VIDEO = 128;
	const int AD_BANNER = 4;

	[SerializeField] bool hasShownAd;
	/// <summary>
	/// Frames since the last cache check; Update resets it once it passes 1900, so a check runs
	/// every 1901 frames.
	/// </summary>
	[SerializeField] int countCache;
	
	// Use this for initialization
	void Start () 
	{
		string appKey = "YOUR_APPODEAL_APP_KEY";

		// Auto-caching is off, so ads load only through the explicit cache calls here and in
		// Update.
		AppodealAds.Unity.Api.Appodeal.setAutoCache(AD_INTERSTITIAL, false);
		AppodealAds.Unity.Api.Appodeal.setAutoCache(AD_VIDEO, false);

		AppodealAds.Unity.Api.Appodeal.disableNetwork("startapp");
		AppodealAds.Unity.Api.Appodeal.disableNetwork("facebook");

		AppodealAds.Unity.Api.Appodeal.initialize(appKey, AD_INTERSTITIAL | AD_VIDEO);
		
		AppodealAds.Unity.Api.Appodeal.cache(AD_INTERSTITIAL);
		AppodealAds.Unity.Api.Appodeal.cache(AD_VIDEO);

        AppodealAds.Unity.Api.Appodeal.hide(AD_BANNER);
	}

	void Update()
	{
		countCache++;
		
		if(countCache > 1900)
		{
			countCache = 0;

			if(! AppodealAds.Unity.Api.Appodeal.isLoaded(AD_INTERSTITIAL))
			{
				AppodealAds.Unity.Api.Appodeal.cache(AD_INTERSTITIAL);
			}

			if(! AppodealAds.Unity.Api.Appodeal.isLoaded(AD_VIDEO))
			{
				AppodealAds.Unity.Api.Appodeal.cache(AD_VIDEO);
			}

			AppodealAds.Unity.Api.Appodeal.hide(AD_BANNER);
		}
	}

	public void SetShowAd()
	{
		// Integer Random.Range excludes the upper bound, so dice is 0 to 9 and video is tried
		// first on 8 or 9, two draws in ten. Either branch falls back to the other type, and
		// nothing is shown if neither is loaded.
		int dice = Random.Range(0, 10);
		
		if(dice >= 8)
		{
			if(AppodealAds.Unity.Api.Appodeal.isLoaded(AD_VIDEO))
			{
				AppodealAds.Unity.Api.Appodeal.show(AD_VIDEO);
				
			}
			else if(AppodealAds.Unity.Api.Appodeal.isLoaded(AD_INTERSTITIAL))
			{
				AppodealAds.Unity.Api.Appodeal.show(AD_INTERSTITIAL);
			}
		}
		else
		{
			if(AppodealAds.Unity.Api.Appodeal.isLoaded(AD_INTERSTITIAL))
			{
				// Show interstitial ad
				
				AppodealAds.Unity.Api.Appodeal.show(AD_INTERSTITIAL);
				
			}
			else if(AppodealAds.Unity.Api.Appodeal.isLoaded(AD_VIDEO))
			{
				AppodealAds.Unity.Api.Appodeal.show(AD_VIDEO);
			}
		}

		Debug.Log("Should show ad");

		AppodealAds.Unity.Api.Appodeal.hide(AD_BANNER);
	}
}

/*
 * Runs the app's ads and analytics as one object that lasts across scenes. Awake starts a Flurry
 * session and registers Chartboost handlers, then initialises Chartboost. It then pre-caches a
 * Chartboost interstitial and the more-apps page, or requests an AdMob banner when fullscreen ads
 * are off. ShowBanner tries a cached Chartboost interstitial first, then a loaded AdMob
 * interstitial; failing both, it starts loads so a later call can succeed. SDK callbacks keep the
 * shared fields in step: the AdMob ad objects are destroyed and nulled or re-requested,
 * adMobBannerVisible follows banner loads, and moreEnabled turns on once the more-apps page is
 * cached.
 */
using UnityEngine;
using System;
using Prime31;
 
 public class AdWrapper : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by every instance. The first AdWrapper to wake sets it, and any
    /// later one destroys its own GameObject before subscribing to anything.
    /// </summary>
    private static bool created = false;
 
	GoogleMobileAds.Api.InterstitialAd adMobInterstitial;
	GoogleMobileAds.Api.BannerView adMobBannerView;
	/// <summary>
	/// Set only by the banner's AdLoaded callback and cleared on load failure or close;
	/// IsDisplayingSmallBanner reports it.
	/// </summary>
	bool adMobBannerVisible;
 
	/// <summary>
	/// Becomes true when Chartboost reports the more-apps page cached; until then ShowMoreGames
	/// does nothing.
	/// </summary>
	bool moreEnabled;
 
    //Exposed variables
    public bool hasBottomBanner = true;
    public bool hasTopBanner = true;
    public bool hasFullscreenBanner = true;
    public bool hasMoreAppsPage = true;
 
 
    public string flurryID = string.Empty;
    public string flurryAndroidID = string.Empty;
 
    public string kChartboostAppID = string.Empty;
    public string kChartboostAppSignature = string.Empty;
    public string kChartboostAndroidAppID = string.Empty;
    public string kChartboostAndroidAppSignature = string.Empty;
 
    /// <summary>
    /// Only the Android variants of the AdMob IDs are read, through GetAdMobInterstitialID and
    /// GetAdMobBannerID.
    /// </summary>
    public string kAdMobInterstitialID = string.Empty;
    public string kAdMobInterstitialAndroidID = string.Empty;
 
    public string kAdMobBannerID = string.Empty;
    public string kAdMobBannerAndroidID = string.Empty;
 
 
    void Awake()
    {
        if (created)
        {
            Destroy(this.gameObject);
            return;
        }
 
        // Keeps this object across scene loads, so cached ads and event subscriptions persist.
        DontDestroyOnLoad(this);
        created = true;
 
        //Start Flurry
        if (flurryAndroidID.Length > 0) { FlurryAnalytics.startSession(flurryAndroidID, false); }
 
        // Chartboost is set up only when one of its features, interstitials or the more-apps page,
        // is wanted.
        if (hasFullscreenBanner || hasMoreAppsPage)
        {
            //Start Chartboost
            Chartboost.didFailToCacheInterstitialEvent += ChartboosDidFailToCachInterstitialEvent;
            Chartboost.didCacheMoreAppsEvent += didCacheMoreAppsEvent;
            Chartboost.didFinishInterstitialEvent += ChartboostDidFinishInterstitialEvent;
            
            Chartboost.init(kChartboostAndroidAppID, 
            	            kChartboostAndroidAppSignature,
					         kChartboostAppID,
					         kChartboostAppSignature,
					         true);
        }
 
        if (hasMoreAppsPage) { Chartboost.cacheMoreApps("None"); }
 
        // With fullscreen ads enabled, no banner is requested here; ShowBanner may request one
        // later if top or bottom banners are on.
        if (hasFullscreenBanner) { Chartboost.cacheInterstitial("None"); }
        else if (hasBottomBanner || hasTopBanner)
        {
			RequestAdMobBanner();
        }
    }
 
 
    /// <summary>
    /// Returns true when a banner is already visible or an interstitial was just shown. False only
    /// means loads may have been started for a later call.
    /// </summary>
    public bool ShowBanner(bool iAskForReview = true)
    {
		// A visible AdMob banner counts as success, so nothing fullscreen is shown over it.
		if (IsDisplayingSmallBanner())
		{
			return true;
		}
        
		if (hasFullscreenBanner)
		{
			if (Chartboost.hasCachedInterstitial("None"))
			{	
				Chartboost.showInterstitial("None");
	            return true;
	        }
			else
			{
				// On a cache miss a new cache is started, and this call falls through to the AdMob
				// fallback.
				Chartboost.cacheInterstitial("None");
			}
    	}
 
		if (hasFullscreenBanner && GetAdMobInterstitialID() != string.Empty)
		{
	        if (adMobInterstitial != null && adMobInterstitial.IsLoaded())
	        {
	            adMobInterstitial.Show();
	            return true;
	        }
			else
		    {
		        // An existing but unloaded interstitial is destroyed and replaced by a fresh
		        // request; it can only be shown by a later call once loaded.
		        if (adMobInterstitial != null)
		        {
		            adMobInterstitial.Destroy();
		        }
		        RequestAdMobInterstitial();
			}
		}
 
 
		if (hasTopBanner || hasBottomBanner)
		{
			// Requests a banner only when none exists. It returns false because loading is
			// asynchronous and AdMobBannerAdLoaded sets visibility later.
			if ((GetAdMobBannerID() != string.Empty) && (adMobBannerView == null))
	    	{
				RequestAdMobBanner();
				return false;
			}
		}
 
 
        return false;
    }
 
    public void HideBanner()
    {
    }
 
 
    public void ShowMoreGames()
    {
        if (moreEnabled)
        {
            Chartboost.showMoreApps("None");
        }
    }
 
    // Chartboost Listener
    void ChartboosDidFailToCachInterstitialEvent(string param, string param2)
    {
        Debug.Log("ChartboosDidFailToCachInterstitialEvent: " + param + " " + param2);
        // When Chartboost cannot cache, an AdMob interstitial is requested as backup unless one
        // already exists.
        if (GetAdMobInterstitialID() != string.Empty && adMobInterstitial == null)
        {
            RequestAdMobInterstitial();
        }
    }
 
    void ChartboostDidFinishInterstitialEvent(string param, string param2)
    {
        Debug.Log("didDismissInterstitialEvent: " + param + " " + param2);
        // Re-caches after each dismissal, so the next ShowBanner finds an interstitial ready.
        Chartboost.cacheInterstitial("None");
    }
   
    void ChartboosDidFailToCachRewardedVideoEvent(string param, string param2)
    {
        Debug.Log("ChartboosDidFailToCachRewardedVideoEvent: " + param + " " + param2);
    }
   
    void ChartboostDidFinishRewardedVideoEvent(string param, string param2)
    {
        Debug.Log("didDismissRewardedVideoEvent: " + param + " " + param2);
        Chartboost.cacheRewardedVideo("None");
    }

    void didCacheMoreAppsEvent(string param)
    {
        Debug.Log("didCacheMoreAppsEvent");
		moreEnabled = true;
    }

    // iOS Banner Listener
    void iADOnBannerLoaded()
    {
        Debug.Log("iOS Banner Loaded!");
    }
 
    void iADOnBannerClicked()
    {
        Debug.Log("iOS Banner Clicked!");
    }
 
    void iADOnBannerFailedToLoad()
    {
        Debug.Log("iOS Banner Failed to load!");
        if (GetAdMobBannerID() != string.Empty && adMobBannerView == null)
        {
            RequestAdMobBanner();
        }
    }
 
 
    // AdMob Interstitial Listener
    void AdMobInterstitialAdFailedToLoad(object sender, GoogleMobileAds.Api.AdFailedToLoadEventArgs args)
    {
        Debug.Log("AdMob Interstitial Failed to load!");
        // Nulled after destroying, so ShowBanner and the Chartboost failure handler know to
        // request a new one.
        adMobInterstitial.Destroy();
        adMobInterstitial = null;
    }
 
    void AdMobInterstitialDidFinishInterstitial(object sender, EventArgs args)
    {
        Debug.Log("AdMob Interstitial Did Finish!");
        //Destroy and reload the interstitial
        adMobInterstitial.Destroy();
		// Closing an interstitial loads the next one right away; RequestAdMobInterstitial replaces
		// the field.
		RequestAdMobInterstitial();
    }
 
 
    // AdMob Banner
    void AdMobBannerAdFailedToLoad(object sender, GoogleMobileAds.Api.AdFailedToLoadEventArgs args)
    {
        Debug.Log("AdMob Banner Failed to load!");
        adMobBannerVisible = false;
        // Cleared to null so ShowBanner's null check requests a fresh banner on its next call.
        adMobBannerView.Destroy();
		adMobBannerView = null;
    }
 
    void AdMobBannerDidFinish(object sender, EventArgs args)
    {
        Debug.Log("AdMob Banner Did Finish!");
        adMobBannerVisible = false;
        adMobBannerView.Destroy();
        RequestAdMobBanner();
    }
 
    void AdMobBannerAdLoaded(object sender, EventArgs args)
    {
        Debug.Log("AdMob Banner Loaded!");
		// Visibility is set only while a banner view is held.
		if (adMobBannerView != null) adMobBannerVisible = true;
    }
 
 
 
    // Data
    public bool IsMoreAppLoaded()
    {
        return moreEnabled;
    }
 
    public bool IsRewardedVideoReady()
    {
        return Chartboost.hasCachedRewardedVideo("None");
    }
 
    string GetAdMobInterstitialID()
    {
        return kAdMobInterstitialAndroidID;
    }
 
    string GetAdMobBannerID()
    {
        return kAdMobBannerAndroidID;
    }
	
	// Ad Requests
	void RequestAdMobInterstitial()
	{
		// Create an interstitial.
		adMobInterstitial = new GoogleMobileAds.Api.InterstitialAd(GetAdMobInterstitialID());
		
		// Register for ad events.
		adMobInterstitial.AdFailedToLoad += AdMobInterstitialAdFailedToLoad;
		// Handlers are attached to each new object, since every request builds a new
		// InterstitialAd.
		adMobInterstitial.AdClosed += AdMobInterstitialDidFinishInterstitial;
		
		// Load an interstitial ad.
		GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
		adMobInterstitial.LoadAd(request);
	}
 
	void RequestAdMobBanner()
	{
		// The banner goes at the top whenever hasTopBanner is set, even if hasBottomBanner is set
		// too; bottom is used only otherwise.
		adMobBannerView = new GoogleMobileAds.Api.BannerView(GetAdMobBannerID(), GoogleMobileAds.Api.AdSize.SmartBanner, hasTopBanner ? GoogleMobileAds.Api.AdPosition.Top : GoogleMobileAds.Api.AdPosition.Bottom);
            
		adMobBannerView.AdFailedToLoad += AdMobBannerAdFailedToLoad;
		adMobBannerView.AdClosed += AdMobBannerDidFinish;
		adMobBannerView.AdLoaded += AdMobBannerAdLoaded;
 
		GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
		adMobBannerView.LoadAd(request);
	}

	public bool IsDisplayingSmallBanner()
	{
		return adMobBannerVisible;
	}
}

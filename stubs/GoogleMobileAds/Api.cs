// Stand-in of the AdMob plug-in (not the plug-in's code): no network. A load with a unit id succeeds
// at once and raises AdLoaded; with an empty id it raises AdFailedToLoad. Showing prints
// "ad: <what>", and a shown interstitial is then closed as a user would.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom }

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class InterstitialAd
	{
		readonly string unitId;
		bool loaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdClosed;

		public InterstitialAd(string iUnitId) { unitId = iUnitId; }

		public void LoadAd(AdRequest iRequest)
		{
			loaded = unitId.Length > 0;
			if (!loaded && AdFailedToLoad != null) AdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "no unit id" });
		}

		public bool IsLoaded() { return loaded; }

		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			Host.Print("ad: admob interstitial");
			if (AdClosed != null) AdClosed(this, EventArgs.Empty);
		}

		public void Destroy() { loaded = false; }
	}

	public class BannerView
	{
		readonly string unitId;
		readonly AdPosition position;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
#pragma warning disable CS0067 // no user closes a banner here
		public event EventHandler<EventArgs> AdClosed;
#pragma warning restore CS0067
		public event EventHandler<EventArgs> AdLoaded;

		public BannerView(string iUnitId, AdSize iSize, AdPosition iPosition) { unitId = iUnitId; position = iPosition; }

		// A banner shows as soon as it has loaded.
		public void LoadAd(AdRequest iRequest)
		{
			if (unitId.Length == 0) { if (AdFailedToLoad != null) AdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "no unit id" }); return; }
			Host.Print("ad: admob banner " + position.ToString().ToLower());
			if (AdLoaded != null) AdLoaded(this, EventArgs.Empty);
		}

		public void Destroy() { }
	}
}

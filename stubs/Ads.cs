// Stand-ins for the ad networks' SDKs (Unity Ads, AdMob and its sample script, Chartboost, Heyzap,
// StartApp, Adunion4Unity): only the calls the game makes, each logged through Debug.Log. Nothing
// is shown; only Unity Ads has videos ready (once initialized), and no one pays.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		/// <summary>Ads load as soon as the SDK is initialized; a test may set this back.</summary>
		public static bool isInitialized;
		/// <summary>What the next watched video reports; a test may ask for another.</summary>
		public static ShowResult result = ShowResult.Finished;

		public static void Initialize (string gameId, bool testMode = false)
		{
			Debug.Log ("Advertisement.Initialize " + gameId);
			isInitialized = true;
		}

		public static bool IsReady (string placementId = null) { return isInitialized; }

		public static void Show (string placementId = null, ShowOptions options = null)
		{
			Debug.Log ("Advertisement.Show " + placementId);
			if (options != null && options.resultCallback != null) options.resultCallback (result);
		}
	}
}

namespace GoogleMobileAds
{
	// Placeholder: the scripts import this namespace and use nothing from it.
	public static class MobileAds
	{
	}
}

namespace GoogleMobileAds.Api
{
	public class RewardBasedVideoAd
	{
		public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd ();

		// Nothing loads offline.
		public bool IsLoaded () { return false; }

		public void Show () { Debug.Log ("RewardBasedVideoAd.Show"); }
	}
}

public class GoogleMobileAdsDemoScript
{
	public static readonly GoogleMobileAdsDemoScript instance = new GoogleMobileAdsDemoScript ();

	public void RequestInterstitial () { Debug.Log ("AdMob RequestInterstitial"); }

	public void ShowInterstitial () { Debug.Log ("AdMob ShowInterstitial"); }

	public void RequestRewardBasedVideo () { Debug.Log ("AdMob RequestRewardBasedVideo"); }
}

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation ();
	}

	public static class Chartboost
	{
		public static void cacheInterstitial (CBLocation location) { Debug.Log ("Chartboost.cacheInterstitial"); }

		public static bool hasInterstitial (CBLocation location) { return false; }

		public static void showInterstitial (CBLocation location) { Debug.Log ("Chartboost.showInterstitial"); }
	}
}

namespace Heyzap
{
	public static class HeyzapAds
	{
		public const int FLAG_NO_OPTIONS = 0;

		public static void Start (string publisherId, int options) { Debug.Log ("HeyzapAds.Start " + publisherId); }
	}

	public static class HZVideoAd
	{
		public static void Fetch () { Debug.Log ("HZVideoAd.Fetch"); }

		public static bool IsAvailable () { return false; }

		public static void Show () { Debug.Log ("HZVideoAd.Show"); }
	}

	public static class HZInterstitialAd
	{
		public static void Fetch () { Debug.Log ("HZInterstitialAd.Fetch"); }

		public static bool IsAvailable () { return false; }

		public static void Show () { Debug.Log ("HZInterstitialAd.Show"); }
	}
}

namespace StartApp
{
	public static class StartAppWrapper
	{
		public static void showSplash () { Debug.Log ("StartApp showSplash"); }

		public static void showAd () { Debug.Log ("StartApp showAd"); }

		public static void loadAd () { Debug.Log ("StartApp loadAd"); }
	}
}

public class Adunion4Unity
{
	public static readonly Adunion4Unity Instance = new Adunion4Unity ();

	public void ShowFullScreenAd (string id) { Debug.Log ("Adunion4Unity ShowFullScreenAd " + id); }

	public void ShowDelayFullScreen (string id) { Debug.Log ("Adunion4Unity ShowDelayFullScreen " + id); }

	public void ShowBanner (string id) { Debug.Log ("Adunion4Unity ShowBanner " + id); }

	public void CloseBanner () { Debug.Log ("Adunion4Unity CloseBanner"); }

	public void MoreGame () { Debug.Log ("Adunion4Unity MoreGame"); }

	public void Toast (string text) { Debug.Log ("Toast: " + text); }

	public void ExitGame () { Application.Quit (); }

	/// <summary>As the SDK does when a video ends, reports success to the "AdVedioCallBack" object.</summary>
	public void ShowVideoAd (string id)
	{
		Debug.Log ("Adunion4Unity ShowVideoAd " + id);
		EngineHost.SendNativeMessage ("AdVedioCallBack", "handleResult", "1," + id);
	}
}

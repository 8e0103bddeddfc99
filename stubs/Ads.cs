// Stand-ins for the ad SDKs (Unity Ads, AdMob, Heyzap, Audience Network's InterstitialAdTest).
// No ad network is reached: an ad that is shown is printed.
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
		// True once Initialize has run; a test may clear it.
		public static bool ready;
		// How the viewer leaves the next ad.
		public static ShowResult result = ShowResult.Finished;

		public static void Initialize(string gameId)
		{
			ready = true;
		}

		public static bool isReady(string zone)
		{
			return ready;
		}

		public static void Show(string zone, ShowOptions options)
		{
			Debug.Log("Unity Ads: " + zone + " shown, " + result);
			options.resultCallback(result);
		}
	}
}

namespace admob
{
	public class Admob
	{
		static Admob instance = new Admob();
		bool loaded;

		public static Admob Instance()
		{
			return instance;
		}

		public void initAdmob(string appId, string interstitialId)
		{
		}

		public void loadInterstitial()
		{
			loaded = true;
		}

		public bool isInterstitialReady()
		{
			return loaded;
		}

		public void showInterstitial()
		{
			loaded = false;
			Debug.Log("AdMob: interstitial shown");
		}
	}
}

namespace Heyzap
{
	public class HeyzapAds
	{
		public const int FLAG_NO_OPTIONS = 0;

		public static void Start(string publisherId, int flags)
		{
		}
	}

	public class HZInterstitialAd
	{
		public static void fetch(string tag)
		{
		}
	}
}

public class InterstitialAdTest : MonoBehaviour
{
	bool loaded;

	public void LoadInterstitial()
	{
		loaded = true;
	}

	public void ShowInterstitial()
	{
		if (loaded)
		{
			loaded = false;
			Debug.Log("Audience Network: interstitial shown");
		}
	}
}

// Stand-ins for the game's outside services: Unity Ads, AdMob and its interstitial helper,
// Unibill (in-app billing), Google Analytics and the Sidar loading-screen asset. Not the real
// plug-ins: each records what it was asked. The rewarded video counts as watched; the billing
// never takes a payment, so nothing is ever bought.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static string initializedWith;
		public static void Initialize(string appId) { initializedWith = appId; }
	}
}

namespace UnityEngine.UI
{
	// Highscore.cs names this namespace; the game uses none of its types.
	internal static class Namespace { }
}

namespace SidarLoadingScreen
{
	public class LoadingScreen
	{
		public static LoadingScreen Instance = new LoadingScreen();
		public int timesShown;
		public void ShowLoadingScreen() { timesShown++; }
	}
}

public static class vg_interstitial
{
	public static string unityAdsid = "";
}

public static class UnityAdsHelper
{
	public static readonly List<string> shownZones = new List<string>();
	public static void ShowAd(string zone, Action onFinished)
	{
		shownZones.Add(zone);
		onFinished();
	}
}

public class AdmobAd
{
	static readonly AdmobAd instance = new AdmobAd();
	public string adUnit;
	public int interstitialsRequested;
	public static AdmobAd Instance() { return instance; }
	public void Init(string adUnitId) { adUnit = adUnitId; }
	public void LoadInterstitialAd() { interstitialsRequested++; }
}

public static class Unibiller
{
	public static readonly List<string> purchaseRequests = new List<string>();
	// The request is recorded and never paid: no purchase callback ever follows.
	public static void initiatePurchase(string productId, string developerPayload = "") { purchaseRequests.Add(productId); }
}

public class Analytics
{
	public static Analytics gua = new Analytics();
	public readonly List<string> hits = new List<string>();
	public void sendEventHit(string category, string action, string label, int value)
	{
		hits.Add(category + "/" + action + "/" + label + "/" + value);
	}
}

// Stand-ins for the store plug-ins (ad, sign-in and analytics services, not rebuilt): AdMob,
// Samsung AdHub, Facebook (starts signed out) and Google analytics. Each records what it is asked
// in PluginLog.calls as "Plugin.method(args)".
using System.Collections.Generic;

public static class PluginLog
{
	public static readonly List<string> calls = new List<string>();

	internal static void Add(string call, params object[] args) { calls.Add(call + "(" + string.Join(", ", args) + ")"); }
}

public enum AdMobAndroidAd { BANNER, MEDIUM_RECTANGLE }

public enum AdMobAdPlacement { AD_LOCATION_BOTTOM }

public static class AdMobAndroid
{
	public static void init(string publisherId) { PluginLog.Add("AdMobAndroid.init", publisherId); }

	public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement) { PluginLog.Add("AdMobAndroid.createBanner", type, placement); }

	public static void hideBanner(bool hide) { PluginLog.Add("AdMobAndroid.hideBanner", hide); }

	public static void destroyBanner() { PluginLog.Add("AdMobAndroid.destroyBanner"); }
}

public static class AdHubSamsung
{
	public static void initAdHub(string placementId, string productId, string extra, int a, int b, bool test)
	{
		PluginLog.Add("AdHubSamsung.initAdHub", placementId, productId, extra, a, b, test);
	}

	public static void showBannerAd(bool show) { PluginLog.Add("AdHubSamsung.showBannerAd", show); }
}

/// <summary>Signed out until a test's own call sets userName and userId.</summary>
public static class FacebookAndroid
{
	public static string userName;
	public static string userId;

	public static void init(bool printDebug) { PluginLog.Add("FacebookAndroid.init", printDebug); }

	public static bool isSessionValid() { return userId != null; }

	public static void login() { PluginLog.Add("FacebookAndroid.login"); }
}

public static class Google
{
	public static readonly Analytics analytics = new Analytics();

	public class Analytics
	{
		public void logPageView(string page) { PluginLog.Add("Google.analytics.logPageView", page); }

		public void logEvent(string category, string action, string label) { PluginLog.Add("Google.analytics.logEvent", category, action, label); }
	}
}

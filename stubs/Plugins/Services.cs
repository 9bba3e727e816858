// Stand-ins for the app's outside services, which print what they are asked to do:
// FlurryAgent (analytics, `[flurry] …`), screen analytics (`[analytics] …`) and an ad network
// (`[ad] …`: a banner, and an interstitial that shows only once requested).
using System;

public class FlurryAgent {
	public static FlurryAgent Instance = new FlurryAgent();

	public void onStartSession(string apiKey) { Console.WriteLine("[flurry] session started"); }
	public void logEvent(string eventName) { Console.WriteLine("[flurry] event " + eventName); }
	public void onEndSession() { Console.WriteLine("[flurry] session ended"); }
}

public static class ScreenAnalytics {
	public static void LogScreen(string screen) { Console.WriteLine("[analytics] screen " + screen); }
}

public static class AdNetwork {
	public static bool interstitialLoaded;

	public static void ShowBanner() { Console.WriteLine("[ad] banner shown"); }
	public static void HideBanner() { Console.WriteLine("[ad] banner hidden"); }

	public static void RequestInterstitial() {
		interstitialLoaded = true;
		Console.WriteLine("[ad] interstitial requested");
	}

	public static void ShowInterstitial() {
		Console.WriteLine(interstitialLoaded ? "[ad] interstitial shown" : "[ad] interstitial not loaded");
		interstitialLoaded = false;
	}
}

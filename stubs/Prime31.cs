// Stand-ins for Prime31's Android plug-ins (Facebook, AdMob, Chartboost, Flurry): each call writes a
// log line with its arguments. There is no session and no permission until a test's own call sets
// one; the events are plain static delegates that only a test's own call raises.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31 {

public enum FacebookSessionDefaultAudience { Everyone }

public class P31Error { }

public static class Utils {
	public static void logObject(object obj) { Engine.Call("Utils.logObject", obj); }
}

public static class FacebookAndroid {
	public static bool sessionValid;
	public static readonly List<string> permissions = new List<string>();
	public static void init(bool printDebugOutput) { Engine.Call("FacebookAndroid.init", printDebugOutput); }
	public static bool isSessionValid() { return sessionValid; }
	public static List<string> getSessionPermissions() { return new List<string>(permissions); }
	public static void loginWithReadPermissions(string[] permissions) { Engine.Call("FacebookAndroid.loginWithReadPermissions", string.Join(" ", permissions)); }
	public static void reauthorizeWithPublishPermissions(string[] permissions, FacebookSessionDefaultAudience defaultAudience) {
		Engine.Call("FacebookAndroid.reauthorizeWithPublishPermissions", string.Join(" ", permissions), defaultAudience);
	}
}

public static class FacebookManager {
	public static Action sessionOpenedEvent, reauthorizationSucceededEvent;
	public static Action<Dictionary<string, object>> shareDialogSucceededEvent;
	public static Action<P31Error> shareDialogFailedEvent;
}

public class Facebook {
	public static readonly Facebook instance = new Facebook();
	/// <summary>
	/// The completionHandler is never called in this stub, whereas the plug-in calls it when the
	/// post finishes.
	/// </summary>
	public void postMessageWithLinkAndLinkToImage(string message, string link, string linkName, string linkToImage, string caption, Action<string, object> completionHandler) {
		Engine.Call("Facebook.postMessageWithLinkAndLinkToImage", message, link, linkName, linkToImage, caption);
	}
}

public static class AdMobAndroid {
	public static void init(string publisherId) { Engine.Call("AdMobAndroid.init", publisherId); }
	public static void requestInterstital(string unitId) { Engine.Call("AdMobAndroid.requestInterstital", unitId); }
	public static void displayInterstital() { Engine.Call("AdMobAndroid.displayInterstital"); }
	public static void hideBanner(bool shouldHide) { Engine.Call("AdMobAndroid.hideBanner", shouldHide); }
}

public static class AdMobAndroidManager {
	public static Action<string> failedToReceiveAdEvent;
	public static Action interstitialDismissingScreenEvent;
}

public static class ChartboostAndroid {
	public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession) { Engine.Call("ChartboostAndroid.init", appId, appSignature, shouldRequestInterstitialsInFirstSession); }
	public static void cacheInterstitial(string location) { Engine.Call("ChartboostAndroid.cacheInterstitial", location); }
	public static void showInterstitial(string location) { Engine.Call("ChartboostAndroid.showInterstitial", location); }
}

public static class ChartboostAndroidManager {
	public static Action<string> didCacheInterstitialEvent, didFinishInterstitialEvent;
}

public static class FlurryAndroid {
	public static void onStartSession(string apiKey, bool initializeAds, bool enableTestAds) { Engine.Call("FlurryAndroid.onStartSession", apiKey, initializeAds, enableTestAds); }
	public static void logEvent(string eventName) { Engine.Call("FlurryAndroid.logEvent", eventName); }
}
}

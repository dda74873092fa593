// Stand-ins for the Play Games services plug-in (PlayGameServices, GPGLeaderboardTimeScope), the
// RateMeTemplate rating prompt and the analytics plug-in (Analytics): each call writes a log line.
// Nobody is signed in until a test's own call says so; the rating events are plain static delegates
// that only a test's own call raises.
using System;
using UnityEngine;

public enum GPGLeaderboardTimeScope { GPGLeaderboardTimeScopeAllTime }

public static class PlayGameServices {
	public static bool signedIn;
	public static bool isSignedIn() { return signedIn; }
	public static void authenticate() { Engine.Call("PlayGameServices.authenticate"); }
	public static void showAchievements() { Engine.Call("PlayGameServices.showAchievements"); }
	public static void showLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope) { Engine.Call("PlayGameServices.showLeaderboard", leaderboardId, timeScope); }
	public static void submitScore(string leaderboardId, long score) { Engine.Call("PlayGameServices.submitScore", leaderboardId, score); }
	public static void unlockAchievement(string achievementId) { Engine.Call("PlayGameServices.unlockAchievement", achievementId); }
}

/// <summary>Sits on the boot object; Instance is set in Awake.</summary>
public class Analytics : MonoBehaviour {
	public static Analytics Instance;
	public static readonly Tracker gua = new Tracker();
	void Awake() { Instance = this; }

	public class Tracker {
		public void sendEventHit(string category, string action, string label, int value) { Engine.Call("Analytics.gua.sendEventHit", category, action, label, value); }
	}
}

namespace RateMeTemplate {
	public static class RateMe {
		public static void setRemindMeDelay(TimeSpan delay) { Engine.Call("RateMe.setRemindMeDelay", delay); }
		public static void askToRate(string appId, string title, string message, string rateButton, string remindButton, string cancelButton) {
			Engine.Call("RateMe.askToRate", appId, title, message, rateButton, remindButton, cancelButton);
		}
	}

	public static class RateMeListener {
		public static Action OnRateClickedEvent, OnRemindMeClickedEvent;
	}
}

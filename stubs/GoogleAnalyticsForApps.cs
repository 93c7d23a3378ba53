// Stands in for the Google Analytics client plugin: its server can't be had here, so each hit is
// printed as it would be sent, with the profile id, app name and version.
using System;
using UnityEngine;

public class GoogleAnalyticsForApps {
	readonly string profileId, appName, appVersion;

	public GoogleAnalyticsForApps(string profileId, string appName, string appVersion, MonoBehaviour owner) {
		this.profileId = profileId;
		this.appName = appName;
		this.appVersion = appVersion;
	}

	public void TrackSession(bool start) { Send(start ? "session start" : "session end"); }
	public void TrackAppview(string screen) { Send("app view " + screen); }

	public void TrackEvent(string category, string label, string action, int value) {
		Send("event " + category + "/" + action + " label " + label + " value " + value);
	}

	void Send(string hit) { Console.WriteLine("analytics " + profileId + " " + appName + " " + appVersion + ": " + hit); }
}

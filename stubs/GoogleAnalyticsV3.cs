// Stand-in for the analytics plug-in's GoogleAnalyticsV3 (outside code, not served): a behaviour
// whose Awake makes it the instance, and which logs what it was asked to send.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour {
	public static GoogleAnalyticsV3 instance;
	public List<string> logged = new List<string>();

	void Awake() {
		instance = this;
	}

	public void LogScreen(string title) {
		logged.Add("LogScreen " + title);
	}

	public void StartSession() {
		logged.Add("StartSession");
	}
}

// Stand-in for the Google Analytics plugin (a service, not rebuilt here): each hit is printed.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour {
	public void StartSession() { Host.Print("analytics: session started"); }
	public void LogScreen(string title) { Host.Print("analytics: screen " + title); }
	public void LogEvent(EventHitBuilder builder) { Host.Print("analytics: event " + builder.category + " / " + builder.action); }
}

public class EventHitBuilder {
	internal string category, action;

	public EventHitBuilder SetEventCategory(string eventCategory) {
		category = eventCategory;
		return this;
	}

	public EventHitBuilder SetEventAction(string eventAction) {
		action = eventAction;
		return this;
	}
}

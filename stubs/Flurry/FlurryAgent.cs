// Stand-in for Flurry analytics: events are written to the log, nothing is sent.
using UnityEngine;

public class FlurryAgent
{
	public static FlurryAgent Instance { get; } = new FlurryAgent();

	public void logEvent(string eventName) => Debug.Log("Flurry event: " + eventName);
}

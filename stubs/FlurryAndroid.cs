// Plain stand-in for the Flurry analytics SDK (not the SDK): reports each call through Debug.Log, no network.
using UnityEngine;

public static class FlurryAndroid
{
	public static void onStartSession(string apiKey, bool captureUncaughtExceptions, bool useHttps)
	{
		Debug.Log("Analytics: session started");
	}

	public static void logEvent(string eventName, bool timed)
	{
		Debug.Log("Analytics: event " + eventName + (timed ? " (timed)" : string.Empty));
	}

	public static void endTimedEvent(string eventName)
	{
		Debug.Log("Analytics: event " + eventName + " ended");
	}
}

// Stand-ins for outside plug-ins: the sprite animation, the analytics service (a server), the ad
// service and the native-callback attribute. Plain stand-ins: they log what they are asked.
using System;
using UnityEngine;

/// <summary>A sprite animation: PlayAnim plays one, and what plays can be read.</summary>
public class PackedSprite : MonoBehaviour
{
	public string playing = "";
	public void PlayAnim(string name) { playing = name; }
}

public static class FlurryAndroid
{
	public static void onStartSession(string apiKey, bool a, bool b, bool c) { Debug.Log("analytics: session started"); }
	public static void logEvent(string name) { Debug.Log("analytics: " + name); }
	public static void logEvent(string name, bool timed) { Debug.Log("analytics: " + name + (timed ? " (timed)" : "")); }
	public static void endTimedEvent(string name) { Debug.Log("analytics: end " + name); }
	public static void onPageView() { Debug.Log("analytics: page view"); }
}

public static class AppLovin
{
	public static void InitializeSdk() { Debug.Log("ads: initialized"); }
	/// <summary>Says an interstitial was shown; there is no ad content.</summary>
	public static void ShowInterstitial() { Host.Event("ad: interstitial shown"); }
}

[AttributeUsage(AttributeTargets.Method)]
public class MonoPInvokeCallbackAttribute : Attribute
{
	public MonoPInvokeCallbackAttribute(Type type) { }
}

/*
 * Gets the Android activity through the Unity player class once via JNI and caches it for all
 * later callers.
 */
using UnityEngine;

public class Activity
{
	static private AndroidJavaObject activity = null;

	static public AndroidJavaObject unityPlayer() {

		// Can also get native activity
		if ( activity == null ) {
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		}

		return activity;
	}
}

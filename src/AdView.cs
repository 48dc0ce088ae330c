/*
 * Wraps a Java ad controller class; init must run before setVisibility, which otherwise has no
 * handle to call, and passes it the cached activity and a frame value of 85.
 */
using UnityEngine;

public class AdView
{
	private static AndroidJavaClass nend_controller = null; // 広告制御簡易クラス

	public static void init() {
		int frame = 85;
		nend_controller = new AndroidJavaClass("jp.syvivel.NendController");
		nend_controller.CallStatic("init", Activity.unityPlayer(), 0, "YOUR_NEND_API_KEY", frame);
	}
	
	public static void setVisibility(bool visibility) {
		nend_controller.CallStatic("setVisibility", visibility);

	}
}

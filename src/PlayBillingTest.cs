/*
 * Debug screen for in-app billing. On start it calls PlayBilling.Install, then each OnGUI pass
 * draws one button per test or store product ID plus a Restore button. A purchase click calls
 * PlayBilling.Buy and logs its return value. Restore starts a coroutine that waits for the restore
 * request to finish and then logs the response code.
 */
using UnityEngine;
using System.Collections;

public class PlayBillingTest : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		PlayBilling.Install ("jp.syvivel.test");
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	void OnGUI()
	{
		bool purchaseError = false;

		GUILayout.BeginArea (new Rect (10, 0, Screen.width - 20, Screen.height));
		GUILayout.FlexibleSpace ();

		GUILayout.Label ("Buy coins:");
		bool result = false;
		// Each GUILayout.Button call both draws a button and reports a click, so this chain draws
		// buttons until one of them was clicked; the buttons after a clicked one are not drawn in
		// that pass.
		if (GUILayout.Button ("Android Test Item") && !purchaseError) {
			result = PlayBilling.Buy ("android.test.purchased");
		} else if (GUILayout.Button ("Android Test canceled") && !purchaseError) {
			result = PlayBilling.Buy ("android.test.canceled");
		} else if (GUILayout.Button ("Android Test refunded") && !purchaseError) {
			result = PlayBilling.Buy ("android.test.refunded");
		} else if (GUILayout.Button ("Android Test unavailable") && !purchaseError) {
			result = PlayBilling.Buy ("android.test.item.unavailable");
		} else if (GUILayout.Button ("Studio Item Buy Soundd 0001") && !purchaseError) {
			result = PlayBilling.Buy ("sound.0001");
		} else if (GUILayout.Button ("Studio Item Buy Soundd 0002") && !purchaseError) {
			result = PlayBilling.Buy ("sound.0002");
		} else if (GUILayout.Button ("Restore") && !purchaseError) {
            StartCoroutine(restoreProc());
		} else {
			// No button was clicked: the area is closed here and the method returns without
			// logging.
			GUILayout.FlexibleSpace ();
			GUILayout.EndArea ();
			return;
		}
		// For Restore, result is still false here; the restore outcome is logged by the coroutine
		// instead.
		MyDebugLog.Log(result);

		GUILayout.FlexibleSpace ();
		GUILayout.EndArea ();
	}

	private IEnumerator restoreProc()
	{
		if (PlayBilling.Restore()) {
			// Polls once per frame, since yield return 0 resumes on the next frame, and keeps
			// waiting until GetRestoreRequest reports true.
			while(!PlayBilling.GetRestoreRequest()){ 
				MyDebugLog.Log("PlayBilling:wait");
				yield return 0; 
			}
			// The response code is read only after the request has completed.
			PlayBilling.ResponseCode code = PlayBilling.GetRestoreResponseCode();
			MyDebugLog.Log("PlayBilling:" + code);
			switch(code) {
			case(PlayBilling.ResponseCode.RESULT_OK):
				break;
			case(PlayBilling.ResponseCode.RESULT_DEVELOPER_ERROR):
				break;
			case(PlayBilling.ResponseCode.RESULT_BILLING_UNAVAILABLE):	
				break;
			case(PlayBilling.ResponseCode.RESULT_SERVICE_UNAVAILABLE):	
				break;
			case(PlayBilling.ResponseCode.RESULT_ITEM_UNAVAILABLE):	
				break;	
			case(PlayBilling.ResponseCode.RESULT_ERRO):	
				break;	
			}
		}
	}
}

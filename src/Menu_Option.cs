/*
 * Runs an options menu screen: it instantiates a background panel and three hidden dialogs
 * (restore prompt, restore failed, restore succeeded), plays the background's animation while all
 * input is blocked, then routes each button press to whichever dialog is showing, or to the menu
 * itself if none is. Restoring purchases goes from the prompt to requestRestore, which polls
 * PlayBilling until it answers and then opens the success or failure dialog. On success, matching
 * products are marked as bought in the save data. enableBlackIcon and disableBlackIcon share
 * prevBlockPos_, so a disable must follow an enable to put the blocker back where it was.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Menu_Option : MenuBase
{
	GameObject					bg_;
	GameObject					dialog_;
	GameObject					m_dialogFailed;
	GameObject					m_dialogSuccess;
	MessageResource				msgRes_;
	PPPH						ppph_;

	Vector3						prevBlockPos_ = Vector3.zero;
	string						url_ = string.Empty;
	string						m_debugLog = string.Empty;

	private static Dictionary<string,int>	productTableA;

	private static Dictionary<string,int>	productTableB;

	private static Dictionary<string,int>	productTableC;

	/// <summary>
	/// The load order fixes the indices that start passes to instantiateObject: 0 is the menu
	/// panel, 1 the restore prompt, 2 the failure dialog and 3 the success dialog.
	/// </summary>
	public override void load() {
		loadObject("Prefab/Panel_menu_option",typeof(GameObject));
		loadObject("Prefab/Panel_menu_restore_dialog",typeof(GameObject));
		loadObject("Prefab/Panel_menu_restore_failed_dialog",typeof(GameObject));
		loadObject("Prefab/Panel_menu_restore_success_dialog",typeof(GameObject));
		
		msgRes_ = MessageResource.Instance;
		// url_ is the page that Button_link opens.
		url_ = msgRes_.getMessage(3);
		ppph_ = GameObject.Find("PPPH").GetComponent<PPPH>();

	}

	public override void start() {
		bg_ = instantiateObject(0);
		// Every dialog starts hidden, so button falls through to menuButton until one is shown.
		dialog_ = instantiateObject(1,false);
		dialog_.SetActiveRecursively(false);
		m_dialogFailed  = instantiateObject(2,false);
		m_dialogFailed.SetActiveRecursively(false);
		m_dialogSuccess = instantiateObject(3,false);
		m_dialogSuccess.SetActiveRecursively(false);

		CoroutinePlayer.Instance.StartCoroutine(execute());
	}
	
	/// <summary>
	/// Waits half the fade time, then blocks input until bg_ exists and its animation has finished
	/// playing.
	/// </summary>
	IEnumerator execute() {
		yield return new WaitForSeconds(Fade.Instance.FadeTime/2);

		BlockAllIcon.Instance.block(true);

		while(bg_ == null) {
			yield return 0;
		}

		bg_.animation.Play();
		while(bg_.animation.isPlaying) {
			yield return 0;
		}
		BlockAllIcon.Instance.block(false);
	}
	
	/// <summary>
	/// Checks dialogs in a fixed order: prompt, then success, then failure, then the plain menu.
	/// Only the first active one receives the press.
	/// </summary>
	IEnumerator button(GameObject caller) {
		if(dialog_.active) {
			yield return CoroutinePlayer.Instance.StartCoroutine(dialogButton(caller));
		} else if(m_dialogSuccess.active) {
			yield return CoroutinePlayer.Instance.StartCoroutine(dialogSuccessButton(caller));
		} else if(m_dialogFailed.active) {
			yield return CoroutinePlayer.Instance.StartCoroutine(dialogFailedButton(caller));
		} else {
			yield return CoroutinePlayer.Instance.StartCoroutine(menuButton(caller));
		}
	}

	IEnumerator dialogButton(GameObject caller) {
		switch(caller.name) {
		case "Button_Exit":
			playCancelSE();
			disableDialog();
			break;
		
		case "Button_Restore":
			// disableDialog restores the blocker, and enableBlackIcon then saves its position
			// again and moves it back in front, so input stays blocked while the restore runs.
			disableDialog();
			playDecideSE();

			BlockAllIcon.Instance.block(true);
			enableBlackIcon();
			yield return CoroutinePlayer.Instance.StartCoroutine(requestRestore());
			BlockAllIcon.Instance.block(false);
			break;
		}
	}

	IEnumerator menuButton(GameObject caller) {
		switch(caller.name) {
		case "Button_back":
			playCancelSE();
			yield return CoroutinePlayer.Instance.StartCoroutine(startNextMenu(eMenu.Top));
			break;
		
		case "Button_link":
			playDecideSE();
			Application.OpenURL(url_);
			break;
		
		case "Button_infomation":
			playDecideSE();
			yield return CoroutinePlayer.Instance.StartCoroutine(startNextMenu(eMenu.Infomation));
			break;
		
		case "Button_restore":
			playDecideSE();
			enableDialog();
			break;

		case "Button_screen_setting":
			playDecideSE();
			yield return CoroutinePlayer.Instance.StartCoroutine(startNextMenu(eMenu.OptionGameSetting));
			break;
		}
	}

	IEnumerator dialogSuccessButton(GameObject caller) {
		bool bOff = false;
		if(caller.name == "Button_Exit") {
			playDecideSE();
			bOff = true;
		}
		
		if(bOff) {
			m_dialogSuccess.SetActiveRecursively(false);
			disableBlackIcon();
		}
		yield break;
	}

	IEnumerator dialogFailedButton(GameObject caller) {
		MyDebugLog.Log("dialogFailedButton" + caller.name);
		switch(caller.name) {
		case "Button_Restore":
			playDecideSE();
			// Retrying hides the failure dialog but leaves the black screen enabled, so it stays
			// up through the new request.
			m_dialogFailed.SetActiveRecursively(false);
			yield return CoroutinePlayer.Instance.StartCoroutine(requestRestore());
			break;
		
		case "Button_failed_Exit":
			playCancelSE();
			m_dialogFailed.SetActiveRecursively(false);
			disableBlackIcon();
			break;
		}
	}

	IEnumerator requestRestore() {
		// If the restore cannot even be started, the failure dialog opens at once and no polling
		// happens.
		if(PlayBilling.Restore() == false) {
			StartCoroutine(errorRestoreAlert());
			yield break;
		}

		// 通信アニメ開始.
		ppph_.playNetworkAnime();

		// 返答待ち.
		while(PlayBilling.GetRestoreRequest() == false) {
			yield return 0;
		}

		// 通信アニメ終了.
		ppph_.stopNetworkAnime();

		PlayBilling.ResponseCode code = PlayBilling.GetRestoreResponseCode();
		MyDebugLog.Log("PlayBilling:" + code);

		// コードで処理をわける.
		switch(code) {
		case PlayBilling.ResponseCode.RESULT_OK:
			StartCoroutine(successRestoreAlert());
			break;

		// A user cancel opens neither dialog.
		case PlayBilling.ResponseCode.RESULT_USER_CANCELED:
			break;

		case PlayBilling.ResponseCode.RESULT_SERVICE_UNAVAILABLE:
		case PlayBilling.ResponseCode.RESULT_BILLING_UNAVAILABLE:
		case PlayBilling.ResponseCode.RESULT_ITEM_UNAVAILABLE:
		case PlayBilling.ResponseCode.RESULT_DEVELOPER_ERROR:
		case PlayBilling.ResponseCode.RESULT_ERRO:
			StartCoroutine(errorRestoreAlert());
			break;
		}
	}

	IEnumerator successRestoreAlert() {
		m_dialogSuccess.SetActiveRecursively(true);

		// 楽曲解放フラグ変更.
		for(int iNo = 1; iNo < 3; iNo++) {
			string prodID = PaymentParameter.getProductID((eMusic)iNo);
			if(PlayBilling.RestoreSignedData(prodID)) {
				eMusic music = PaymentParameter.getMusic(prodID);
				SaveData.Instance.getPaymentData().saveBuy(music,true);
			}
		}

		// ミックスモードのセーブデータ変更.
		if(PlayBilling.RestoreSignedData(PaymentParameter.MixModeProductID)) {
			SaveData.Instance.getPaymentData().saveBuy(SavePaymentData.eBit.MixMode,true);
		}

		// デバック用ロギング.
		if(Debug.isDebugBuild) {
			// Debug builds keep the raw signed data so that OnGUI can list its orders.
			m_debugLog = PlayBilling.SignedData();
		}
		yield break;
	}

	IEnumerator errorRestoreAlert() {
		m_dialogFailed.SetActiveRecursively(true);
		yield break;
	}

	/// <summary>
	/// ダイアログの有効化.
	/// </summary>
	void enableDialog() {
		dialog_.SetActiveRecursively(true);
		enableBlackIcon();
	}

	/// <summary>
	/// ダイアログの無効化.
	/// </summary>
	void disableDialog() {
		dialog_.SetActiveRecursively(false);
		disableBlackIcon();
	}

	/// <summary>
	/// 真っ黒画面を有効.
	/// </summary>
	void enableBlackIcon() {	
		BlockAllIcon.Instance.block(true);

		Vector3 pos = BlockAllIcon.Instance.transform.position;
		// Saves the position before the z change so that disableBlackIcon can put the blocker
		// back.
		prevBlockPos_ = pos;
		// Sets the blocker's depth to the dialog's depth plus 0.01.
		pos.z = dialog_.transform.position.z + .01f;

		BlockAllIcon.Instance.setPos(pos);
	}

	/// <summary>
	/// 真っ黒画面を無効.
	/// </summary>
	void disableBlackIcon() {
		BlockAllIcon.Instance.block(false);
		
		/// もとに戻す.
		BlockAllIcon.Instance.setPos(prevBlockPos_);
	}

	// デバック用表示.
	void OnGUI() {
		// Draws one 300x20 box for each entry in "orders", stacked by index, so the third order is
		// drawn at y = 40.
		if(Debug.isDebugBuild) {
			if(m_debugLog != string.Empty) {
				int iOffset = 20;
				Hashtable decJson = MiniJSON.JsonDecode(m_debugLog) as Hashtable;
				ArrayList orders = MiniJsonRap.getArrayList(decJson,"orders");
				for(int i = 0; i < orders.Count; i++) {
					Hashtable msg = orders[i] as Hashtable;
					string productId = MiniJsonRap.getString(msg,"productId");
					GUI.Box(new Rect(0,i * iOffset,300,iOffset),"productId:" + productId);
				}
			} else {
				GUI.Box(new Rect(0,0,300,20),"Restore Info - NO DATA-");
			}
		}
	}
}

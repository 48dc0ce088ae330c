/*
 * Builds a debug page that starts store purchase and restore requests through CallPayment and
 * edits saved purchase bits directly. Buy and Restore each set bLoading_ and start a coroutine
 * that polls CallPayment's status every frame until it leaves Wait, shows a result alert through
 * PaymentUtility with msgRes_, then clears bLoading_. While bLoading_ is set, execute ignores
 * input and draw shows only "Requesting". The Index and Flag items read and flip one
 * SavePaymentData bit.
 */
using UnityEngine;
using System.Collections;

public class DebugMenuPayment : DebugMenuBase
{
	private enum eItem
	{
		ProductID = 0,
		Buy,
		Restore,
		Index,
		Flag,

		Max
	}

	private SaveData saveData_;
	private SavePaymentData paymentData_;
	private MessageResource msgRes_;

	private bool bLoading_;
	private int index_;
	/// <summary>
	/// Initial product ID; the ProductID text field edits it before Buy sends it.
	/// </summary>
	private string productID_ = "Sound002";

	//---------------------------------------------------

	private IEnumerator Start()
	{
		yield return StartCoroutine(onStart((int)eItem.Max, "Payment"));

		msgRes_ = MessageResource.Instance;
		saveData_ = SaveData.Instance;
		if(saveData_ == null){
			yield break;
		}
		paymentData_ = saveData_.getPaymentData();
	}

	public override void execute()
	{
		if(saveData_ == null){
			return;
		}
		if(bLoading_){
			return;
		}
		varyString((int)eItem.ProductID, ref productID_);
		if(isPressCenterButton((int)eItem.Buy)){
			// The flag is set when the coroutine starts, so later frames stop handling input until
			// the coroutine clears it.
			bLoading_ = true;
			StartCoroutine(requestPaymentCoroutine());
		}
		if(isPressCenterButton((int)eItem.Restore)){
			bLoading_ = true;
			StartCoroutine(requestRestoreCoroutine());
		}
		// Limits 0 and 3 select which eBit the Flag row reads and flips.
		varyInt((int)eItem.Index, ref index_, 1, 0, 3);
		var flag = paymentData_.isBuy((SavePaymentData.eBit)index_);
		if(isPressCenterButton((int)eItem.Flag)){
			paymentData_.saveBuy((SavePaymentData.eBit)index_, !flag);
			// For bit 0 the ad view gets the old flag value: if the flag was false, saveBuy stores
			// true and setVisibility receives false, so marking bought hides the ad and clearing
			// the bit shows it.
			if(index_ == 0){
				AdView.setVisibility(flag);
			}
		}
	}

	IEnumerator requestPaymentCoroutine()
	{
		Debug.Log("Start requestPaymentCoroutine");

		// レシートを渡してビリングに接続.
		if(CallPayment.requestPaymentWithReceiptCheck(productID_, true)){
			// This waits one frame at a time until the status leaves Wait; there is no timeout.
			while(CallPayment.getRequestStatus() == CallPayment.eRequestStatus.Wait){
				// Yielding 0 resumes the loop on the next frame.
				yield return 0;
			}
			// The error code is only logged here; the status checks below choose which alert
			// appears.
			if(CallPayment.getErrorCode() != CallPayment.eError.None){
				Debug.LogWarning("Payment Error : "+CallPayment.getErrorCode());
			}
		}
		// 成功か + レシート取得成功.
		if(CallPayment.getRequestStatus() == CallPayment.eRequestStatus.Complete){
			bool isError = false;
			// レシート取得成功.
			var receipt = CallPayment.getReceipt();
			// A success without a receipt is reported as an Unknown error.
			if(receipt == null){
				Debug.LogWarning("Receipt NULL!!!");
				isError = true;
			}
			if(!isError){
				// 完了メッセージ描画.
				PaymentUtility.showCompleteAlertView(msgRes_, CallPayment.eRequestStatus.Complete);
			}
			if(isError){
				Debug.LogWarning("Buy Load Miss!!!");
				PaymentUtility.showErrorAlertView(msgRes_, CallPayment.eError.Unknown);
			}
		// リストア成功.
		}else if(CallPayment.getRequestStatus() == CallPayment.eRequestStatus.Restore){
			// 完了メッセージ描画.
			PaymentUtility.showCompleteAlertView(msgRes_, CallPayment.eRequestStatus.Restore);
		}else if(CallPayment.getRequestStatus() == CallPayment.eRequestStatus.Error){
			// Error alerts pass CallPayment's current error code.
			PaymentUtility.showErrorAlertView(msgRes_, CallPayment.getErrorCode());
		}

		// The status checks above run even when the request call returned false; if the status is
		// none of Complete, Restore or Error, no alert appears and only this flag is cleared so
		// the page accepts input again.
		bLoading_ = false;
		Debug.Log("End requestPaymentCoroutine");
	}

	IEnumerator requestRestoreCoroutine()
	{
		Debug.Log("Start requestRestoreCoroutine");

		// リストアのリクエスト.
		if(CallPayment.requestRestore()){
			// Same frame-by-frame polling as the purchase coroutine.
			while(CallPayment.getRequestStatus() == CallPayment.eRequestStatus.Wait){
				yield return 0;
			}
			if(CallPayment.getErrorCode() != CallPayment.eError.None){
				Debug.LogWarning("Restore Error : "+CallPayment.getErrorCode());
			}
		}
		// リストア成功.
		if(CallPayment.getRequestStatus() == CallPayment.eRequestStatus.Restore){
			// リストア情報の取得.
			var count = CallPayment.getPurchaseHistoryCount();
			Debug.Log("History Count : "+count);
			// Each history entry is mapped to a save bit: IDs containing "sound" in any letter
			// case go through PaymentParameter.getMusic and are saved unless the result is
			// Invalid, the exact mix-mode ID sets its own bit, and any other ID is ignored.
			for(int i=0; i<count; ++i){
				var productID = CallPayment.getPurchaseHistory(i);
				Debug.Log("Resotre ID : "+productID);

				// 商品IDの判定.
				if(productID.ToLower().Contains("sound")){
					var iNum = PaymentParameter.getMusic(productID);
					if(iNum != eMusic.Invalid){
						saveData_.getPaymentData().saveBuy(iNum, true);
					}
				}else if(productID == PaymentParameter.MixModeProductID){
					// The mix-mode product is recorded under eBit.MixMode.
					saveData_.getPaymentData().saveBuy(SavePaymentData.eBit.MixMode, true);
				}
			}
			// 完了メッセージ描画.
			PaymentUtility.showCompleteAlertView(msgRes_, CallPayment.eRequestStatus.Restore);
		}else{
			// Any status other than Restore, including after a request call that returned false,
			// shows the error alert with the current error code.
			PaymentUtility.showErrorAlertView(msgRes_, CallPayment.getErrorCode());
		}

		bLoading_ = false;
		Debug.Log("End requestRestoreCoroutine");
	}

	public override void draw()
	{
		if(saveData_ == null){
			return;
		}
		if(bLoading_){
			// Only the status row is drawn while a request runs; execute also returns early until
			// bLoading_ is cleared.
			drawItemCenterOnly((int)eItem.ProductID, "Requesting");
		}else{
			drawItemCenterOnly((int)eItem.ProductID, string.Empty, eItemType.TextField);
			drawItemCenterOnly((int)eItem.Buy, "Buy");
			drawItemCenterOnly((int)eItem.Restore, "Restore");
			drawItem((int)eItem.Index, "Bit : "+((SavePaymentData.eBit)index_));
			drawItemCenterOnly((int)eItem.Flag, "Buy : "+paymentData_.isBuy((SavePaymentData.eBit)index_));
		}
	}
}

/*
 * Turns payment error codes and purchase-complete statuses into localized native alerts. Each
 * known code maps to a pair of message-resource IDs, title first and body second. showAlertView
 * resolves both IDs, plus a shared button-label ID, through MessageResource and hands the strings
 * to CallPayment.showAlertView. A null resource or an unmapped code only logs a warning and shows
 * nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class PaymentUtility {
	static int ButtonMessageID = 20666;

	private struct AlertViewMsgInfo {
		public int title;		//	メッセージリソースへのID
		public int message;		//	メッセージリソースへのID
		
		public AlertViewMsgInfo( int title, int message ) {
			this.title = title;
			this.message = message;
		}
	}

	/// <summary>
	/// Codes absent from this table, and statuses absent from completeDataDic_, never reach an
	/// alert. Adding a new error code means adding an entry here with its title and body IDs.
	/// </summary>
	static Dictionary<CallPayment.eError, AlertViewMsgInfo> errorDataDic_ = new Dictionary<CallPayment.eError,AlertViewMsgInfo>(){
		{ CallPayment.eError.READ_PLAYSTORE,	new AlertViewMsgInfo( 20650, 20651 )},
		{ CallPayment.eError.SETUP_NOT_COMPLETE,new AlertViewMsgInfo( 20652, 20653 )},
		{ CallPayment.eError.OLD_OS,			new AlertViewMsgInfo( 20654, 20655 )},
		{ CallPayment.eError.NOT_AVAILABLE,		new AlertViewMsgInfo( 20656, 20657 )},
		{ CallPayment.eError.REQUIEST_STATUS,	new AlertViewMsgInfo( 20658, 20659 )},
		{ CallPayment.eError.SET_ERROE,			new AlertViewMsgInfo( 20660, 20661 )},
	};

	static Dictionary<CallPayment.eRequestStatus, AlertViewMsgInfo> completeDataDic_ = new Dictionary<CallPayment.eRequestStatus,AlertViewMsgInfo>(){
		{ CallPayment.eRequestStatus.BUY_GOLD_COMPLETE,	new AlertViewMsgInfo( 20662, 20663 )},
		{ CallPayment.eRequestStatus.BUY_SKIP_COMPLETE,	new AlertViewMsgInfo( 20664, 20665 )}
	};

	public static void showErrorAlertView( MessageResource msgRes, CallPayment.eError error ) {
		if( msgRes == null ) {
			Debug.LogWarning("Message Resource NULL");
			return;
		}
		
		if( !errorDataDic_.ContainsKey( error ) ) {
			Debug.LogWarning("Error Invalid : " + error );
			return;
		}
		
		AlertViewMsgInfo	info = errorDataDic_[error];
		showAlertView( msgRes, info );
	}

	public static void showCompleteAlertView( MessageResource msgRes, CallPayment.eRequestStatus status ) {
		if( msgRes == null ) {
			Debug.LogWarning("Message Resource NULL");
			return;
		}
		
		if( !completeDataDic_.ContainsKey( status ) ) {
			Debug.LogWarning("Status Invalid : " + status );
			return;
		}
		
		AlertViewMsgInfo	info = completeDataDic_[status];
		showAlertView( msgRes, info );
	}

	private static void showAlertView( MessageResource msgRes, AlertViewMsgInfo info ) {
		string title		= msgRes.getMessage( info.title );
		string message		= msgRes.getMessage( info.message );
		string button1Text	= msgRes.getMessage( ButtonMessageID );
		
		// Only button1Text is supplied; the fourth argument is passed as null.
		CallPayment.showAlertView( title, message, button1Text, null );
	}
}

/*
 * Static bridge to an in-app billing implementation on the Java side, reached by calling methods
 * on the current Unity activity, plus a local PlayerPrefs counter per product. Buy and Restore
 * return a bool from the Java side, and their results are read later through GetResponseCode,
 * GetRestoreRequest and GetRestoreResponseCode. SignedData returns the orders JSON that
 * RestoreSignedData searches. Install must run before HasProduct or ConsumeProduct so that the
 * counter keys carry the prefix.
 */
using UnityEngine;
using System.Collections;

public class PlayBilling
{
	static private string productIdPrefix_ = null;
	static	AndroidJavaObject	activity;

	/// <summary>
	/// Maps the Java codes 0 to 5 one-to-one onto the enum values; any other number, such as 7 or
	/// -1, becomes RESULT_ERRO.
	/// </summary>
	static PlayBilling.ResponseCode ConvResponseCode(int java_code) {
		switch(java_code) {
		case 0: return ResponseCode.RESULT_OK;
		case 1: return ResponseCode.RESULT_USER_CANCELED;
		case 2: return ResponseCode.RESULT_SERVICE_UNAVAILABLE;
		case 3: return ResponseCode.RESULT_BILLING_UNAVAILABLE;
		case 4: return ResponseCode.RESULT_ITEM_UNAVAILABLE;
		case 5: return ResponseCode.RESULT_DEVELOPER_ERROR;
		default:return ResponseCode.RESULT_ERRO;
		}
	}

	private static AndroidJavaObject unityPlayer()
	{
		if(activity == null)
		{
			AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		}
		return activity;
	}

	public static bool isAvailable
	{
		get {
			return unityPlayer().Call<bool>("isAvailable");
		}
	}
	public static bool isProcessing
	{
		get {
			return unityPlayer().Call<bool>("isProcessing");
		}
	}

	private static string GetPrefKey( string productName )
	{
		// With Install("shop"), the product "coin" is stored under "shop.coin". Before Install,
		// the null prefix concatenates as empty, giving ".coin".
		return productIdPrefix_ + "." + productName;
	}

	/// ConsumeProductで消費出来る商品を持っているか？
	public static bool HasProduct( string productName )
	{
		return PlayerPrefs.GetInt( GetPrefKey( productName ) ) > 0;
	}

	/// ローカルセーブデータの商品を消費する
	public static bool ConsumeProduct( string productName )
	{
		string key = GetPrefKey( productName );
		// PlayerPrefs.GetInt returns 0 for a missing key, so an unknown product counts as not
		// owned and its count is never decremented below zero.
		int count = PlayerPrefs.GetInt( key );
		if( count > 0 )
		{
			PlayerPrefs.SetInt( key, count-1 );
			// Saved immediately, so a consumed unit is persisted without waiting for the app to
			// quit.
			PlayerPrefs.Save();
			
			return true;
		}
		
		// 持ってない
		return false;
	}

	// BillingServiceを初期化する
	public static void Install( string productIdPrefix )
	{
		productIdPrefix_ = productIdPrefix;
	}

	// 購入開始
	public static bool Buy( string productName )
	{
		return unityPlayer().Call<bool>("Buy", productName);
	}

	// POSTBACKの受信を実施 Returnの側でUnityView内で呼ぶ必要あり
	public static bool Request()
	{
		return unityPlayer().Call<bool>("Request");
	}

	public enum ResponseCode {
		RESULT_OK					= 0,
		RESULT_USER_CANCELED		= 1,
		RESULT_SERVICE_UNAVAILABLE	= 2,
		RESULT_BILLING_UNAVAILABLE	= 3,
		RESULT_ITEM_UNAVAILABLE		= 4,
		RESULT_DEVELOPER_ERROR		= 5,
		RESULT_ERRO
	}

	public static ResponseCode GetResponseCode()
	{
		int code = unityPlayer().Call<int>("GetResponseCode");
		// Unlike ConvResponseCode, only 0 is kept here; every nonzero code collapses to
		// RESULT_ERRO.
		switch(code){
		case 0:
			return ResponseCode.RESULT_OK;
		default:
			return ResponseCode.RESULT_ERRO;
		}
	}

	// リストア開始
	public static bool Restore()
	{
		return unityPlayer().Call<bool>("Restore");
	}

	// リストアのレスポンスが来たか？
	public static bool GetRestoreRequest(){
		return unityPlayer().Call<bool>("GetRestoreRequest");
	}

	// リストアのレスポンス確認
	public static ResponseCode GetRestoreResponseCode(){
		int code = unityPlayer().Call<int>("GetRestoreResponseCode");
		return ConvResponseCode(code);
	}

	public static string SignedData()
	{
		string signedData;
		
		signedData = unityPlayer().Call<string>("SignedData");
		return signedData;
	}

	public enum PurchaseState {
		PURCHASED		= 0,
		CANCELED		= 1,
		REFUNDED		= 2,
	}
	
	public static bool RestoreSignedData(string productId)
	{
		// 購入経験チェック
		string signedData;
		signedData = unityPlayer().Call<string>("SignedData");
		Debug.Log("DebugLog" + signedData);

		// 確認対象にする
		Hashtable table = MiniJSON.JsonDecode(signedData) as Hashtable;
		// Expects the decoded JSON to hold an "orders" array. The search is linear and returns
		// true at the first order whose productId equals the argument.
		ArrayList list		= MiniJsonRap.getArrayList(table, "orders");
		for( int i = 0; i < list.Count; i++ ){
			Hashtable	order	= list[i] as Hashtable;
			string	orederProductId	= MiniJsonRap.getString(order, "productId");
			Debug.Log(orederProductId);
			if(orederProductId == productId){
				return true;
			}
		}
		return false;
	}
}

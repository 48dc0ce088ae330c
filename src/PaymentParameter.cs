/*
 * Links purchasable songs to store product IDs in both directions; a separate constant holds the
 * product ID for mix mode.
 */
using System.Collections.Generic;
using UnityEngine;

public class PaymentParameter
{	
	public static string MixModeProductID = "mix.0000";
	
	private static Dictionary<eMusic, string> productDic_;

	static PaymentParameter()
	{
		Dictionary<eMusic, string> table = new Dictionary<eMusic,string>();
		
		// Only Sound002 and Sound003 are listed, so any other song yields an empty ID and a
		// warning.
		table.Add(eMusic.Sound002	, "sound.0001");
		table.Add(eMusic.Sound003	, "sound.0002");
		
		productDic_ = table;
	}
	
	/// <summary>
	/// 曲からプロダクトIDを取得する
	/// </summary>
	public static string getProductID(eMusic music)
	{
		if (!productDic_.ContainsKey(music)){
			Debug.LogWarning("Not Contais Key : " + music);
			return string.Empty;
		}
		
		return productDic_[music];
	}
	
	/// <summary>
	/// プロダクトIDから曲を取得する
	/// </summary>
	public static eMusic getMusic(string productID)
	{
		// The first matching entry wins; unknown IDs log a warning and return eMusic.Invalid.
		foreach (eMusic effType in productDic_.Keys){
			if (productDic_[effType] == productID)
			{
				return effType;
			}
		}
		
		Debug.LogWarning("ProductID Invalid : " + productID);
		return eMusic.Invalid;
	}
}

/*
 * Builds a read-only debug page that shows the user ID, screen name, token and token secret from
 * the access token in the saved account data. Start caches SaveData and its account data; execute
 * does nothing beyond its guard, and draw returns early when SaveData is missing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DebugMenuTwitter : DebugMenuBase
{
	private enum eItem
	{
		ID = 0,
		SN,
		Token,
		TokenSecret,

		Max,
	}

	private SaveData saveData_;
	private SaveAccountData accountData_;

	//---------------------------------------------------

	private IEnumerator Start()
	{
		yield return StartCoroutine(onStart((int)eItem.Max, "Twitter"));

		saveData_ = SaveData.Instance;
		if(saveData_ == null){
			yield break;
		}
		accountData_ = saveData_.getAccountData();
	}

	public override void execute()
	{
		if(saveData_ == null){
			return;
		}
	}

	public override void draw()
	{
		if(saveData_ == null){
			return;
		}
		// The access token is fetched on every draw, so newly saved values show at once.
		var accessToken = accountData_.getAccessToken();
		drawItemCenterOnly((int)eItem.ID, "ID : "+accessToken.UserId);
		drawItemCenterOnly((int)eItem.SN, "SN : "+accessToken.ScreenName);
		drawItemCenterOnly((int)eItem.Token, "Token : "+accessToken.Token);
		drawItemCenterOnly((int)eItem.TokenSecret, "SToken : "+accessToken.TokenSecret);
	}
}

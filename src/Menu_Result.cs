/*
 * Shows the result screen after a song: start updates the saved best record and unlock flags,
 * instantiates the result panel and all popup dialogs, builds the share text, and launches the
 * execute coroutine. execute plays the rank animation and a voice clip, then shows an unlock
 * dialog if one was earned. Button presses come in through button, which picks a handler from
 * bDialog_ and whichever dialog is active. The Twitter flow goes request token, then PIN entry,
 * then access token, then post. Each async callback writes the shared bRequestSuccess_ flag, which
 * the waiting handler reads after the coroutine returns.
 */
using UnityEngine;
using System.Collections;
using System;

public class Menu_Result : MenuBase {

	/// <summary>
	/// Values 0 through ExtraUnlock index dialogs_, and Max is the dialog count; start instantiates
	/// eDialog value i from index i+1, so the order must match the dialog prefabs in load.
	/// </summary>
	private enum eDialog
	{
		Invalid = -1,
			
		Account,				///< アカウント設定
		Error,					///< PINを取得できなかったエラー

		Tweet,					///< ツイート
		LoginFailed,
		LoginSuccess,
		SendFailed,
		SendSuccess,

		HardUnlock,				///< ハードアンロック
		ExtraUnlock,			///< エキストラアンロック　

		Max,
	}

	string CONSUMER_KEY		= "YOUR_CONSUMER_KEY";
	string CONSUMER_SECRET	= "YOUR_CONSUMER_SECRET";

///<*******************************/
private DataBase dataBase_;         ///< DB
private bool bDialog_;              ///< ダイアログ表示中？
private bool bNewTweet_;			///< 新しくアカウント登録するか？
private CoroutinePlayer player_;    ///< コルーチンプレイヤー
private SaveData saveData_;         ///< セーブデータ
private SaveSoundData soundData_;   ///< 楽曲データ
private SaveLevelData levelData_;   ///< 難易度データ
private SaveAccountData accountData_;///< アカウントデータ
private UILabel accountLabel_;		///< アカウント入力欄
private TouchScreenKeyboard keyboard_;						///< キーボードクラス
/// <summary>
/// Position of BlockAllIcon saved by enableDialog so disableDialog can put it back.
/// </summary>
private UnityEngine.Vector3 prevBlockPos_ = Vector3.zero;	///< もとのブロック位置
private Animation resultAnime_;								///< リザルトアニメ
private UIButton tweetButton_;								///< twitterボタン
private UIButton loginButton_;								///< 送信ログインボタン
/// <summary>
/// Score as a percentage of the maximum, e.g. 45000 of 50000 gives 90.
/// </summary>
private float scoreRate_;									///< スコアのパーセント
private int tweetNum_;										///< ツイートした回数
/// <summary>
/// Difficulty unlocked by this result, or Invalid when nothing was unlocked.
/// </summary>
private eLevel unlockLevel_ = eLevel.Invalid;				///< アンロックした楽曲
private RequestTokenResponse requestTokenResponse_;			///< リクエストトークン
private AccessTokenResponse accessTokenResponse_;			///< アクセストークン
/// <summary>
/// Written by every Twitter callback and read right after the matching coroutine ends, so it only
/// reflects the latest request.
/// </summary>
private bool bRequestSuccess_;								///< リエクエストが成功したか？
/// <summary>
/// On-screen preview text; the tweet body differs only in line breaks.
/// </summary>
private string postMessage_ = string.Empty;					///< 送信するメッセージ
private string m_twitterMessage = string.Empty;			///< ツイートするメッセージ

/// <summary>
/// Sized by eDialog.Max and filled in start; entries are reached through Dialog.
/// </summary>
private GameObject[] dialogs_ = new GameObject[(int)eDialog.Max];	///< ダイアログ
/// <summary>
/// Updated only when a dialog is shown, so after a hide it still names the last dialog, which
/// disableDialog relies on.
/// </summary>
private eDialog showingDialog_ = eDialog.Invalid;					///< 現在表示中
///</****************************/

/**
 * @brief リソースの読み込み
 */
	public override void load()
	{
		// start instantiates index 0 as the result panel and index i+1 for eDialog value i,
		// matching the order of this list.
		loadObject ( "Prefab/Panel_menu_result" , typeof(GameObject) );
		loadObject ( "Prefab/Panel_menu_twitter_begin" , typeof(GameObject) );
		loadObject ( "Prefab/Panel_menu_twitter_GetCode_failed" , typeof(GameObject) );
		loadObject ( "Prefab/Panel_menu_twitter_menu" , typeof(GameObject) );
		loadObject ( "Prefab/Panel_menu_twitter_Login_failed" , typeof(GameObject) );
		loadObject ( "Prefab/Panel_menu_twitter_Login_success" , typeof(GameObject) );
		loadObject ( "Prefab/Panel_menu_twitter_send_failed" , typeof(GameObject) );
		loadObject ( "Prefab/Panel_menu_twitter_send_success" , typeof(GameObject) );
		loadObject ( "Prefab/Panel_menu_hard_unlock" , typeof(GameObject) );
		loadObject ( "Prefab/Panel_menu_extra_unlock" , typeof(GameObject) );
	}
	
	/**
	 * @brief 初期化
	 */
	public override void start()
	{
#region initialize
//---------------------------/
		dataBase_   = DataBase.instance;
		player_   = CoroutinePlayer.Instance;
		saveData_ = SaveData.Instance;

		AceResultInfo resultInfo = dataBase_.resultInfo;
		MyDebugLog.Log( dataBase_.musicInfo.level );
		soundData_ = saveData_.getSoundData( dataBase_.musicInfo.musicType );
		levelData_ = soundData_.getLevelData ( dataBase_.musicInfo.level );
		accountData_ = saveData_.getAccountData();

		// Example: score 30000 of max 40000 gives 0.75, scaled to 75.
		scoreRate_ = ( float )resultInfo.scoreValue / ( float )resultInfo.maxScoreValue;
		scoreRate_ *= 100.0f;

		tweetNum_ = accountData_.getTweetNum();

		// セーブデータの更新
		if( levelData_ != null )
		{
			// Combo, rank and score are saved together from the run that beat the stored score, so
			// the stored combo is not kept as a separate maximum; a missing rank forces the first
			// save.
			if( levelData_.getScore() < resultInfo.scoreValue ||  levelData_.getRank() == eRank.Invalid ) 		// 1つでも大きかったら
			{
				levelData_.saveCombo ( resultInfo.maxComboValue );
				levelData_.saveRank ( resultInfo.rankValue );
				levelData_.saveScore ( resultInfo.scoreValue );
			}

			// Clear is recorded whenever tension reaches 70, whether or not the score was a new
			// best.
			if( resultInfo.tensionRateValue >= 70.0f )
			{
				levelData_.saveClear( true );
			}
		}
		else
		{
			// With no level data, the rank shown and used for the animation and voice is set to S.
			dataBase_.resultInfo.rankValue = eRank.S;
		}

		// ロックの確認
		unlockLevel_ = getUnlockLevel ( dataBase_.musicInfo.level , dataBase_.musicInfo.soundName );

		// getUnlockLevel reads the save data that was just updated, so the best record from this
		// run can already count toward the unlock.
		if( unlockLevel_  != eLevel.Invalid )
		{
			soundData_.getLevelData( unlockLevel_ ).saveUnlock( true );
		}

		// ここでアカウント情報 追加する
		accessTokenResponse_ = accountData_.getAccessToken();

		// An empty saved token makes the Twitter button open account setup instead of the tweet
		// dialog.
		if( accessTokenResponse_.Token.Length <= 0 )
		{
			bNewTweet_ = true;
		}

		// リザルトのアニメを流す
		GameObject result = instantiateObject ( 0 );
		// Labels are filled before the panel's animation is fetched and started by execute.
		setParam ( result );
		resultAnime_ = result.animation;

		// ダイアログの追加
		for( int i = 0 ; i < ( int ) eDialog.Max ; ++i )
		{
			// Dialogs start inactive; showDialog activates them one at a time.
			dialogs_[i] = instantiateObject( i + 1, false);
			dialogs_[i].SetActiveRecursively ( false );
		}

		tweetButton_ = GameObject.Find("Button_to_twitter").GetComponent<UIButton>();

		// Must run only once, because the message fields are appended to rather than assigned.
		setPostMessage ( tweetNum_ , scoreRate_ );

		// 送信テキストの追加
		GameObject.Find ( "Label_tweet_message" ).GetComponent<UILabel>().text = postMessage_;

		// bgmの再生
		Sound.Instance.playBgm ( Sound.eBgm.BGM002 , true );

		// The result sequence runs on the shared coroutine player rather than on this object.
		player_.StartCoroutine( execute() );
//---------------------------\
#endregion
	}
	

	/**
	 * @brief　リザルトのパラメーター表示
	 */ 
	private void setParam( GameObject result )
	{
		UILabel[] labels = result.GetComponentsInChildren<UILabel>( true );

		foreach ( UILabel label in labels )
		{
			switch( label.name )
			{
			case "Label_miss_count":
				label.text = dataBase_.resultInfo.numValue.missValue.ToString();
				break;
			case "Label_bad_count":
				label.text = dataBase_.resultInfo.numValue.badValue.ToString();
				break;
			case "Label_good_count":
				label.text = dataBase_.resultInfo.numValue.goodValue.ToString();
				break;
			case "Label_great_count":
				label.text = dataBase_.resultInfo.numValue.greatValue.ToString();
				break;
			case "Label_maxcombo_count":
				label.text = dataBase_.resultInfo.maxComboValue.ToString();
				break;
			case "Label_score_count":
				label.text = dataBase_.resultInfo.scoreValue.ToString();
				break;
			default:
				break;
			}
		}
	}

	/**
	 * @brief リザルトのコルーチン
	 * @return IEnumerator
	 */
	private IEnumerator execute()
	{
		// Waits for any earlier input block to be released, then keeps input blocked until the
		// rank animation and voice finish.
		while( BlockAllIcon.Instance.isBlocked() )
		{
			yield return 0;
		}

		BlockAllIcon.Instance.block ( true );

		// リザルトが生成されたら。
		while( resultAnime_ == null )
		{
			yield return 0;
		}

		// Clip name is the rank enum's name appended to a prefix, e.g. rank A plays
		// "NGUI_menu_result_rankA".
		string strRank = dataBase_.resultInfo.rankValue.ToString();
		resultAnime_.Play ( "NGUI_menu_result_rank" + strRank );

		while( resultAnime_.isPlaying )
		{
			yield return 0;
		}

		// ランクSE再生
		Sound.eSe seType = Sound.eSe.Voice_F_Y_01;
		// A, S and SS share one voice; any rank not listed keeps the default set above.
		switch( dataBase_.resultInfo.rankValue )
		{
		case eRank.A:
		case eRank.S:
		case eRank.SS:
			seType = Sound.eSe.Voice_F_Y_00;
			break;

		case eRank.B:
			seType = Sound.eSe.Voice_F_Y_01;
			break;

		case eRank.C:
			seType = Sound.eSe.Voice_F_Y_02;
			break;

		case eRank.D:
			seType = Sound.eSe.Voice_F_Y_03;
			break;

		case eRank.E:
			seType = Sound.eSe.Voice_F_Y_04;
			break;
		}

		Sound.Instance.playSe ( seType );

		// Input stays blocked until the voice effect finishes.
		yield return player_.StartCoroutine ( waitStopSE() );

		BlockAllIcon.Instance.block ( false );	// クリックできるように戻す

		// ダイアログの表示
		if( unlockLevel_ != eLevel.Invalid )
		{
			// enableDialog runs after the unlock dialog is shown, so bDialog_ becomes true and
			// button routes presses to the unlock handlers.
			Sound.Instance.playSe ( Sound.eSe.SE102 );

			switch( unlockLevel_ )
			{
			case eLevel.Hard:
				showDialog ( eDialog.HardUnlock , true );
				break;

			case eLevel.Extra:
				showDialog ( eDialog.ExtraUnlock , true );
				break;
			}

			enableDialog();
		}
	}

	/**
	 * @brief seが終わるまで待つ
	 * @return  IEnumerator
	 */ 
	private IEnumerator waitStopSE()
	{
		while( Sound.Instance.isPlayingSe() )
		{
			yield return 0;
		}
	}

	/**
	 * @brief 更新
	 */ 
	private void Update()
	{
		// When the on-screen keyboard closes, its text is cut to at most 20 characters and then
		// stripped of everything except digits before going into the PIN label.
		if( keyboard_ != null && keyboard_.done )
		{
			// 20文字以上ならきる
			string str = keyboard_.text;

			if( str.Length > 20 )
			{
				str = str.Remove( 20 );
			}

			// Example: "12a3" loses 'a' at index 2, and i steps back so the next character, now at
			// index 2, is checked, giving "123".
			for ( int i = 0 ; i < str.Length ; ++i )
			{
				if( str[i] < '0' || '9' < str[i] )
				{
					str = str.Remove( i , 1 );
					--i;
					continue;
				}

			}

			if( accountLabel_ != null )
			{
				accountLabel_.text = str;
			}

			// Cleared so the same finished keyboard is not read again.
			keyboard_ = null;
		}

		// Runs on every call so the login button follows changes to the PIN label and request
		// token.
		updateLoginButton();
	}

	/**
	 * @brief ログインボタンの状態を更新する
	 */ 
	private void updateLoginButton()
	{
		// ログインボタンの状態を変更する。
		if( loginButton_ != null && accountLabel_ != null && showingDialog_ == eDialog.Account )
		{
			// Login needs both a fetched request token and a non-empty PIN.
			if( requestTokenResponse_ != null && accountLabel_.text.Length > 0 )
			{
				activeButton ( loginButton_ , true );
			}
			else
			{
				activeButton ( loginButton_ , false );
			}
		}
	}

	/**
	 * @brief ボタンを押したときの反応
	 * @param[in] caller 押されたボタン
	 * @return IEnumerator
	 */ 
	private IEnumerator button( GameObject caller )
	{
		// With no dialog open, presses go to the result menu buttons; otherwise the first active
		// dialog in enum order handles them.
		if( !bDialog_ )
		{
			yield return player_.StartCoroutine( menuWindow( caller ) );
		}
		else if( Dialog( eDialog.Account).active )
		{
			yield return player_.StartCoroutine( accountButton( caller ) );
		}
		else if( Dialog( eDialog.Error).active )
		{
			yield return player_.StartCoroutine( errorButton( caller ) );
		}
		else if( Dialog( eDialog.Tweet).active )
		{
			yield return player_.StartCoroutine( tweetButton( caller ) );
		}
		else if( Dialog( eDialog.LoginFailed).active )
		{
			yield return player_.StartCoroutine( loginFailedButton( caller ) );
		}
		else if( Dialog( eDialog.LoginSuccess).active )
		{
			yield return player_.StartCoroutine( loginSuccessButton( caller ) );
		}
		else if( Dialog( eDialog.SendFailed).active )
		{
			yield return player_.StartCoroutine( sendFailedButton( caller ) );
		}
		else if( Dialog( eDialog.SendSuccess).active )
		{
			yield return player_.StartCoroutine( sendSuccessButton( caller ) );
		}
		else if ( Dialog( eDialog.HardUnlock ).active )
		{
			yield return player_.StartCoroutine ( hardUnlockButton ( caller ) );
		}
		else if ( Dialog( eDialog.ExtraUnlock ).active )
		{
			yield return player_.StartCoroutine ( extraUnlockButton ( caller ) );
		}
	
	}


	/**
	 * @brief メニューの反応
	 * @param[in] caller 押されたボタン
	 * @retuirn IEnumerator
	 */
	private IEnumerator menuWindow( GameObject caller )
	{
		switch( caller.name )
		{
		// A first-time user (no saved token) gets account setup, with its PIN label and login
		// button cached for Update and updateLoginButton.
		case "Button_to_twitter":
			
			playDecideSE();
			enableDialog();

			if( bNewTweet_ )
			{
				showDialog ( eDialog.Account , true );
				accountLabel_ = findLoginLabel( eDialog.Account );
				loginButton_  = findLoginBtn( eDialog.Account );
				updateLoginButton();
			}
			else
			{
				showDialog( eDialog.Tweet , true );
			}

			break;

		// BGM is stopped before replaying the game; going back to song select keeps it playing.
		case "Button_retry":
			playDecideSE();
			Sound.Instance.stopBgm();

			yield return player_.StartCoroutine( startNextMenu( eMenu.Game ) );
			break;

		case "Button_to_menu":
			
			playDecideSE();

			yield return player_.StartCoroutine( startNextMenu( eMenu.SoundSelect ) );
			break;
		}
	}

	/**
	 *　@brief アカウントボタンの反応
	 * @param[in] caller 呼び出されたボタン
	 * @return IEnumerator
	 */
	private IEnumerator accountButton( GameObject caller )
	{
		switch( caller.name )
		{
		// The old request token is dropped first, so the login button stays disabled while the new
		// one is fetched; on success the callback opens the authorization page.
		case "Button_get_InitCode":

			playDecideSE();

			// PINをリクエストする
			requestTokenResponse_ = null;
			yield return player_.StartCoroutine ( Twitter.GetRequestToken(
				CONSUMER_KEY ,
				CONSUMER_SECRET ,
				new RequestTokenCallback( OnRequestTokenCallback ) ) );

			// On failure the account dialog is hidden, one frame passes, then the error dialog is
			// shown.
			if( !bRequestSuccess_ )
			{
				showDialog ( showingDialog_ , false );
				yield return 0;
				playCancelSE();
				showDialog ( eDialog.Error , true );

			}

			break;

		case "Button_pass":

			playDecideSE();
			inputPIN( caller );

			break;

		case "Button_Init":

			playDecideSE();
			showDialog ( showingDialog_ , false );
			yield return 0;

			// Exchanges the request token and the typed PIN for an access token, which the
			// callback saves.
			yield return player_.StartCoroutine ( Twitter.GetAccessToken(
				CONSUMER_KEY ,
				CONSUMER_SECRET ,
				requestTokenResponse_.Token ,
				accountLabel_.text ,
				new AccessTokenCallback( OnAccessTokenCallback ) ) );

			if( bRequestSuccess_ )
			{
				showDialog ( eDialog.LoginSuccess , true );
			}
			else
			{
				playCancelSE();
				showDialog ( eDialog.LoginFailed , true );
				// A failed login clears the PIN so a new one must be typed.
				accountLabel_.text = string.Empty;
			}

			// The request token is used once and discarded either way, so retrying needs a new PIN
			// request.
			requestTokenResponse_ = null;

			break;

		case "Button_Exit":
			disableDialog();
			break;
		}

		yield break;
	}

	/**
	 * @brief エラーボタンのボタン
	 * @return IEnumerator
	 */
	private IEnumerator errorButton( GameObject caller )
	{
		switch( caller.name )
		{
		case "Button_Exit":
			disableDialog();
			break;
		}

		yield break;
	}

	/**
	 * @brief ツイートボタンの反応
	 * @param[in] caller 押されたボタン
	 * @return IEnumerator
	 */ 
	private IEnumerator tweetButton( GameObject caller )
	{
		switch( caller.name )
		{
		case "Button_send_message":

			yield return player_.StartCoroutine( sendPostMessage() );

			break;

		// Switches to account setup so the user can log in with another account.
		case "Button_change_account":
			playDecideSE();
			showDialog ( showingDialog_ , false );
			yield return 0;
			showDialog ( eDialog.Account , true );
			accountLabel_ = findLoginLabel( eDialog.Account );
			loginButton_  = findLoginBtn( eDialog.Account );

			updateLoginButton();

			break;
		
		case "Button_dont_send":
			disableDialog();
			break;
		}
		yield break;
	}

	/**
	 * @brief ログイン成功ボタン
	 * @param[in] caller 押されたボタン
	 * @return IEnumerator
	 */ 
	private IEnumerator loginSuccessButton( GameObject caller )
	{
		switch( caller.name )
		{
		case "Button_send_message":

			yield return player_.StartCoroutine( sendPostMessage() );

			break;

		case "Button_dont_send":
			disableDialog();
			break;
		}

		yield break;
	}

	/**
	 * @brief ログイン失敗ボタン
	 * @param[in] caller 押されたボタン
	 * @return IEnumerator
	 */
	private IEnumerator loginFailedButton( GameObject caller )
	{
		switch( caller.name )
		{
		// Reopens account setup without fetching the label and button again; the cached ones still
		// point to the Account dialog.
		case "Button_Retry_GetCode":

			playDecideSE();
			showDialog ( eDialog.LoginFailed , false );
			yield return 0;
			showDialog ( eDialog.Account , true );

			break;

		case "Button_Exit":
			disableDialog();
			break;
		}

		yield break;
	}

	/**
	 * @brief 送信成功ボタン
	 * @param[in] caller 押されたボタン
	 * @return IEnumerator
	 */
	private IEnumerator sendSuccessButton( GameObject caller )
	{
		switch( caller.name )
		{
		case "Button_send_message":
			playDecideSE();
			// Opens the Twitter site in the device browser.
			Application.OpenURL("https://twitter.com/");
			break;

		case "Button_dont_send":
			disableDialog();
			break;
		}
		yield break;
	}

	/**
	 * @brief 送信失敗ボタン
	 * @param[in] caller 押されたボタン
	 */
	private IEnumerator sendFailedButton( GameObject caller )
	{
		switch( caller.name )
		{
		case "Button_resend":

			yield return player_.StartCoroutine( sendPostMessage() );

			break;

		// On the send-failed dialog this button leads to account setup, not a resend.
		case "Button_send_message":
			playDecideSE();
			showDialog ( showingDialog_ , false );
			yield return 0;
			showDialog ( eDialog.Account , true );
			accountLabel_ = findLoginLabel( eDialog.Account );
			loginButton_  = findLoginBtn( eDialog.Account );

			updateLoginButton();
			break;

		case "Button_exit":
			disableDialog();
			break;
		}
		yield break;
	}

	/**
	 * @brief ハードアンロックボタン
	 * @param[in] caller 押されたボタン
	 * @return IEnumerator
	 */
	private IEnumerator hardUnlockButton( GameObject caller )
	{
		switch( caller.name )
		{
		case "Button_dont_send":
			disableDialog();
			break;
		}

		yield break;
	}

	/**
	 * @brief ツイートの送信
	 * @return IEnumerator
	 */
	private IEnumerator sendPostMessage()
	{
		playDecideSE();
		showDialog ( showingDialog_ , false );
		yield return 0;

		yield return player_.StartCoroutine ( Twitter.PostTweet ( 
				m_twitterMessage ,
				CONSUMER_KEY ,
				CONSUMER_SECRET ,
				accessTokenResponse_ ,
				new PostTweetCallback( OnPostTweet ) ) );

		// On success the tweet count is saved and the Twitter button is disabled, so this result
		// is posted at most once from this screen.
		if( bRequestSuccess_ )
		{
			showDialog ( eDialog.SendSuccess , true );
			addTweetNum( true );
			activeButton( tweetButton_ , false );
		}
		else
		{
			playCancelSE();
			showDialog ( eDialog.SendFailed , true );
		}
	}

	/**
	 * @brief エキストラアンロックボタン
	 * @param[in] caller 押されたボタン
	 * @return IEnumerator
	 */
	private IEnumerator extraUnlockButton( GameObject caller )
	{
		switch( caller.name )
		{
		case "Button_dont_send":
			// The Extra dialog is hidden directly, and then disableDialog hides the dialog that
			// was last shown.
			Dialog( eDialog.ExtraUnlock ).SetActiveRecursively ( false );
			disableDialog();
			break;
		}

		yield break;
	}

	/**
	 * @brief アンロックされた楽曲を取得する
	 * @param[in] level 前難易度
	 * @return eLevel
	 */
	private eLevel getUnlockLevel( eLevel level , string soundName  )
	{
		// Only Normal can unlock Hard and only Hard can unlock Extra, each needing a recorded
		// clear and a saved rank whose enum value is at least SS; the soundName argument is not
		// read.
		if( level == eLevel.Normal  )
		{
			// ハードがアンロックされてない
			if( !soundData_.getLevelData( eLevel.Hard ).isUnlock () )
			{
				// ノーマル曲クリアし、SSである。
				if( soundData_.getLevelData( eLevel.Normal ).isClear() && ( int )soundData_.getLevelData( eLevel.Normal ).getRank() >= ( int )eRank.SS )
				{
					return eLevel.Hard;
				}
			}
		}

		else if ( level == eLevel.Hard )
		{
			// Already-unlocked levels return Invalid, so the unlock dialog appears only the first
			// time.
			if( !soundData_.getLevelData( eLevel.Extra ).isUnlock () )
			{
				// ハードクリアし、SSである。
				if( soundData_.getLevelData( eLevel.Hard ).isClear() && ( int )soundData_.getLevelData( eLevel.Hard ).getRank() >= ( int )eRank.SS )
				{
					return eLevel.Extra;
				}
			}
		}

		return eLevel.Invalid;
	}

	/**
	 * @brief ダイアログを閉じる
	 */
	private void disableDialog()
	{
		// Closing any dialog drops the request token and the cached login widgets, so a later
		// login starts from a fresh PIN request.
		requestTokenResponse_ = null;
		accountLabel_ = null;
		loginButton_  = null;

		playCancelSE();

		showDialog( showingDialog_ , false );
		
		BlockAllIcon.Instance.block ( false );
		// Puts the input blocker back where enableDialog found it.
		BlockAllIcon.Instance.setPos ( prevBlockPos_ );

		bDialog_ = false;
	}

	/**
	 * @brief ダイアログを開く
	 */
	private void enableDialog()
	{
		bDialog_ = true;

		BlockAllIcon.Instance.block ( true );

		Vector3 pos = BlockAllIcon.Instance.transform.position;
		prevBlockPos_ = pos;
		// Moves the blocker 0.01 past the Account dialog's z; this single depth is used for every
		// dialog.
		pos.z = Dialog( eDialog.Account ).transform.position.z + 0.01f;

		BlockAllIcon.Instance.setPos( pos );
	}

	/**
	 * @brief ダイアログを表示する
	 * @param[in] target 表示するダイアログ
	 * @parma[in] bShow 表示する？
	 */
	private void showDialog( eDialog target , bool bShow )
	{
		Dialog ( target ).SetActiveRecursively ( bShow );

		// Hiding does not reset showingDialog_.
		if( bShow )
		{
			showingDialog_ = target;
		}
	}

	/**
	 * @brief ログインボタンを取得する
	 * @param[in] dialog ダイアログ名
	 * @return UIButton
	 */
	private UIButton findLoginBtn( eDialog dialog )
	{
		// Inactive children are included; the first button named Button_Init is returned, or null
		// with a warning.
		UIButton[] buttons = Dialog ( dialog ).GetComponentsInChildren<UIButton> ( true );

		foreach( UIButton button in buttons )
		{
			if( button.name == "Button_Init" )
			{
				return button;
			}
		}

		Debug.LogWarning ( "Login Button NULL" );

		return null;
	}

	/**
	 * @brief ログインラベルを探す
	 * @param[in] dialog ダイアログ名
	 * @return UILabel
	 */
	private UILabel findLoginLabel( eDialog dialog )
	{
		UILabel[] labels = Dialog ( dialog ).GetComponentsInChildren<UILabel> ( true );
		
		foreach( UILabel label in labels )
		{
			if( label.name == "Label_pass_input" )
			{
				return label;
			}
		}
		
		Debug.LogWarning ( "PIN Label NULL" );
		
		return null;
	}

	private GameObject Dialog ( eDialog type )
	{
		// Indexes by the enum's integer value, so only values 0 to Max-1 are valid.
		return dialogs_[( int )type];
	}

	 
	/**
	 * @brief キーボードの表示
	 * @param[in] button 呼び出したボタン
	 */
	private void inputPIN( GameObject button )
	{
		// Opens a numeric keypad prefilled with the current PIN; Update reads the result when it
		// closes.
		keyboard_ = TouchScreenKeyboard.Open ( accountLabel_.text, TouchScreenKeyboardType.NumberPad );
	}


	/**
	 * @brief 送信メッセージをセットする
	 * @param[in] tweetNum_ ツイートした回数
	 * @param[in] scoreRate 獲得スコアの割合
	 */
	private void setPostMessage( int tweetNum , float scoreRate  )
	{
		MessageResource resource = MessageResource.Instance;
		
		string authorName	= resource.getMessage( 1 );

		string tweetNumStr	= "(" + tweetNum.ToString() 
							+ resource.getMessage( 2 ) + ")";

		string myWife		= resource.getMessage( 3 );
		string ihaveWife	= resource.getMessage( 4 );
		string callMe		= resource.getMessage( 5 );

		int scoreLine		= getScoreStage ( ( int )scoreRate );

		string soundHeader = string.Empty;

		soundHeader += resource.getMessage( 13001 );
		// The song name message is looked up by offsetting a base id by the music type's integer
		// value.
		soundHeader += resource.getMessage( 19001 + ( int )dataBase_.musicInfo.musicType );
		soundHeader += resource.getMessage( 13002 );

		// 送信メッセージに追加する
		postMessage_ += soundHeader;
		// Each part goes into both strings; the preview also gets line breaks.
		m_twitterMessage += soundHeader;

		// 楽曲名の追加
		string levelLabel = string.Empty;
		
		levelLabel += dataBase_.musicInfo.level.ToString();
		levelLabel += resource.getMessage( 13003 );
		levelLabel += dataBase_.resultInfo.scoreValue.ToString();
		levelLabel += resource.getMessage( 13004 );
		
		// The tweet body gets the level label before the line break is added; only the preview
		// gets it.
		m_twitterMessage += levelLabel;

		levelLabel += Environment.NewLine;

		postMessage_ += levelLabel;

		// ランクの追加
		string rankLabel = string.Empty;
		
		rankLabel += resource.getMessage ( 13005 );
		rankLabel += dataBase_.resultInfo.rankValue.ToString();
		rankLabel += resource.getMessage ( 13006 );

		postMessage_ += rankLabel;
		m_twitterMessage += rankLabel;

		// スコアの追加
		string scoreLabel = string.Empty;

		scoreLabel += resource.getMessage( 13007 );

		System.Random random = new System.Random();

		int commentNum = 82;

		// Next(82) returns 0 to 81, so the comment id falls in 11001 to 11082.
		int selectIndex = 11001 + random.Next ( commentNum );

		scoreLabel += resource.getMessage( selectIndex );
		scoreLabel += Environment.NewLine;

		m_twitterMessage += scoreLabel;
		postMessage_ += scoreLabel;

		// 最後のつなぎをつくる
		string symbol = string.Empty;
		
		// 書いた人
		symbol += authorName + " ";
		
		// 新しくできた奥さん
		symbol += myWife;

		postMessage_ += symbol;
		m_twitterMessage += symbol;
	}


	/**
	 * @brief ツイートした回数のセーブ
	 * @param[in] bSave セーブする？
	 */
	private void addTweetNum( bool bSave )
	{
		// The count goes back to 1 once it passes TweetMax.
		++tweetNum_;

		if( tweetNum_ > SaveAccountData.TweetMax )
		{
			tweetNum_ = 1;
		}

		if( bSave )
		{
			accountData_.saveTweetNum( tweetNum_ );
		}
	}

	private int getScoreStage( int scoreRate )
	{
		// Maps a percentage to a stage from 1 to 10: 0–9 gives 1, 85 gives 9, and 90 or more gives
		// 10.
		if( scoreRate >= 90 )
		{
			return 10;
		}

		return scoreRate / 10 + 1;
	}


	/**
	 * @brief ボタンの状態を変更する
	 * @param[in] button 変更するボタン
	 * @param[in] bEnable 動かせるようにする？
	 */ 
	private void activeButton( UIButton button , bool bEnable )
	{
		// Disabled buttons are tinted with their own disabledColor over 0.01 seconds, and turning
		// off the collider stops them receiving clicks.
		Color color = bEnable ? Color.white : button.disabledColor;

		TweenColor.Begin( button.gameObject , 0.01f , color );
		button.collider.enabled = bEnable;
	}

	/**
	 * @brief リクエストトークンのコールバック
	 * @param[in] success 成功した？
	 * @param[in] response データ
	 */ 
	private void OnRequestTokenCallback( bool success ,RequestTokenResponse response )
	{
		// Stores the token only on success, so a failed request leaves it null and login stays
		// disabled.
		bRequestSuccess_ = success;
		if( success )
		{
			requestTokenResponse_ = response;
			Twitter.OpenAuthorizationPage( response.Token );
		}
	}

	/**
	 * @brief アクセストークンのコールバック
	 * @param[in] success 成功した？
	 * @param[in] response データ
	 */ 
	private void OnAccessTokenCallback( bool success ,AccessTokenResponse response )
	{
		bRequestSuccess_ = success;
		if( success )
		{
			accessTokenResponse_ = response;
			accountData_.saveAccessToken( accessTokenResponse_ );
			// Once a token is saved, the Twitter button goes straight to the tweet dialog.
			bNewTweet_ = false;
		}
	}

	/**
	 * @brief ポストツイートのコールバック
	 * @param[in] success 成功した？
	 */ 
	private void OnPostTweet( bool success )
	{
		// Only the flag is recorded; sendPostMessage chooses the next dialog from it.
		bRequestSuccess_ = success;
	}
}

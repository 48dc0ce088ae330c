/*
 * Runs a voice-edit session with the same load, stage wait, dialog routing and end-of-song flow as
 * the action editor, but it records voice sound effects. The eight buttons address a slot offset
 * by REGISTER_NUM_HALF times m_pageIndex, so two pages cover the voice data. A horizontal swipe,
 * read through TouchDevice in Update, flips the page and relabels the buttons. Swiping works only
 * while every dialog is hidden and the voice data exceed half. Exits lead either to the voice
 * setting menu or to the edit selection menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/**
 * アクション全体を司るメニュー	
 * 演奏、エディット、エンドロールの各フェーズが所属する
 */ 
public class Menu_MixModeEditVoice : MenuBase
{
	//!< 定数
	private const int MAX_PAGE = 2;	//!< 2ページ構成
	
	//!< フェーズで使用するモデルやUI
	private GameObject m_object;	//!< フェーズのゲームオブジェクト
	private GameObject m_pahseObj;	//!< フェーズのゲームオブジェクト
	private GameObject m_exitDialog; //!< 保存かどうか
	private GameObject m_backDialog; //!< 終了確認ダイアログ
	private GameObject m_menuDialog; //!< エディトメニューダイアログ
	
	private EditFrame m_editFrame = new EditFrame();	//!< 楽曲残り時間フレーム
	
	/// <summary>
	/// changeButton turns this back on after a page flip, which blocks a new swipe while a flip is
	/// running.
	/// </summary>
	private TouchDevice m_touchDev = new TouchDevice();					//!< タッチデバイス

	//!< 音声選択データ
	private UILabel[] m_buttonLabels;	//!< ボタンラベル
	
	/// <summary>
	/// Stays in the range 0 to MAX_PAGE minus 1, and changeButton is the only method that moves it.
	/// </summary>
	private int m_pageIndex;	//!< ページ管理
	
	private GameObject m_editRootObj;	//!< 編集ボタン群
	private GameObject m_pageRootObj;	//!< ページボタン群
	private UILabel m_pageCountLabel;	//!< ページ数のラベル
	
	private bool m_end;	//!< 終了か
	private bool m_endDialog;   //!<終了か

	//!< ロードフラグ SchemeItem に同期
	enum LoadPrefab
	{
		GUIVoiceEdit,    //!< ゲームコモンGUI
		GUIVoiceExitDialog,    //!< 終了確認
		GUIVoiceBackDialog,    //!< 終了確認
		GUIVoiceMenuDialog,    //!< エディトメニュー
		Max
	}

	// Use this for initialization
	void Awake()
	{
		useAsyncLoad();
	}
	
	/**
	 * ゲーム起動中に画面暗転中等にロードすべきアセットを読み込む
	 */ 
	public override void load()
	{
		//! シーン構築で必要なアセットを読み込む
		string[] soLoadAssetArray =
		{
			"Prefab/Panel_mixmode_voice_edit",
			"Prefab/Panel_mixmode_voice_edit_exit_dialog",
			"Prefab/Panel_mixmode_voice_edit_nosave_exit_dialog",
			"Prefab/Panel_remix_edit_exit_menu",
		};
		for(int i = 0;i < soLoadAssetArray.Length;i++)
		{
			loadObject(soLoadAssetArray[i], typeof(GameObject));
		}
		//! リミックスモードデータの並びにアクション登録が必要
		ActionManager.mixmode = true;
		ActionManager.mixmodeType = ActionManager.eMixModeType.VoiceEdit;
		
		MixModeParam.instance.registerVoice.clear();	//!< 編集のかぶりをなくす
	}
	
	/**
	 * ステージ進行に伴い、ゲーム中にロードすべきアセットを読み込む
	 */ 
	public override IEnumerator asyncLoad()
	{
		Application.LoadLevelAdditive("action_lightmap");	//!< ステージ読み込み開始
		
		// 演奏フェーズから探さないと行けない
		m_object = GameObject.Find("MenuGame");
		//! ステージが立ち上がるまで待機
		while(m_object == null)
		{
			m_object = GameObject.Find("MenuGame");
			yield return null;
		}
	}
	
	/**
	 * メニュー起動直後に行うメニューごとに専用の初期化処理
	 */ 
	public override void start()
	{
		//! UI関連
		m_editRootObj = instantiateObject((int)LoadPrefab.GUIVoiceEdit, false);

		// Holds every label under the panel; updateButtonLabel picks out the "Label_Act_n" ones by
		// name.
		m_buttonLabels = m_editRootObj.GetComponentsInChildren<UILabel>();
			
		// Only the first panel named "PageRoot" is used, and its labels supply the page counter.
		UIPanel[] soPanel = m_editRootObj.GetComponentsInChildren<UIPanel>();
		// ページ情報を持っているのは ページだけ
		foreach(UIPanel so in soPanel)
		{
			if(so.name == "PageRoot")
			{
				m_pageRootObj = so.gameObject;
				break;
			}
		}
		
		// ページ数変更
		if(m_pageRootObj)
		{
			UILabel[] soLabel = m_pageRootObj.GetComponentsInChildren<UILabel>();
			foreach(UILabel label in soLabel)
			{
				if(label.name == "Label_page_count")
				{
					m_pageCountLabel = label;
					break;
				}
			}
		}
		// データを割り当てる
		updateButtonLabel();

		// 時間残りフレーム
		m_editFrame.setup(m_editRootObj.GetComponentsInChildren<UILabel>());
		
		m_menuDialog = instantiateObject((int)LoadPrefab.GUIVoiceMenuDialog, false);
		if(m_menuDialog)
		{
			m_menuDialog.SetActiveRecursively(false);
		}
		m_backDialog = instantiateObject((int)LoadPrefab.GUIVoiceBackDialog, false);
		if(m_backDialog)
		{
			m_backDialog.SetActiveRecursively(false);
		}
		m_exitDialog = instantiateObject((int)LoadPrefab.GUIVoiceExitDialog, false);
		if(m_exitDialog)
		{
			m_exitDialog.SetActiveRecursively(false);
		}

		// フェーズ生成
		m_pahseObj = new GameObject("ActionPhase");
		m_pahseObj.transform.parent = transform;
		ActionPhaseMng soCom = m_pahseObj.AddComponent<ActionPhaseMng>();
		
		// データがHALFより低かったら、ページ等を消す
		if(MixModeParam.instance.voiceData.Num() <= MixModeParam.SelectVoiceData.REGISTER_NUM_HALF)
		{
			m_pageRootObj.SetActiveRecursively(false);
		}
		
		Sound.Instance.pauseBgm(true);	//!< 演奏中止
		StartCoroutine(EndOfUpdate());
	}
	
	protected override void end() 
	{
		ActionManager.mixmode = false;
		Destroy(m_pahseObj);
		Destroy(m_object);
	}
	
	void Update()
	{
		m_editFrame.update();

		// チェンジリストの見つからないということが発生
		// 警告を発生させない
		if(MixModeParam.instance.voiceData.Num() <= MixModeParam.SelectVoiceData.REGISTER_NUM_HALF)
		{
			return;
		}
		
		if(m_backDialog && !m_backDialog.active
		&& m_exitDialog && !m_exitDialog.active
		&& m_menuDialog && !m_menuDialog.active)
		{
			// Swipes count only while all three dialogs exist and are hidden.
			TouchDevice.eResult soResult = m_touchDev.Update(200f);
			//!< タッチ検出
			if(soResult == TouchDevice.eResult.Up && m_touchDev.result() != TouchDevice.eDirType.None)
			{
				if(m_touchDev.result() == TouchDevice.eDirType.Right
				|| m_touchDev.result() == TouchDevice.eDirType.Left)
				{
					StartCoroutine(changeButton());
					m_touchDev.SetCurrentTouchPoint();	//!< 同じ場所でタッチしたら、決定音がならないようにする
					m_touchDev.enable = false;
				}
			}
		}
	}
	
	// ボタン更新
	IEnumerator changeButton()
	{
		// アニメーション
		m_editRootObj.animation.Play();	//!< レガシー再生
		// The labels change 0.1 seconds into the animation instead of at its start.
		yield return new WaitForSeconds(0.1f);	//!< 前半アニメーションが終わってから再描画
		
		// ページ切替
		m_pageIndex++;
		// The page counter cycles: index 0 becomes 1 and shows "2", then index 1 becomes 2, wraps
		// to 0 and shows "1".
		if(m_pageIndex >= MAX_PAGE)
		{
			m_pageIndex = 0;
		}
		// ページ数変更
		if(m_pageCountLabel)
		{
			int iPage = m_pageIndex + 1;
			m_pageCountLabel.text = iPage.ToString();
		}
		
		// 適用
		updateButtonLabel();

		m_touchDev.enable = true;
		
		yield break;
	}

	/**
	 * 決定ボタンが押された
	 */ 
	IEnumerator button(GameObject caller)
	{
		if(ActionPhaseMng.instatnce.Type() == PhaseBase.Kind.MixMode_SaveExit
		&& m_exitDialog && m_exitDialog.active && m_endDialog == true)
		{
			StartCoroutine(EndOfExitButton(caller));			
		}
		else if(m_exitDialog && m_exitDialog.active)
		{
			StartCoroutine(exitButton(caller));
		}
		else if(m_backDialog && m_backDialog.active)
		{
			StartCoroutine(backButton(caller));
		}
		else if(m_menuDialog && m_menuDialog.active)
		{
			StartCoroutine(menuButton(caller));
		}
		else
		{
			StartCoroutine(defaultButton(caller));
		}
		yield break;
	}
	
	IEnumerator defaultButton(GameObject caller)
	{
		switch(caller.name)
		{
			case "Button_Act_0":
			case "Button_Act_1":
			case "Button_Act_2":
			case "Button_Act_3":
			case "Button_Act_4":
			case "Button_Act_5":
			case "Button_Act_6":
			case "Button_Act_7":
				//！登録処理
				m_touchDev.SetCurrentTouchPoint();	//!< 同じ場所でタッチしたら、決定音がならないようにする
				string[] soInfo = caller.name.Split('_');
				int iSelectIndex = int.Parse(soInfo[2]);
				//! 半ページ分をまとめて持った障害として扱う
				iSelectIndex = iSelectIndex + MixModeParam.SelectVoiceData.REGISTER_NUM_HALF * m_pageIndex;

				// データ取得
				MixModeParam.SelectVoiceData.Data soParam = MixModeParam.instance.voiceData.GetDataParamByArray(iSelectIndex);
				// An empty slot gives null, so the press plays nothing and records nothing. A
				// filled slot sounds in any phase, but it is recorded only in the Action phase.
				if(soParam != null)
				{
					// Only playback goes through BpmVersionVoiceIndex; the recorded entry keeps
					// the raw m_seId.
					Sound.eSe soSeId = (Sound.eSe)MixModeVoiceLoader.BpmVersionVoiceIndex((int)soParam.m_seId);
					Sound.Instance.playSe(soSeId);
					
					if(ActionPhaseMng.instatnce.Type() == PhaseBase.Kind.Action)
					{
						MixModeParam.RegisterVoice.Data soData = new MixModeParam.RegisterVoice.Data();
						soData.m_seid = soParam.m_seId;
						soData.m_time = GlobalActionGameTimer.timeValue;

						MixModeParam.instance.registerVoice.Add(soData);	//!< 音声入力
					}
				}
				break;
			case "Button_back":
				if(ActionPhaseMng.instatnce.Type() != PhaseBase.Kind.MixMode_SaveExit)
				{
					m_menuDialog.SetActiveRecursively(true);
					EditButtonProc.ButtonBack(this, m_menuDialog.transform.position.z);
				}
				break;
		}
		yield break;
	}
	
	IEnumerator menuButton(GameObject caller)
	{
		switch(caller.name)
		{
			case "Button_toSave":
				playDecideSE();
				m_exitDialog.SetActiveRecursively(true);
				break;
			case "Button_return":
				playDecideSE();
				m_backDialog.SetActiveRecursively(true);
				break;
			case "Button_cancel":
				EditButtonProc.ButtonNoExit(this);
				m_menuDialog.SetActiveRecursively(false);
				break;
		}
		yield break;
	}
	
	/**
	 * セーブせずに終了ダイアログ
	 * 
	 * @note チェンジリストは消さない
	 */ 
	IEnumerator backButton(GameObject caller)
	{
		switch(caller.name)
		{
			case "Button_Yes":
				Sound.Instance.stopSe();	//!< 効果音停止
				// Unlike the action editor, Yes here hides the dialog, does not reload music
				// information and goes to the voice setting menu.
				m_backDialog.SetActiveRecursively(false);
				EditButtonProc.ButtonExit(this);	//!< ボタン効果音等
				GlobalActionGameTimer.pause(true);	//!< タイマー停止
				m_end = true;	//!< 前フレームのupdate関数の呼び出しを無くす
				yield return CoroutinePlayer.Instance.StartCoroutine(startNextMenu(eMenu.MixModeEditVoiceSetting));
				break;
			case "Button_No":
				playCancelSE();
				m_backDialog.SetActiveRecursively(false);
				// No, like "Button_nosave" in exitButton, reopens the edit menu instead of
				// returning to editing.
				m_menuDialog.SetActiveRecursively(true);
				break;
		}
		yield break;
	}
	
	IEnumerator exitButton(GameObject caller)
	{
		switch(caller.name)
		{
			case "Button_save":
				Sound.Instance.stopSe();	//!< 効果音停止
				EditButtonProc.ButtonSave(this);	//!< ボタン効果音等
				GlobalActionGameTimer.pause(true);	//!< タイマー停止
				m_end = true;	//!< 前フレームのupdate関数の呼び出しを無くす
				yield return CoroutinePlayer.Instance.StartCoroutine(startNextMenu(eMenu.MixModeEditSelect));
				break;
			case "Button_nosave":
				playCancelSE();
				m_exitDialog.SetActiveRecursively(false);
				m_menuDialog.SetActiveRecursively(true);
				break;
		}
		yield break;
	}
	
	/**
	 * 終了時のキャンセルボタン
	 */ 
	IEnumerator EndOfExitButton(GameObject caller)
	{
		switch(caller.name)
		{
			case "Button_save":
				Sound.Instance.stopSe();	//!< 効果音停止
				EditButtonProc.ButtonSave(this);	//!< ボタン効果音等
				GlobalActionGameTimer.pause(true);	//!< タイマー停止
				m_end = true;	//!< 前フレームのupdate関数の呼び出しを無くす
				yield return CoroutinePlayer.Instance.StartCoroutine(startNextMenu(eMenu.MixModeEditSelect));
				break;
			case "Button_nosave":
				Sound.Instance.stopSe();	//!< 効果音停止
				EditButtonProc.ButtonNoSave(this);	//!< ボタン効果音等
				GlobalActionGameTimer.pause(true);	//!< タイマー停止
				m_end = true;	//!< 前フレームのupdate関数の呼び出しを無くす
				// At song end, leaving without saving goes to the voice setting menu, while saving
				// goes to the edit selection menu.
				yield return CoroutinePlayer.Instance.StartCoroutine(startNextMenu(eMenu.MixModeEditVoiceSetting));
				break;
		}
		yield break;
	}
	
	IEnumerator EndOfUpdate()
	{
		//!< 楽曲演奏が終了になるまで
		while(ActionPhaseMng.instatnce.Type() != PhaseBase.Kind.MixMode_SaveExit)
		{
			//!< 強制終了
			if(m_end)
			{
				yield break;
			}
			yield return 0;
		}
		// Waits half a second after the phase change, shorter than the action editor's wait.
		yield return new WaitForSeconds(0.5f);

		//!< 楽曲演奏が終了になるまで
		if(m_end == false)
		{
			m_endDialog = true;
			m_exitDialog.SetActiveRecursively(true);
			EditButtonProc.ButtonFix(this, m_exitDialog.transform.position.z);
		}
		yield break;
	}
	
	
	/**
	 * ページを基にボタンラベル更新
	 */ 
	void updateButtonLabel()
	{
		for(int i = 0;i< m_buttonLabels.Length;i++)
		{
			UILabel soLabel = m_buttonLabels[i];
			string[] soInfo = soLabel.name.Split('_');
			// Labels that do not match "Label_Act_n" are skipped; for example, "Label_page_count"
			// fails because its second part is "page".
			if(soInfo.Length < 3)
			{
				continue;
			}
			if(soInfo[0] != "Label" || soInfo[1] != "Act")
			{
				continue;
			}
			
			// 番号を調整
			int iSelectIndex = int.Parse(soInfo[2]);
			MyDebugLog.Log("prev:" + iSelectIndex);
			iSelectIndex = iSelectIndex + MixModeParam.SelectVoiceData.REGISTER_NUM_HALF * m_pageIndex;
			
			// データ取得
			MixModeParam.SelectVoiceData.Data soParam = MixModeParam.instance.voiceData.GetDataParamByArray(iSelectIndex);
			if(soParam != null)
			{
				soLabel.text = soParam.m_buttonName;
				MyDebugLog.Log("index:" + iSelectIndex + soParam.m_buttonName);
			}
			else
			{
				// Slots beyond the voice data, such as the later buttons on the second page, show
				// this placeholder.
				soLabel.text = "No Data";
			}
		}
	}
}

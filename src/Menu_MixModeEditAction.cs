/*
 * Runs an action-edit session for the remix mode. load queues four panel prefabs, switches
 * ActionManager into mix mode with the ActionEdit type, and empties the registered-action list.
 * asyncLoad adds the stage scene and polls until a "MenuGame" object exists. start builds the edit
 * panel and three hidden dialogs, attaches an ActionPhaseMng to a new child object, pauses the BGM
 * and launches EndOfUpdate. button routes each press by which dialog is active. m_end and
 * m_endDialog carry state between the handlers and EndOfUpdate, and end turns mix mode off and
 * destroys the phase and stage objects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/**
 * アクション全体を司るメニュー	
 * 演奏、エディット、エンドロールの各フェーズが所属する
 */ 
public class Menu_MixModeEditAction : MenuBase
{
	//!< フェーズで使用するモデルやUI
	private GameObject m_object;	//!< フェーズのゲームオブジェクト
	/// <summary>
	/// Created in start and destroyed in end together with m_object, the stage root that asyncLoad
	/// found.
	/// </summary>
	private GameObject m_pahseObj;	//!< フェーズのゲームオブジェクト
	private GameObject m_exitDialog; //!< 保存かどうか
	private GameObject m_backDialog; //!< 終了確認ダイアログ
	private GameObject m_menuDialog; //!< エディトメニューダイアログ

	private EditFrame m_editFrame = new EditFrame();	//!< 楽曲残り時間フレーム
	/// <summary>
	/// Set by every handler that leaves for another menu, so EndOfUpdate stops waiting and does not
	/// open the end-of-song dialog.
	/// </summary>
	private bool m_end;   //!<終了か
	/// <summary>
	/// Set only by EndOfUpdate, so button can tell the end-of-song exit dialog from the same dialog
	/// opened through the edit menu.
	/// </summary>
	private bool m_endDialog;   //!<終了か


	//!< ロードフラグ SchemeItem に同期
	enum LoadPrefab
	{
		/// <summary>
		/// The members follow the same order as the four paths in load, and their int values are
		/// what start passes to instantiateObject, so the two lists must change together.
		/// </summary>
		GUIEditSelect,    //!< ゲームコモンGUI
		GUIEditExitDialog,    //!< ゲームコモンGUI
		GUIEditNoSaveDialog,    //!< ゲームコモンGUI
		GUIEditMenuDialog,    //!< ゲームコモンGUI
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
			"Prefab/Panel_mixmode_act_edit",
			"Prefab/Panel_mixmode_act_edit_exit_dialog",
			"Prefab/Panel_mixmode_act_edit_nosave_exit_dialog",
			"Prefab/Panel_remix_edit_exit_menu",
		};
		for(int i = 0;i < soLoadAssetArray.Length;i++)
		{
			loadObject(soLoadAssetArray[i], typeof(GameObject));
		}
		//! リミックスモードデータの並びにアクション登録が必要
		ActionManager.mixmode = true;
		ActionManager.mixmodeType = ActionManager.eMixModeType.ActionEdit;
		
		MixModeParam.instance.registerAction.clear();	//!< 編集のかぶりをなくす
	}
	
	
	/**
	 * ステージ進行に伴い、ゲーム中にロードすべきアセットを読み込む
	 */ 
	public override IEnumerator asyncLoad()
	{
		// The additive load keeps this menu alive while the stage objects appear over later
		// frames, which is why the loop below polls.
		Application.LoadLevelAdditive("action_lightmap");	//!< ステージ読み込み開始
		
		// 演奏フェーズから探さないと行けない
		m_object = GameObject.Find("MenuGame");
		//! ステージが立ち上がるまで待機
		while(m_object == null)
		{
			m_object = GameObject.Find("MenuGame");
			// Waits one frame per check; if "MenuGame" never appears, this coroutine never ends.
			yield return null;
		}
	}
	
	/**
	 * メニュー起動直後に行うメニューごとに専用の初期化処理
	 */ 
	public override void start()
	{
		// Each dialog is created up front and then hidden; button decides its route from their
		// active flags, so all of them must start inactive.
		GameObject soObject = instantiateObject((int)LoadPrefab.GUIEditSelect, false);
		m_menuDialog = instantiateObject((int)LoadPrefab.GUIEditMenuDialog, false);
		if(m_menuDialog)
		{
			m_menuDialog.SetActiveRecursively(false);
		}
		m_backDialog = instantiateObject((int)LoadPrefab.GUIEditNoSaveDialog, false);
		if(m_backDialog)
		{
			m_backDialog.SetActiveRecursively(false);
		}
		m_exitDialog = instantiateObject((int)LoadPrefab.GUIEditExitDialog, false);
		if(m_exitDialog)
		{
			m_exitDialog.SetActiveRecursively(false);
		}

		// フェーズ生成
		m_pahseObj = new GameObject("ActionPhase");
		m_pahseObj.transform.parent = transform;
		ActionPhaseMng soCom = m_pahseObj.AddComponent<ActionPhaseMng>();
		
		// 時間残りフレーム
		m_editFrame.setup(soObject.GetComponentsInChildren<UILabel>());

		Sound.Instance.pauseBgm(true);	//!< 演奏中止
		
		// Runs alongside the session until the phase reaches MixMode_SaveExit or m_end is set.
		StartCoroutine(EndOfUpdate());

	}
	
	private void Update()
	{
		m_editFrame.update();
	}

	protected override void end() 
	{
		ActionManager.mixmode = false;
		Destroy(m_pahseObj);
		Destroy(m_object);
	}
	
	/**
	 * 決定ボタンが押された
	 */ 
	IEnumerator button(GameObject caller)
	{
		// The first branch needs the save-exit phase, an active exit dialog and m_endDialog
		// together; an exit dialog opened from the menu fails the last test and goes to
		// exitButton. The exit dialog is checked before the back and menu dialogs, which stay
		// active beneath it.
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
				string[] soInfo = caller.name.Split('_');
				// For example, "Button_Act_5" splits into "Button", "Act", "5", giving index 5 and
				// eAct.Romance below.
				int iSelectIndex = int.Parse(soInfo[2]);
				if(ActionPhaseMng.instatnce.Type() == PhaseBase.Kind.Action)
				{
					MixModeParam.RegisterAction.Data soData = new MixModeParam.RegisterAction.Data();
					switch(iSelectIndex)
					{
						case 0: soData.m_act = eAct.Kecak; break;
						case 1: soData.m_act = eAct.PPPH; break;
						case 2: soData.m_act = eAct.OAD; break;
						case 3: soData.m_act = eAct.Mawari; break;
						case 4: soData.m_act = eAct.Matrix; break;
						case 5: soData.m_act = eAct.Romance; break;
						case 6: soData.m_act = eAct.Rosary; break;
						case 7: soData.m_act = eAct.ThunderSnake; break;
					}
					// An entry is stamped with the current game timer and is recorded only in the
					// Action phase; in any other phase the press does nothing.
					soData.m_time = GlobalActionGameTimer.timeValue;
					ActionCharacter.instatnce.PlayActAnimation(soData.m_act, WrapMode.Loop);
					
					MixModeParam.instance.registerAction.Add(soData);	//!< アクション入力
				}
				break;
			case "Button_back":
				if(ActionPhaseMng.instatnce.Type() != PhaseBase.Kind.MixMode_SaveExit)
				{
					// Opens the menu dialog only when it is hidden, so repeated presses do not
					// reopen it.
					if(m_menuDialog && !m_menuDialog.active)
					{
						m_menuDialog.SetActiveRecursively(true);
						EditButtonProc.ButtonBack(this, m_menuDialog.transform.position.z);
					}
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
	 * セーブ→前へ
	 */ 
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
				EditButtonProc.ButtonExit(this);	//!< ボタン効果音等
				GlobalActionGameTimer.pause(true);	//!< タイマー停止
				// Unlike saving, leaving without saving reloads the music information before the
				// transition.
				MixModeParam.instance.loaderMusicString();	//!< 楽曲情報を直前の状態に戻しておく
				m_end = true;	//!< 前フレームのupdate関数の呼び出しを無くす
				yield return CoroutinePlayer.Instance.StartCoroutine(startNextMenu(eMenu.MixModeEditSelect));
				break;
			case "Button_No":
				playCancelSE();
				m_backDialog.SetActiveRecursively(false);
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
				MixModeParam.instance.loaderMusicString();	//!< 楽曲情報を直前の状態に戻しておく
				GlobalActionGameTimer.pause(true);	//!< タイマー停止
				m_end = true;	//!< 前フレームのupdate関数の呼び出しを無くす
				yield return CoroutinePlayer.Instance.StartCoroutine(startNextMenu(eMenu.MixModeEditSelect));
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
		// Shows the end-of-song dialog one second after the phase changes.
		yield return new WaitForSeconds(1.0f);

		//!< 楽曲演奏が終了になるまで
		if(m_end == false)
		{
			m_endDialog = true;
			m_exitDialog.SetActiveRecursively(true);
			EditButtonProc.ButtonFix(this, m_exitDialog.transform.position.z);
		}
		yield break;
	}
}

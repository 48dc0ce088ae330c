/*
 * Runs the mix-mode play screen. load() queues two prefabs and flags ActionManager as mix mode
 * Play. asyncLoad() loads the lightmap scene additively and polls until its MenuGame object
 * exists. start() instantiates the edit overlay and the hidden back dialog, adds an ActionPhaseMng
 * child, pauses BGM and launches EndOfUpdate. While the phase is Action or Invalid, Update lets a
 * touch release toggle the overlay, but only while the back dialog is hidden. The dialog's Yes
 * button and the save-exit path in EndOfUpdate both leave for MixModeTop or MixModeEditSelect,
 * depending on which menu came before this one.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

// メニュープレファブのロード
public class Menu_MixModePlay : MenuBase
{
	/// <summary>
	/// Values are positions in load()'s prefab_path and are passed to instantiateObject, so they
	/// must follow that array's order.
	/// </summary>
	private enum LoadPrefab
	{
		GUIEditSelect = 0,
		GUIBackDialog,
		Max
	};

	/// <summary>
	/// Root object named MenuGame from the additively loaded scene; asyncLoad finds it and end()
	/// destroys it.
	/// </summary>
	private GameObject m_object;
	private GameObject m_pahseObj;
	private GameObject m_backDialog;
	private GameObject m_editRoot;

	/// <summary>
	/// Receives the overlay's labels in start() and is ticked from Update only in the Action or
	/// Invalid phases.
	/// </summary>
	private EditFrame      m_editFrame = new EditFrame();
	private TouchDevice	   m_touchDev = new TouchDevice();

	void Awake()
	{
		useAsyncLoad();
	}

	public override void load()
	{
		// プレファブ読み込み
		string[] prefab_path =
		{
			"Prefab/Panel_mixmode_play",
			"Prefab/Panel_mixmode_playmusic_dialog"
		};
		for (int i = 0; i < prefab_path.Length; ++i)
		{
			loadObject(prefab_path[i], typeof(GameObject));
		}
		// end() resets mixmode to false but leaves mixmodeType as Play.
		ActionManager.mixmode = true;
		ActionManager.mixmodeType = ActionManager.eMixModeType.Play;
	}

	public override IEnumerator asyncLoad()
	{
		// The additive load completes on a later frame, so Find is retried once per frame until
		// MenuGame appears; if it never appears, this coroutine never finishes.
		Application.LoadLevelAdditive("action_lightmap");
		m_object = GameObject.Find("MenuGame");
		while(m_object == null)
		{
			m_object = GameObject.Find("MenuGame");
			yield return null;
		}
	}

	public override void start()
	{
		// プレファブを元にインスタンス化
		m_editRoot = instantiateObject((int)LoadPrefab.GUIEditSelect);
		m_backDialog = instantiateObject((int)LoadPrefab.GUIBackDialog);
		if (m_backDialog != null) 
		{
			// The dialog starts hidden, and its active flag is the gate that both Update and
			// button() check.
			m_backDialog.SetActiveRecursively(false);
		}
		// EndOfUpdate dereferences ActionPhaseMng.instatnce without a null check on its first
		// step, which runs inside StartCoroutine, so the component is added before that call.
		m_pahseObj = new GameObject("ActionPhase");
		m_pahseObj.transform.parent = this.transform;
		m_pahseObj.AddComponent<ActionPhaseMng>();
		m_editFrame.setup( m_editRoot.GetComponentsInChildren<UILabel>());
		Sound.Instance.pauseBgm(true);
		StartCoroutine(EndOfUpdate());
	}

	protected override void end()
	{
		ActionManager.mixmode = false;
		GameObject.Destroy(m_pahseObj);
		GameObject.Destroy(m_object);
	}

	void Update()
	{
		if(ActionPhaseMng.instatnce != null)
		{
			// Overlay toggling is only handled during the Action or Invalid phases, so result and
			// save screens ignore touches.
			if(ActionPhaseMng.instatnce.Type() == PhaseBase.Kind.Action ||
			   ActionPhaseMng.instatnce.Type() == PhaseBase.Kind.Invalid)
			{ 
				m_editFrame.update();
				if (null != m_backDialog && !m_backDialog.active) 
				{
					// Touches are read only while the back dialog is hidden, so a tap on the
					// dialog does not also toggle the overlay.
					TouchDevice.eResult tres = m_touchDev.Update(10.0f);

					// タッチのみ受け入れを許可する
					if(tres == TouchDevice.eResult.Up)
					{
						if (m_editRoot.active)
						{
							m_editRoot.SetActiveRecursively(false);
						}
						else
						{
							m_editRoot.SetActiveRecursively(true);
						}
					}
				}
			}
		}
	}

	// ボタンが押された時のアクション
	IEnumerator button(GameObject caller)
	{
		switch (caller.name)
		{
			case "Button_back":
			{
				// Back opens the dialog only when it is closed, so repeated presses do nothing
				// while it is shown.
				if (null != m_backDialog && !m_backDialog.active) 
				{
					m_backDialog.SetActiveRecursively(true);
					EditButtonProc.ButtonBack(this, m_backDialog.transform.position.z);
				}
			}
			break;
		case "Button_Yes":
			{
				if (null != m_backDialog && true == m_backDialog.active) 
				{
					Sound.Instance.stopSe();
					m_backDialog.SetActiveRecursively(false);
					EditButtonProc.ButtonExit(this);
					GlobalActionGameTimer.pause(true);
					// Returns to the menu that led here: MixModeTop if that was the previous menu,
					// otherwise MixModeEditSelect.
					if (Menu.getMenuType(MenuBase.prev_menu) == eMenu.MixModeTop)
					{
						yield return CoroutinePlayer.Instance.StartCoroutine(startNextMenu(eMenu.MixModeTop));
					}
					else
					{
						yield return CoroutinePlayer.Instance.StartCoroutine(startNextMenu(eMenu.MixModeEditSelect));
					}
				}
			}
			break;
		case "Button_No":
			{
				if (null != m_backDialog && true == m_backDialog.active) 
				{
					// Called just before the dialog hides, which is when Update starts reading
					// touches again.
					m_touchDev.SetCurrentTouchPoint();
					EditButtonProc.ButtonNoExit(this);
					m_backDialog.SetActiveRecursively(false);
				}
			}
			break;
		}
	}

	// アップデートを抜ける
	IEnumerator EndOfUpdate()
	{
		// Yields once per frame until the phase reaches MixMode_SaveExit, hiding the overlay on
		// every frame spent in ResultSuccess.
		while(ActionPhaseMng.instatnce.Type() != PhaseBase.Kind.MixMode_SaveExit)   // セーブ
		{
			if(ActionPhaseMng.instatnce.Type() == PhaseBase.Kind.ResultSuccess)  // リザルトに遷移したら
			{
				m_editRoot.SetActiveRecursively(false);
			}
			yield return 0;
		}
		// カウントアニメーション感覚
		yield return new WaitForSeconds (5.0f);
		// After the wait, the mix-mode sound stops and BGM002 plays, and the BGM pause set in
		// start() is lifted.
		MixModeSound.instance.stop();
		Sound.Instance.playBgm(Sound.eBgm.BGM002, true);
		Sound.Instance.pauseBgm(false);
		if (Menu.getMenuType(MenuBase.prev_menu) == eMenu.MixModeTop)
		{
			yield return CoroutinePlayer.Instance.StartCoroutine(startNextMenu(eMenu.MixModeTop));
		}
		else
		{
			yield return CoroutinePlayer.Instance.StartCoroutine(startNextMenu(eMenu.MixModeEditSelect));
		}
	}
}

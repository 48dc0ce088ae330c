/*
 * Play screen menu: load blocks input, sets lighting and creates the score board and a hidden exit
 * panel, and asyncLoad adds the lightmap scene. start creates the action phase manager and starts
 * endCheack, which unblocks input once the Action phase begins and moves to the result menu when
 * finishEnable is set. button handles pause, retry, return to menu and resume, and end tears the
 * scene down.
 */
using UnityEngine;
using System.Collections;

public class Menu_Game : MenuBase
{
	/// <summary>
	/// Indices into the files array loaded in load, in the same order.
	/// </summary>
	private enum LoadPrefab{
		GUIActionGuiScoreBoard,
		GUIActionGuiScoreBoardUnder,
		GUIActionGuiExit,
		Max
	}

	private GameObject m_object;
	void Awake()
	{
		// AddComponent in MenuBase.nextMenu runs Awake before load, so the async flag is already
		// set when it is checked.
		useAsyncLoad();
	}

	private GameObject m_pahseObj;
	private GameObject m_exitObj;
	private BlockAllIcon block_;
	public override void load()
	{
		//操作不能に
		block_ = BlockAllIcon.Instance;
		block_.block(true);
		
		RenderSettings.ambientLight = UnityEngine.Color.white;
		LightmapSettings.lightProbes = Resources.Load("LightProb/Action/LightProbes", typeof(LightProbes)) as LightProbes;
		
		string[] files = {
			"Prefab/Panel_game_scorebord",
			"Prefab/Panel_game_scorebord_under",
			"Prefab/Panel_game_exit",
		};
		
		for(int i=0; i<files.Length; i++) {
			loadObject(files[i],typeof(GameObject));
		}
		
		instantiateObject((int) LoadPrefab.GUIActionGuiScoreBoard,false);
		m_exitObj = instantiateObject((int) LoadPrefab.GUIActionGuiExit,false);
		if(m_exitObj) m_exitObj.SetActiveRecursively(false);

		MyDebugLog.Log("Menu_Game::load");
	}

	public override IEnumerator asyncLoad ()
	{
		Application.LoadLevelAdditive("action_lightmap");
		
		m_object = GameObject.Find ("MenuGame");
		
		// Polls every frame until the MenuGame object from the additively loaded scene can be
		// found.
		while (m_object == null) {
			m_object = GameObject.Find ("MenuGame");
			yield return null;
		}
	}
	
	public override void start()
	{
		// 広告を消去
		AdView.setVisibility(false);
		
		
		GameObject ActionGuiObject = instantiateObject((int) LoadPrefab.GUIActionGuiScoreBoardUnder,false);
		if(ActionGuiObject)
		{
			ActionGuiObject.SetActiveRecursively(true);
			MyDebugLog.Log(ActionGuiObject.active);
		}
		//show BPM on UI
		if (Debug.isDebugBuild) 
		{
			// Debug builds only: attaches a BPM sound helper given ActionLoader's BPM, starting
			// disabled.
			ActionGuiObject.AddComponent<BpmSound>();
			BpmSound.instatnce.enable = false;
			BpmSound.instatnce.bpmValue = ActionLoader.getBPM ();
		}
		MyDebugLog.Log("start");
		
		Sound.Instance.stopBgm();
		
		StartCoroutine(endCheack());
		
		m_pahseObj = new GameObject("ActionPhase");
		m_pahseObj.transform.parent = this.gameObject.transform;
		m_pahseObj.AddComponent<ActionPhaseMng>();
	}

	/// <summary>
	/// Input block position saved when the exit panel opens and restored when it closes.
	/// </summary>
	Vector3 prevBlockPos_ = Vector3.zero;

	/// <summary>
	/// Runs from MenuBase.nextMenu before this object is destroyed; the ad returns unless the
	/// MixMode purchase bit is set.
	/// </summary>
	protected override void end()
	{
		Destroy(m_pahseObj);
		Destroy( m_object );
		
		LightmapSettings.lightProbes = null;
		
		// 広告を表示
		if(! SaveData.Instance.getPaymentData().isBuy(SavePaymentData.eBit.MixMode))
		{
			AdView.setVisibility(true);
		}
	}
	
	IEnumerator endCheack()
	{
		// Waits for the phase manager created in start, then for the Action phase, before
		// unblocking input.
		while(ActionPhaseMng.instatnce == null) 
		{
			yield return 0;
		}
		while(ActionPhaseMng.instatnce.Type() != PhaseBase.Kind.Action)
		{
			yield return 0;
		}

		//操作できるように
		block_.block(false);

		// ゲームが終わったら
		GameObject gameobj = GameObject.FindGameObjectWithTag("MenuRoot");
		if(gameobj)
		{
			ActionPhaseMng phaseMng = gameobj.GetComponentInChildren<ActionPhaseMng>();
			while(!phaseMng) 
			{
				yield return 0;
			}
			// Until the game finishes, the exit panel is hidden in any phase other than Menu or
			// Action.
			while(!phaseMng.finishEnable)
			{
				if(ActionPhaseMng.instatnce.Type() == PhaseBase.Kind.Menu ||
				   ActionPhaseMng.instatnce.Type() == PhaseBase.Kind.Action)
				{}
				else if(m_exitObj)
				   m_exitObj.SetActiveRecursively(false);
				yield return 0;
			}

			
			Sound.Instance.stopBgm();
			
			// リザルトへ移行
			yield return CoroutinePlayer.Instance.StartCoroutine( startNextMenu( eMenu.Result ) );
		}
	
		MyDebugLog.Log("endCheack");
	}

	IEnumerator button( GameObject caller )
	{
		MyDebugLog.Log ("call button:" + caller.name);
		bool outFlag = false;
		eMenu nextMenu = eMenu.Invalid;
		
		switch(caller.name) {
		case "Button_exit":
		{
			// The test holds only in the Action phase. It pauses by switching to the Menu phase,
			// shows the exit panel and moves the input block 0.01 past the panel's z.
			if((ActionPhaseMng.instatnce.Type() != PhaseBase.Kind.Menu) && 
			   ActionPhaseMng.instatnce.Type() == PhaseBase.Kind.Action)
			{
			    m_exitObj.SetActiveRecursively(true);
				ActionPhaseMng.instatnce.nextPhase = PhaseBase.Kind.Menu;
				ActionManager.pause = true;
				
   				block_.block(true);

				Vector3 pos = block_.transform.position;
				prevBlockPos_ = pos;
				pos.z = m_exitObj.transform.position.z+0.01f;
				block_.setPos(pos);
				playDecideSE();
			}
			break;
		}

		// Retry and return-to-menu both unpause BGM and reset Time.timeScale to 1 before leaving.
		case "Button_retry":
			outFlag = true;
			Sound.Instance.pauseBgm(false);
			
			Sound.Instance.stopBgm();
			
			Time.timeScale = 1;
			playDecideSE();
			nextMenu = eMenu.NextMenu;
			break;
		
		case "Button_return_to_menu":
			outFlag = true;
			Sound.Instance.pauseBgm(false);
			
			//選択画面に戻るときはBGMをスタート
			Sound.Instance.playBgm( Sound.eBgm.BGM002, true );
			
			Time.timeScale = 1;
			playDecideSE();
			nextMenu = eMenu.SoundSelect;
			break;
			
		case "Button_return_to_game":
			if(ActionPhaseMng.instatnce.Type() == PhaseBase.Kind.Menu)
			{
				outFlag = true;
				ActionPhaseMng.instatnce.nextPhase = PhaseBase.Kind.Action;
				playCancelSE();
			}
		
			break;

		}
		
		// Common exit from the pause state: unblocks input, restores the block position, hides the
		// panel and resumes ActionManager. Only retry and return-to-menu then change menu.
		if(outFlag) {
			block_.block(false);
			block_.setPos(prevBlockPos_);
				
            m_exitObj.SetActiveRecursively(false);
			
			ActionManager.pause = false;
			if(nextMenu != eMenu.Invalid) {
				yield return CoroutinePlayer.Instance.StartCoroutine( startNextMenu(nextMenu) );
			}
		}
		
		yield break;
	}
}

/*
 * Runs one play of the action rhythm game. Awake picks the chart, lyrics, lights and ring models
 * from the shared music info, and Start attaches the rings, loads comments and voice, and leaves
 * the game timer paused until StartAction. Update turns each frame's touch result into judgements:
 * it tries success first and calls bad only when success took nothing, and both scan
 * Command.instatnce.listObj in order and stop at the first command they judge. When a judgement
 * consumes the input, m_clearDevice asks LateUpdate to reset the touch point. Static properties
 * carry the mix-mode flags, pause state and Normal-chart command count.
 */
using UnityEngine;
using System;

//**************************************************
/** アクション編曲 物理的なレイヤーで非常に重要なクラスの一つ
 *  様々な各クラスの管理とまとめをしている
 */
//**************************************************
public class ActionManager : MonoBehaviour
{
	public bool m_debugOnGui = false;
	
    //==================================================
    // public
    
    /** 
     * Awake
     */
    void Awake()
    {
        MyDebugLog.Log("class ActionManager Awake");

		// These defaults apply when no DataBase instance exists; they leave music_name empty so
		// the fallback below takes over.
		string load_filename=string.Empty;
		string music_name=String.Empty;
		eMusic type=eMusic.Sound001;
		eLevel level=eLevel.Invalid;
		if(DataBase.instance){
			load_filename=DataBase.instance.musicInfo.soundName;
			level=DataBase.instance.musicInfo.level;
			type=DataBase.instance.musicInfo.musicType;
			// Both a sound name and a valid level are needed; for example sound name "song" at
			// Hard gives music_name "song_hard". Otherwise load_filename is blanked and the
			// fallback below applies.
			if(load_filename!=String.Empty
				&&level!=eLevel.Invalid){
				MyDebugLog.Log("class ActionManager:LOAD MUSIC FILE "+load_filename);
				music_name=load_filename.ToString()+"_"+level.ToString().ToLower();
			}else{
				MyDebugLog.LogWarning("class ActionManager:Not Loading file");
				load_filename=String.Empty;
			}
		}
		
		// Reached without a DataBase instance or with incomplete music info: the chart falls back
		// to Sound001 at Hard, and load_filename is refilled so the loads below still have a name.
		if(music_name==String.Empty){
			//空の場合は楽曲ファイルから作る
			level=eLevel.Hard;
			type=eMusic.Sound001;
			music_name=Music.getMusicFileName(eMusic.Sound001,level);
			load_filename=Music.getMusicFileName(eMusic.Sound001);
			MyDebugLog.LogWarning("class ActionManager:Music dummy file name "+music_name);
		}
		
		// The Normal chart of the same music is loaded only to record its command count in
		// g_cmdNormalMaxNum, whatever level is being played, and it is released before the real
		// chart loads.
		if(load_filename!=String.Empty){
			ActionLoader.load(type,eLevel.Normal);
			g_cmdNormalMaxNum = ActionLoader.getCommandNum();
			ActionLoader.release();
		}
		
		MyDebugLog.Log("LOAD FILE:"+music_name.ToString()+":"+type+"_"+level);
		// Start loads comments and voice by this name; in mix mode it is replaced by the folder
		// chosen below.
		m_musicName=load_filename;
        ActionLoader.load(type,level);
		
		
		if( !mixmode ){
			//曲ファイルがあるかどうか
			Lyrics.load(load_filename);
			LightProductionLoader.load(load_filename);
			
	       	if (MessageResource.Instance!=null)
				MessageResource.Instance.loadLyricsMsg(load_filename);
		}else{
			
			//ミックスモード
			System.Random random = new System.Random();
			
			// Next(2) returns 0 or 1, so after D3 zero-padding the folder is either MixMode001 or
			// MixMode002.
			string mix_folder = "MixMode" + (random.Next(2) + 1).ToString("D3");
			MyDebugLog.Log(mix_folder);
			m_musicName=mix_folder;
			LightProductionLoader.load(mix_folder);
		
	       	if (MessageResource.Instance!=null)
				MessageResource.Instance.loadLyricsMsg(mix_folder);
		}
		
		string prefab_path="Models/Obj/Prefab/";
		// Each level gets its own colour of ring and flash ring, and any level without a case of
		// its own gets the gold pair.
		switch(level){
		case eLevel.Easy:
			//リングオブジェクトの出力
			m_ringObj = (GameObject)Instantiate( Resources.Load(prefab_path+"cyber_ring"));
			m_flashRingObj = (GameObject)Instantiate( Resources.Load("Models/Obj/Model/flash_ring") );
			break;
		case eLevel.Normal:
			//リングオブジェクトの出力
			m_ringObj = (GameObject)Instantiate( Resources.Load(prefab_path+"cyber_ring_blue"));
			m_flashRingObj = (GameObject)Instantiate( Resources.Load("Models/Obj/Model/flash_ring_blue"));
			break;
		case eLevel.Hard:
			//リングオブジェクトの出力
			m_ringObj = (GameObject)Instantiate( Resources.Load(prefab_path+"cyber_ring_red"));
			m_flashRingObj = (GameObject)Instantiate( Resources.Load("Models/Obj/Model/flash_ring_red"));
			break;
		default:
			//リングオブジェクトの出力
			m_ringObj = (GameObject)Instantiate( Resources.Load(prefab_path+"cyber_ring_gold"));
			m_flashRingObj = (GameObject)Instantiate( Resources.Load("Models/Obj/Model/flash_ring_gold"));
			break;
		}
		
		
		// The flash ring stays hidden under the ring root until a touch Down replays its animation
		// in Update.
		if(m_flashRingObj){
			m_flashRingObj.transform.parent = GameObject.FindGameObjectWithTag("ActionRingRoot").transform;
			m_flashRingObj.SetActiveRecursively(false);
		}
		
		ActionRhyhmCompensation.load();
		//Time
		GlobalActionGameTimer.pause( false );
		GlobalActionGameTimer.clear(0.0f);
		
    }
    
	void Start()
    {
		if(m_ringObj){
	        m_ringObj.transform.parent = GameObject.FindGameObjectWithTag("ActionRingRoot").transform;
		}
		
		//コメントデータを読み込み
		if( !mixmode ){
 	       Comment.Instance.loadMusicCommentData(m_musicName);
		}else{
			// The folder chosen in Awake, so comments match the lights and lyrics.
		    Comment.Instance.loadMusicCommentData(m_musicName);
		}
		
		//歌声データを読み込み
        Voice.Instance.loadMusicVoiceData(m_musicName);
		
		//TOUCH プレイヤー
		m_device.Start();
		
		//Time
		GlobalActionGameTimer.clear( 0.0f );
		// It stays paused until StartAction unpauses and zeroes it again.
		GlobalActionGameTimer.pause( true );
		
		//SE Control
		TriggerSE.Clear();
		
		MyDebugLog.Log("Action Manager");
		//IIDX ミックスモードにおいて
		if(mixmode){
			// Mix mode hides the ring root and both GUI roots, and Update returns early in this
			// mode, so no touch judging happens.
			MyDebugLog.Log("Action Manager:MixMode");
			GameObject obj=GameObject.FindGameObjectWithTag("ActionRingRoot");
			obj.SetActiveRecursively(false);
			
			obj=GameObject.FindGameObjectWithTag("ActionGuiRoot");
			obj.SetActiveRecursively(false);
			
			obj=GameObject.FindGameObjectWithTag("ActionGuiEnterRoot");
			obj.SetActiveRecursively(false);
		}
		
    }
	
	/// <summary>
	/// Releases what Awake and Start loaded, in either mode, and zeroes the shared timer.
	/// </summary>
	void OnDisable()
	{
		if (MessageResource.Instance!=null)
			MessageResource.Instance.clearLyricsMsg();
		Comment.Instance.stopMusicComment();
		Voice.Instance.stopMusicVoice();
		LightProductionLoader.release();
		Lyrics.clear();
		
		ActionLoader.release();
		GlobalActionGameTimer.clear(0.0f);
	}
	
	//アクション開始
	public void StartAction(){
		// Clearing the shared pause flag lets Update read touch input again, because Update
		// returns before input while it is set.
		MyDebugLog.Log("StartAction");
		GlobalActionGameTimer.pause(false);
		GlobalActionGameTimer.clear(0.0f);
		pause=false;
	}
	
    /** 
     * Update
     */
    void Update()
    {

		
		//IIDX ドレミミックス時はコントロールしない
		if(mixmode){
			// Mix mode skips everything below, including the flash-ring upkeep.
			return;
		}
		
		// Hides the flash ring once its animation has finished; this runs even while paused.
		if(m_flashRingObj
			&&m_flashRingObj.animation.isPlaying==false){
			m_flashRingObj.SetActiveRecursively(false);
		}
		
		
		//------------------------
		// ポーズ管理
		//------------------------
		if ( pause )
		{
			return;
		}
		
		//------------------------------
		// タッチ入力
		//------------------------------
		TouchDevice.eResult result = m_device.Update(10.0f);
		
		
		
		// The flash plays on every Down during the Action phase, whether or not a command is hit;
		// setting the message option to Off suppresses it.
		if(ActionPhaseMng.instatnce
			&&result == TouchDevice.eResult.Down
			&&ActionPhaseMng.instatnce.Type()==PhaseBase.Kind.Action){
			//リングエフェクト
			bool ring_visible=true;
			if(SaveData.Instance!=null){
				if(SaveData.Instance.optionData.msgValue==SaveOptionData.eMsg.Off){
					ring_visible=false;
				}
			}
			if(m_flashRingObj&&ring_visible==true){
				m_flashRingObj.SetActiveRecursively(true);
				m_flashRingObj.animation.Stop();
				m_flashRingObj.animation.Play();
			}
		}
		
		// bad runs only when success reports that no command took this frame's input, so one input
		// does not get both a success and a bad judgement.
		Command command_instatnce = Command.instatnce;

		if (command_instatnce != null)
		{
			// 成功していないときは失敗チェック
			bool success_flg = success( result );
			
			if ( !success_flg )
			{
				// 失敗チェック
				bad( result );
			}
		}
    }
    
    
	//------------------------------------
	/** ディバイスのクリアをLateUpdateで処理
	 * 
	 */
	void LateUpdate(){
		// LateUpdate runs after every Update in the frame, so the touch point is reset only once
		// all judging is done, and the flag is cleared whether or not it was set.
		if(m_clearDevice==true){
			m_device.SetCurrentTouchPoint();	//クリアの場合ここに呼ぶ
		}
		m_clearDevice=false;
	}
	
	//------------------------------------
	/** Device入力の成功チェック
	 * 
	 */
	private bool success( TouchDevice.eResult device_result )
	{
		Command command_instatnce = Command.instatnce;
		
        // Commands are checked in list order and the first one judged ends the scan, so when two
        // commands overlap in time the earlier list entry takes the input.
        for (int index = 0; index < command_instatnce.listObj.Count; index++)      // カウントのループ
        {
			CommandParam command = command_instatnce.listObj[index];

			//-------------------------
			// 範囲外は判定しない
			//-------------------------
			if ( !command.IsTouchRange() )
			{
				continue;
			}
			
			//-------------------------
			// 処理済みは判定しない
			//-------------------------
			if ( command.result != ActionTypes.Result.None )
			{
				continue;
			}
			
			//エラー：タイプ判定
			ActionTypes.Command type = command.type;
        	
			// success_flg marks a matching input, forced_end_flg marks a flick in the wrong
			// direction, and is_clear_device decides whether a success consumes the input.
			bool success_flg = false;
			bool forced_end_flg = false;
			bool is_clear_device=true;
			
			
			
			
			//-------------------------
			// タッチ処理
			//-------------------------
			switch ( type )
	        {
			case ActionTypes.Command.Touch:
				//-------------------------
				// タッチ入力Down
				//-------------------------
		        if (device_result == TouchDevice.eResult.Down)
	            {
					success_flg = true;
					
	            }
			break;
	        case ActionTypes.Command.Flick_U:
	        case ActionTypes.Command.Flick_D:
	        case ActionTypes.Command.Flick_L:
	        case ActionTypes.Command.Flick_R:
				//-------------------------
				// フリック入力
				//-------------------------
		        if ( device_result == TouchDevice.eResult.Drag
					 && m_device.result() != TouchDevice.eDirType.None )
				{
					// A drag only counts once the device reports a direction. A different
					// direction forces a miss at once instead of waiting for the window to close.
					if ( type == ActionTypes.Command.Flick_D )
					{
						if ( m_device.result() == TouchDevice.eDirType.Down )
							success_flg = true;
						else
							forced_end_flg = true;
					}
					else if ( type == ActionTypes.Command.Flick_U )
					{
						if ( m_device.result() == TouchDevice.eDirType.Up )
							success_flg = true;
						else
							forced_end_flg = true;
					}
					else if ( type == ActionTypes.Command.Flick_L )
					{
						if ( m_device.result() == TouchDevice.eDirType.Left )
							success_flg = true;
						else
							forced_end_flg = true;
					}
					else if ( type == ActionTypes.Command.Flick_R )
					{
						if ( m_device.result() == TouchDevice.eDirType.Right )
							success_flg = true;
						else
							forced_end_flg = true;
					}
				}
			break;
	        case ActionTypes.Command.Hold_Touch:
				//-------------------------
				// 長押し最初
				//-------------------------
		        if ( device_result == TouchDevice.eResult.Down )
		        {
					success_flg = true;
					// Hold inputs are not cleared, so the same continuing touch can keep matching
					// the Hold parts that follow.
					is_clear_device=false;
				}
			break;
	        case ActionTypes.Command.Hold:
				//-------------------------
				// 長押し中
				//-------------------------
		        if ( device_result == TouchDevice.eResult.Drag )
		        {
					success_flg = true;
					is_clear_device=false;
				}
			break;
	        case ActionTypes.Command.Hold_Tap:
				//-------------------------
				// 長押し終了
				//-------------------------
		        if ( device_result == TouchDevice.eResult.Up )
		        {
					success_flg = true;
				}
			break;
	        }
			
			// If ResultSuccess returns false, the scan moves on, so a later command can still take
			// the input.
			if ( success_flg )
			{
				// 成功フェイズ
				if ( command_instatnce.ResultSuccess( index , type ) )
				{
					m_clearDevice=is_clear_device;		//このフレームの入力を消去する
					return true;
				}
			}
			else if ( forced_end_flg )
			{
				// 強制失敗
				command_instatnce.ForceResultMiss( index );
				// The wrong-direction flick is consumed, so it cannot be judged again against
				// another command.
				m_clearDevice=true;		//このフレームの入力を消去する
				return true;
			}
        }
		
		// False lets Update fall through to bad.
		return false;
	}
	
	
	//------------------------------------
	/** Device入力の失敗チェック
	 * 
	 */
	private void bad( TouchDevice.eResult device_result )
	{
		Command command_instatnce = Command.instatnce;

        // bad uses the same in-range, unjudged filter and list order as success, and it stops at
        // the first command it judges.
        for (int index = 0; index < command_instatnce.listObj.Count; index++)      // カウントのループ
        {
			CommandParam command = command_instatnce.listObj[index];

			//-------------------------
			// 範囲外は判定しない
			//-------------------------
			if ( !command.IsTouchRange() )
			{
				continue;
			}
			
			//-------------------------
			// 処理済みは判定しない
			//-------------------------
			if ( command.result != ActionTypes.Result.None )
			{
				continue;
			}
			
			//エラー：タイプ判定
			ActionTypes.Command type = command.type;
        	
			bool result_bad = false;
			bool result_miss = false;

			//-------------------------
			// タッチ処理
			//-------------------------
			switch ( type )
	        {
			// A Down on a tap or hold start that success did not accept counts as bad.
			case ActionTypes.Command.Touch:
			case ActionTypes.Command.Hold_Touch:
				//-------------------------
				// タッチ入力Down
				//-------------------------
		        if (device_result == TouchDevice.eResult.Down)
	            {
					result_bad = true;
	            }
			break;
	        case ActionTypes.Command.Flick_U:
	        case ActionTypes.Command.Flick_D:
	        case ActionTypes.Command.Flick_L:
	        case ActionTypes.Command.Flick_R:
				//-------------------------
				// フリック入力
				//-------------------------
		        if ( device_result == TouchDevice.eResult.Drag
					 && m_device.result() != TouchDevice.eDirType.None )
				{
					// Any of the four directions counts here, whatever the command's own direction
					// is.
					if (m_device.result() == TouchDevice.eDirType.Down
						|| m_device.result() == TouchDevice.eDirType.Up
						|| m_device.result() == TouchDevice.eDirType.Left
						|| m_device.result() == TouchDevice.eDirType.Right )
					{
						result_bad = true;
					}
				}
			break;
	        case ActionTypes.Command.Hold:
				//-------------------------
				// 長押し中
				//-------------------------
		        if ( device_result != TouchDevice.eResult.Drag )
		        {
					// Any frame whose result is not Drag, including no input at all, misses a Hold
					// that is in range and unjudged, so a Hold needs a drag on every frame of its
					// window.
					result_miss = true;
				}
			break;
	        case ActionTypes.Command.Hold_Tap:
				//-------------------------
				// 長押し終了
				//-------------------------
		        if ( device_result == TouchDevice.eResult.Up )
		        {
					result_bad = true;
				}
			break;
	        }
			
			if ( result_bad )
			{
				// 失敗フェイズ
				if ( command_instatnce.ResultBad( index ) )
				{
					// A bad consumes the input; the miss below leaves m_clearDevice unset.
					m_clearDevice=true;		//このフレームの入力を消去する
					break;
				}
			}
			else if ( result_miss )
			{
				// 失敗フェイズ
				command_instatnce.ForceResultMiss( index  );
				break;
			}
        }
	}
    
    /** 
     * OnGUI ※デバッグ用
     */
    void OnGUI()
    {
		// The debug buttons are drawn only when m_debugOnGui is set in the inspector.
		if(m_debugOnGui==false)
			return;
		
		const int w = 130;
		const int h = 80;

			
		if ( GUI.Button( new Rect(400, 10, w, h), "Reset" ) )
		{
			// Reset looks up Command and ActionCharacter among this object's children, not through
			// the static Command.instatnce used in play.
			Command command_instatnce = this.GetComponentInChildren<Command>();

			if ( command_instatnce != null )
			{
				command_instatnce.DebugReset();
			}

			ActionCharacter action_character = this.GetComponentInChildren<ActionCharacter>();

			if ( action_character != null )
			{
				action_character.DebugReset();
			}
		}

		if ( GUI.Button( new Rect(400, 90, w, h), "Retry" ) )
		{
		}
    }

    //==================================================
    // private

	//☆モード
	public enum eMixModeType{
		Play		=0,		//通常再生
		VoiceEdit	=1,		//VOICEのGUI
		ActionEdit	=2,		//ACTIONのGUI
	}

	
	/// <summary>
	/// These fields are static, so their values are shared by every instance and persist until set
	/// again.
	/// </summary>
	private static eMixModeType	g_mixmodeType;			//IIDX用モード
	static bool g_mixMode=false;
	
	private static int			g_cmdNormalMaxNum;
	
    //--------------------------------------------------
	
		
	private string			m_musicName;			//!<楽曲名
    private TouchDevice		m_device = new TouchDevice();
    private GameObject		m_ringObj;						//!<リングオブジェクト
	private GameObject		m_flashRingObj;					//!<タップ時フラッシュ
    /// <summary>
    /// success or bad sets this when a judgement consumes input, and LateUpdate reads and resets
    /// it.
    /// </summary>
    private bool			m_clearDevice=false;			//!<外部から入力の消去チェック
	
	//-------------------------
	//PUBLIC
	//-------------------------
	/**@brief ポーズ
	 *
	 * 
	 */
	public static bool pause{
		get{
			// The pause state is held in PPPH.pause rather than here; Update stops judging while
			// it is true.
			return PPPH.pause;
		}
		set{
			PPPH.pause=value;
		}
	}
		
	/**@brief 選択中の楽曲（サントラセレクト用）
	 *		 
	 * @return	値
	 */
	public static int selectIndex{
		get{
			// DataBase.instance is read without a check, so this needs that instance to exist.
			return (int)(DataBase.instance.musicInfo.musicType);
		}
	}
	
	/**@brief 選択中の楽曲（BGM用）
	 * @return	値
	 */
	public static Sound.eBgm selectBgm{
		get{
			// Offsets from BGM_ACT_000 by the music index; for example, index 2 gives the entry
			// two after BGM_ACT_000, so the action tracks must follow it in the same order as
			// eMusic.
			return (Sound.eBgm)(selectIndex+(int)Sound.eBgm.BGM_ACT_000);
		}
	}
	
	/**@brief IIDXミックスモードフラグ（再生スタート制御含めて）
	 * @return	値
	 */
	public static bool mixmode{
		// Awake and Start read this flag to choose their loads, and Update reads it every frame,
		// so it has to be set before this component wakes.
		get{
			return g_mixMode;
		}
		set{
			g_mixMode=value;
		}
	}
	
	public static eMixModeType mixmodeType{
		get{
			return g_mixmodeType;
		}
		set{
			g_mixmodeType=value;
		}
	}
	
	/**@brief アクションコマンド数
	 * @return	値
	 */
	public static int cmdNormalMaxNum{
		get{
			return g_cmdNormalMaxNum;
		}
	}

};

/*
 * Spawns rhythm command sprites on a turning ring from the loaded action data, judges them and
 * shows the results. Each Update spawns at most one due command and at most one hold part. It then
 * updates all live commands, judges as missed any whose last timing has passed, and removes
 * finished ones. LateUpdate sets the ring root's rotation from the game timer and advances every
 * command by the frame's angle. ResultSuccess, ResultBad, ForceResultMiss and the automatic miss
 * all go through the result*Param methods, which set the result, score, combo, sound and comment
 * and play one result icon.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Command
/// </summary>
public class Command : MonoBehaviour
{

	//横幅ステータス
	public float m_speed;
	/// <summary>
	/// Distance along z from the ring centre at which each sprite and hold part is placed.
	/// </summary>
	public float m_range;
	public enum Rotate
	{
		Left,
		Right,
	};	
	const float BASIC_RANGE = 3.4f;
	private static Command g_instatnce = null;
	/// <summary>
	/// Left negates every angle computed from m_speed, so the ring turns the other way.
	/// </summary>
	public Rotate m_rotateType;
	/// <summary>
	/// Live commands and hold parts in spawn order; the index passed to the Result methods is a
	/// position in this list, so it shifts whenever CommandDestroyProc removes an entry.
	/// </summary>
	private List<CommandParam> m_listObj = new List<CommandParam>();
	/// <summary>
	/// Gets an entry for every spawned command, but only Hold_Touch entries produce parts; such an
	/// entry is removed once its final tap part is spawned.
	/// </summary>
	private List<CmdPartsRootInfo> m_partsRootList = new List<CmdPartsRootInfo>();
	private Object m_resouce;
	private float m_timeCounter;
	private int m_counter;
	/// <summary>
	/// Spawn cursor into the loader data: m_listIndex picks the action, m_cmdIndex the next command
	/// within it.
	/// </summary>
	private int m_listIndex;
	private int m_cmdIndex;
	/// <summary>
	/// Separate cursor of the same form, used only by EnterInsideCreate.
	/// </summary>
	private int m_insideListIndex;
	private int m_insideCmdIndex;
	/// <summary>
	/// Passed to SetType and raised once per spawned command, not per hold part.
	/// </summary>
	private uint m_createId;
	public static Command instatnce
	{
		get	{ return g_instatnce;	}
	}
	public List<CommandParam> listObj	{ get	{ return m_listObj;	} }

	//タイミングのみ

	public float m_touchGreatMinTime;
	public float m_touchGreatMaxTime;
	public float m_touchGoodMinTime;
	public float m_touchGoodMaxTime;
	public float m_touchRangeMinTime;
	public float m_touchRangeMaxTime;

	public float m_tapGreatMinTime;
	public float m_tapGreatMaxTime;
	public float m_tapGoodMinTime;
	public float m_tapGoodMaxTime;
	public float m_tapRangeMinTime;
	public float m_tapRangeMaxTime;

	public float m_flickGreatMinTime;
	public float m_flickGreatMaxTime;
	public float m_flickGoodMinTime;
	public float m_flickGoodMaxTime;
	public float m_flickRangeMaxTime;

	//開発用
	public bool m_DebugDrawMonitor = true;
	public bool m_DebugAllGreat = false;
	public bool m_DebugAllGood = false;
	public bool m_DebugAllBad = false;
	public bool m_DebugCommandColor = false;

	public bool m_DebugCmdTypeEnable = true;
	public eAct m_DebugCmdTypeAct = eAct.Press;
	public eDir m_DebugCmdTypeDir;

	//コンボ
	private Combo		m_combo;
	private ScoreProc	m_score;
	private ResultRingMng m_ringMng;
	/// <summary>
	/// Result icons, filled in Start and indexed by the ActionTypes.Result value.
	/// </summary>
	private GameObject[] m_result = new GameObject[ (int)ActionTypes.Result.Max ];

	private GameObject	m_flashObj;
	private GameObject	m_ringRoot;
	
	/// <summary>
	/// ondisable
	/// </summary>
	private void OnDisable()
	{
		//エフェクト、リザルト解放
		if( m_flashObj ) {
			Destroy( m_flashObj );
		}
		for( int i = 0; i < m_result.Length; ++i ) {
			Destroy( m_result[ i ] );
		}
	}

	/// <summary>
	/// Awake
	/// </summary>
	private void Awake()
	{
		// Keeps the first instance as the shared one; a later instance removes only this
		// component, not its game object.
		if( g_instatnce == null ) {
			g_instatnce = this;
		}else{
			UnityEngine.Object.Destroy( this );	
		}	
	}

	/// <summary>
	/// Start
	/// </summary>
	private void Start()
	{
		m_createId = 0;
		// Prefab cloned for every command sprite and hold part.
		m_resouce = Resources.Load("Prefab/Action/CommandSprite");

		m_flashObj = (GameObject)Object.Instantiate( Resources.Load( "Prefab/JustEff" ) );
		if( m_flashObj ) {
			m_flashObj.SetActiveRecursively( false );
			// The ring root is looked up only when the flash was created; Update reparents the
			// flash under it.
			m_ringRoot = GameObject.FindGameObjectWithTag( "ActionSuccessRingRoot" );
		}

		// Loaded in this order, so m_result[0..3] hold miss, bad, good, great; because
		// createResultIcon indexes the array by (int)type, the Result enum values must follow the
		// same order.
		string[] path_name_list = new string[]{
			"Prefab/Action/miss_root",
			"Prefab/Action/bad_root",
			"Prefab/Action/good_root",
			"Prefab/Action/great_root"
		};
		for( int i = 0; i < path_name_list.Length; ++i ) {
			GameObject obj = (GameObject)Object.Instantiate( Resources.Load( path_name_list[ i ] ) );
			Vector3 pos = obj.transform.localPosition;
			Vector3 siz = obj.transform.localScale;
			// Setting a parent keeps the world position, so the prefab's local position and scale
			// are saved and set again to keep them relative to MenuRoot.
			obj.transform.parent = GameObject.FindGameObjectWithTag( "MenuRoot" ).transform;
			obj.transform.localPosition = pos;
			obj.transform.localScale = siz;
			obj.SetActiveRecursively( false );
			m_result[ i ] = obj;
		}

		if( ActionLoader.isLoaded() ) {
			m_speed = ActionLoader.getSpeed();
		}
	}

	/// <summary>
	/// Update
	/// </summary>
	private void Update()
	{
		// Order matters: commands are spawned and updated, then anything past MaxTimeValue is
		// judged as missed before the isEnd removal pass of the same frame.
		CommandCreate();
		CommandPartsHoldCreate();
		CommandUpdate();
		CommandMissProc();
		CommandDestroyProc();

		//Iconチェック
		for( int i = m_listObj.Count - 1; i >= 0; --i ) {
			if( m_listObj[ i ].IsTouchGreatRange() ) {
				Vector3 pos = m_flashObj.transform.localPosition;
				Vector3 siz = m_flashObj.transform.localScale;
				m_flashObj.transform.parent = m_ringRoot.transform;
				m_flashObj.transform.localPosition = pos;
				m_flashObj.transform.localScale = siz;
				m_flashObj.SetActiveRecursively( true );
				
				break;
			} else {
				m_flashObj.SetActiveRecursively( false );
			}
		}
	}

	/// <summary>
	/// LateUpdate
	/// </summary>	
	private void LateUpdate()
	{
		//1フレームの移動角度
		float delta_angle = m_speed * Time.deltaTime;

		//x秒後のrotationFromZ
		float aft_second_rotate = m_speed * GlobalActionGameTimer.timeValue % 360.0f;

		//右左回転
		if( m_rotateType == Rotate.Left ) {
			delta_angle = -delta_angle;
			aft_second_rotate = -aft_second_rotate;
		}
		transform.rotation = Quaternion.Euler( 0, aft_second_rotate, 0 );

		//動く
		for( int i = 0, max = m_listObj.Count; i < max; ++i ) {
			// Each command also accumulates the per-frame angle through Add.
			m_listObj[ i ].Add( delta_angle );
		}
	}
	
	/// <summary>
	/// Command作成処理
	/// </summary>
	private void CommandCreate()
	{
		// Spawns at most one command per call; if several are due, they come out on successive
		// frames.
		if( ActionLoader.getActionNum() > m_listIndex )
		{
			ActionData action = ActionLoader.getLoadData()[ m_listIndex ];
			ActionData command_data = action.CommandList[ m_cmdIndex ];

			// Lead time: a command is spawned this long before its GlobalTime, using the time
			// ActionTypes.calcTime gives for 180 degrees at m_speed.
			float imstant_stime = ActionTypes.calcTime( 180.0f, m_speed );
			float start_time = command_data.GlobalTime - imstant_stime;
			if( start_time <= GlobalActionGameTimer.timeValue ) 
			{
				GameObject insitant_obj = (GameObject)Object.Instantiate( m_resouce );
				// Turns the root to the angle it had at start_time, so the sprite is placed as if
				// it had spawned exactly then, even on a late frame.
				float delta_angle = m_speed * start_time % 360.0f;
				if( m_rotateType == Rotate.Left ) {
					delta_angle = -delta_angle;
				}
				transform.rotation = Quaternion.Euler( 0, delta_angle, 0 );

				//スケール、座標保存
				Vector3 org_scl = insitant_obj.transform.localScale;

				// The position is set while the sprite is still unparented; assigning the parent
				// keeps that world spot as a local offset against the rotated root, and the scale
				// is restored for the same reason as in Start.
				insitant_obj.transform.localPosition = new Vector3( 0.0f, transform.localPosition.y, m_range );
				insitant_obj.transform.parent = transform;
				insitant_obj.name = "Sprite_LIST" + m_listIndex + "_CMD" + m_cmdIndex;
				insitant_obj.transform.localScale = org_scl;

				CommandParam insitant_param = new CommandParam();
				insitant_param.m_obj = insitant_obj;

				//タイプ、方向選択
				eAct type = command_data.Type;
				eDir dir = command_data.Dir;
				float len = command_data.Length;
				// With m_DebugCmdTypeEnable, which is true by default, the data's type and
				// direction are replaced by the debug values; the length still comes from the
				// data.
				if( m_DebugCmdTypeEnable ) {
					type = m_DebugCmdTypeAct;
					dir = m_DebugCmdTypeDir;
				}

				insitant_param.SetType( type, dir, command_data.GlobalTime, len, m_createId, m_listIndex );

				//各許容タイミングの格納
				insitant_param.index = m_cmdIndex;
				insitant_param.act = action.Type;
				insitant_param.m_startRootAngle = transform.localRotation.eulerAngles.y;
				if( type == eAct.Tap || type == eAct.Press ) {
					insitant_param.greatMinTime = m_touchGreatMinTime;
					insitant_param.greatMaxTime = m_touchGreatMaxTime;
					insitant_param.goodMinTime	= m_touchGoodMinTime;
					insitant_param.goodMaxTime	= m_touchGoodMaxTime;
					insitant_param.rangeMinTime	= m_touchRangeMinTime;
					insitant_param.rangeMaxTime	= m_touchRangeMaxTime;
				} else {
					insitant_param.greatMinTime = m_flickGreatMinTime;
					insitant_param.greatMaxTime = m_flickGreatMaxTime;
					insitant_param.goodMinTime	= m_flickGoodMinTime;
					insitant_param.goodMaxTime	= m_flickGoodMaxTime;
					insitant_param.rangeMinTime	= m_flickGreatMinTime;
					insitant_param.rangeMaxTime	= m_flickRangeMaxTime;
				}
				

				//内部へ追加
				m_listObj.Add( insitant_param );

				//ホールドコマンド用データ
				CmdPartsRootInfo part_param = new CmdPartsRootInfo();
				part_param.type = insitant_param.type;
				part_param.colorValue = insitant_param.colorValue;
				part_param.lenValue = len;
				part_param.globalTimeValue = command_data.GlobalTime;
				part_param.act = insitant_param.act;
				m_partsRootList.Add( part_param );

				m_createId++;
				m_cmdIndex++;
			}
			
			// Checked on every call, not only after a spawn, so the cursor moves to the next
			// action once all of this action's commands are spawned.
			if( m_cmdIndex >= action.CommandList.Count ) {
				m_listIndex++;
				m_cmdIndex = 0;
			}
		}
	}

	/// <summary>
	/// ホールドパーツ発生
	/// </summary>
	private void CommandPartsHoldCreate()
	{
		// At most one hold part is spawned per call across all roots, because of the break at the
		// end of the loop.
		for( int i = 0; i < m_partsRootList.Count; ++i ) {
			bool need_parts_tap = false;
			CmdPartsRootInfo root = m_partsRootList[ i ];
			if( root.type != ActionTypes.Command.Hold_Touch ) {
				continue;
			}

			float part_num		= 20.0f;				//ホールドは20分割
			float parts_scl		= 0.63f;				//ホールドパーツ長さ
			//調整値加入
			float calc_scl_x	= parts_scl * ( part_num - 3.0f ) / part_num + 0.01f;

			// The lead time is split into 20 steps, e.g. a lead of 2 s gives a part every 0.1 s.
			float parts_hz		= ActionTypes.calcTime( 180.0f, m_speed ) / part_num;		//発生間隔
			float start_time	= ActionTypes.calcTime( 180.0f, m_speed );					//発生時刻
			// Parts span from the head's spawn time (glob_end_time) to that time plus the length
			// (glob_st_time), e.g. GlobalTime 10, lead 2 and length 1 give 8 and 9.
			float glob_end_time	= root.globalTimeValue - start_time;						//終点グローバル
			float glob_st_time	= glob_end_time + root.lenValue;							//始点グローバル
		
			//発生指定
			float create_time	= glob_end_time + parts_hz * ( root.partsCountValue + 1 );
			
			// Skips the root until its next part is due, and once the timer is more than one step
			// past glob_st_time (9.1 above).
			if( GlobalActionGameTimer.timeValue < create_time || GlobalActionGameTimer.timeValue > glob_st_time + parts_hz ) {
				continue;
			}

			// The first part due at or after glob_st_time becomes the Hold_Tap end piece; after
			// it, the root is removed.
			if( GlobalActionGameTimer.timeValue >= glob_st_time ) {
				need_parts_tap				= true;
			}
		
			GameObject insitant_obj = (GameObject)Object.Instantiate( m_resouce );
			// As in CommandCreate, the root is turned to its angle at create_time before the part
			// is placed.
			float delta_angle = m_speed * create_time % 360.0f;
			if( m_rotateType == Rotate.Left ) {
				delta_angle = -delta_angle;
			}
			transform.rotation = Quaternion.Euler( 0, delta_angle, 0 );

			//スケール、座標保存
			Vector3 org_scl = insitant_obj.transform.localScale;
			org_scl.x = calc_scl_x;

			insitant_obj.transform.localPosition = new Vector3( 0.0f, transform.localPosition.y, m_range );
			insitant_obj.transform.parent = transform;
			insitant_obj.name = "Sprite_LIST" + m_listIndex + "_CMD" + m_cmdIndex + "_Hold" + root.partsCountValue;
			insitant_obj.transform.localScale = org_scl;

			CommandParam insitant_param = new CommandParam();
			insitant_param.m_obj = insitant_obj;
			if( need_parts_tap ) {
				insitant_param.SetPartsParam( ActionTypes.Command.Hold_Tap, root.colorValue );

				//各許容タイミングの格納
				insitant_param.greatMinTime = m_tapGreatMinTime;
			insitant_param.greatMaxTime = m_tapGreatMaxTime;
			insitant_param.goodMinTime	= m_tapGoodMinTime;
			insitant_param.goodMaxTime	= m_tapGoodMaxTime;
			insitant_param.rangeMinTime	= m_tapRangeMinTime;
			insitant_param.rangeMaxTime	= m_tapRangeMaxTime;

			}else{
				insitant_param.SetPartsParam( ActionTypes.Command.Hold, root.colorValue );

				//各許容タイミングの格納
				insitant_param.rangeMaxTime	= insitant_param.rangeMinTime = insitant_param.goodMaxTime = insitant_param.goodMinTime = insitant_param.greatMaxTime = insitant_param.greatMinTime = parts_hz;
			}
			// A part is judged one lead time after its spawn, matching how heads spawn one lead
			// time before GlobalTime.
			insitant_param.globalTimeValue = create_time + start_time;

			insitant_param.index = m_cmdIndex;
			insitant_param.act = root.act;
			insitant_param.m_startRootAngle = transform.localRotation.eulerAngles.y;

			//内部へ追加
			m_listObj.Add( insitant_param );

			// Moves the next part's due time on by one step.
			root.partsCountValue++;
			if( need_parts_tap ) {
				// RemoveAt(i) does not disturb the iteration because the loop breaks right after.
				m_partsRootList.RemoveAt( i );
			}
			break;
		}
	}

	/// <summary>
	/// 動作
	/// </summary>
	private void CommandUpdate()
	{
		for( int i = 0; i < m_listObj.Count; ++i ) {
			m_listObj[ i ].update( m_DebugCommandColor );
		}
	}
	
	/// <summary>
	/// 失敗コマンド調査
	/// </summary>
	private void CommandMissProc()
	{
		for( int i = m_listObj.Count - 1; i >= 0; --i ) {
			// A command past MaxTimeValue goes to ResultMiss, which does nothing if the command
			// already has a result.
			if( m_listObj[ i ].MaxTimeValue < GlobalActionGameTimer.timeValue ) {
				ResultMiss( i );
			}
		}
	}

	/// <summary>
	/// 削除処理
	/// </summary>
	private void CommandDestroyProc()
	{
		for( int i = m_listObj.Count - 1; i >= 0; --i ) {
			// Walks backwards so RemoveAt does not skip the following entry; the sprite is
			// destroyed together with its entry.
			if( m_listObj[ i ].isEnd() ) {
				Destroy( m_listObj[ i ].m_obj );
				m_listObj.RemoveAt( i );
			}
		}
	}

	/// <summary>
	/// エンター演出発生
	/// </summary>
	private void EnterInsideCreate()
	{
		if( ActionLoader.getActionNum() > m_insideListIndex )
		{
			ActionData action = ActionLoader.getLoadData()[ m_insideListIndex ];
			ActionData command_data = action.CommandList[ m_insideCmdIndex ];
		
			// The enter effect starts a 90-degree lead before GlobalTime, half the spawn lead, and
			// that lead is passed to StartAnimation.
			float imstant_stime = ActionTypes.calcTime( 90.0f, m_speed );

			float start_time = command_data.GlobalTime - imstant_stime;
			if( start_time <= GlobalActionGameTimer.timeValue ) 
			{
				GameObject obj = GameObject.FindGameObjectWithTag( "ActionGuiEnterRoot" );
				if( obj ) {
					EnterInsideMng mng = obj.GetComponentInChildren< EnterInsideMng >();
					if( mng ) {
						mng.StartAnimation( imstant_stime );
					}
				}
				m_insideCmdIndex++;
			}
			
			if( m_insideCmdIndex >= action.CommandList.Count ) {
				m_insideListIndex++;
				m_insideCmdIndex = 0;
			}

		}
	}

	/// <summary>
	/// 成功させる
	/// </summary>
	public bool ResultSuccess( int index, ActionTypes.Command type )
	{
		// Returns false for an index past the list or for a command already judged, so repeated
		// input on one command is graded once.
		if( index >= m_listObj.Count ) {
			return false;
		}

		CommandParam insitant_param = m_listObj[ index ];

		//判定
		if( insitant_param.result != ActionTypes.Result.None ) {
			return false;
		}

		//早急にコールバック取得
		if( m_combo == null ) {
			m_combo = GetComponentInChildren< Combo >();
		}
		if( m_score == null ) {
			m_score = GetComponentInChildren< ScoreProc >();
		}

		bool success = true;
		// The great window is checked before the good window, and the debug flags force a grade;
		// outside both windows the method returns false and leaves the command unjudged.
		if( insitant_param.IsTouchGreatRange() || m_DebugAllGreat )
		{
			resultGreatParam( index );
		}else if( insitant_param.IsTouchGoodRange() || m_DebugAllGood ){
			resultGoodParam( index );
		}else{
			success = false;
		}

		if( success ) {
			// 誰かコールバック受けれ
			if( m_ringMng == null ) {
				GameObject obj = GameObject.FindGameObjectWithTag( "ActionGuiEnterRoot" );
				if( obj ) {
					m_ringMng = obj.GetComponentInChildren< ResultRingMng >();
				}
			}
			if( m_ringMng ) {
				m_ringMng.StartAnimation( type );
			}
		}

		return success;
	}

	/// <summary>
	/// バットコマンド
	/// </summary>
	public bool ResultBad( int index )
	{
		if( index >= m_listObj.Count ) {
			return false;
		}

		CommandParam insitant_param = m_listObj[ index ];

		//判定
		if( insitant_param.result != ActionTypes.Result.None ) {
			return false;
		}

		//早急にコールバック取得
		if( m_combo == null ) {
			m_combo = GetComponentInChildren< Combo >();
		}
		if( m_score == null ) {
			m_score = GetComponentInChildren< ScoreProc >();
		}

		//バットコマ
		if( insitant_param.IsTouchGreatRange() || insitant_param.IsTouchGoodRange() ){
			return false;
		}

		resultBadParam( index );
		return true;
	}

	/// <summary>
	/// 失敗
	/// </summary>
	public bool ForceResultMiss( int index )
	{
		//範囲外
		if( index >= m_listObj.Count ) {
			return false;
		}

		CommandParam insitant_param = m_listObj[ index ];

		//判定
		if( insitant_param.result != ActionTypes.Result.None ) {
			return false;
		}

		//早急にコールバック取得
		if( m_combo == null ) {
			m_combo = GetComponentInChildren< Combo >();
		}
		if( m_score == null ) {
			m_score = GetComponentInChildren< ScoreProc >();
		}

		//失敗扱い
		{
			resultMissParam( index );		
		}

		return true;
	}

	/// <summary>
	/// 失敗
	/// </summary>
	private void ResultMiss( int index )
	{
		//範囲外
		if( index >= m_listObj.Count ) {
			return;
		}

		CommandParam insitant_param = m_listObj[ index ];

		//判定
		if( insitant_param.result != ActionTypes.Result.None ) {
			return;
		}

		//早急にコールバック取得
		if( m_combo == null ) {
			m_combo = GetComponentInChildren< Combo >();
		}
		if( m_score == null ) {
			m_score = GetComponentInChildren< ScoreProc >();
		}

		// The debug flags turn an automatic miss into great, good or bad.
		if( m_DebugAllGreat ) {
			resultGreatParam( index );
		}else if( m_DebugAllGood ){
			resultGoodParam( index );
		}else if( m_DebugAllBad ){
			resultBadParam( index );
		}else
		{
			resultMissParam( index );		
		}
	}

	/// <summary>
	/// グレート結果
	/// </summary>
	private void resultGreatParam( int index )
	{
		createResultIcon( ActionTypes.Result.Good );

		m_listObj[ index ].result		= ActionTypes.Result.Good;
		m_listObj[ index ].UsedColor();

		//SE
		TriggerSE.CmdSuccess();
		if( m_score && m_combo ) {
			// The combo is raised before scoring, so AddScore receives the updated combo count.
			m_combo.Add();
			m_score.AddScore( ActionTypes.Result.Good, m_combo.numValue );
		}
		//コメントメッセージ
		TriggerComment.CommandResultGreat();
	}

	/// <summary>
	/// グッド結果
	/// </summary>
	private void resultGoodParam( int index )
	{
		createResultIcon( ActionTypes.Result.Normal );

		m_listObj[ index ].result		= ActionTypes.Result.Normal;
		m_listObj[ index ].UsedColor();
		
		//SE
		TriggerSE.CmdSuccess();
		if( m_score && m_combo ) {
			m_combo.Add();
			m_score.AddScore( ActionTypes.Result.Normal, m_combo.numValue );
		}
		//コメントメッセージ
		TriggerComment.CommandResultGood();
	}

	/// <summary>
	/// バッド結果
	/// </summary>
	private void resultBadParam( int index )
	{
		createResultIcon( ActionTypes.Result.Bad );
		
		m_listObj[ index ].result		= ActionTypes.Result.Bad;
		m_listObj[ index ].UsedColor();
		
		// Set by both the bad and the miss paths.
		ActionCharacter.miss = true;

		//SE
		TriggerSE.CmdError();
		if( m_score && m_combo ) {
			// A bad resets the combo, but scoring, comment and reset only run when both components
			// are present.
			m_score.AddScore( ActionTypes.Result.Bad );

			//コメントメッセージ
			TriggerComment.CommandResultMiss( m_combo.missNumValue );
			// Miss count is reported before Clear resets the combo.
			m_combo.Clear();
		}
	}

	/// <summary>
	/// 失敗結果
	/// </summary>
	private void resultMissParam( int index )
	{
		bool resultMiss = true;

		//後続のコマンドが判定済みなら、Missアイコン出さない
		for( int i = index + 1; i < m_listObj.Count; ++i ) {
			if( m_listObj[ i ].result != ActionTypes.Result.None ) {
				resultMiss = false;
				break;
			}
		}
		if( resultMiss ) {
			createResultIcon( ActionTypes.Result.Miss );
		}

		m_listObj[ index ].result = ActionTypes.Result.Miss;
		ActionCharacter.miss = true;

		if( m_score ) {
			m_score.AddScore( ActionTypes.Result.Miss );
		}

		// Unlike the bad path, the combo is cleared before missNumValue is read.
		if( m_combo ) {
			//コメントメッセージ
			m_combo.Clear();
			TriggerComment.CommandResultMiss( m_combo.missNumValue );
		}
	}

	/// <summary>
	/// リザルトアイコン生成
	/// </summary>
	private void createResultIcon( ActionTypes.Result type )
	{
		// Hides every icon first; a running playAnimation coroutine for a hidden icon then sees it
		// inactive and ends.
		for( int i = 0; i < m_result.Length; ++i ) {
			m_result[ i ].SetActiveRecursively( false );
		}

		GameObject insit = m_result[ (int)type ];
		StartCoroutine( playAnimation( insit ) );
	}

	/// <summary>
	/// animation再生
	/// </summary>
	private IEnumerator playAnimation( GameObject obj )
	{
		if( !obj.active ) {
			obj.SetActiveRecursively( true );
		}
		obj.animation.Play();
		// Waits one frame at a time until the animation stops or another createResultIcon call
		// hides the icon, then hides it.
		while( obj.animation.isPlaying && obj.active )
		{
			yield return 0;
		}
		obj.SetActiveRecursively( false );
	}

	/// <summary>
	/// DebugInfo表示
	/// </summary>
	public bool m_debugOnGui = false;
	private void OnGUI()
	{
		if( !m_debugOnGui ) {
			return;
		}

		// Debug slider from 0 to 180; the value is truncated to a whole number each frame, e.g.
		// 45.7 becomes 45.
		m_speed = GUI.HorizontalSlider(				
			new Rect(10, 10, 200, 80),								
			m_speed, 0, 180);

		//少数点切捨て
		int disp_num = (int)m_speed;
		m_speed = disp_num;

		GUI.Label( new Rect( 220, 10, 200, 40 ), "SPEED:" + m_speed.ToString() );

		//モニター
		if( m_DebugDrawMonitor ) {
			// One text block per live command, 62 pixels apart; the text turns red once
			// clickTimeValue is non-zero.
			for( int i = 0; i < m_listObj.Count; ++i ) {
				CommandParam cmd = m_listObj[ i ];

				//コマンド情報
				string text_param = 
					string.Format(	"[ST:{0:F2}][CL:{7:F2}][{8}]"
									+ "\n>[Min:{1:F2} Max:{2:F2}]"
									+ "\n>[MinA:{3:F2} MaxA:{4:F2}]"
									+ "\n>[MinB:{5:F2} MaxB:{6:F2}]",
									cmd.globalTimeValue,
									cmd.MinTimeValue,
									cmd.MaxTimeValue,
									cmd.MinRankAValue,
									cmd.MaxRankAValue,
									cmd.MinRankBValue,
									cmd.MaxRankBValue,
									cmd.clickTimeValue,
									cmd.result
									);
		
				GUIStyle my_str_style		= new GUIStyle();
	
				if( cmd.clickTimeValue != 0.0f ) {
					my_str_style.normal.textColor = new Color( 1, 0 ,0, 1 );
				}else{
					my_str_style.normal.textColor = new Color( 1, 1 ,1, 1 );
				}

				GUI.Label( new Rect( 10.0f, 200 + ( 62 * i ), 700, 88 ), text_param.ToString(), my_str_style );				
			}
		}
	}

	/// <summary>
	/// デバッグ再生ボタンでリセット用
	/// </summary>
	public void DebugReset()
	{
		// Rewinds both spawn cursors, destroys every sprite including hold parts, clears pending
		// hold roots and enter effects, and resets the game timer to 0 so the chart plays again
		// from the start.
		m_listIndex = 0;
		m_cmdIndex = 0;

		//内部command含む
		for( int i = m_listObj.Count - 1; i >= 0; --i ) {
			Destroy( m_listObj[ i ].m_obj );
			m_listObj.RemoveAt( i );
		}

		GameObject obj = GameObject.FindGameObjectWithTag( "ActionGuiEnterRoot" );
		if( obj ) {
			EnterInsideMng mng = obj.GetComponentInChildren< EnterInsideMng >();
			if( mng ) {
				mng.Clear();
			}
		}
		m_partsRootList.Clear();
		GlobalActionGameTimer.clear( 0.0f );
		m_insideCmdIndex = 0;
		m_insideListIndex = 0;
	}
}

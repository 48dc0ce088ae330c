/*
 * Runs the intro before play. Awake creates the Ready-GO panel and, depending on
 * ActionManager.mixmode, either the remix screen or the song title, intro figures, idol silhouette
 * and white fade. Start hides the ring, players and enter roots outside mix mode, and start()
 * pauses the music, blocks the tension icon and launches a coroutine chain. stateSetup waits for
 * the fade, stateDirection waits out the Ready-GO animation, and stateFinish starts the
 * characters, resumes music and unpauses the global timer before moving to Action.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PhaseStart : PhaseBase { 

	/// <summary>
	/// Created in defaultAwake from the selected song index; hidden at the end of stateSetup and
	/// destroyed in OnDisable.
	/// </summary>
	private GameObject m_title;
	private GameObject m_ready;
	/// <summary>
	/// Intro figures, destroyed in stateSetup once the countdown begins.
	/// </summary>
	private GameObject m_startHumansObj;

	/// <summary>
	/// Found lazily in start(); the animation it plays is chosen by mode in stateSetup.
	/// </summary>
	private GameObject m_idolObj;
	/// <summary>
	/// These three roots are hidden in Start and reactivated in stateSetup, outside mix mode only;
	/// in mix mode they stay null.
	/// </summary>
	private GameObject m_ringRoot;
	private GameObject m_playersRoot;
	private GameObject m_enterRoot;
	/// <summary>
	/// Played in start() and destroyed at the end of stateFinish.
	/// </summary>
	private GameObject m_fadeObj;

	public PhaseStart() {

	}
	public override PhaseBase.Kind GetKind() { return Kind.Start; }

	private void Awake() {
		//
		// フィギュア準備中演出のオブジェクト作る.
		//
		m_ready = (GameObject)Instantiate( Resources.Load("Prefab/Panel_game_ReadyGO!!") );
		if( m_ready ) {
			GameObject menuroot = GameObject.FindGameObjectWithTag( "MenuRoot" );
			Vector3 pos = m_ready.transform.localPosition;
			Vector3 scale = m_ready.transform.localScale;
			Quaternion rot = m_ready.transform.localRotation;
			m_ready.transform.parent           = menuroot.transform;
			m_ready.transform.localPosition    = pos;
			m_ready.transform.localScale       = scale;
			m_ready.transform.localRotation    = rot;
			// Stopped and deactivated so the countdown shows and plays only when stateSetup
			// switches it on.
			m_ready.animation.Stop();
			m_ready.active = false;
		}

		if( ActionManager.mixmode ) {
			mixAwake();
		}
		else {
			defaultAwake();
		}
	}
	void mixAwake() {
		GameObject actroot = GameObject.FindGameObjectWithTag( "ActionRoot" );

		string title = string.Empty;
		title = "Models/Obj/Prefab/remix_screen";

		GameObject start = (GameObject)Instantiate( Resources.Load(title) );
		if( start ) {
			Vector3 pos = start.transform.localPosition;
			Vector3 scale = start.transform.localScale;
			Quaternion rot = start.transform.localRotation;
			start.transform.parent = actroot.transform;
			start.transform.localPosition      = pos;
			start.transform.localScale = scale;
			start.transform.localRotation      = rot;
		}
	}
	void defaultAwake() {
        GameObject actroot = GameObject.FindGameObjectWithTag( "ActionRoot" );


		//
		// 曲名タイトル
		//
        string title = string.Format( "Prefab/Panel_game_music_title{0:00}" , ActionManager.selectIndex );
		m_title = (GameObject)Instantiate( Resources.Load(title) );
		if( m_title ) {
            GameObject menuroot = GameObject.FindGameObjectWithTag( "MenuRoot" );
            Vector3 pos = m_title.transform.localPosition;
            Vector3 scale = m_title.transform.localScale;
            Quaternion rot = m_title.transform.localRotation;
            // Setting parent keeps the world pose, so the prefab's local values saved above are
            // reapplied relative to the new parent; every instance in this class follows the same
            // pattern.
            m_title.transform.parent           = menuroot.transform;
            m_title.transform.localPosition    = pos;
            m_title.transform.localScale       = scale;
            m_title.transform.localRotation    = rot;
		}

		//
		// イントロ演出人間
		//
		m_startHumansObj = (GameObject)Instantiate( Resources.Load("Models/Obj/Prefab/ActionStart_Production") );
		if( m_startHumansObj ) {
			Vector3 pos = m_startHumansObj.transform.localPosition;
			Vector3 scale = m_startHumansObj.transform.localScale;
			Quaternion rot = m_startHumansObj.transform.localRotation;
			m_startHumansObj.transform.parent = actroot.transform;
			m_startHumansObj.transform.localPosition      = pos;
			m_startHumansObj.transform.localScale = scale;
			m_startHumansObj.transform.localRotation      = rot;
		}

		//
		// アイドルシルエットつくる.
		//
        string emitter_name = string.Empty;
        emitter_name = string.Format( "Models/Obj/Prefab/idol{0:00}_silhouette" , ActionManager.selectIndex );
        UnityEngine.Object idol_silhouette = Resources.Load(emitter_name);
        GameObject emitter = (GameObject)Instantiate( idol_silhouette );
		if( emitter ) {
            Vector3 pos = emitter.transform.localPosition;
            Vector3 scale = emitter.transform.localScale;
            Quaternion rot = emitter.transform.localRotation;
            emitter.transform.parent = actroot.transform;
            emitter.transform.localPosition = pos;
            emitter.transform.localScale = scale;
            emitter.transform.localRotation = rot;
		}

		m_fadeObj = (GameObject)Instantiate( Resources.Load("Models/Obj/Prefab/White_Fade") );
		if( m_fadeObj ) {
			Vector3 pos = m_fadeObj.transform.localPosition;
			Vector3 scale = m_fadeObj.transform.localScale;
			Quaternion rot = m_fadeObj.transform.localRotation;
			m_fadeObj.transform.parent         = actroot.transform;
			m_fadeObj.transform.localPosition  = pos;
			m_fadeObj.transform.localScale     = scale;
			m_fadeObj.transform.localRotation  = rot;
		}
	}

	/// <summary>
	/// The found roots are kept in fields so stateSetup can switch them back on; a missing root
	/// just stays null and is skipped there.
	/// </summary>
	private void Start() {
		// モード起動だったらリングとプレイヤー演出は無し
		if( !ActionManager.mixmode ) {
			//
			// リング見えなくする
			//
			if( m_ringRoot == null ) {
				m_ringRoot = GameObject.FindGameObjectWithTag( "ActionRingRoot" );
				if( m_ringRoot ) {
					m_ringRoot.SetActiveRecursively(false);
				}
			}

			//
			// プレイヤー見えなくする
			//
			if( m_playersRoot == null ) {
				m_playersRoot = GameObject.FindGameObjectWithTag( "PlayersRoot" );
				if( m_playersRoot ) {
					m_playersRoot.SetActiveRecursively(false);
				}
			}

			//
			// フィールドイン見えなくする
			//
			if( m_enterRoot == null ) {
				m_enterRoot = GameObject.FindGameObjectWithTag( "ActionGuiEnterRoot" );
				if( m_enterRoot ) {
					m_enterRoot.SetActiveRecursively(false);
				}
			}
		}
	}

	private void OnDisable() {
		Destroy( m_title );
		Destroy( m_ready );
	}

	private void OnGUI() {
		if( m_debugOnGui == false ) { return; }
	}

	public override void start() {
		MyDebugLog.Log( "Phase:Start" );

		//
		// オブジェクトのひも付け
		//
		if( m_idolObj == null ) {
			m_idolObj = GameObject.FindGameObjectWithTag( "ActionGuiIdolRoot" );
		}

		//
		// ステートセットアップ
		//
		StartCoroutine( stateSetup() );

		//
		// サウンドの停止.
		//
		if( ActionManager.mixmode ) {
			// The music is paused here and resumed in stateFinish, right before the global timer
			// is cleared and unpaused.
			MixModeSound.instance.play(false);
			MixModeSound.instance.pause(true);

			// This block is lifted by DenableBlock in stateFinish.
			BlockAllIcon.Instance.EnableBlock( -1f );
		}
		else {
			Sound.Instance.playBgm( ActionManager.selectBgm , false );
			Sound.Instance.pauseBgm( true );
		}

		//
		// テンションアイコンの制御
		//
		GameObject icongameobj = GameObject.FindGameObjectWithTag( "ActionGuiTensionRoot" );
		// The tension icon's collider is off for the whole intro and switched back on in
		// stateFinish, so the icon gets no collider hits before play.
		if( icongameobj ) {
			BoxCollider collider = icongameobj.GetComponentInChildren<BoxCollider>();
			if( collider ) {
				collider.enabled = false;
			}
		}

		//
		// カメラのアニメーション
		// モードの時はなし
		//
		GameObject camroot = GameObject.FindGameObjectWithTag( "ActionCameraRoot" );
		if( camroot && !ActionManager.mixmode ) {
			camroot.animation.Play();
		}

		if( m_fadeObj ) {
			m_fadeObj.animation.Play();
		}
	}

	private IEnumerator stateSetup() {
		//
		// SE
		//
		if( !ActionManager.mixmode ) {
            TriggerSE.GameStartPhaseYell();
		}
		// フェードを待つ
		if( Fade.Instance ) {
			// Loops a frame at a time until the screen fade ends; with no Fade instance the wait
			// is skipped.
			while( Fade.Instance.isFade() ) {
				yield return 0;
			}
		}

		//
		// オブジェクト取得ループ
		//
		while( !m_ready ) {
			yield return 0;
		}

		yield return new WaitForSeconds( 1f );


		//
		// アイドルがかぶさった演出
		//
		if( m_idolObj ) {
			string anim = string.Empty;
            if( !ActionManager.mixmode ) {
                // For example, selectIndex 3 plays game_IdolSilhouette03_start, while mix mode
                // always plays game_remixmode_screen.
                anim = string.Format( "game_IdolSilhouette{0:00}_start" , ActionManager.selectIndex );
            }
			else {
				anim = "game_remixmode_screen";
			}
            
			m_idolObj.animation.Play( anim );
		}


		// モードじゃなかったら
		if( !ActionManager.mixmode ) {
			//
			// 少し待ってリングフィギュア等...登場
			//
			yield return new WaitForSeconds( 3f );

            //
            // SE
            //
            TriggerSE.GameStartPhaseIdolVoice();

			// Together with the waits above, the title panels start moving about 8 s after the
			// fade ends (1 + 3 + 4); mix mode waits only 1 s more before the countdown.
			yield return new WaitForSeconds( 4f );

			//
			// ステージとか曲名出す
			//
			GameObject rootObj = GameObject.FindGameObjectWithTag( "MenuRoot" );
			if( rootObj ) {
				// GetComponentsInChildren skips inactive objects by default, so deactivated panels
				// under MenuRoot, such as m_ready, are not started.
				MoveProcVec2[] moveprocs = rootObj.GetComponentsInChildren<MoveProcVec2>();
				foreach( MoveProcVec2 move in moveprocs ) {
					move.MoveStart();
				}
			}
		}
		else {
			// モードだったら,ちょっと早く始める.
			yield return new WaitForSeconds( 1f );
		}

		//
		// 3.2.1.GO!!
		//
		
		// モードじゃなかったら
		if( !ActionManager.mixmode ) {
			// The roots hidden in Start come back here, and the ring plays its own animation as it
			// reappears.
			if( m_ringRoot ) {
				m_ringRoot.SetActiveRecursively(true);
				m_ringRoot.animation.Play();
			}

			if( m_playersRoot ) {
				m_playersRoot.SetActiveRecursively(true);
			}

			if( m_enterRoot ) {
				m_enterRoot.SetActiveRecursively(true);
			}
		}


		// 演出は不要.
		Destroy(m_startHumansObj);
		// m_title is null in mix mode, hence the check; it is only hidden here, and OnDisable
		// destroys it.
		if( m_title ) {
			m_title.active = false;
		}
		m_ready.active = true;
		m_ready.animation.Play();

        //
        // SE
        //
        TriggerSE.CallGameStartIdolVoice();


		// stateDirection runs as its own coroutine, so this one ends right after starting it.
		StartCoroutine( stateDirection() );

		yield return 0;
	}
	private IEnumerator stateDirection() {
		yield return new WaitForSeconds( 1f );

        //
        // SE
        //
        TriggerSE.CallGameStartWotakuVoice();

		// Waits for the Ready-GO animation to stop before destroying the panel and moving on to
		// stateFinish.
		while( m_ready.animation.isPlaying ) {
			yield return 0;
		}
		Destroy(m_ready);
		StartCoroutine( stateFinish() );
		yield break;
	}
	private IEnumerator stateFinish() {
		finish();
		//
		// キャラクタをスタートさせる
		//
		GameObject gameobj = GameObject.FindGameObjectWithTag( "ActionRoot" );
		if( gameobj ) {
			ActionManager actmng = gameobj.GetComponentInChildren<ActionManager>();
			if( actmng ) {
				actmng.StartAction();
			}
		}

        Comment.Instance.startMusicComment();
        Voice.Instance.startMusicVoice();

		//
		// emitterの始動はアクションマネージャーにて.
		//
		m_ready.active = false;

		// サウンドの再生を再開.
		float compValue = 0f;
		// The compensation time applies only outside mix mode; if the current music type's time
		// were 0.1, then 0.1 rather than 0 is passed to GlobalActionGameTimer.clear.
		if( ActionManager.mixmode ) {
			MixModeSound.instance.pause(false);

			BlockAllIcon.Instance.DenableBlock();
		}
		else {
			Sound.Instance.pauseBgm( false );
			compValue = ActionRhyhmCompensation.data(DataBase.instance.musicInfo.musicType).time;
			MyDebugLog.Log( "compValue:" + compValue );
		}

		// グローバルゲームタイマースタート
		GlobalActionGameTimer.clear( compValue );
		// The timer is unpaused only after the music resumes and the clear above, all without a
		// yield, so both start in the same frame.
		GlobalActionGameTimer.pause( false );

		// 次のフェーズへ移行
		NextPhase( Kind.Action );

		// デバッグ表示をやめる.
		m_debugOnGui = false;

		//
		// テンションアイコンの制御
		//
		GameObject icongameobj = GameObject.FindGameObjectWithTag( "ActionGuiTensionRoot" );
		// Re-enables the collider that start() disabled.
		if( icongameobj ) {
			BoxCollider collider = icongameobj.GetComponentInChildren<BoxCollider>();
			if( collider ) {
				collider.enabled = true;
			}
		}

		//
		// フェード
		//
		Destroy( m_fadeObj );

		yield break;
	}
}

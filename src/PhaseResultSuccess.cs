/*
 * Shows the mission-complete panel and runs the success result. It plays the complete sound, the
 * character's success state and two timed comments. After the panel animation stops, it moves to
 * the save-exit phase in mix mode and to ResultEnd otherwise.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PhaseResultSuccess : PhaseBase {
	private GameObject m_obj;
	private void Awake() {
		// Built and hidden at Awake so stateSetup only has to activate and play it; OnDisable
		// destroys it, and parent is reassigned with the prefab's local values restored.
		m_obj = (GameObject)Instantiate( Resources.Load("Prefab/Panel_game_mission_complete") );
		GameObject root = GameObject.FindGameObjectWithTag( "MenuRoot" );
		Vector3 pos = m_obj.transform.localPosition;
		Vector3 scale = m_obj.transform.localScale;
		Quaternion rot = m_obj.transform.localRotation;
		m_obj.transform.parent = root.transform;
		m_obj.transform.localPosition      = pos;
		m_obj.transform.localScale = scale;
		m_obj.transform.localRotation      = rot;

		m_obj.SetActiveRecursively(false);
	}
	public PhaseResultSuccess() {
		
	}
	private void OnDisable() {
		Destroy( m_obj );
	}
	public override PhaseBase.Kind GetKind() { return Kind.ResultSuccess; }

	public override void start() {
		TriggerComment.ResultSuccess();
		//
		// アクションフィギュアアニメーションの制御
		//
		StartCoroutine( stateSetup() );
	}
	private IEnumerator stateSetup() {
        //
        // SE
        //
        TriggerSE.MissionComplete();


		MyDebugLog.Log( "stateSetup()" );

		//
		// アニメーションのリザルトステート変更
		// キャラクタスタート.
		//
		GameObject gameobj = GameObject.FindGameObjectWithTag( "ActionRoot" );
		if( gameobj ) {
			MyDebugLog.Log( "actionRoot" );
			ActionCharacter act = gameobj.GetComponentInChildren<ActionCharacter>();
			if( act ) {
				MyDebugLog.Log( "ActionCharacter" );
				act.ResultSuccess();
			}
		}

		m_obj.SetActiveRecursively(true);
		m_obj.animation.Play();

		// Comments fire 0.3 s and 0.6 s after the panel starts, on top of the one fired in
		// start().
		yield return new WaitForSeconds( 0.3f );
		TriggerComment.ResultSuccess();

		yield return new WaitForSeconds( 0.3f );
		TriggerComment.ResultSuccess();

		// Polled once per frame; the next phase is not chosen until the panel's animation has
		// stopped.
		while( m_obj.animation.isPlaying ) {
			yield return 0;
		}

		//
		// 終わり
		// Remix モードならセーブ終了フェーズへ.
		//
        if( ActionManager.mixmode ) {
            NextPhase( Kind.MixMode_SaveExit );
        }
		else {
            NextPhase( Kind.ResultEnd );
		}
		finish();
		yield return 0;
	}
}

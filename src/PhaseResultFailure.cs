/*
 * Shows the mission-failed panel and runs the failure result. The panel is built hidden in Awake
 * and destroyed in OnDisable. start() plays the failure comment, sound, character state and panel
 * animation in a timed coroutine, then hands over to ResultEnd once the animation stops.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PhaseResultFailure : PhaseBase {
	private GameObject m_obj;
	private void Awake() {
		m_obj = (GameObject)Instantiate( Resources.Load("Prefab/Panel_game_mission_failed") );
		GameObject root = GameObject.FindGameObjectWithTag( "MenuRoot" );
		Vector3 pos = m_obj.transform.localPosition;
		Vector3 scale = m_obj.transform.localScale;
		Quaternion rot = m_obj.transform.localRotation;
		// Assigning parent keeps the world pose and rewrites the local values, so the prefab's own
		// local position, scale and rotation are put back to place it relative to MenuRoot.
		m_obj.transform.parent = root.transform;
		m_obj.transform.localPosition      = pos;
		m_obj.transform.localScale = scale;
		m_obj.transform.localRotation      = rot;

		m_obj.SetActiveRecursively(false);
	}
	public PhaseResultFailure() {
		
	}
	private void OnDisable() {
		Destroy( m_obj );
	}
	public override PhaseBase.Kind GetKind() { return Kind.ResultFailure; }

	public override void start() {
		TriggerComment.ResultFailure();
		//
		// アクションフィギュアアニメーションの制御
		//
		StartCoroutine( stateSetup() );
	}
	private IEnumerator stateSetup() {
		MyDebugLog.Log( "stateSetup()" );

        //
        // SE
        //
        TriggerSE.MissionFailed();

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
				act.ResultFailure();
			}
		}

		m_obj.SetActiveRecursively(true);
		m_obj.animation.Play();

		// With the comment already fired in start(), comments also fire 0.3 s and 0.6 s after the
		// panel starts, and the call voice plays at 1.0 s.
		yield return new WaitForSeconds( 0.3f );
		TriggerComment.ResultFailure();

		yield return new WaitForSeconds( 0.3f );
		TriggerComment.ResultFailure();

		yield return new WaitForSeconds( 0.4f );
		TriggerSE.MissionFailedCallVoice();

		while( m_obj.animation.isPlaying ) {
			yield return 0;
		}

		//
		// 終わり
		//
		NextPhase( Kind.ResultEnd );
		finish();
		yield return 0;
	}
}

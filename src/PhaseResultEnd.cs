/*
 * Waits for a released left mouse button or five seconds, whichever comes first, then sets
 * finishEnable on the ActionPhaseMng found on this object or its children.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PhaseResultEnd : PhaseBase {
	public PhaseResultEnd() {
	}
	public override PhaseBase.Kind GetKind() { return Kind.ResultEnd; }
	public override void start() {
		StartCoroutine( nextTouchPhase() );
        StartCoroutine( nextTimePhase() );
	}
	// タッチかぶせ飛ばし
	private IEnumerator nextTouchPhase() {
		bool end = false;
		while( !end ) {
			// Yielding before the check skips the frame the phase starts in, so a release in that
			// same frame is not counted.
			yield return 0;

			if( Input.GetMouseButtonUp(0) ) {
				end = true;
			}
		}
		yield return StartCoroutine( nextPhase() );
	}
	// 時間飛ばし
	private IEnumerator nextTimePhase() {
		yield return new WaitForSeconds( 5.0f );

        Sound.Instance.stopSe();

		yield return StartCoroutine( nextPhase() );
	}
	private IEnumerator nextPhase() {
		// 次のフェーズ（最終リザルト）へ移行.
		ActionPhaseMng phase = this.gameObject.GetComponentInChildren<ActionPhaseMng>();
		if( phase ) {
			MyDebugLog.Log( "End Action Game" );
			phase.finishEnable = true;
		}

		yield return 0;
	}
}

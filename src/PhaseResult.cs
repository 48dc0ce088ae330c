/*
 * Closes play and chooses what comes after it. It pauses the global game timer and reads tension,
 * score, hit counts and max combo from components under the ActionGuiRoot-tagged object. These go
 * into an AceResultInfo stored on DataBase.instance.resultInfo. ResultCalc then picks
 * ResultSuccess or ResultFailure; without the GUI root the phase goes straight to ResultEnd. After
 * finishing, the phase scales the ring root and hides the enter root.
 */
using UnityEngine;
// リザルトフェーズの大元
public class PhaseResult : PhaseBase {
    private GameObject m_ringObj = null;
	private GameObject m_enterObj = null;

	public PhaseResult() {
		
	}
	public override PhaseBase.Kind GetKind() { return Kind.Result; }
	public override void start() {
        GlobalActionGameTimer.pause(true);

		GameObject gameobj = GameObject.FindGameObjectWithTag( "ActionGuiRoot" );

		if( gameobj ) {
			//
			// データ登録
			//
			AceResultInfo info = new AceResultInfo();
			AceResultInfo.Param p = new AceResultInfo.Param();

			// テンション
			TensionProc tension = gameobj.GetComponentInChildren<TensionProc>();
			// Tension is read before the score block because rankCalu below takes
			// info.tensionRateValue; without a TensionProc the rank uses whatever value
			// AceResultInfo starts with.
			if( tension ) {
				info.tensionRateValue = tension.Value;
			}
			// スコア
			ScoreProc scoreProc = gameobj.GetComponentInChildren<ScoreProc>();
			if( scoreProc ) {
				info.scoreValue = scoreProc.scoreValue;
				info.maxScoreValue = scoreProc.maxScoreValue;

				// Argument order is great, good, bad, miss, and the Param is attached to info only
				// when a ScoreProc exists.
				p.SetValue( scoreProc.greatNumValue , scoreProc.goodNumValue , scoreProc.badNumValue , scoreProc.missNumValue );
				info.numValue = p;
				info.rankValue = scoreProc.rankCalu( info.tensionRateValue );
			}
			// コンボ
			Combo combo = gameobj.GetComponentInChildren<Combo>();
			if( combo ) {
				info.maxComboValue = combo.maxNumValue;
			}

			// データベース登録用結果
			DataBase.instance.resultInfo = info;

			MyDebugLog.Log( "SCORE    :" + DataBase.instance.resultInfo.scoreValue );
			MyDebugLog.Log( "MAX SCORE:" + DataBase.instance.resultInfo.maxScoreValue );
			MyDebugLog.Log( "MAX COMBO:" + DataBase.instance.resultInfo.maxComboValue );
			MyDebugLog.Log( "Tension  :" + DataBase.instance.resultInfo.tensionRateValue );
			MyDebugLog.Log( "NUM Great:" + DataBase.instance.resultInfo.numValue.greatValue );
			MyDebugLog.Log( "NUM Good :" + DataBase.instance.resultInfo.numValue.goodValue );
			MyDebugLog.Log( "NUM Bad  :" + DataBase.instance.resultInfo.numValue.badValue );
			MyDebugLog.Log( "NUM Miss :" + DataBase.instance.resultInfo.numValue.missValue );
			MyDebugLog.Log( "RANK     :" + DataBase.instance.resultInfo.rankValue );

			// The success or failure choice is made from the tension rate and the value 70 passed
			// to ResultCalc, not from the score or rank.
			ResultCalc calc = new ResultCalc( DataBase.instance.resultInfo.tensionRateValue , 70f );
			if( calc.calc() ) {
				MyDebugLog.Log( "Next:Success Phase" );
				NextPhase( Kind.ResultSuccess );
			}
			else {
				MyDebugLog.Log( "Next:Failure Phase" );
				NextPhase( Kind.ResultFailure );
			}
		}
		else {
			MyDebugLog.LogWarning( "Not register result paramter" );
			NextPhase( Kind.ResultEnd );
		}

		// finish() is called before the cleanup below, which still runs within this same call.
		TriggerComment.PhaseEnd();
		finish();

		//
		// プレイヤーエリア消去.
		//
		if( m_ringObj == null ) {
			m_ringObj = GameObject.FindGameObjectWithTag( "ActionRingRoot" );
			iTween.ScaleTo( m_ringObj.gameObject , iTween.Hash( "x" , 3.5 , "z" , 3.5 , "time" , 1f , "easetype" , iTween.EaseType.easeInBounce ) );
		}
		// ゲームエンターオブジェ消去
		if( m_enterObj == null ) {
			m_enterObj = GameObject.FindGameObjectWithTag( "ActionGuiEnterRoot" );
			m_enterObj.SetActiveRecursively( false );
		}
	}
}

/*
 * Keeps score, hit counts and the on-screen score label for one play. Start resets the counts,
 * sets per-hit values and precomputes the maximum score including combo bonuses. AddScore adds
 * points plus a capped combo bonus and raises tension, Update eases the label toward the score,
 * and rankCalu turns the score's share of the maximum into a rank.
 */
using UnityEngine;

public class ScoreProc : MonoBehaviour {
    //　ジャッジランクごとのスコア
    private float m_defaultGreatScoreValue = 200;   // デフォルトの最大値.
    private float m_defaultGoodScoreValue  = 100;   // デフォルトの最大値.

	/// <summary>
	/// Combo numbers above 11 are clamped and then one is subtracted, so the bonus multiplier runs
	/// 0 to 10: combo 1 gives 0, combo 5 gives 4, combo 30 gives 10.
	/// </summary>
	private const int COMBO_CLANP_COUNT = 11;

    //　スコア
    private float m_score;
    private float m_scoreCounter;   // 加算計算用.

    //　判定
    private float m_greatScoreValue;
    private float m_goodScoreValue;
    private float m_badScoreValue;

    //　回数
    private int m_greatNum;
    private int m_goodNum;
    private int m_badNum;
    private int m_missNum;

	private float m_comboAddValue;//	コンボによる加算値

	private int m_maxScore;	// コンボも含めたスコアの最高値

	private bool m_updata = false;
	private UILabel m_label;

    public ScoreProc() {
    }

    public int scoreValue {
        get { return( (int)Mathf.Round( m_score ) ); }
    }
    public int greatNumValue {
        get { return( m_greatNum ); }
    }
    public int goodNumValue {
        get { return( m_goodNum ); }
    }
    public int badNumValue {
        get { return( m_badNum ); }
    }
    public int missNumValue {
        get { return( m_missNum ); }
    }
	public int maxScoreValue {
		get { return( m_maxScore ); }
	}

    private void Start() {
        m_greatNum = 0;
        m_goodNum  = 0;
        m_badNum   = 0;
        m_missNum  = 0;

		ScoreUpdata(true);

		int cmd_num = ActionLoader.getCommandNum();
		MyDebugLog.Log( "Command Max:" + cmd_num );

		//
		// 全スコアの割り算値を算出.
		//
		m_greatScoreValue = ActionManager.cmdNormalMaxNum * m_defaultGreatScoreValue / cmd_num;
		m_goodScoreValue  = ActionManager.cmdNormalMaxNum * m_defaultGoodScoreValue  / cmd_num;

		MyDebugLog.Log( "GREAT:" + m_greatScoreValue );
		MyDebugLog.Log( "GOOD :" + m_goodScoreValue );
		MyDebugLog.Log( "BAD  :" + m_badScoreValue );

		//
		// 下駄の計算
		//

		// ６００コマンドが最大最大なので１０で考える
		float alldata = 10 * cmd_num - 55;
		float total = cmd_num * m_greatScoreValue * 2;//1コマンド
		m_comboAddValue = total / alldata;

		MyDebugLog.Log( alldata );
		MyDebugLog.Log( "TOTAL :" + total );
		MyDebugLog.Log( "1COMBO ADD:" + m_comboAddValue );

		// 加算分全部足す
		float comboaddvalue = 0;
		for( int i = 0 ; i < cmd_num ; i++ ) {
			int combo = i + 1;
			if( combo > COMBO_CLANP_COUNT ) {	// １０コンボ以上の計算を修正.
				combo = COMBO_CLANP_COUNT;
			}
			if( combo >= 1 ) {		// １回から始まる.
				combo -= 1;
			}

			comboaddvalue += m_comboAddValue * combo;		
		}

		MyDebugLog.Log( "Combo Total:" + comboaddvalue );

		// コンボなしの際、最高得点.
		float max = m_greatScoreValue * cmd_num;

		// 最後にコンボ最高値（差分）を足す
		float max2 = max + comboaddvalue;

		m_maxScore = (int)max2;
		MyDebugLog.Log( "Max Score:" + m_maxScore );
    }

    private void Update() {
        if( ActionManager.pause )  return;

		//
		// スコア表示アップデート
		//
		if( m_updata ) {
			ScoreUpdata(false);
		}
    }

	private void ScoreUpdata( bool Immediately ) {
		if( m_label == null ) {
			GameObject gameobj = GameObject.FindGameObjectWithTag( "ActionGuiScoreRoot" );
			if( gameobj ) {
				m_label = gameobj.GetComponentInChildren<UILabel>();
			}
		}

		if( m_label ) {
			if( Immediately ) {
				m_label.text = scoreValue.ToString();
			}
			else {
				// Moves the shown value a tenth of the remaining gap each frame, so a 1000-point
				// gain shows +100, then +90, then +81; updating stops once the step is no longer
				// positive.
				float add = m_score - m_scoreCounter;
				add /= 10;

				m_scoreCounter += add;
				m_label.text = Mathf.Round(m_scoreCounter).ToString();
				if( add <= 0 ) {
					m_updata = false;
				}
			}
		}
	}

	public void AddScore( ActionTypes.Result result ) {
		AddScore( result , 0 );
	}
	public void AddScore( ActionTypes.Result result , int combo_num ) {
		int beforeScore = (int)m_score;

		// とりあえずここでテンションもあげとこう.
		GameObject actiongui = GameObject.FindGameObjectWithTag( "ActionGuiRoot" );
		if( actiongui ) {
			TensionProc tension = actiongui.GetComponentInChildren<TensionProc>();
			if( tension ) {
				tension.AddValue( result );
			}
		}


		// コンボ数
		float combo = combo_num;
		if( combo > COMBO_CLANP_COUNT ) {	// １０コンボ以上の計算を修正.
			combo = COMBO_CLANP_COUNT;
		}
		if( combo >= 1 ) {		// １回から始まる.
			combo -= 1;
		}

        // 　数値をもとにスコアを決める
        switch( result ) {
            case ActionTypes.Result.Good:
				// Result.Good counts as a great and Normal as a good.
				m_score += m_greatScoreValue + combo * m_comboAddValue;
                m_greatNum++;
                break;
            case ActionTypes.Result.Normal:
		        m_score += m_goodScoreValue + combo * m_comboAddValue;
                m_goodNum++;
                break;
            case ActionTypes.Result.Bad:
                // m_badScoreValue is never assigned in this class, so it stays 0; Bad and Miss get
                // no combo bonus.
                m_score += m_badScoreValue;
                m_badNum++;
                break;
            case ActionTypes.Result.Miss:
                m_missNum++;
                break;
        }

		if( beforeScore != m_score ) {
			m_updata = true;
		}
    }

	public eRank rankCalu( float tensionValue ) {
		eRank ret = eRank.E;

		int sco = (int)Mathf.Round( m_score );
		// Percent of the precomputed maximum, so 48000 of 60000 gives 80 and rank A; tension below
		// 70 leaves the rank at E.
		float s = (float)sco / (float)m_maxScore * 100.0f;
		if( tensionValue >= 70f ) {
			if( s >= 100 ) {
				ret = eRank.S;
			}
			else if( s < 100 && s >= 80 ) {
				ret = eRank.A;
			}
			else if( s < 80 && s >= 60 ) {
				ret = eRank.B;
			}
			else if( s < 60 && s >= 50 ) {
				ret = eRank.C;
			}
			else {
				ret = eRank.D;
			}
		}
		return( ret );
	}
}

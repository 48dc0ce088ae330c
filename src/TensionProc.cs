/*
 * Tracks a tension value from 0 to 100 that command results move, fires comments at the maximum
 * and around the clear line, and animates sliders toward a matching block count. Start spreads
 * m_totalAddValue over the commands, AddValue maps a result to a step, Add applies it in whole
 * points and sets the target blocks, and LateUpdate, every tenth frame, moves the drawn block one
 * step toward the target.
 */
using UnityEngine;

public class TensionProc : MonoBehaviour {

	private const int BLOCK_MAX = 56;
	private const float ONE_BLOCK_RATE = 1 / (float)BLOCK_MAX;
	private const float MAX_VALUE = 100;
	private const float MIN_VALUE = 0;

	private const float MAX_CLAMP_VAL = 100;
	private const float CLEAR_LINE_VAL = 70;
    private const float DOWN_LINE_VAL = 60;

	public float m_totalAddValue = 0;
	public float m_greatTensionValue;
	private float m_goodTensionValue;
	private float m_badTensionValue;
	private float m_missTensionValue;

	private float m_value = 0;
	public float Value { get { return m_value >= MAX_CLAMP_VAL ? MAX_CLAMP_VAL : (m_value <= MIN_VALUE ? MIN_VALUE : m_value); } }

	private float m_prevValue = 0;

	private int m_currBlock = 0;
	private int m_prevBlock = 0;
	private bool m_updata = false;

	private int m_frameCounter = 0;

	private bool m_triggerMaxFlag = false;
	private bool m_triggerClearLineFlag = false;

	// ブロック計算
	private void Start() {
		if( ActionLoader.getCommandNum() != 0 ) {
			// With m_totalAddValue 100 and 40 commands, each Good or Normal adds 2.5 and each Bad
			// or Miss removes 2.5; with no commands the steps keep their current values.
			float one = m_totalAddValue / ActionLoader.getCommandNum();
			m_greatTensionValue = m_goodTensionValue = one;
			m_badTensionValue = m_missTensionValue = -one;
		}
		m_updata = true;
	}

	private int calu( float v ) {
		if( v == 0 ) {
			return 0;
		}

		// Converts a value to one of 56 blocks by truncation: 70 gives 39, and 100 gives 56.
		float tmp = BLOCK_MAX / 100f;
		tmp *= v;
		int ret = (int)tmp;
		return ret;
	}

	private UISlider[] m_sliders = null;
	private void LateUpdate() {

		// 毎フレームチェックするのはちょっと重い
		m_frameCounter++;
		if( m_frameCounter < 10 ) {
			return;
		}
		m_frameCounter = 0;

		bool updateFlag = false;
		if( m_updata ) {
			GameObject root = GameObject.FindGameObjectWithTag( "ActionGuiTensionRoot" );
			if( root ) {
				{
					// 描画用パラメータをためたパラメータ分ずつ増やしていく
					int drawBlock = m_currBlock;
					// Steps the drawn block by one per check so the bar moves gradually;
					// updateFlag keeps the checks running until the drawn block reaches
					// m_currBlock.
					if( m_currBlock != m_prevBlock ) {
						if( m_currBlock < m_prevBlock ) {
							m_prevBlock--;
						} else {
							m_prevBlock++;
						}
						drawBlock = m_prevBlock;
					}
					MyDebugLog.Log( "current:"+ drawBlock + " curr:" + m_currBlock + " prev:" + m_prevBlock );
						if( drawBlock == m_currBlock ) {
					}else {
						updateFlag = true;
					}

					// Block 0 gives slider value 1, block 56 gives 0, and block 29 gives about
					// 0.482.
					float value = 1.0f - ( ONE_BLOCK_RATE * drawBlock );

					if( m_sliders == null ) {
						m_sliders = root.GetComponentsInChildren<UISlider>();
					}
					for( int i=0; i<m_sliders.Length; i++ ) {
						m_sliders[i].sliderValue = value;
					}
					
				}
			}
		}
		if( !updateFlag ) {
			m_updata = false;
		}
	}

	// 増量パラメータ
	public void AddValue( ActionTypes.Result result ) {
		switch( result ) {
			case ActionTypes.Result.Good:	Add( m_greatTensionValue );	break;
			case ActionTypes.Result.Normal:	Add( m_goodTensionValue );	break;
			case ActionTypes.Result.Bad:	Add( m_badTensionValue );	break;
			case ActionTypes.Result.Miss:	Add( m_missTensionValue );	break;
		}
	}

	// パラメータ増減用要処理
	private void Add( float v ) {

		int max = (int)MAX_VALUE;
		int min = (int)MIN_VALUE;

		int prev = (int)m_value;
		int value = (int)m_value;
		// Any non-zero step smaller than one point counts as a whole point, so a step of 0.67
		// still moves the value; larger steps are truncated, so 2.5 adds 2.
		if( v < 1 && v > 0 ) {
			v = 1;
		} else if( v > -1 && v < 0 ) {
			v = -1;
		}
		value += (int)v;

		// クランプ
		if( value >= max ) {
			value = max;
		} else if( value <= min ) {
			value = min;
		}

		// 発言トリガー
		if( !m_triggerMaxFlag && value >= max ) {
			m_triggerMaxFlag = true;
			TriggerComment.TensionMax();
		}
		// Reaching 70 fires the clear-line comment, which rearms only when the value falls to 60
		// or below and fires the down comment; the max comment fires once per instance.
		if( !m_triggerClearLineFlag ) {
			if( value >= (int)CLEAR_LINE_VAL ) {
				m_triggerClearLineFlag = true;
				TriggerComment.TensionClearLine();
			}
		} else {
			if( value <= DOWN_LINE_VAL ) {
				m_triggerClearLineFlag = false;
				TriggerComment.TensionDown();
			}
		}

		m_prevValue = prev;
		m_value = value;

		// Each change restarts the bar animation from the block of the value before the change.
		m_prevBlock = calu( m_prevValue );
		m_currBlock = calu( Value );

		m_updata = true;

		// テンション増加によってMAXが増加した場合はハートを明滅
		if( prev < value ) {
			GameObject root = GameObject.FindGameObjectWithTag( "ActionGuiTensionRoot" );
			if( root ) {
				root.animation.Play();
			}
		}
	}

	public void DebugAdd( float v ) {
		Add( v );
	}


	public bool m_debugMonitor = false;
	private void OnGUI() {
		if( m_debugMonitor ) {
			string str = string.Format("[Current:{0:F2}]\n[Prev   :{1:F2}]\n",m_value,m_prevValue);
			GUIStyle style = new GUIStyle();
			style.normal.textColor = new Color( 1, 1, 1, 1 );
			GUI.Label( new Rect(10, 200, 800, 88), str.ToString(), style );
		}
	}
}

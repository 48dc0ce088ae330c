/*
 * Resends OnClick to this object's components while it is held down, after an initial delay.
 */
using UnityEngine;

/// <summary>
/// Repeat button.
/// インターバル付きでボタンを押してる間、OnClickを連呼しまくる
/// </summary>
public class RepeatButton : MonoBehaviour {
	public float interval = 0.25f;
	public float m_waitTimeVal = 0.0f;
	private bool mIsPressed = false;
	private float mNextClick = 0.0f;
	private float m_waitClick = 0.0f;

	void OnPress(bool isPressed) {
		mIsPressed = isPressed;
		// Example: a press at t=10 with a wait of 0.5 and an interval of 0.25 leaves Update idle
		// until 10.5. The first OnClick fires after 10.75, then one fires every 0.25 s.
		mNextClick = Time.realtimeSinceStartup + interval + m_waitTimeVal;
		m_waitClick = Time.realtimeSinceStartup + m_waitTimeVal;
	}
	void Update() {
		if( m_waitClick > Time.realtimeSinceStartup )
		{
			return;
		}
		if (mIsPressed && mNextClick < Time.realtimeSinceStartup) {
			mNextClick = Time.realtimeSinceStartup + interval;
			SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}
	}
}

/*
 * Tracks one pointer through press, drag and release from mouse input and reports the swipe
 * direction relative to the press point. Update runs once per frame, and result() reads the last
 * computed angle.
 */
using UnityEngine;

/**
*	タッチ入力デバイス
*	タッチポイントからのスワイプ方向を取ってくる
*/
public class TouchDevice {
	public enum eResult {
		Down	,// タッチ開始
		Drag	,// ドラッグ開始
		Up		,// ドラッグ終了
		None	,// 未処理
	}
	
	public enum eDirType {
		Left	,	// ドラッグ方向　左
		Right	,	// 右
		Up		,	// 上
		Down	,	// 下
		None	,	// 未設定
	}
	
	public void Start()
	{
		// Without this call the angle starts at 0, which result() reads as Left instead of None.
		m_degree = -1f;
	}
	
	enum State {
		Down	,	// クリック検知開始
		Drag	,	// ドラッグ中
	}
	
	private float m_degree;
	private Vector2 m_startPoint = new Vector2(0, 0);
	private Vector2 m_dragPoint = new Vector2(0, 0);
	private State m_state;
	private bool  m_enable = true;
		
	private eDirType dir(float deg) {
		// 度
		float a = 45.0f;
		float b = a + 90.0f;
		float c = b;
		float d = c + 90.0f;
		float e = d;
		float f = e + 90.0f;
		// Checks run in order, so boundary angles go to the first match: 45 and 135 are Down, 225
		// is Right and 315 is Up; -1 matches nothing and gives None.
		if( deg>=a && deg<=b )	{
			return eDirType.Down;
		}
		if( deg>=c && deg<=d )	{
			return eDirType.Right;
		}
		if( deg>=e && deg<=f )	{
			return eDirType.Up;
		}
		if( (deg>=0&&deg<=(45)) || (deg>=315&&deg<=360) )	{
			return eDirType.Left;
		}
		return eDirType.None;
	}
	
	public bool enable
	{
		set { m_enable = value; }
	}

	/// <summary>
	/// 更新
	/// </summary>
	/// <returns></returns>
	public eResult Update(float range=10)
	{
		eResult phase = eResult.None;
		
		// 動かない
		if (!m_enable) return phase;
		// ステート
		switch (m_state) 
		{
		case State.Down:
			if (Input.GetMouseButtonDown(0))
			{
				SetCurrentTouchPoint();
				phase = eResult.Down;
				m_state = State.Drag;
			}
			break;
		case State.Drag:
			if (Input.GetMouseButton(0))
			{
				m_dragPoint.x = Input.mousePosition.x;
				m_dragPoint.y = Input.mousePosition.y;
				Vector2 dist = new Vector2(0, 0);
				dist.x = m_startPoint.x - m_dragPoint.x;
				// The offset is start minus current, so moving from (100,100) to (100,40) gives
				// (0,60), which is 90 degrees and which dir() reports as Down.
				dist.y = m_startPoint.y - m_dragPoint.y;

				// Staying within range pixels on both axes counts as no direction.
				if( ( dist.x <= range && dist.x >= (-range) ) &&
					( dist.y <= range && dist.y >= (-range) ) )
				{
					m_degree = -1;
				}
				else
				{
					float rad = Mathf.Atan2(dist.y, dist.x);
					float deg = rad * Mathf.Rad2Deg;
					if(deg < 0) {
						deg = 360.0f+deg;
					}
					m_degree = deg;
				}
				phase = eResult.Drag;
			}
			else if (Input.GetMouseButtonUp(0))
			{
				// The last angle is kept, so result() after Up still gives the final swipe
				// direction.
				phase = eResult.Up;
				m_state = State.Down;
			}
			break;
		}

		
		return phase;
	}

	/// <summary>
	/// 正規化された出力結果
	/// </summary>
	/// <returns></returns>
	public eDirType result()
	{
		return dir(m_degree);
	}

	public void SetCurrentTouchPoint()
	{
		Vector3 pos = Input.mousePosition;
		m_startPoint.x = m_dragPoint.x = pos.x;
		m_startPoint.y = m_dragPoint.y = Input.mousePosition.y;
		m_degree = -1f;
		m_state = State.Down;
	}
}

using UnityEngine;

/// <summary>
/// 2D移動
/// </summary>
public class MoveProcVec2 : MonoBehaviour
{
	public Vector2 m_movePoint;
	public float m_time;
	public iTween.EaseType m_easeType;

	/// <summary>
	/// Start
	/// </summary>
	private void Start()
	{
	}

	/// <summary>
	/// Update
	/// </summary>
	private void Update()
	{
	}

	/// <summary>
	/// 移動開始
	/// </summary>
	public void MoveStart()
	{
		iTween.MoveTo( gameObject, iTween.Hash( "x", m_movePoint.x, "y", m_movePoint.y, "time", m_time, "islocal", true, "easetype", m_easeType ) );
	}
}

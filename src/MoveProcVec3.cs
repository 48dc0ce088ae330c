using UnityEngine;

/// <summary>
/// 3D移動
/// </summary>
public class MoveProcVec3 : MonoBehaviour
{
	public Vector3 m_movePoint;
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
		iTween.MoveTo( gameObject, iTween.Hash( "x", m_movePoint.x, "y", m_movePoint.y, "z", m_movePoint.z, "time", m_time, "islocal", true, "easetype", m_easeType ) );
	}
}

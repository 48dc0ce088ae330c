using UnityEngine;

/// <summary>
/// 3D回転
/// </summary>
public class RotateProcVec3 : MonoBehaviour
{
	public Vector3 m_rotatePoint;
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
	/// 回転開始
	/// </summary>
	public void RotateStart()
	{
		iTween.RotateTo( gameObject, iTween.Hash( "x", m_rotatePoint.x, "y", m_rotatePoint.y, "z", m_rotatePoint.z, "time", m_time, "islocal", true, "easetype", m_easeType ) );
	}
}

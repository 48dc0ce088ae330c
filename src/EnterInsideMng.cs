using UnityEngine;

/// <summary>
/// エンター演出管理
/// </summary>
public class EnterInsideMng : MonoBehaviour
{
	const int INSIDE_MAX = 5;
	private Object m_enterInsideResouce;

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
	/// 演出開始
	/// </summary>
	public void StartAnimation( float subTime )
	{
	}

	/// <summary>
	/// クリア
	/// </summary>
	public void Clear()
	{
	}
}

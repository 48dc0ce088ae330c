/*
 * Wraps one effect object, which must be assigned through gameobj first: start activates it and
 * starts its EnterInsideEffect with the current game time and subTime, update deactivates it once
 * the effect reports IsDestroy, and stop deactivates it directly.
 */
using UnityEngine;

/// <summary>
/// エンター演出
/// </summary>
public class EnterInside
{
	private GameObject m_obj;

	public GameObject gameobj
	{
		get	{ return m_obj;	}
		set	{ m_obj = value;	}
	}

	/// <summary>
	/// 開始
	/// </summary>
	public void start( float subTime )
	{
		m_obj.active = true;
		EnterInsideEffect effect = m_obj.GetComponentInChildren< EnterInsideEffect >();
		if( effect ) {
			effect.StartAnim( GlobalActionGameTimer.timeValue, subTime );
		}
	}

	/// <summary>
	/// 更新
	/// </summary>
	public void update()
	{
		EnterInsideEffect effect = m_obj.GetComponentInChildren< EnterInsideEffect >();
		if( effect && effect.IsDestroy() ) {
			stop();
		}
	}

	/// <summary>
	/// 停止
	/// </summary>
	public void stop()
	{
		m_obj.active = false;
	}
}

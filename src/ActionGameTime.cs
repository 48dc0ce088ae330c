/*
 * Drives the game clock each frame by applying m_rate as the time scale unless paused and
 * advancing GlobalActionGameTimer; debug builds also show the background music time.
 */
using UnityEngine;

public class ActionGameTime : MonoBehaviour
{
	public float m_rate = 1;
	public bool m_debugDraw = true;
	void Start () {
		if( !guiText) { enabled = false; return; }
	}
	void OnDisable()
	{
		Time.timeScale = 1;
	}
	void Update ()
	{
		if(!ActionManager.pause)Time.timeScale = m_rate;

		GlobalActionGameTimer.update();
		if( Debug.isDebugBuild )
		{
			if( m_debugDraw)
			{
				guiText.text = string.Format( "TIME{0:F5}", Sound.Instance.timeBgm());
			}
			else
			{
				guiText.text = string.Format("");
			}
		}
	}
}

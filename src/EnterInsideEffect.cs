using UnityEngine;

/// <summary>
/// Spins and shrinks the object over a set time measured on the game timer, so it follows pauses of
/// that timer rather than real time.
/// </summary>
public class EnterInsideEffect : MonoBehaviour {
	private float m_startTime;
	private float m_time = 1.0f;
	private Vector3 m_localScale;
	private Quaternion m_localRot;
	
    
	/// <summary>
	/// True once m_time seconds of game time have passed since StartAnim; with startTime 10 and
	/// setTime 1.5 this turns true at 11.5.
	/// </summary>
	public bool IsDestroy() {
		float elapsedTime = (GlobalActionGameTimer.timeValue - m_startTime);
		if(elapsedTime >= m_time) return true;
		
		return false;
	}
	
	public void StartAnim(float startTime,float setTime )
	{
		m_startTime = startTime;
		m_time = setTime;
		
		// Restores the pose saved in Awake so a replay does not build on the last spin and shrink.
		gameObject.transform.localScale = m_localScale;
		gameObject.transform.localRotation = m_localRot;
		
		iTween.RotateAdd(gameObject,iTween.Hash("z",360,"time", m_time,"easetype", iTween.EaseType.linear));
		iTween.ScaleTo(gameObject, iTween.Hash("x",0.8f,"y",0.8f,"time", m_time,"easetype", iTween.EaseType.linear));
	}
	
	// Awake runs when the object is first activated, before StartAnim.
	void Awake () {
		m_localScale = gameObject.transform.localScale;
		m_localRot = gameObject.transform.localRotation;
	}
	
	// Update is called once per frame
	void Update () {
	}
}

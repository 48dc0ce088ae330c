using UnityEngine;

/// <summary>
/// Result icon that loops a scale tween toward m_scaleSize every m_time seconds and destroys itself
/// once m_time seconds of scaled time have passed.
/// </summary>
public class PopupResult : MonoBehaviour {
	public Vector2 m_scaleSize;
	public float m_time;
	
	
	
	float m_counter = 0;
	
	ActionTypes.Result m_iconType;
	
	
	static string[] g_spriteName =
	{
		"Result D",
		"Result C",
		"Result B",
		"Result A",
	};
	
	
	// Use this for initialization
	void Start () {
		iTween.ScaleTo(gameObject,
			iTween.Hash("x",m_scaleSize.x,
			"y",m_scaleSize.y,
			"time",m_time,
			"looptype", iTween.LoopType.loop,
			"easetype", iTween.EaseType.easeOutCirc));
		iTween.Resume(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		m_counter += Time.deltaTime;
		if(m_counter >= m_time)
		{
			Object.Destroy(gameObject);
		}
	}

	/// <summary>
	/// Setting the type updates the child sprite at once. The value indexes g_spriteName, so a
	/// value of 3 shows "Result A" and values outside 0–3 throw.
	/// </summary>
	public ActionTypes.Result iconType{
		get{return m_iconType;}
		set{
			m_iconType = value;
			setIcon();
		}
	}

	void setIcon(){
		UISprite sp = this.GetComponentInChildren<UISprite>();
		if(sp) {
			sp.spriteName = g_spriteName[(int)m_iconType];
		}
	}
}

using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Shows lyric messages in a child label, timed by the game timer. Each frame it looks only at the
/// next cue: the label is cleared from 0.1 s before the cue's time and filled with the cue's
/// message at its time. Example: a cue at 12.0 clears the label from 11.9 and shows its text at
/// 12.0. Cues advance at most one per frame and must be in ascending time order.
/// </summary>
public class WordsGui : MonoBehaviour {
	int m_listIndex = 0;
	UILabel m_label;
	List<LyricsData> m_listdata;

	// Use this for initialization
	void Start () {
		List<LyricsData> data = Lyrics.getLyricsData();

		// No cues hides the whole object, so Update never runs.
		if(data.Count <= 0)
		{
			gameObject.active = false;
		}
		
		m_label = GetComponentInChildren<UILabel>();
		if(m_label)
		{
			m_label.text = string.Empty;
		}
		
		m_listdata = Lyrics.getLyricsData();
	
	}
	
	// Update is called once per frame
	void Update () {
		if(m_listIndex >= m_listdata.Count) {
			return;
		}
		
		LyricsData data = m_listdata[m_listIndex];
		
		if(data.Time-0.1f <= GlobalActionGameTimer.timeValue ) {
			if(m_label) {
				m_label.text = string.Empty;		
			}
		}
		
		if(data.Time <= GlobalActionGameTimer.timeValue) {
			if(m_label) {
				m_label.text = MessageResource.Instance.getMessage(data.MessageID);
			}
			m_listIndex++;
		
		}
	
	}
}

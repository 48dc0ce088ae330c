/*
 * Shows the edit screen's play time and music file name: setup picks labels out of the given array
 * by name, writing the file name once, and update refreshes the time label from the global game
 * timer on each call.
 */
using UnityEngine;

/// <summary>
/// エディットフレーム
/// </summary>
public class EditFrame {

	/// <summary>
    /// 初期化
	/// </summary>
    public void setup(UILabel[] labels) {
        for(int i=0;i<labels.Length;i++) {
            UILabel l = labels[i];
            if(l.name == "Label_playtime") {
                m_timeLabel = l;
            }
            else
            if(l.name == "Label_music_filename") {
                l.text = MixModeParam.instance.MusicFileName;
            }
        }
	}
	
    /// <summary>
    /// 更新
    /// </summary>
	public void update () {
        if(m_timeLabel) {
            LabelTimeConv.conv(m_timeLabel, GlobalActionGameTimer.timeValue);
        }
	}

    private UILabel m_timeLabel;        //!< 再生時間
}

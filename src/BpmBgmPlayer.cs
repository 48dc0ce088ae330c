/*
 * Drives a seek slider and play-time label for the mix-mode track. Start reads the track length
 * from MixModeSound and leaves it paused. While stopped, Update turns the slider position into a
 * seek time for the label, and Play starts from that point. While playing, Update moves the slider
 * and label with MixModeSound's time and calls Stop when playback ends, which resets the slider to
 * zero. Only the first instance is kept as the shared instance.
 */
using UnityEngine;

/// <summary>
/// 楽曲再生クラス
/// </summary>
public class BpmBgmPlayer : MonoBehaviour {
    private UISlider m_slider = null;
    private UILabel m_playTimeLabel = null;
    private float m_len;
    private bool m_playing = false;
    private float m_selectPoint = 0.0f;

    private static BpmBgmPlayer g_instance = null;

    /// <summary>
    /// インスタンス取得
    /// </summary>
    public static BpmBgmPlayer instance {
        get {
            return g_instance;
        }
    }

    /// <summary>
    /// 再生するか
    /// </summary>
    public bool isPlay {
        get {
            return m_playing;
        }
    }

    /// <summary>
    /// 初期化
    /// </summary>
    void Awake() {
        // 設定
        if(!g_instance) {
            g_instance = this;
        }
        else {
            // Destroy(this) removes only this component, not its GameObject, so a second copy
            // never becomes the shared instance.
            Destroy(this);
        }
    }

    /// <summary>
    /// スタート
    /// </summary>
	private void Start () {
        // スライダ取得
        GameObject s = GameObject.Find("Slider_play");
        if(s) {
            m_slider = s.GetComponent<UISlider>();
            m_slider.sliderValue = 0.0f;
        }

        // プレイ時間ラベル取得
        GameObject p = GameObject.Find("Label_playtime_count");
        if(p) {
            m_playTimeLabel = p.GetComponent<UILabel>();
        }

        // 時間
        m_len = MixModeSound.instance.play(false);
        MixModeSound.instance.pause(true);
	}
    /// <summary>
    /// 更新
    /// </summary>
	private void Update () {
        // Without both UI objects nothing updates, including the end-of-playback check.
        if( !m_slider || !m_playTimeLabel ) return;

        if(!m_playing) {
            // 再生していない間
            m_selectPoint = m_slider.sliderValue;
            // Seek time is the fraction times the length, e.g. slider 0.25 on a 200-second track
            // gives 50 seconds.
            float t = m_len * m_selectPoint;
            SetTime(t);
        }
        else {
            // 再生が終了したら停止
            if(!MixModeSound.instance.isPlaying()) {
                Stop();
                return;
            }

            // 再生済み楽曲のスライダへの描画
            float p = 1f / m_len;
            float f = p * MixModeSound.instance.time;

            // 時間テキスト更新
            SetTime(MixModeSound.instance.time);

            // スライダに楽曲の再生位置を設定
            m_slider.sliderValue = f;
        }
        
    }
    /// <summary>
    /// 再生
    /// </summary>
    public void Play() {
        MixModeSound.instance.play(false);
        MixModeSound.instance.pause(false);

        if( m_slider && m_playTimeLabel ) {
            m_slider.sliderValue = m_selectPoint;
        }

        // フレーム数を計算
        float t = m_len * m_selectPoint;

        // フレーム数から再生
        MyDebugLog.Log("set bgm time:" + t);
        MixModeSound.instance.time = t;

        m_playing = true;
    }
    /// <summary>
    /// 停止
    /// </summary>
    public  void Stop() {
        MixModeSound.instance.stop();
        m_playing = false;
        if(m_slider && m_playTimeLabel) {
            m_slider.sliderValue = 0.0f;
        }
    }
    /// <summary>
    /// ポーズ
    /// </summary>
    /// <param name="b">有効無効</param>
    public void Pause(bool b) {
        MixModeSound.instance.pause(b);
        // m_playing is the inverse of the pause flag, so unpausing also resumes slider tracking in
        // Update.
        m_playing = !b;
    }
    /// <summary>
    /// ポーズ状態
    /// </summary>
    /// <returns>ポーズ状態</returns>
    public bool isPause() {
        return MixModeSound.instance.isPause;
    }
    /// <summary>
    /// 時間表示
    /// </summary>
    /// <param name="t">時間</param>
    private void SetTime(float t) {
        LabelTimeConv.conv(m_playTimeLabel, t);
    }
}

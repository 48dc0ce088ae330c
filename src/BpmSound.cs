/*
 * Plays a metronome click at the tempo set through bpmValue, clamped to 100 to 240, and shows the
 * tempo on a label. Setting enable to true resets the start time and beat counter; each Update
 * then fires a click and a menu effect when elapsed time reaches the next scheduled beat time.
 * Only the first instance is kept as the shared instance.
 */
using UnityEngine;

/// <summary>
/// テンポ音
/// </summary>
public class BpmSound : MonoBehaviour {

    public const int CLAMP_BPM_MIN = 100;
    public const int CLAMP_BPM_MAX = 240;
    private int m_bpm = 120;
    private int m_beats = 4;
    private bool m_enable = false;
    private UILabel m_label = null;
    private int m_beatsCount = 0;
    private float m_startTime = 0.0f;
    private float m_time = 0.0f;

    private static BpmSound g_instance = null;

    /// <summary>
    /// テンポ値
    /// </summary>
    public int bpmValue {
        get {
            return m_bpm;
        }
        // Out-of-range values are clamped, e.g. 90 becomes 100 and 300 becomes 240, and the label
        // shows the clamped value.
        set {
            if(value < CLAMP_BPM_MIN) {
                m_bpm = CLAMP_BPM_MIN;
            }
            else
            if(value > CLAMP_BPM_MAX) {
                m_bpm = CLAMP_BPM_MAX;
            }
            else {
                m_bpm = value;
            }

            // ラベル変更
            if(m_label) {
                m_label.text = bpmValue.ToString();
            }
        }
    }

    /// <summary>
    /// 拍
    /// </summary>
    public int beatsValue {
        get {
            return m_beats;
        }
    }
    /// <summary>
    /// テンポ音の有効無効指定
    /// </summary>
    public bool enable {
        get {
            return m_enable;
        }
        set {

            // 有効にするときに時間をリセット
            if(value) {
                m_startTime= Time.time;
                m_time = 0.0f;
                m_beatsCount = 0;
            }

            m_enable = value;
        }
    }

    /// <summary>
    /// インスタンス
    /// </summary>
    public static BpmSound instatnce {
        get {
            return g_instance;
        }
    }

    /// <summary>
    /// 初期化
    /// </summary>
    void Awake () {
        // 設定
        if(!g_instance) {
            g_instance = this;
        }
        else {
            Destroy(this);
        }
    }

	/// <summary>
    /// スタート
	/// </summary>
	private void Start () {

        m_startTime= Time.time;

        // テキストを検索
        GameObject obj = GameObject.Find("Label_bpm_count");
        if(obj) {

            m_label = obj.GetComponent<UILabel>();

            // 初期テキストを設定
            if(m_label) {
                m_label.text = bpmValue.ToString();
            }
        }
	}
	
	/// <summary>
    /// 更新
	/// </summary>
	private void Update () {
        if(!enable) {
            return;
        }

        // SE操作
        float beatInterval = 60f / m_bpm;
        float playTime = Time.time - m_startTime;
        // Beats are scheduled from m_startTime, so m_time advances by exactly one interval per
        // click and frame timing does not add up over beats; at most one click fires per frame.
        if(playTime >= m_time) {
            if(m_beatsCount == 0) {
                Sound.Instance.playSe(Sound.eSe.SE110);
            }
            else {
                Sound.Instance.playSe(Sound.eSe.SE110);
            }

            m_beatsCount ++;
            // The counter wraps at m_beats, so with 4 beats it cycles 0, 1, 2, 3.
            m_beatsCount %= m_beats;

            if(Menu_MixModeBPM.instance != null) {
                Menu_MixModeBPM.instance.BpmAddEffect();
            }

            m_time += beatInterval;
        }

	}
}

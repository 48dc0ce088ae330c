using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Mixモード 収録曲管理
/// </summary>
public class MixModeSound : MonoBehaviour {
    
    //シングルトン
    static MixModeSound g_instatnce;

    static GameObject g_rootObj = null;
    public static void createInstance() {
        if (g_rootObj == null) {
            g_rootObj = new GameObject();
            g_rootObj.name = "MixModeSoundObject";
            g_rootObj.AddComponent<MixModeSound>();
        }
    }
    public static void destroyInstance() {
        if (g_rootObj) {
            Destroy(g_rootObj);
        }
    }

    //シングルトン
    public static MixModeSound instance {
        get { return g_instatnce; }
    }


    //キャッシュ
    AudioSource m_bgmAudio = null;

    AudioClip m_clip = null;

    bool m_pause = false;
    bool m_enable = false;
    bool m_loop = false;

    public bool isPause { get { return m_pause; } }
    public bool enableValue { get { return m_enable; } }
    

    //=============================
    // 初期化
    //=============================
    // Instatnse check
    void Awake() {
        if (g_instatnce == null) {
            g_instatnce = this;
            //再生スピード変更用にオーディオソースコンポーネント記憶
            m_bgmAudio = this.gameObject.AddComponent<AudioSource>();
        } else {
            // A duplicate destroys itself; the registered component stays.
            Destroy(this);
        }
    }

    /// <summary>
    /// enableValue turns false at each request and true once the clip arrives (at once for the
    /// default clip); a null clip leaves it false with the previous clip still in place.
    /// </summary>
    public void request(bool def)
    {
        MyDebugLog.Log("request:" + def);
        m_enable = false;
        if (def)
        {
            StartCoroutine(defaultAudioClip());
        }
        else
        {
            ExternalAudio.Instance.requestAudioClip(MixModeParam.instance.MusicFilePath, audioClipDelegate);
        }
    }

    void audioClipDelegate(AudioClip clip)
    {
        if ( clip == null ) {
            MyDebugLog.LogWarning("clip null");
            return;
        }
        MyDebugLog.Log(clip.name);
        m_clip = clip;
        m_enable = true;
    }

    IEnumerator defaultAudioClip()
    {
        m_clip = Sound.Instance.bgm_clip[(int)Sound.eBgm.FREE_RECORDING_C];
        m_enable = true;
        yield break;
    }
    
    /// <summary>
    /// 再生切り替え
    /// </summary>
    /// <param name="loop"></param>
    public float play(bool loop = false)
    {
        if (m_clip == null) { return 0.0f; }

		//再生開始
		m_bgmAudio.clip = m_clip;
        m_bgmAudio.loop = loop;
		m_bgmAudio.Play();	
        m_loop = loop;

        MyDebugLog.Log("Len:" + m_clip.length);
        MyDebugLog.Log("time:" + m_bgmAudio.time);

		return m_bgmAudio.clip.length;
	}

    public void stop()
    {
        if (m_bgmAudio == null) { return; }
        m_bgmAudio.clip = null;
        m_bgmAudio.Stop();
    }

    /// <summary>
    /// Pause
    /// </summary>
    /// <param name="pause"></param>
    public void pause(bool pause)
    {
        m_pause = pause;
        if (pause)
        {
            m_bgmAudio.Pause();
        }
        else
        {
            // A paused clip plays on from the pause point with its loop setting; after stop the
            // clip is set again and plays from the start.
            if (m_bgmAudio.clip == m_clip) { m_bgmAudio.Play(); }
            else { play(m_loop); }
        }
    }

    /// <summary>
    /// Seek
    /// </summary>
    public float time {
        get { return m_bgmAudio.time; }
        set {
            m_bgmAudio.time = value;
            MyDebugLog.Log(m_bgmAudio.time);
            MyDebugLog.Log(value);
        }
    }

    /// <summary>
    /// 再生中の確認
    /// </summary>
    /// <returns></returns>
    public bool isPlaying()
    {
        // A paused song counts as playing, so callers treat a pause as an ongoing session.
        if (m_pause) { return true; }
        if(m_bgmAudio != null && m_bgmAudio.isPlaying) {
            return true;
        }
        return false;
    }

}

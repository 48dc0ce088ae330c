/*
 * Plays a looping preview of a chosen track. playBGM stops the current BGM, waits half a second,
 * starts the track's BGM and seeks back to its loop start whenever playback passes the loop end,
 * until stopBGM clears the play flag. PlayingProc stays true while that coroutine runs, so callers
 * can wait for it to end.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 試聴再生用スクリプト(楽曲選択)
/// </summary>
public class AuditionBGM : MonoBehaviour {
    public bool PlayingProc {
        get { return m_playingProc; }
    }

    /* 公開用でAudio型(インスペクタ情報) */
    [System.Serializable]
    public class AuditionBGMLoopTime {
        public float Bigin;
        public float End;
    }
    /// <summary>
    /// Loop ranges in seconds, indexed by the track's enum value minus one; Awake only logs an
    /// error when the array is null or not exactly two entries long.
    /// </summary>
    public AuditionBGMLoopTime[] LoopTimes;
    private bool bPlay_ = false;
    private bool m_playingProc = false;

    /// <summary>
    /// 初期化
    /// </summary>
    void Awake () {
        // エラー対策
        if(LoopTimes == null) {
            Debug.LogError("Loop Times NULL!");
            return;
        }

        if(LoopTimes.Length != 2) {
            Debug.LogError("Loop Times Length Invalid!");
            return;
        }
    }

    /// <summary>
    /// BGM再生
    /// </summary>
    /// <param name="music">楽曲</param>
    /// <returns></returns>
    public IEnumerator playBGM(eMusic music) {
        bPlay_ = true;
        m_playingProc = true;
        Sound.Instance.stopBgm();
        yield return new WaitForSeconds(0.5f);
        // A stopBGM call during the half-second wait ends the coroutine before the track starts.
        if(!bPlay_)
        {
            m_playingProc = false;
            yield break;
        }

        // 再生
        Sound.eBgm bgm = (Sound.eBgm)((int)Sound.eBgm.BGM_ACT_000 + (int)music);
        Sound.Instance.playBgm(bgm, true);
        int index = (int)music - 1;     // -1して合わせる 秒で管理
        Sound.Instance.setBGMTime(LoopTimes[index].Bigin);
        while(bPlay_) {
            while(Sound.Instance.timeBgm() > LoopTimes[index].End && bPlay_){
                Sound.Instance.setBGMTime(LoopTimes[index].Bigin);
                yield return 0;
            }
    
            yield return 0;
        }
        m_playingProc = false;
    }

    /// <summary>
    /// BGM再生停止
    /// </summary>
    public void stopBGM() {
        bPlay_ = false;
    }
}

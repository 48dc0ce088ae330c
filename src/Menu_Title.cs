/*
 * Runs the title screen. Input is blocked until save data is set up, then a randomly chosen pair
 * of voice lines plays while the touch sprite blinks. Tapping the background sets bTap_, which
 * ends the blink loop, skips voice lines not yet played, and lets execute stop a running voice,
 * play the tap voice and BGM002, and move to the top menu.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// タイトルメニュー管理
/// </summary>
public class Menu_Title : MenuBase {

	/// <summary>
    /// リソースの読み込み
	/// </summary>
	public override void load () {
        loadObject("Prefab/Panel_Title", typeof(GameObject));
		
        ppph_ = GameObject.Find("PPPH").GetComponent<PPPH>();
	}
	
    /// <summary>
    /// スタート
    /// </summary>
	public override void start () {
        GameObject titleBG = instantiateObject(kGUITitle);
		
        UISlicedSprite[] sprites = GetComponentsInChildren<UISlicedSprite>(true);
        foreach (UISlicedSprite s in sprites) {
            if (s.name == "Sprite (touch)") {
                touchSprite_ = s;
                break;
            }
        }

        BlockAllIcon.Instance.EnableBlock(titleBG.transform.position.z);
        CoroutinePlayer.Instance.StartCoroutine(execute());
	}
	
    /// <summary>
    /// 実行
    /// </summary>
    /// <returns></returns>
    private IEnumerator execute() {
        // Waits for save data setup before lifting the block placed in start at the title
        // background's depth.
        while(!SaveData.Instance.isSetup()) {
            yield return 0;
        }

        BlockAllIcon.Instance.DenableBlock();
        while (BlockAllIcon.Instance.isBlocked()) {
            yield return 0;
        }

        // Next(2) returns 0 or 1, so each voice set is chosen about half the time.
        int rand = new System.Random().Next(2);
        bool bManVoise = (rand == 1);
        CoroutinePlayer.Instance.StartCoroutine(asyncPlayVoise(bManVoise));

        CoroutinePlayer.Instance.StartCoroutine(updateBlink());

        // button ignores taps until here, so bTap_ can only be set after the block is lifted.
        m_enableButton = true;
        while(!bTap_) {
            yield return 0;
        }

        // bPlayingVoice_ stays true while asyncPlayVoise runs, including its waits, so a tap
        // during the greeting stops the sound effects before the tap voice.
        if(bPlayingVoice_) {
            Sound.Instance.stopSe();
        }

        Sound.Instance.playSe(Sound.eSe.Voice_F_K_01);
        Sound.Instance.playBgm(Sound.eBgm.BGM002, true);

        yield return CoroutinePlayer.Instance.StartCoroutine(startNextMenu(eMenu.Top));
    }

    /// <summary>
    /// ボタン
    /// </summary>
    /// <param name="caller"></param>
    private void button(GameObject caller) {
        if (!m_enableButton) return;

		// Only Button_title_BG counts as a tap.
		switch(caller.name) {
		case "Button_title_BG":
            bTap_ = true;
			break;
		}
	}

    /// <summary>
    /// 男か女のタイトルサウンド再生
    /// </summary>
    /// <param name="bManVoice"></param>
    /// <returns></returns>
    private IEnumerator asyncPlayVoise(bool bManVoice){
        bPlayingVoice_ = true;

        // Each line is skipped once bTap_ is set, but the waits still run; the pause checks hold
        // the sequence while ppph_ reports pause, and BGM001 starts only when no tap came before
        // the end.
        if(bManVoice)
        {
            // 男ボイス

            // 「こんばんは」
            if(!bTap_)
            {
                Sound.Instance.playSe(Sound.eSe.Voice_F_Y_05);
            }
            yield return new WaitForSeconds(2.1f);
            if(ppph_.IsPause()){
                yield return CoroutinePlayer.Instance.StartCoroutine(waitPause()); 
            }

            // 「ようこそ」
            if(!bTap_)
            {
                Sound.Instance.playSe(Sound.eSe.Voice_F_Y_06);
            }
            yield return new WaitForSeconds(2f);
        }
        else
        {
            // 女ボイス

            // 「ようこそ」
            if(!bTap_)
            {
                Sound.Instance.playSe(Sound.eSe.Voice_M_Y_04);
            }
            yield return new WaitForSeconds(2.2f);
            if(ppph_.IsPause()){
                yield return CoroutinePlayer.Instance.StartCoroutine(waitPause()); 
            }

            // 「ようこそ」
            if(!bTap_)
            {
                Sound.Instance.playSe(Sound.eSe.Voice_M_Y_05);
            }
            yield return new WaitForSeconds(2f);
        }

        if(ppph_.IsPause()){
            yield return CoroutinePlayer.Instance.StartCoroutine(waitPause());
        }
        if(!bTap_)
        {
            Sound.Instance.playBgm(Sound.eBgm.BGM001, true);
        }

        bPlayingVoice_ = false;
    }

    /// <summary>
    /// ポーズ状態の待機
    /// </summary>
    /// <returns></returns>
    private IEnumerator waitPause() {
        while(ppph_.IsPause()) {
            yield return 0;
        }
    }

    /// <summary>
    /// SE停止の待機
    /// </summary>
    /// <returns></returns>
    private IEnumerator waitStopSE() {
        while(Sound.Instance.isPlayingSe()) {
            yield return 0;
        }
    }

    /// <summary>
    /// 点滅更新
    /// </summary>
    /// <returns></returns>
    private IEnumerator updateBlink() {
        // Each pass fades the sprite alpha from 1 to 0 and back, FadeTime each way; bTap_ is only
        // checked between full cycles.
        while(!bTap_) {
            yield return StartCoroutine(startFadeIn());
            yield return StartCoroutine(startFadeOut());
        }
    }
    
    /// <summary>
    /// フェード更新
    /// </summary>
    /// <returns></returns>
    private IEnumerator updateFade() {
        Color color = touchSprite_.color;
        while(Time.time - startTime_ < fadeDuration_) {
            // Alpha follows elapsed time, e.g. with FadeTime 0.5 and 0.25 seconds elapsed it is
            // halfway between from and to.
            color.a = Mathf.Lerp(fromAlpha_, toAlpha_, (Time.time - startTime_) / fadeDuration_);
            touchSprite_.color = color;
            yield return 0;
        }
        // The loop can end short of the target, so the final alpha is set exactly.
        color.a = toAlpha_;
        touchSprite_.color = color;
    }

    /// <summary>
    /// フェード開始
    /// </summary>
    /// <param name="from"></param>
    /// <param name="to"></param>
    /// <param name="duration"></param>
    /// <returns></returns>
    private IEnumerator startFade(float from, float to, float duration) {
        // The fade parameters are shared fields read by updateFade, so a second fade started
        // meanwhile would overwrite them.
        fromAlpha_ = from;
        toAlpha_ = to;
        fadeDuration_ = duration;
        startTime_ = Time.time;
        yield return StartCoroutine(updateFade());
    }

    /// <summary>
    /// フェードイン開始
    /// </summary>
    /// <returns></returns>
    private IEnumerator startFadeIn() {
        yield return StartCoroutine(startFade(1f, 0f, FadeTime));
    }

    /// <summary>
    /// フェードアウト開始
    /// </summary>
    /// <returns></returns>
    private IEnumerator startFadeOut() {
        yield return StartCoroutine(startFade(0f, 1f, FadeTime));
    }

    private bool bPlayingVoice_ = false;
    private bool bTap_ = false;
    private const int kGUITitle = 0;
    private PPPH ppph_;

    /// <summary>
    /// Duration in seconds of each half of the blink.
    /// </summary>
    public float FadeTime = 0.5f;
    private float fadeDuration_ = 0f;
    private float startTime_ = 0f;
    private float toAlpha_ = 0f;
    private float fromAlpha_ = 0f;
    private UISlicedSprite touchSprite_;          // 点滅の対象
    private bool m_enableButton;
}

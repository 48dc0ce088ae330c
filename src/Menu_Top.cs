/*
 * Runs the top menu: start creates the menu panel and a hidden information dialog and shows the
 * mix-mode lock sprite when mix mode is not bought. execute blocks input during the panel's intro
 * animation, then opens the information dialog if the flag data says it has not been seen. Presses
 * go to menuButton unless a dialog is open, in which case only the dialog's Exit button, which
 * closes it and saves the seen flag, does anything.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// トップメニュー
/// </summary>
public class Menu_Top : MenuBase {
    private GameObject bg_;           //!< 背景オブジェクト
    private GameObject infoDialog_;   //!< インフォメーションダイアログ
    private GameObject lockObj_;      //!< ロックオブジェクト
    private SaveFlagData flagData_;     //!< フラグデータ
    private bool bDialog_;

    /// <summary>
    /// リソースのロード
    /// </summary>
    public override void load() {
        loadObject("Prefab/Panel_menu_top", typeof(GameObject));
        loadObject("Prefab/Panel_menu_infomation_dialog", typeof(GameObject));
    }

    /// <summary>
    /// スタート
    /// </summary>
    public override void start() {
        // Indices 0 and 1 follow the loadObject order in load.
        bg_ = instantiateObject(0);
        
        infoDialog_ = instantiateObject(1, false);
        infoDialog_.SetActiveRecursively(false);

        lockObj_ = GameObject.Find("Sprite (Menu_Lock)");
        updateLockBtn();

        CoroutinePlayer.Instance.StartCoroutine(execute());
	}

    /// <summary>
    /// 実行
    /// </summary>
    /// <returns></returns>
    private IEnumerator execute() {
        yield return new WaitForSeconds(Fade.Instance.FadeTime / 2f);
        // ブロックを有効
        BlockAllIcon.Instance.block(true);
        // インスタンシエートが終わるまで待つ
        while(bg_ == null) {
            yield return 0;
        }

        // Input stays blocked until the panel's animation stops playing.
        bg_.animation.Play();
        while(bg_.animation.isPlaying) {
            yield return 0;
        }

        // ブロックを無効
        BlockAllIcon.Instance.block(false);

        flagData_ = SaveData.Instance.getFlagData();

        // The dialog opens on each visit until its Exit button saves the seen flag.
        if(flagData_.isLookInfo() == false) {
            playDecideSE();
            infoDialog_.SetActiveRecursively(true);
            enableDialog(infoDialog_);
        }
    }

    /// <summary>
    /// ボタン
    /// </summary>
    /// <param name="caller">ボタンの名前</param>
    /// <returns></returns>
    private IEnumerator button(GameObject caller) {
        if(!bDialog_) {
            yield return CoroutinePlayer.Instance.StartCoroutine(menuButton(caller));
        }
        else if(infoDialog_.active) {
            yield return CoroutinePlayer.Instance.StartCoroutine(infoDialogButton(caller));
        }
    }

    /// <summary>
    /// メニューボタン
    /// </summary>
    /// <param name="caller">ボタンの名前</param>
    /// <returns></returns>
    private IEnumerator menuButton(GameObject caller) {
        switch(caller.name) {
        case "Button_standard":         // 通常
            playDecideSE();
            yield return CoroutinePlayer.Instance.StartCoroutine(startNextMenu(eMenu.SoundSelect));
            break;
        case "Button_back":             // 戻る
            playCancelSE();
            // Back is the only case here that stops the BGM before changing menu.
            Sound.Instance.stopBgm();
            yield return CoroutinePlayer.Instance.StartCoroutine(startNextMenu(eMenu.Title));
            break;
        case "Button_option":           // オプション
            playDecideSE();
            yield return CoroutinePlayer.Instance.StartCoroutine(startNextMenu(eMenu.Option));
            break;
        case "Button_freemode":           // フリー
            playDecideSE();

            // Free mode leads to the info screen until mix mode is bought, and to the mix-mode top
            // menu after that.
            if (!SaveData.Instance.getPaymentData().isBuy(SavePaymentData.eBit.MixMode))
            {
                yield return CoroutinePlayer.Instance.StartCoroutine(startNextMenu(eMenu.MixModeInfo));
            }
            else
            {
                yield return CoroutinePlayer.Instance.StartCoroutine(startNextMenu(eMenu.MixModeTop));
            }

            break;
        }
    }

    /// <summary>
    /// インフォメーションダイアログボタン
    /// </summary>
    /// <param name="caller">ボタンの名前</param>
    /// <returns></returns>
    private IEnumerator infoDialogButton(GameObject caller) {
        switch(caller.name) {
        case "Button_Exit":             // 決定
            playCancelSE();
            infoDialog_.SetActiveRecursively(false);
            disableDialog();
            flagData_.saveInfoFlag(true);
            yield break;
        }
    }

    private Vector3 prevBlockPos_ = Vector3.zero;   //!< BlockAllIconの退避座標

    /// <summary>
    /// ロックボタン設定更新
    /// </summary>
    private void updateLockBtn() {
        // The lock sprite is active exactly when mix mode is not bought; this runs only once, from
        // start.
        lockObj_.SetActiveRecursively(
           !SaveData.Instance.getPaymentData().isBuy(SavePaymentData.eBit.MixMode));
    }

    /// <summary>
    /// ダイアログを有効にする
    /// </summary>
    /// <param name="dialog">ダイアログオブジェクト</param>
    private void enableDialog(GameObject dialog) {
        // bDialog_ routes later presses to the dialog handler; the blocker moves to 0.01 beyond
        // the dialog's Z and its old position is kept for disableDialog.
        bDialog_ = true;
        BlockAllIcon.Instance.block(true);
        Vector3 pos = BlockAllIcon.Instance.transform.position;
        prevBlockPos_ = pos;
        pos.z = dialog.transform.position.z + 0.01f;
        BlockAllIcon.Instance.setPos(pos);
    }

    /// <summary>
    /// ダイアログを無効にする
    /// </summary>
    private void disableDialog() {
        bDialog_ = false;
        BlockAllIcon.Instance.block(false);
        // Restores the blocker position saved by enableDialog, so the two must be called in pairs.
        BlockAllIcon.Instance.setPos(prevBlockPos_);
    }
}

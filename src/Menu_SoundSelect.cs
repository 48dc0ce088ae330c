/*
 * Runs the track select menu. load queues three prefabs in LoadPrefab order; start instantiates
 * the menu, a hidden preview dialog and a hidden music icon, hides lock sprites of bought tracks
 * and runs the intro animation with input blocked. A press goes to menuButton while the dialog is
 * hidden and to dialogButton otherwise. A bought track leads to level select, while an unbought
 * one starts an AuditionBGM preview and opens the dialog, whose Buy button runs the purchase flow
 * and then unlocks the bought track's button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 楽曲選択メニュー管理
/// </summary>
public class Menu_SoundSelect : MenuBase {
    #region メンバ変数
    private DataBase dataBase_;                     //!< データベース
    /* インスタンシエート用 */
    private enum LoadPrefab {
        GUIMusicSelect,
        GUIAudition,
        GUIPlayMusicIcon,
        Max
    }
    private GameObject soundSelect_;
    private GameObject dialog_;
    private GameObject m_musicIcon;
    private PPPH ppph_;
    private SaveData saveData_;
    private SavePaymentData paymentData_;           //!< クリア情報
    private AuditionBGM auditionBGM_;           //!< 試聴再生
    #endregion
    #region デフォルトメソッド
    /// <summary>
    /// リソースのロード
    /// </summary>
    public override void load() {
        string[] name = {
                            "Prefab/Panel_menu_select_music",
                            "Prefab/Panel_menu_audition",
			    "Prefab/playmusic_icon"
                        };

        for(int i=0;i<(int)LoadPrefab.Max;i++) {
            loadObject(name[i], typeof(GameObject));
        }
    }

    /// <summary>
    /// スタート
    /// </summary>
    public override void start() {
        // Marks Sound002 as bought on every start, before the lock buttons are set up.
        SaveData.Instance.getPaymentData().saveBuy(eMusic.Sound002, true);
        dataBase_ = DataBase.instance;
        soundSelect_ = instantiateObject((int)LoadPrefab.GUIMusicSelect);
        saveData_ = SaveData.Instance;
        paymentData_ = saveData_.getPaymentData();
        ppph_ = GameObject.Find("PPPH").GetComponent<PPPH>();

        // The dialog is created inactive; its active flag later decides which handler a button
        // press goes to.
        dialog_ = instantiateObject((int)LoadPrefab.GUIAudition, false);
        dialog_.SetActiveRecursively(false);

        // ロックボタン設定
        setupLockBtn();

        auditionBGM_ = GameObject.Find("AuditionBGM").GetComponent<AuditionBGM>();

        // BGM再生
        if (!Sound.Instance.isPlayingBgm())
        {
            Sound.Instance.playBgm(Sound.eBgm.BGM002, true);
        }

        GameObject obj = instantiateObject((int)LoadPrefab.GUIPlayMusicIcon, false);
        m_musicIcon = obj.GetComponentInChildren<Animation>().gameObject;
        m_musicIcon.SetActiveRecursively(false);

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
        while(soundSelect_ == null) {
            yield return 0;
        }

        // Input stays blocked from half the fade time until the menu's intro animation finishes.
        soundSelect_.animation.Play();
        while(soundSelect_.animation.isPlaying) {
            yield return 0;
        }

        // ブロックを無効
        BlockAllIcon.Instance.block(false);
    }

    /// <summary>
    /// ボタン
    /// </summary>
    /// <param name="caller">ボタンの名前</param>
    /// <returns></returns>
    private IEnumerator button(GameObject caller) {
        // m_EnableButton is cleared while a handler runs, so presses arriving meanwhile are
        // dropped.
        if(!m_EnableButton) {
            yield break;
        }

        if(dialog_.active == false) {
            yield return CoroutinePlayer.Instance.StartCoroutine(menuButton(caller));
        }
        else {
            yield return CoroutinePlayer.Instance.StartCoroutine(dialogButton(caller));
        }
    }

    /// <summary>
    /// メニューボタン
    /// </summary>
    /// <param name="caller"></param>
    /// <returns></returns>
    private IEnumerator menuButton(GameObject caller) {
        m_EnableButton = false;

        // Reset so Back or an unknown button leaves no track selected and skips the purchase
        // check.
        selectMusic_ = eMusic.Invalid;

        switch(caller.name) {
        case "Button_back":         // 戻る
            playCancelSE();
            yield return CoroutinePlayer.Instance.StartCoroutine(startNextMenu(eMenu.Top));
            break;
        case "Button_music0":
            selectMusic_ = eMusic.Sound001;
            break;
        case "Button_music1":
            selectMusic_ = eMusic.Sound002;
            break;
        case "Button_music2":
            selectMusic_ = eMusic.Sound003;
            break;
        }

        if(selectMusic_ != eMusic.Invalid) {
            playDecideSE();
            // レベルセレクトへ
            if(!paymentData_.isBuy(selectMusic_)) {
                productID_ = PaymentParameter.getProductID(selectMusic_);
                // The preview runs on this menu's own coroutine while the button flag is restored
                // at once, so the next press reaches dialogButton because the dialog is now
                // active.
                StartCoroutine(auditionBGM_.playBGM(selectMusic_));
                enableDialog();
                m_musicIcon.SetActiveRecursively(true);
                m_musicIcon.animation.Play();
                m_EnableButton = true;
                yield break;
            } else {
                dataBase_.musicInfo.soundName = Music.getMusicFileName(selectMusic_);
                dataBase_.musicInfo.musicType = selectMusic_;
                m_EnableButton = true;
                yield return CoroutinePlayer.Instance.StartCoroutine(startNextMenu(eMenu.LevelSelect));
            }
        }

        m_EnableButton = true;
    }

    /// <summary>
    /// ダイアログボタン
    /// </summary>
    /// <param name="caller"></param>
    /// <returns></returns>
    private IEnumerator dialogButton(GameObject caller) {
        m_EnableButton = false;
        m_musicIcon.animation.Stop();
        m_musicIcon.SetActiveRecursively(false);
        auditionBGM_.stopBGM();
        disableDialog();
        // Waits until the preview coroutine has seen the cleared flag and exited, which can take
        // up to its half-second wait, before restarting the menu BGM, so the preview no longer
        // seeks it afterwards.
        while(auditionBGM_.PlayingProc) {
            yield return 0;
        }

        Sound.Instance.playBgm(Sound.eBgm.BGM002, true);

        switch(caller.name) {
        case "Button_Exit":
            playCancelSE();
            break;
        case "Button_Buy":         // 決定
            playDecideSE();
            BlockAllIcon.Instance.block(true);
            // Input stays blocked for the whole purchase request, including any restore.
            yield return StartCoroutine(requsestPayment(productID_));
            BlockAllIcon.Instance.block(false);
            break;
        }

        m_EnableButton = true;
    }
    #endregion

    /// <summary>
    /// プラグインの課金要求
    /// </summary>
    /// <param name="product_id"></param>
    /// <returns></returns>
    private IEnumerator requsestPayment(string product_id) {
        // 課金要求設定
        if(!PlayBilling.Buy(product_id)) {
            // A rejected Buy call ends the flow with nothing saved.
            yield break;
        }
        // 一応一フレームスリープ
        yield return 1;
        // 課金要求
        while(!PlayBilling.Request()) {
            // Polls once per frame until Request returns true.
            yield return 0;
        }

        MyDebugLog.Log("InAppPurchase:requsestPayment");

        // 課金情報取得
        PlayBilling.ResponseCode response = PlayBilling.GetResponseCode();
        // Only RESULT_OK saves selectMusic_ directly; RESULT_ERRO triggers a restore that can mark
        // the product's track bought, and any other result saves nothing.
        MyDebugLog.Log("InAppPurchase:" + response);

        // 課金情報によるアクション
        if(response != PlayBilling.ResponseCode.RESULT_OK) {
            // エラー
            if(response == PlayBilling.ResponseCode.RESULT_ERRO) {
                // リストア処理
                if(!PlayBilling.Restore()) {
                    yield break;
                }
                // The network animation runs while waiting for the restore reply.
                ppph_.playNetworkAnime();
                while(!PlayBilling.GetRestoreRequest()) {
                    yield return 0;
                }
                ppph_.stopNetworkAnime();
                PlayBilling.ResponseCode restore_code = PlayBilling.GetRestoreResponseCode();
                if(restore_code == PlayBilling.ResponseCode.RESULT_OK) {
                    // 署名検索
                    if(PlayBilling.RestoreSignedData(product_id)) {
                        // 購入対象検索
                        eMusic music = PaymentParameter.getMusic(product_id);
                        // 購入対象と合致したら保存
                        SaveData.Instance.getPaymentData().saveBuy(music, true);
                        // Unlike the OK path, the restored track comes from the product ID via
                        // PaymentParameter rather than from selectMusic_.
                        setupLockBtn();
                    }
                }
            }

            yield break;
        }

        // 楽曲情報保存
        paymentData_.saveBuy(selectMusic_, true);
        // Refreshing the lock buttons hides the lock sprite of the newly bought track.
        setupLockBtn();
    }

    /// <summary>
    /// ダイアログ情報を有効にする
    /// </summary>
    private void enableDialog() {
        dialog_.SetActiveRecursively(true);
        UILabel[] labels = dialog_.GetComponentsInChildren<UILabel>();
        foreach(UILabel l in labels) {
            if(l.gameObject.name == "Label_title_message0") {
                SimpleMessageDraw drawer = l.GetComponent<SimpleMessageDraw>();
                if(!drawer) {
                    // Stops at the first label with the title name, whether or not it has a
                    // drawer; tracks other than Sound002 and Sound003 leave its message unchanged.
                    break;
                }

                switch(selectMusic_) {
                case eMusic.Sound002:
                    drawer.SetMessage(31001);
                    break;
                case eMusic.Sound003:
                    drawer.SetMessage(31002);
                    break;
                }

                break;
            }
        }

        // ブロック
        BlockAllIcon.Instance.block(true);
        Vector3 pos = BlockAllIcon.Instance.transform.position;
        prevBlockPos_ = pos;
        // Moves the blocker to 0.01 beyond the dialog's Z and remembers the old position, which
        // disableDialog restores.
        pos.z = dialog_.transform.position.z + 0.01f;
        BlockAllIcon.Instance.setPos(pos);
    }

    /// <summary>
    /// ダイアログ情報を無効にする
    /// </summary>
    private void disableDialog() {
        dialog_.SetActiveRecursively(false);

        // ブロック解除
        BlockAllIcon.Instance.block(false);
        BlockAllIcon.Instance.setPos(prevBlockPos_);
    }

    private Vector3 prevBlockPos_ = Vector3.zero;   //!< BlockAllIconの退避座標
    private bool m_EnableButton = true;             //!< ボタンタップ有効化フラグ
    private string productID_ = string.Empty;   //!< プロダクトID
    private eMusic selectMusic_ = eMusic.Invalid;            //!< 選択楽曲

    /// <summary>
    /// Only Button_music1 and Button_music2 map to tracks here; each bought one has its lock sprite
    /// child deactivated, and this method never shows a sprite again.
    /// </summary>
    private void setupLockBtn() {
        UIButton[] btn = GetComponentsInChildren<UIButton>();
        foreach (UIButton b in btn) {
            eMusic music = eMusic.Invalid;
            switch(b.name) {
                case "Button_music1":
                    music = eMusic.Sound002;
                    break;
                case "Button_music2":
                    music = eMusic.Sound003;
                    break;
            }

            if (music != eMusic.Invalid && paymentData_.isBuy(music)) {
                GameObject spr =
                    b.transform.FindChild("Sprite (Menu_Lock_music)").gameObject;
                spr.SetActiveRecursively(false);
            }
        }
    }
}

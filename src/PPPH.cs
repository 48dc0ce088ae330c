/*
 * Sets up a scene and handles the app's quit dialog. At start it builds the first menu under the
 * MenuRoot object and runs that menu's load, then its optional async load, then start, in that
 * order. It then creates a hidden quit dialog and a hidden network loading icon. Each frame,
 * Update watches for Escape and opens the dialog, which pauses BGM, mix-mode sound and time and
 * moves the input blocker. The dialog's buttons call back into button, which either quits or
 * undoes those steps. The static pause property is a shared counter, so nested pause requests from
 * anywhere only lift once each has been released.
 */
using UnityEngine;
using System.Collections;

public class PPPH : MonoBehaviour
{
    /// <summary>
    /// Chooses which menu Start builds first; its name from Menu.getMenuName is also used as the
    /// name of the component type that gets added.
    /// </summary>
    public  eMenu    m_startMenu;
    private string   menu_name_ = string.Empty;
    private GameObject appQuitDialog_ = null;
    private GameObject networkIcon_ = null;
    /// <summary>
    /// Set only when Escape paused BGM that was already playing, so closing the dialog resumes BGM
    /// only in that case.
    /// </summary>
    private bool bSoundPause_ = false;
    private SEConfig seConfig_ = null;
    private Sound sound_ = null;
    private BlockAllIcon block_ = null;
    /// <summary>
    /// Where the blocker was before Escape moved it; the return button puts it back here.
    /// </summary>
    private Vector3 prevBlockPos_ = Vector3.zero;

    /// <summary>
    /// Net number of pause requests; setting pause to true adds one, setting it to false removes
    /// one, and it never goes below zero.
    /// </summary>
    private static int g_pauseCounter = 0;
    public static bool pause
    {
        get
        {
            return g_pause;
        }
        set
        {
            // Example: two callers set true, so the counter is 2 and timeScale is 0; the first
            // false leaves the counter at 1 and the game stays paused; the second false brings it
            // to 0 and restores timeScale 1. An unmatched false is clamped at zero and still
            // resumes.
            if (value)
            {
                // ポーズがかかった回数のみカウントする
                g_pauseCounter++;
                g_pause = value;
                Time.timeScale = 0.0f;
            }
            else
            {
                g_pauseCounter--;
                if (g_pauseCounter < 0)
                {
                    g_pauseCounter = 0;
                }
                // ポーズ解除リクエストが呼ばれた数が
                // ポーズがかかった回数に等しいかどうか
                if (g_pauseCounter == 0)
                {
                    g_pause = value;
                    Time.timeScale = 1.0f;
                }
            }
        }
    }

    private static bool g_pause = false;

    // Use this for initialization
    IEnumerator Start()
    {
        // Pコン版は60fixに
        Application.targetFrameRate = 60;

        // Only the label is disabled; the loading panel object itself stays as it is.
        GameObject LoadObj = GameObject.Find("Panel_now_loading");
        if (LoadObj) { LoadObj.GetComponentInChildren<UILabel> ().enabled = false; }

        // 広告有効化
        AdView.init();
        // MixModeを買ってなければ広告表示(デフォルト：非表示)
        if (!SaveData.Instance.getPaymentData().isBuy(SavePaymentData.eBit.MixMode))
        {
            AdView.setVisibility(true);
        }
    
        sound_ = Sound.Instance;
        seConfig_ = SEConfig.Instance;
        block_ = BlockAllIcon.Instance;

        // Rootはあらかじめ作っておく
        Transform menu_root = GameObject.FindGameObjectWithTag("MenuRoot").transform;
        menu_name_ = Menu.getMenuName(m_startMenu);

        // メニュー初期化
        GameObject menu_obj = new GameObject(menu_name_);
        menu_obj.transform.parent = menu_root;
        Utility.clearLocalTransform(menu_obj.transform);

        // The component is added by type name, so menu_name_ has to match a MenuBase-derived
        // class.
        MenuBase menu = (MenuBase)menu_obj.AddComponent(menu_name_);
        if (menu != null)
        {
            menu.load();
            // load終わったら非同期ロードを完了させる必要あり
            if (menu.isUseAsyncLoad())
            {
                // Waits until the async load has finished before start is called.
                yield return StartCoroutine(menu.asyncLoad());
            }
            menu.start();
        }

        // アプリ終了ダイアログをメニューの下に作る
        appQuitDialog_ = loadResouce("Prefab/Panel_game_App_exit", menu_root);
        Vector3 pos = appQuitDialog_.transform.position;
        // Update later places the input blocker at this z plus 0.1, so the dialog and the blocker
        // keep a fixed depth order.
        pos.z = -1.0f;
        appQuitDialog_.transform.position = pos; 

        // アプリ終了ダイアログのボタンにメッセージ関数を登録
        UIButton[] buttons = appQuitDialog_.GetComponentsInChildren<UIButton>();
        foreach (UIButton button in buttons)
        {
            UIButtonMessage msg = button.gameObject.GetComponent<UIButtonMessage>();
            if (msg == null)
            {
                msg = button.gameObject.AddComponent<UIButtonMessage>();
            }

            // Every button in the dialog sends its click to this object's button method, which
            // picks the action by the button's object name.
            msg.target = gameObject;
            msg.functionName = "button";
        }
        // デフォルト非表示
        appQuitDialog_.SetActiveRecursively(false);

        // 通信用ローディングアイコンをつくっておく
        networkIcon_ = loadResouce("Prefab/Panel_LodingIcon", menu_root);
        // デフォルト非表示
        networkIcon_.SetActiveRecursively(false);

        // アイテム購入初期化
        PlayBilling.Install("jp.syvivel.test");
        yield break;
    }

    private GameObject loadResouce(string path, Transform parent)
    {
        // Unity appends "(Clone)" to instantiated copies; stripping it keeps the prefab's object
        // names, which button matches on for the dialog's buttons.
        GameObject obj = Instantiate(Resources.Load(path, typeof(GameObject))) as GameObject;
        obj.transform.parent = parent;
        obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        obj.name = obj.name.Replace("(Clone)", string.Empty);
        return obj;
    }

    // Update is called once per frame
    void Update()
    {
        // Escキーで終了ダイアログ表示
        if (block_.isBlocked() == false &&
            appQuitDialog_ &&
            sound_ &&
            seConfig_ &&
            block_ &&
            appQuitDialog_.active == false && 
            Input.GetKeyUp(KeyCode.Escape)
            )
        {
            // Runs only while input is not blocked and the dialog is hidden, so a second Escape
            // does nothing until the dialog is closed.
            sound_.playSe(seConfig_.getSE(SEConfig.eSeType.Decide));
            // 音止める
            if (sound_.isPlayingBgm())
            {
                sound_.pauseBgm(true);
                bSoundPause_ = true;
            }
            if (ActionManager.mixmode)
            {
                MixModeSound.instance.pause(true);
            }
            // 当たり判定取る
            block_.block(true);
            Vector3 blockPos = block_.transform.position;
            prevBlockPos_ = blockPos;
            // Moves the blocker just behind the dialog's depth so it catches input under the
            // dialog; the old position is kept for the return button.
            blockPos.z = appQuitDialog_.transform.position.z + 0.1f;
            block_.setPos(blockPos);
            // Adds one pause request; the return button removes it.
            pause = true;
            appQuitDialog_.SetActiveRecursively(true);
        }
    }

    void button(GameObject caller)
    {
        switch (caller.name)
        {
            // 終了
            case "Button_retry":
                sound_.playSe(seConfig_.getSE(SEConfig.eSeType.Decide));
                Application.Quit();
                break;

            // 戻る
            case "Button_return_to_menu":
                sound_.playSe(seConfig_.getSE(SEConfig.eSeType.Cancel));
                // 保存してある音が止まってたらならせば良し
                if (bSoundPause_)
                {
                    // Resumes BGM only if Escape was what paused it.
                    sound_.pauseBgm(false);
                    bSoundPause_ = false;
                }
                if (ActionManager.mixmode)
                {
                    MixModeSound.instance.pause(false);
                }
                appQuitDialog_.SetActiveRecursively(false);
                // Matches the pause added when the dialog opened; time resumes only if no other
                // pause request is pending.
                pause = false;
                block_.block(false);
                block_.setPos(prevBlockPos_);
                break;
        }
    }

    // 終了メッセージ見せてる最中はPauseといみで
    // IsPauseで判定するようにしてます
    public bool IsPause()
    {
        // True while the quit dialog is shown, regardless of the static pause counter.
        return appQuitDialog_.active;
    }

    public void playNetworkAnime()
    {
        // The object is activated before its animation plays; stopNetworkAnime stops the animation
        // first and then hides the object.
        networkIcon_.SetActiveRecursively(true);
        networkIcon_.animation.Play();
    }

    public void stopNetworkAnime()
    {
        networkIcon_.animation.Stop();
        networkIcon_.SetActiveRecursively(false);
    }
}

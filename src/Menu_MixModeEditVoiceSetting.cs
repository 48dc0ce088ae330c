/*
 * Builds a checklist of voice clips, with one grid row named "Item_<index>" for each entry from
 * MixModeVoiceLoader.data(), and mirrors the player's choices into
 * MixModeParam.instance.voiceData. start() instantiates the panel and a hidden over-limit dialog.
 * It seeds default voices the first time the selection is entered, ticks rows already in
 * voiceData, and caches the count label and the fix button's label and grayout sprite. Clicks on
 * the buttons under this object are routed through UIButtonMessage to button(), which acts on the
 * caller's name. DisableFixButton keeps the fix button's look in step with whether any voice is
 * selected.
 */
using UnityEngine;
using System.Collections;

public class Menu_MixModeEditVoiceSetting : MenuBase
{
    /// <summary>
    /// Row prefab, loaded with Resources.Load rather than loadObject so start() can instantiate it
    /// once per voice entry.
    /// </summary>
    Object m_resouceItem;
    GameObject         m_dialog;
    UILabel            m_buttonFixLabel;
    UISlicedSprite     m_buttonFixSprite;
    UILabel            m_voiceCountLabel;

    /// <summary>
    /// These values are the indices given to instantiateObject, so their order must match the order
    /// of paths passed to loadObject in load().
    /// </summary>
    enum LoadPrefab
    {
        GUIVoiceSet          = 0,
        GUIDialogOver,
		Max,
    };

    public override void load()
    {
        m_resouceItem = Resources.Load("Prefab/Panel_mixmode_voice_set_item");
        string[] list = new string[] { "Prefab/Panel_mixmode_voice_set", 
										"Prefab/Panel_mixmode_voice_over_dialog",
        };
        // Registration order here fixes the index each prefab gets, which LoadPrefab relies on.
        for (int i = 0; i < list.Length; i++)
        {
            loadObject(list[i], typeof(GameObject));
        }
    }
    
    public override void start()
    {
        GameObject objPanel_VoiceSet = instantiateObject((int)LoadPrefab.GUIVoiceSet, false);
        UIGrid grid = objPanel_VoiceSet.GetComponentInChildren<UIGrid>();
        // Unsorted keeps the rows in creation order, so Item_i follows the data order instead of
        // being reordered by name.
        grid.sorted = false;
        GameObject obj = grid.gameObject;

        bool bFlagClear = false;
        // The flag is raised here so the reset and default seeding happen once per selection;
        // bFlagClear remembers that they happened so defaults are added below and the file is
        // saved at the end of start().
        if (!MixModeParam.instance.selectData.actionSettingFlag) //ゲーム側で持たせているフラグでリセットをかける。
        {
            MixModeParam.instance.selectData.actionSettingFlag = true;
            MixModeParam.instance.voiceData.clear();
            bFlagClear = true;
        }
        
        System.Collections.Generic.List<MixModeVoiceData> dataList = MixModeVoiceLoader.data();
        for (int i = 0; i < dataList.Count; i++)
        {
            MixModeVoiceData colData = dataList[i];
            // Local position and scale are read before reparenting and written back after it, so
            // the prefab's own layout values survive the parent change.
            GameObject a_item = Instantiate(m_resouceItem) as GameObject;
            Vector3 v_position = a_item.transform.localPosition;
            Vector3 v_scale = a_item.transform.localScale;
            a_item.transform.parent = obj.transform;
            a_item.transform.localPosition = v_position;
            a_item.transform.localScale = v_scale;

            // button() splits this name on '_' to recover i, the index into the voice data list.
            a_item.name = "Item_" + i;
            UILabel l_title = a_item.GetComponentInChildren<UILabel>();
            if (l_title)
            {
                l_title.text = colData.m_titleName;
            }

            // Every pass rewires all UIButtons under this menu, including rows made earlier, and
            // adds UIButtonMessage only where it is missing, so each button ends up sending
            // OnClick to button() without stacking components.
            UIButton[] buttons = this.gameObject.GetComponentsInChildren<UIButton>();
            foreach (UIButton button in buttons)
            {
                UIButtonMessage message = button.gameObject.GetComponent<UIButtonMessage>();
                if (message == null)
                {
                    message = button.gameObject.AddComponent<UIButtonMessage>();
                }
                message.target = base.gameObject;
                message.trigger = UIButtonMessage.Trigger.OnClick;
                message.functionName = "button";
            }
            UICheckbox box = a_item.GetComponentInChildren<UICheckbox>();
            if (box)
            {
                // Boxes start cleared and are ticked only if voiceData holds an entry for this row
                // index.
                box.isChecked = false;
                if (bFlagClear)
                {
                    // Only when seeding after a reset are entries flagged as defaults added, keyed
                    // by the row index i.
                    if (colData.m_default)
                    {
                        //初期値をセットします。
                        MixModeParam.instance.voiceData.Add((Sound.eSe)colData.m_voiceIndex, i, colData.m_titleName, colData.m_buttonName);
                    }
                }
                // GetDataParam looks up by row index, unlike GetDataParamByArray in
                // Button_previous, which looks up by position in the selection order.
                MixModeParam.SelectVoiceData.Data findData = MixModeParam.instance.voiceData.GetDataParam(i);
                if (findData != null)
                {
                    MyDebugLog.Log(findData.m_titleName);
                    box.isChecked = true;
                }
            }
        }
        //データの個数をセットします。
        UILabel[] list = objPanel_VoiceSet.GetComponentsInChildren<UILabel>();
        // Only the first label named "Label_voice_count" is cached; if none exists, later count
        // updates are skipped by their null checks.
        for (int i = 0; i < list.Length; i++)
        {
            if(list[i].name == "Label_voice_count")
            {
                m_voiceCountLabel = list[i];
                if(m_voiceCountLabel)
                {
                    m_voiceCountLabel.text = MixModeParam.instance.voiceData.Num().ToString();
                }
                break;
            }
        }

        // This dialog is shown when voiceData refuses another entry and is closed by Button_Exit.
        m_dialog = instantiateObject((int)LoadPrefab.GUIDialogOver, false);
        if (m_dialog)
        {
            m_dialog.SetActiveRecursively(false);
        }
        //ファイル化ボタンのgui
        {
            //ファイル化ボタン
            GameObject buttonFixObj = null;
            // If the fix button or either child is not found, the cached fields stay null and
            // DisableFixButton returns without doing anything.
            UIButton[] buttons = this.GetComponentsInChildren<UIButton>();
            foreach (UIButton button in buttons)
            {
                if (button.gameObject.name == "Button_fix")
                {
                    buttonFixObj = button.gameObject;
                    break;
                }
            }
            if (buttonFixObj)
            {
                UILabel[] labels = buttonFixObj.GetComponentsInChildren<UILabel>();
                foreach (UILabel label in labels)
                {
                    if (label.name == "Label")
                    {
                        m_buttonFixLabel = label;
                        break;
                    }
                }
                UISlicedSprite[] sprites = buttonFixObj.GetComponentsInChildren<UISlicedSprite>();
                foreach (UISlicedSprite sprite in sprites)
                {
                    if (sprite.name == "SlicedSprite_grayout")
                    {
                        m_buttonFixSprite = sprite;
                        break;
                    }
                }
            }
        }
        if (MixModeParam.instance.voiceData.Num() <= 0)
        {
            DisableFixButton(true);
        }
        else
        {
            DisableFixButton(false);
        }

        //ここでファイル書き込みします。
        if (bFlagClear)
        {
            // Saving here persists the reset and the seeded defaults even if the player leaves
            // without changing anything.
            MixModeParam.instance.saveFileData();
        }
    }

    /// <summary>
    /// Invoked through UIButtonMessage with the clicked GameObject; it runs as a coroutine so menu
    /// changes can be awaited through CoroutinePlayer, and each break only leaves the switch.
    /// </summary>
    IEnumerator button(GameObject caller)
    {
        MyDebugLog.Log(caller.name);
        switch (caller.name)
        {
            case "megaphone_icon":
                //ボイス再生
                GameObject parentObj = caller.gameObject.transform.parent.gameObject;
                // The icon's parent is the row, so a parent named "Item_3" splits into "Item" and
                // "3"; any other shape returns without playing, and a non-numeric suffix makes
                // int.Parse throw.
                string[] info = parentObj.name.Split('_');

                if (info.Length < 2)
                {
                    break;
                }
                if (info[0] != "Item")
                {
                    break;
                }

                int selectIndex = int.Parse(info[1]);
                System.Collections.Generic.List<MixModeVoiceData> list = MixModeVoiceLoader.data();
                if (list.Count <= selectIndex)
                {
                    break;
                }                
                // Any playing effect is stopped first so previews don't overlap; the clip comes
                // from BpmVersionVoiceIndex for that entry, not from m_voiceIndex directly.
                parentObj.animation.Play();
                MyDebugLog.Log("Play");
                Sound.Instance.stopSe();
                Sound.eSe se_id = (Sound.eSe)MixModeVoiceLoader.BpmVersionVoiceIndex(list[selectIndex]);
                Sound.Instance.playSe(se_id);
                break;
            // Closes the over-limit dialog and lifts the input block raised when it was shown.
            case "Button_Exit":
                this.playDecideSE();
                m_dialog.SetActiveRecursively(false);
                BlockAllIcon.Instance.DenableBlock();
                break;
            case "Button_back":
                this.playCancelSE();
                MixModeParam.instance.loaderMusicString(); //アクション設定して戻ってきたら音楽を流し直すのでロード
                yield return CoroutinePlayer.Instance.StartCoroutine(this.startNextMenu(eMenu.MixModeEditSelect));
                break;
            // Leaving for the next screen needs at least one voice; otherwise only the cancel
            // sound plays, matching the greyed-out button.
            case "Button_fix":
                //決定したら次へ
                if (MixModeParam.instance.voiceData.Num() >= 1)
                {
                    Sound.Instance.stopSe();
                    this.playDecideSE();
                    yield return CoroutinePlayer.Instance.StartCoroutine(this.startNextMenu(eMenu.MixModeEditVoice));
                }
                else
                {
                    this.playCancelSE();
                }
                break;
            case "Button_all_clear":
                this.playDecideSE();
                //初期化
                {
                    // Every checkbox under this menu is cleared before voiceData is emptied, so
                    // the screen and the data agree.
                    UICheckbox[] boxs = this.gameObject.GetComponentsInChildren<UICheckbox>();
                    foreach (UICheckbox temp in boxs)
                    {
                        temp.isChecked = false;
                    }
                }
                MixModeParam.instance.voiceData.clear(); //「オールクリア」が押された場合は全て消す
                DisableFixButton(true);
                if (m_voiceCountLabel)
                {
                    m_voiceCountLabel.text = MixModeParam.instance.voiceData.Num().ToString();
                }
                break;
            case "Button_previous":
                // Removes the most recently added voice: with three selected, array position 2 is
                // read, its m_index gives the row whose box is cleared, and then that position is
                // removed.
                int iCount = MixModeParam.instance.voiceData.Num();
                if (iCount > 0)
                {
                    this.playDecideSE();
                    {
                        int index = iCount - 1;

                        UICheckbox[] boxs = this.gameObject.GetComponentsInChildren<UICheckbox>();
                        MixModeParam.SelectVoiceData.Data data = MixModeParam.instance.voiceData.GetDataParamByArray(index);
                        MyDebugLog.Log(data.m_index);
                        // Guards against a stored row index beyond the number of checkboxes found.
                        if (boxs.Length > data.m_index)
                        {
                            boxs[data.m_index].isChecked = false;
                        }
                        MixModeParam.instance.voiceData.RemoveArray(index);
                        if (m_voiceCountLabel)
                        {
                            m_voiceCountLabel.text = MixModeParam.instance.voiceData.Num().ToString();
                        }
                    }
                }
                else
                {
                    this.playCancelSE();
                }
                break;
            // A click on a row itself: its name "Item_<n>" is parsed and checked against the data
            // count before n is used.
            default:
                //select action
                UICheckbox box = caller.GetComponentInChildren<UICheckbox>();
                if (box)
                {
                    string[] itemInfo = caller.name.Split('_');

                    if (itemInfo.Length < 2)
                    {
                        break;
                    }
                    if (itemInfo[0] != "Item")
                    {
                        break;
                    }

                    int itemIndex = int.Parse(itemInfo[1]);
                    System.Collections.Generic.List<MixModeVoiceData> voiceList = MixModeVoiceLoader.data();
                    if (voiceList.Count <= itemIndex)
                    {
                        break;
                    }                    
                    // The box is toggled first, then the data is made to follow; a refused Add
                    // undoes the tick.
                    box.isChecked = !box.isChecked;

                    if (box.isChecked)
                    {
                        MyDebugLog.Log("ON");
                        MyDebugLog.Log(itemIndex);
                        bool bResult = MixModeParam.instance.voiceData.Add(
                                (Sound.eSe)voiceList[itemIndex].m_voiceIndex
                                , itemIndex
                                , voiceList[itemIndex].m_titleName
                                , voiceList[itemIndex].m_buttonName);
                        // Add returns false when voiceData will not take another entry, so the box
                        // is unticked and the over-limit dialog is shown with the input block set
                        // at the dialog's depth.
                        if (!bResult)
                        {
                            //全部でA個以上選択できないので入ってこない。
                            box.isChecked = false;
                            m_dialog.SetActiveRecursively(true);
                            BlockAllIcon.Instance.EnableBlock(m_dialog.transform.position.z);
                            this.playCancelSE();
                        }
                        else
                        {
                            //音が出せる！
                            this.playDecideSE();
                        }
                    }
                    else
                    {
                        this.playCancelSE();
                        MyDebugLog.Log("OFF");
                        // Removal is keyed by the row index, the same key Add was given.
                        MixModeParam.instance.voiceData.Remove(itemIndex);
                    }

                    // After every toggle the fix button and the count label are refreshed from
                    // voiceData.Num().
                    if (MixModeParam.instance.voiceData.Num() <= 0)
                    {
                        DisableFixButton(true);
                    }
                    else
                    {
                        DisableFixButton(false);
                    }
                    if (m_voiceCountLabel)
                    {
                        m_voiceCountLabel.text = MixModeParam.instance.voiceData.Num().ToString();
                    }
                }
                break;
        }
        yield break;
    }

    /// <summary>
    /// True shows the grayout sprite and tints the label grey; false hides the sprite and makes the
    /// label white.
    /// </summary>
    void DisableFixButton(bool disable)
    {
        if (m_buttonFixLabel == null || m_buttonFixSprite == null)
        {
            return;
        }
        m_buttonFixSprite.gameObject.SetActiveRecursively(disable);

        // Converts 0–255 channel values to Color's 0–1 range: 122 × (1/255) ≈ 0.478 for each
        // channel of the grey.
        float fColorRate = (1.0f / 255.0f);
        if (disable)
        {
            m_buttonFixLabel.color = new Color(fColorRate * 122, fColorRate * 122, fColorRate * 122);
        }
        else
        {
            m_buttonFixLabel.color = new Color(1, 1, 1);
        }
    }
}

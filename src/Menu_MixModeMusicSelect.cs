/*
 * Lists audio files from ExternalAudio as grid items in pages of 30, lets the player preview one,
 * and confirms it as the source of a new mix. start() builds the dialogs and the top panel, hides
 * the paging controls when there are no files or only one page, and calls createItem() for the
 * current page. createItem() builds a fresh grid each time, so paging destroys the old one and
 * rebuilds it. Selecting an item fills MixModeParam.instance.selectData from that file, waits for
 * MixModeSound to be ready and starts playback. Button_Create clears the saved voice and action
 * data, saves, and opens the edit menu.
 */
using UnityEngine;
using System.Collections;

public class Menu_MixModeMusicSelect : MenuBase
{
    Object         m_resouceGrid;
    Object         m_gridItem;
    GameObject     m_dialog;
    UILabel        m_musicTitle;
    GameObject     m_noDataDialog;
    GameObject     m_musicIcon;

    /// <summary>
    /// Display names; createItem overwrites entries with MusicFileConv output, and the select
    /// handler later reads those converted names.
    /// </summary>
    string[]       m_titleList;
    int            m_currentPage;
    /// <summary>
    /// Zero-based index of the last page, so one page means 0.
    /// </summary>
    int            m_maxPage;
    int            m_maxNum;

    GameObject     m_topObj;
    GameObject     m_PanelGridObj;

    UILabel        m_currentLabelObj;
    UILabel        m_maxLabelObj;

    GameObject     m_MusicIconObj;

    private const int DRAW_MUSIC_NUM_MAX = 30;
	/// <summary>
	/// Absolute index into m_titleList, parsed from the clicked item's name.
	/// </summary>
	private int m_selectIndex = -1;
    
    GameObject     m_loadIcon;

    /// <summary>
    /// Order must match the paths passed to loadObject in load().
    /// </summary>
    enum LoadPrefab
	{
        GUIMusicSelect       = 0,
        GUIDialog,
        GUINoDataDialog,
        GUIPlayMusicIcon,
        GUINowLoading,
		Max,
    };
    
    public override void load()
    {
		MyDebugLog.Log("Menu_MixModeMusicSelect load");
		m_resouceGrid         = Resources.Load("Prefab/Panel_mixmode_musicSelect_Grid");
        m_gridItem            = Resources.Load("Prefab/Panel_mixmode_musicSelect_Grid_item");
        string[] list = new string[] { "Prefab/Panel_mixmode_musicSelect", 
											"Prefab/Panel_mixmode_selectFileCreate_dialog",
											"Prefab/Panel_mixmode_no_mp3_dialog",
											"Prefab/playmusic_icon",
											"Prefab/Panel_now_loading",
        };

        for (int i = 0; i < list.Length; i++)
        {
            loadObject(list[i], typeof(GameObject));
        }
    }
    
    public override void start()
    {
        m_dialog         = instantiateObject((int)LoadPrefab.GUIDialog, false);
        m_noDataDialog   = instantiateObject((int)LoadPrefab.GUINoDataDialog, false);
        m_topObj         = instantiateObject((int)LoadPrefab.GUIMusicSelect, false);

		MyDebugLog.Log("Menu_MixModeMusicSelect start st");
		UILabel[] labels = m_dialog.GetComponentsInChildren<UILabel>();
        for (int i = 0; i < labels.Length; i++)
        {
			MyDebugLog.Log(labels[i].name);
            if (labels[i].name == "Label_title_message0")
            {
                m_musicTitle = labels[i];
                break;
            }
        }        
        m_dialog.SetActiveRecursively(false);

        if (m_noDataDialog)
        {
            m_noDataDialog.SetActiveRecursively(false);
        }

		MyDebugLog.Log("ExternalAudio.Instance.getTitleList() st ");
		m_titleList = ExternalAudio.Instance.getTitleList();
		MyDebugLog.Log("ExternalAudio.Instance.getTitleList() ed ");
        // With no files, the no-data dialog is shown, the paging controls and the loading label
        // are hidden, and start() returns before any grid or music icon is created.
        if (m_titleList == null || (m_titleList != null && m_titleList.Length <= 0))
        {
            if (m_noDataDialog)
            {
                m_noDataDialog.SetActiveRecursively(true);
                //※BlockAllIconでポーズアニメを消したく無いので、
                //引数で、自分で地層指定
                BlockAllIcon.Instance.EnableBlock(m_noDataDialog.transform.position.z);
            }
            MyDebugLog.LogWarning("None Music Files");

			//先頭画面へ飛ばした場合に戻ってこれなくなるので、このメニューで全てのボタンを消しておく
			string[] _buttonList = new string[]{"Button_nextPage"		//ページ送りボタン
												,"Button_prevPage"		//ページ戻しボタン
												,"Label_page_info"		//情報テキスト「ページ」
												,"Label_page_count"		//現在のページ数
												,"Label_page_count_max"	//最大のページ数
												,"Label_page_slash"		//「/」
			};
			for (int _i = 0; _i < _buttonList.Length; ++_i)
			{
				GameObject _obj = GameObject.Find(_buttonList[_i]);
				if (_obj)			 
				{
					_obj.SetActiveRecursively(false);
				}
			}

			//読み込み中のカバーを隠す。
			GameObject objLoading = GameObject.Find("Panel_now_loading");
			if (objLoading)
			{
				objLoading.GetComponentInChildren<UILabel>().enabled = false;
			}
            return;


        }
        MyDebugLog.Log("Title List : " + m_titleList.Length);
        m_maxNum = m_titleList.Length;
		if(m_titleList.Length > 0)
		{
			// Integer division gives the last page: 30 files → 29/30 = 0, 31 files → 1, 61 files →
			// 2.
			m_maxPage = ((m_maxNum - 1) / DRAW_MUSIC_NUM_MAX);
		}
        MyDebugLog.Log(m_maxNum + ":" + m_maxPage);
        if (m_maxPage == 0)
        {
			//音楽ファイルが30個以内の場合はボタンを消す。
			string[] buttonList = new string[]{"Button_nextPage"
												,"Button_prevPage"
												,"Label_page_info"
												,"Label_page_count"
												,"Label_page_count_max"
												,"Label_page_slash"
			};
			for (int i = 0; i < buttonList.Length; ++i)
			{
                GameObject obj = GameObject.Find(buttonList[i]);
				if (obj)			 
				{
					obj.SetActiveRecursively(false);
				}
			}
		}
		else
		{
			//ページカウンター
			m_currentLabelObj = GameObject.Find("Label_page_count").GetComponentInChildren<UILabel>();
			m_maxLabelObj = GameObject.Find("Label_page_count_max").GetComponentInChildren<UILabel>();
			
			// Labels show one-based page numbers; these labels are only cached when there is more
			// than one page.
			int current  =m_currentPage + 1;
			int max = m_maxPage + 1;
			m_currentLabelObj.text = current.ToString();
			m_maxLabelObj.text     = max.ToString();
		}

        createItem();

        m_MusicIconObj = instantiateObject((int)LoadPrefab.GUIPlayMusicIcon, false);
        // The icon object is the child carrying the Animation, which is what the play and stop
        // calls use.
        m_musicIcon = m_MusicIconObj.GetComponentInChildren<Animation>().gameObject;
        m_musicIcon.SetActiveRecursively(false);

		MyDebugLog.Log("Menu_MixModeMusicSelect start end");

		//読み込み中のカバーを隠す。
		GameObject objLoading2 = GameObject.Find("Panel_now_loading");
		// The loading cover's label is hidden only after the grid and icon are built.
		if (objLoading2)
		{
			objLoading2.GetComponentInChildren<UILabel>().enabled = false;
		}
	}

    void createItem()
    {
        m_PanelGridObj = Instantiate(m_resouceGrid) as GameObject;
        m_PanelGridObj.name = "Panel";
        Vector3 panelPosition = m_PanelGridObj.transform.localPosition;
        Vector3 panelScale = m_PanelGridObj.transform.localScale;
        Quaternion panelRotation = m_PanelGridObj.transform.localRotation;
        m_PanelGridObj.transform.parent        = m_topObj.transform;
        m_PanelGridObj.transform.localPosition = panelPosition;
        m_PanelGridObj.transform.localRotation = panelRotation;
        m_PanelGridObj.transform.localScale    = panelScale;

        UIGrid grid = m_PanelGridObj.GetComponentInChildren<UIGrid>();
        GameObject obj = grid.gameObject;

        int iRepeat = DRAW_MUSIC_NUM_MAX;
        // On the last page the count is the remainder unless the total fills it: 60 files give
        // 2×30 = 60, so 30 rows; 65 files give 3×30 = 90 ≠ 65, so 65 % 30 = 5 rows.
        if (m_currentPage == m_maxPage)//最大ページ数から計算
        {
            int repeat = (m_maxPage + 1) * DRAW_MUSIC_NUM_MAX;//30はDRAW_MUSIC_NUM_MAX
            if (repeat != m_maxNum)
            {
                iRepeat = m_maxNum % DRAW_MUSIC_NUM_MAX;//30はDRAW_MUSIC_NUM_MAX
            }
        }

        for (int i = 0; i < iRepeat; i++)
        {
			// Absolute file index, for example page 2, row 4 → 2×30+4 = 64.
			int iIndex = m_currentPage * DRAW_MUSIC_NUM_MAX + i;//30はDRAW_MUSIC_NUM_MAX
            GameObject a_item  = Instantiate(m_gridItem) as GameObject;
            Vector3 v_position = a_item.transform.localPosition;
            Vector3 v_scale    = a_item.transform.localScale;
            a_item.transform.parent = obj.transform;
            a_item.transform.localPosition = v_position;
            a_item.transform.localScale = v_scale;
			string name = m_titleList[iIndex];
			m_titleList[iIndex] = MixModeUtilProc.MusicFileConv(name);	//特別に拡張子を表示するやつはここで表示を行う。

			// button() parses this absolute index back out of the name.
			a_item.name = "Item_" + iIndex;
            UILabel l_title = a_item.GetComponentInChildren<UILabel>();
            if (l_title)
            {
                l_title.text = m_titleList[iIndex];
            }

            // Rewires every UIButton under this menu to call button(), adding UIButtonMessage only
            // where it is missing.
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
        }

    }

    /// <summary>
    /// Acts on the clicked object's name; unknown names are treated as list items.
    /// </summary>
    IEnumerator button(GameObject caller)
    {
        switch (caller.name)
        {
            case "Button_back":
                playCancelSE();
		        yield return CoroutinePlayer.Instance.StartCoroutine(startNextMenu(eMenu.MixModeTop));
                break;
            // Stops the preview and resumes the BGM, clears the voice, action and registered voice
            // data and saves, then selects the last entry of fileList in the top menu before
            // opening the edit menu.
            case "Button_Create":
                playDecideSE();
                m_dialog.SetActiveRecursively(false);
                BlockAllIcon.Instance.DenableBlock();

                MixModeSound.instance.stop();
                Sound.Instance.pauseBgm(false);

				MixModeParam.instance.voiceData.clear(); //音楽を選びなおしたら選んでないので、消しておく
				MixModeParam.instance.registerAction.clear();
				MixModeParam.instance.registerVoice.clear();
								
				MixModeParam.instance.saveFileData();

				m_musicIcon.animation.Stop();
                m_musicIcon.SetActiveRecursively(false);


				//最後に追加したやつを選択させておく。
				Menu_MixModeTop.g_selectIndex = MixModeParam.instance.fileList.data().Count - 1;
				yield return CoroutinePlayer.Instance.StartCoroutine(startNextMenu(eMenu.MixModeEditSelect));
				break;
            case "Button_Exit":
                // The no-data dialog takes priority; otherwise the preview dialog closes and the
                // icon and mix sound stop. Both paths resume the BGM and lift the block.
                if (m_noDataDialog.active)
                {
                    playDecideSE();
                    m_noDataDialog.SetActiveRecursively(false);
                }
                else
                {
                    m_musicIcon.animation.Stop();
                    m_musicIcon.SetActiveRecursively(false);
                    playCancelSE();
                    m_dialog.SetActiveRecursively(false);

                    MixModeSound.instance.stop();
                }
                Sound.Instance.pauseBgm(false);
                BlockAllIcon.Instance.DenableBlock();

                break;
            case "Button_nextPage":
            case "Button_prevPage":
                playDecideSE();
                // Paging wraps around: next from the last page goes to 0, and previous from 0 goes
                // to m_maxPage; the grid is rebuilt only when the page actually changed.
                int prev = m_currentPage;
                if (caller.name == "Button_nextPage")
                {
                    m_currentPage++;
                    if (m_currentPage > m_maxPage)
                    {
                        m_currentPage = 0;
                    }
                }
                else
                {
                    m_currentPage--;
                    if (m_currentPage < 0)
                    {
                        m_currentPage = m_maxPage;
                    }
                }
                if (prev != m_currentPage)
                {
                    Destroy(m_PanelGridObj);
                    createItem();

                    int page = m_currentPage + 1;
                    m_currentLabelObj.text = page.ToString();
                }
                break;
            default:
                playDecideSE();
                {//ダイアログ
                    // "Item_17" gives 17; a name without '_' is ignored, and a non-numeric suffix
                    // makes int.Parse throw.
                    string[] info = caller.name.Split('_');

                    if (info.Length < 2)
                    {
                        break;
                    }
                    
                    m_selectIndex = int.Parse(info[1]);
                    m_dialog.SetActiveRecursively(true);
                    //※BlockAllIconでポーズアニメを消したく無いので、
                    //引数で、自分で地層指定
                    BlockAllIcon.Instance.EnableBlock(m_dialog.transform.position.z);

                    if (m_musicTitle != null && m_titleList != null)
                    {
						m_musicTitle.text = m_titleList[m_selectIndex];
                    }

                    //ここでMixModeParam.selectDataを作ります。
                    MixModeParam.instance.MusicFileIndex = m_selectIndex;
                    //（仮）ファイル名
					MixModeParam.instance.selectData.originalName = m_titleList[m_selectIndex];
					// The title, converted file name and path all use the same index, so
					// ExternalAudio's path order is assumed to match its title order.
					string titleName = MixModeUtilProc.MusicFileToIndexConv(m_titleList[m_selectIndex]);
					MixModeParam.instance.selectData.fileName  = titleName;
					//（仮）ファイル名
					//（仮）ファイルパス
                    MixModeParam.instance.selectData.pathName  = ExternalAudio.Instance.getAudioPath(m_selectIndex);
                    MyDebugLog.Log(MixModeParam.instance.selectData.fileName);
                    MyDebugLog.Log(MixModeParam.instance.selectData.pathName);
                    //（仮）ファイルパス

                    //bpm設定
					MixModeParam.instance.selectData.resetBpm();

                    
					MixModeParam.instance.selectData.flagClear(); //フラグを消して、楽曲の再生まで行ったら書き込み。
                    // Input is blocked while the sound loads, polled once per frame through
                    // enableValue, and only then is the BGM paused, the track played and the icon
                    // shown.
                    MixModeSound.instance.request(false);
                    BlockAllIcon.Instance.EnableBlock(-1);
                    while (!MixModeSound.instance.enableValue)
                    {
                        yield return 0;
                    }
                    BlockAllIcon.Instance.DenableBlock();

                    Sound.Instance.pauseBgm(true);
                    MixModeSound.instance.play(true);
					//音を流してから呼ぶ
					m_musicIcon.SetActiveRecursively(true);	
					m_musicIcon.animation.Play();
                }
                break;
        }
    }
}

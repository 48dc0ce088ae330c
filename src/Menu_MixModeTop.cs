/*
 * Drives the mix-mode top menu: a scrollable list of saved files with New, Edit, Play, Copy and
 * Delete buttons, plus several modal dialogs. load() loads the voice data, the grid and item
 * prefabs, the dialog prefabs and MixModeParam's file list. start() instantiates everything, hides
 * the dialogs and builds the grid. The static g_selectIndex holds the chosen row and is -1 when
 * nothing is selected; GridItemUpdate highlights that row, and basicBuutonUpdate grays out the
 * buttons that don't apply to it. button() sends each click to the first open dialog's handler in
 * a fixed order, or to baseButton when none is open.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// メニュープレファブのロード
public class Menu_MixModeTop : MenuBase
{
	/// <summary>
	/// Row index into MixModeParam's file list. It is static, so it outlives this menu instance;
	/// INVALID_SEL_ID means no row is selected.
	/// </summary>
	public static int g_selectIndex = 0;

	/// <summary>
	/// Values are positions in load()'s prefab_path, so a new prefab needs its entry at the same
	/// position in both lists.
	/// </summary>
	private enum LoadPrefab
	{
		GUITop = 0,
		GUIDialog,
		GUICopyDialog,
		GUICopyFixDialog,
		GUIDeleteDialog,
		GUIDeleteFixDialog,
		GUIPlayMusicIcon,
		GUINotSelectMp3Dialog,
		Max
	};
	
	const int INVALID_SEL_ID = -1;
	/// <summary>
	/// Kept as raw prefabs because CreateGrid and GridItemUpdate instantiate them again on every
	/// grid rebuild.
	/// </summary>
	Object				m_resouceItem = null;
	Object				m_resouceGrid = null;
	UIButton[]			m_baseBtnObj = null;
	/// <summary>
	/// Holds one highlight sprite per row in row order, so position i belongs to the row that
	/// g_selectIndex value i selects.
	/// </summary>
	List<UISlicedSprite>	m_itemGridSprites = new List<UISlicedSprite>();
	GameObject			m_topObj = null;
	UIScrollBar			m_vScrollObj = null;
	GameObject			m_panelGridObj = null;
	GameObject			m_gridObj = null;
	GameObject			m_dialog = null;
	
	GameObject			m_copyDialog = null;
	GameObject			m_copyFixDialog = null;
	GameObject			m_deleteDialog = null;
	GameObject			m_deleteFixDialog = null;

	GameObject			m_notSelectMp3Dialog = null;

	UILabel				m_musicCopyFileLabel	= null;
	UILabel				m_musicDeleteFileLabel	= null;
	GameObject			m_musicIcon				= null;

	public override void load()
	{
		MixModeVoiceLoader.load();
		m_resouceItem = Resources.Load("Prefab/Panel_mixmode_top_fileSelect_Grid_item");
		m_resouceGrid = Resources.Load("Prefab/Panel_mixmode_top_fileSelect_Grid");
		// プレファブ読み込み
		string[] prefab_path =
		{
			"Prefab/Panel_mixmode_top",
			"Prefab/Panel_mixmode_selectFileCreate_dialog",
			"Prefab/Panel_mixmode_copy_dialog",
			"Prefab/Panel_mixmode_copy_fix_dialog",
			"Prefab/Panel_mixmode_del_dialog",
			"Prefab/Panel_mixmode_del_fix_dialog",
			"Prefab/playmusic_icon",
			"Prefab/Panel_mixmode_not_select_mp3_dialog"
		};
		for (int i = 0; i < prefab_path.Length; ++i)
		{
			loadObject(prefab_path[i], typeof(GameObject));
		}
		// The file list is loaded here because start() and CreateGrid read fileList.data()
		// straight away.
		MixModeParam.instance.loaderFileList();
		MixModeParam.instance.initDefaultFileCreat();
	}

	public override void start()
	{
		// プレファブを元にインスタンス化
		m_topObj = instantiateObject((int)LoadPrefab.GUITop);
		if (m_topObj != null) 
		{
			m_baseBtnObj = m_topObj.GetComponentsInChildren<UIButton>();
			UIScrollBar[] obj = m_topObj.GetComponentsInChildren<UIScrollBar>();
			foreach (UIScrollBar sobj in obj) 
			{
				// Only the scroll bar with this exact name is kept; m_vScrollObj stays null if
				// none matches.
				if (sobj.name == "Scroll Bar_Panel_mixmode_top")
				{
					m_vScrollObj = sobj;
					break;
				}
			}
		}
		// CreateGrid parents the grid under m_topObj, so it has to run after the top panel is
		// instantiated.
		CreateGrid();

		m_dialog = instantiateObject((int)LoadPrefab.GUIDialog);
		// Every dialog is created up front and hidden; dialogEnable shows one later, and button()
		// routes clicks by these active flags.
		m_dialog.SetActiveRecursively(false);

		m_copyDialog = instantiateObject((int)LoadPrefab.GUICopyDialog);
		UILabel[] cobj = m_copyDialog.GetComponentsInChildren<UILabel> ();
		// The filename label is found by name, so that baseButton can write the selected file's
		// name into it before showing the dialog.
		foreach (UILabel sobj in cobj)
		{
			if (sobj.name == "Label_filename")
			{
				m_musicCopyFileLabel = sobj;
				break;
			}
		}
		m_copyDialog.SetActiveRecursively(false);

		m_copyFixDialog = instantiateObject((int)LoadPrefab.GUICopyFixDialog);
		m_copyFixDialog.SetActiveRecursively(false);

		m_deleteDialog = instantiateObject((int)LoadPrefab.GUIDeleteDialog);
		UILabel[] dobj = m_deleteDialog.GetComponentsInChildren<UILabel> ();
		foreach (UILabel sobj in dobj)
		{
			if (sobj.name == "Label_filename")
			{
				m_musicDeleteFileLabel = sobj;
				break;
			}
		}
		m_deleteDialog.SetActiveRecursively(false);

		m_deleteFixDialog = instantiateObject((int)LoadPrefab.GUIDeleteFixDialog);
		m_deleteFixDialog.SetActiveRecursively(false);

		m_notSelectMp3Dialog = instantiateObject((int)LoadPrefab.GUINotSelectMp3Dialog);
		m_notSelectMp3Dialog.SetActiveRecursively(false);

		GameObject icon_obj = instantiateObject((int)LoadPrefab.GUIPlayMusicIcon);
		// Only the child with the Animation is kept and toggled; dialogButton stops that animation
		// and hides it.
		m_musicIcon = icon_obj.GetComponentInChildren<Animation> ().gameObject;
		m_musicIcon.SetActiveRecursively(false);

		// Created here and destroyed by the back button in baseButton.
		MixModeSound.createInstance ();
	}

	/// <summary>
	/// Instantiates a fresh grid panel under the top panel. Assigning transform.parent alters local
	/// values to keep the world pose, so the prefab's saved local position, rotation and scale are
	/// written back afterwards. It then creates the rows and refreshes the button states, which
	/// also starts GridUpdate when files exist.
	/// </summary>
	private void CreateGrid()
	{
		m_panelGridObj = (GameObject)Instantiate(m_resouceGrid);

		if (m_panelGridObj != null) 
		{
			m_panelGridObj.name = "Panel";

			Vector3 posV = m_panelGridObj.transform.localPosition;
			Vector3 posS = m_panelGridObj.transform.localScale;
			Quaternion posQ = m_panelGridObj.transform.localRotation;

			m_panelGridObj.transform.parent = m_topObj.transform;
			m_panelGridObj.transform.localPosition = posV;
			m_panelGridObj.transform.localRotation = posQ;
			m_panelGridObj.transform.localScale = posS;

			UIGrid gridObj = m_panelGridObj.GetComponentInChildren<UIGrid> ();
			m_gridObj = gridObj.gameObject;
			// With sorting off, rows keep their creation order, which matches the file list order.
			gridObj.sorted = false;
			GridItemUpdate ();
			basicBuutonUpdate (true);
		}
	}

	/// <summary>
	/// Scrolls the grid so that the selected row is visible. Nothing moves with fewer than four
	/// files or a selection at row 3 or earlier. Otherwise the grid rises by one cellHeight per row
	/// past 3. Example: g_selectIndex 6 gives index 3, so y grows by 3 times cellHeight.
	/// </summary>
	private IEnumerator GridUpdate()
	{
		GameObject grid_root = m_gridObj.gameObject.transform.parent.gameObject;
		UIPanel panel = grid_root.GetComponent<UIPanel>();
		// drawCalls stays empty on the first frames after the grid is built; the loop yields until
		// the panel has draw calls.
		while (panel.drawCalls.size == 0) 
		{
			yield return 0;
		}
		int index = 0;
		List<MixModeParam.FileList.Data> listFileData = MixModeParam.instance.fileList.data();
		int max_size = listFileData.Count;
		if (max_size < 4)
		{
			yield break;
		}
		if(g_selectIndex > 3)
		{
			index = g_selectIndex - 3;
			MyDebugLog.Log(index);
		}
		else
		{
			yield break;
		}
		float bese_pos = m_gridObj.transform.localPosition.y;
		UIGrid grid = m_gridObj.GetComponent<UIGrid>();
		Vector3 pos = m_gridObj.transform.localPosition;
		MyDebugLog.Log(pos);
		pos.y = bese_pos + grid.cellHeight*index;
		MyDebugLog.Log(pos);
		m_gridObj.transform.localPosition = pos;
		yield break;
	}

	/// <summary>
	/// Fills the grid with one row per file, named Item_&lt;i&gt; so that baseButton can parse the
	/// index back out of a clicked name. If files exist and nothing is selected, row 0 becomes the
	/// selection.
	/// </summary>
	private void GridItemUpdate()
	{
		// Drops any sprites left over from a previous grid before the rows are rebuilt.
		for(int i=m_itemGridSprites.Count-1;i>=0;i--)
		{
			m_itemGridSprites.RemoveAt(i);
		}
		m_itemGridSprites.Clear ();
		// リストデータ更新
		List<MixModeParam.FileList.Data> listFileData = MixModeParam.instance.fileList.data();
		if(listFileData.Count>0 && g_selectIndex == INVALID_SEL_ID)
		{
			g_selectIndex = 0;
		}
		for(int i=0;i<listFileData.Count;i++)
		{
			MixModeParam.FileList.Data data = listFileData[i];
			GameObject m_itemObj = (GameObject)Instantiate(m_resouceItem);
			Vector3 posV = m_itemObj.transform.localPosition;
			Vector3 posS = m_itemObj.transform.localScale;
			m_itemObj.transform.parent = m_gridObj.transform;
			m_itemObj.transform.localPosition = posV;
			m_itemObj.transform.localScale = posS;
			m_itemObj.name = "Item_" + i;

			UILabel label = m_itemObj.GetComponentInChildren<UILabel>();
			if(label != null)
			{
				label.text = data.m_name;
				MyDebugLog.Log(data.m_name + ":" + data.m_defaultFlag);
				if(data.m_defaultFlag)
				{
					// Color takes components in the 0..1 range.
					label.color = new Color(255f/255f,211f/255f,0f);
				}
			}

			UISlicedSprite[] sprite = m_itemObj.GetComponentsInChildren<UISlicedSprite>();
			foreach (UISlicedSprite sobj in sprite) 
			{
				if(sobj.name == "SlicedSprite_selectcolor")
				{
					// Every row except the selected one starts without its highlight.
					if(i!=g_selectIndex)
					{
						sobj.enabled = false;
					}
					m_itemGridSprites.Add(sobj);
					break;
				}
			}
			// Gives each UIButton found under this menu object a UIButtonMessage, added if
			// missing, that calls button on this object on click, passing the clicked object as
			// caller.
			UIButton[] buttons = gameObject.GetComponentsInChildren<UIButton>();
			foreach(UIButton b in buttons)	// 汎用メニューが使うボタンごとに呼び出し先を差し替え
			{
				UIButtonMessage message = b.gameObject.GetComponent<UIButtonMessage>();
				if(message == null)
				{
					message = b.gameObject.AddComponent<UIButtonMessage>();
				}
				message.target = gameObject;
				message.trigger = UIButtonMessage.Trigger.OnClick;
				message.functionName = "button";
			}
		}
	}

	/// <summary>
	/// Sets each base button's grayed-out look from the file list and the current selection. With
	/// no files, the selection becomes INVALID_SEL_ID, and every button with a grayout sprite
	/// except Button_New is grayed. Otherwise Copy and Delete gray out for a default file, Copy and
	/// New gray out at MAX_SIZE files, and the rest turn white. Only CreateGrid passes true, so a
	/// row click does not scroll the grid.
	/// </summary>
	private void basicBuutonUpdate(bool coroutine)
	{
		List<MixModeParam.FileList.Data> listFileData = MixModeParam.instance.fileList.data();
		
		MyDebugLog.Log (listFileData.Count);
		if (listFileData.Count < 1) 
		{
			g_selectIndex = INVALID_SEL_ID;
			foreach (UIButton sobj in m_baseBtnObj) 
			{
				UISlicedSprite[] sprite = sobj.gameObject.GetComponentsInChildren<UISlicedSprite>();
				foreach (UISlicedSprite spriteObj in sprite) 
				{
					if(spriteObj.name == "SlicedSprite_grayout")
					{
						if(sobj.gameObject.name == "Button_New")
						{
							spriteObj.enabled = false;
						}
						else
						{
							UILabel label = sobj.gameObject.GetComponentInChildren<UILabel>();
							if(label != null)
							{
								// 122/255 per channel gives the mid gray used for disabled labels.
								float color = 1.0f/255.0f;
								label.color = new Color(color*122.0f,color*122.0f,color*122.0f);
							}
							spriteObj.enabled = true;
						}
					}
				}
			}
		}
		else
		{
			// The list is non-empty here, and g_selectIndex is used directly as an index, so it
			// must lie inside the list.
			MixModeParam.FileList.Data data = listFileData [g_selectIndex];
			foreach (UIButton sobj in m_baseBtnObj) 
			{
				UISlicedSprite[] sprite = sobj.gameObject.GetComponentsInChildren<UISlicedSprite>();
				foreach (UISlicedSprite spriteObj in sprite) 
				{
					if(spriteObj.name == "SlicedSprite_grayout")
					{
						UILabel label = sobj.gameObject.GetComponentInChildren<UILabel>();
						if(label == null)
						{
							continue;
						}
						// When a rule grays a button, continue skips the white reset below, so
						// later rules cannot re-enable it.
						if(data.m_defaultFlag)
						{
							if(sobj.gameObject.name == "Button_Copy" || 
							   sobj.gameObject.name == "Button_Delete")
							{
								float color = 1.0f/255.0f;
								label.color = new Color(color*122.0f,color*122.0f,color*122.0f);
								spriteObj.enabled = true;
								continue;
							}
						}
						if(listFileData.Count >= MixModeParam.FileList.MAX_SIZE)
						{
							if(sobj.gameObject.name == "Button_Copy" || 
							   sobj.gameObject.name == "Button_New")
							{
								float color = 1.0f/255.0f;
								label.color = new Color(color*122.0f,color*122.0f,color*122.0f);
								spriteObj.enabled = true;
								continue;
							}
						}
						spriteObj.enabled = false;
						label.color = new Color(1.0f,1.0f,1.0f);
					}
				}
			}
			if(coroutine)
			{
				StartCoroutine(GridUpdate());
			}
		}
	}

	protected override void end()
	{
	}

	// ボタンが押された時のアクション
	IEnumerator button(GameObject caller)
	{
		if(m_notSelectMp3Dialog!=null && m_notSelectMp3Dialog.active)
		{
			StartCoroutine(notSelectMp3DialogButton(caller));
		}
		else
		if(m_dialog!=null && m_dialog.active)
		{
			StartCoroutine(dialogButton(caller));
		}
		else
		if(m_copyDialog!=null && m_copyDialog.active)
		{
			StartCoroutine(copyDialogButton(caller));
		}
		else
		if(m_copyFixDialog!=null && m_copyFixDialog.active)
		{
			StartCoroutine(copyFixDialogButton(caller));
		}
		else
		if(m_deleteDialog!=null && m_deleteDialog.active)
		{
			StartCoroutine(deleteDialogButton(caller));
		}
		else
		if(m_deleteFixDialog != null && m_deleteFixDialog.active)
		{
			StartCoroutine(deleteFixDialogButton(caller));
		}
		else
		{
			StartCoroutine(baseButton(caller));
		}
		yield break;
	}

	IEnumerator notSelectMp3DialogButton(GameObject caller)
	{
		if(caller.name == "Button_Exit")
		{
			playDecideSE();
			dialogEnable(m_notSelectMp3Dialog,false);
		}
		yield break;
	}

	// ボタンが押された時のアクション
	IEnumerator baseButton(GameObject caller)
	{
		switch (caller.name)
		{
			case "Button_back":
			{
				playCancelSE();
				MixModeSound.destroyInstance();
				MixModeVoiceLoader.clear();
				// MixModeSound and the voice data are released only on this way out; Edit and Play
				// keep them for the next menu.
				yield return CoroutinePlayer.Instance.StartCoroutine(startNextMenu(eMenu.Top));
			}
			break;
		case "Button_Edit":
			{
				if(g_selectIndex == INVALID_SEL_ID)
				{
					playCancelSE();
				}
				else
				{
					playDecideSE();
					// EDITに遷移
					List<MixModeParam.FileList.Data> listFileData = MixModeParam.instance.fileList.data();
					// If g_selectIndex is past the list end, only the decide sound plays and the
					// menu stays.
					if(g_selectIndex < listFileData.Count)
					{
						MixModeParam.FileList.Data data = listFileData [g_selectIndex];
						// The selected name and default flag go into selectData before loading,
						// and the same flag is passed to the sound request.
						MixModeParam.instance.selectData.fileName = data.m_name;
						MixModeParam.instance.selectData.defaultSettingFlag = data.m_defaultFlag;
						MyDebugLog.Log(MixModeParam.instance.selectData.fileName);
						MixModeParam.instance.loaderMusicString();
						MixModeSound.instance.request(MixModeParam.instance.selectData.defaultSettingFlag);
						yield return CoroutinePlayer.Instance.StartCoroutine(startNextMenu(eMenu.MixModeEditSelect));
					}
				}
			}
			break;
		case "Button_Play":
			{
				if(g_selectIndex == INVALID_SEL_ID)
				{
					playCancelSE();
				}
				else
				{
					// PLAYに遷移
					List<MixModeParam.FileList.Data> listFileData = MixModeParam.instance.fileList.data();
					if(g_selectIndex < listFileData.Count)
					{
						playDecideSE();
						MixModeParam.FileList.Data data = listFileData [g_selectIndex];
						MixModeParam.instance.selectData.fileName = data.m_name;
						MixModeParam.instance.selectData.defaultSettingFlag = data.m_defaultFlag;
						MyDebugLog.Log("Button_Play:" + MixModeParam.instance.selectData.fileName);
						MixModeParam.instance.loaderMusicString();
						MixModeSound.instance.request(MixModeParam.instance.selectData.defaultSettingFlag);
					}
					// Unlike Edit, the move to MixModePlay happens even when g_selectIndex is past
					// the list end, without loading a file.
					yield return CoroutinePlayer.Instance.StartCoroutine(startNextMenu(eMenu.MixModePlay));
				}
			}
			break;
		case "Button_New":
			{
				List<MixModeParam.FileList.Data> listFileData = MixModeParam.instance.fileList.data();
				// New is refused once the list holds MAX_SIZE files, the same limit that grays the
				// button in basicBuutonUpdate.
				if(listFileData.Count >= MixModeParam.FileList.MAX_SIZE)
				{
					playCancelSE();
				}
				else
				{
					playDecideSE();
					yield return CoroutinePlayer.Instance.StartCoroutine(startNextMenu(eMenu.MixModeMusicSelect));
				}
			}
			break;
		case "Button_Copy":
			{
				List<MixModeParam.FileList.Data> listFileData = MixModeParam.instance.fileList.data();
				// Copy needs a selection, room for one more file and a non-default file; the
				// confirm dialog shows the selected name.
				if(g_selectIndex == INVALID_SEL_ID || (listFileData.Count) >= MixModeParam.FileList.MAX_SIZE)
				{
					playCancelSE();
				}
				else
				if(g_selectIndex < listFileData.Count)
				{
					if(listFileData[g_selectIndex].m_defaultFlag)
					{
						playCancelSE();
					}
					else
					{
						playDecideSE();
						m_musicCopyFileLabel.text = listFileData [g_selectIndex].m_name;
						dialogEnable(m_copyDialog,true);
					}
				}
			}
			break;
		case "Button_Delete":
			{
				if(g_selectIndex == INVALID_SEL_ID)
				{
					playCancelSE();
				}
				else
				{
					List<MixModeParam.FileList.Data> listFileData = MixModeParam.instance.fileList.data();
					if(g_selectIndex < listFileData.Count)
					{
						// Default files cannot be deleted; for any other file, the confirm dialog
						// shows its name.
						if(listFileData[g_selectIndex].m_defaultFlag)
						{
							playCancelSE();
						}
						else
						{
							playDecideSE();
							m_musicDeleteFileLabel.text = listFileData [g_selectIndex].m_name;
							dialogEnable(m_deleteDialog,true);
						}
					}
				}
			}
			break;
		default:
			{
				playDecideSE();
				// Row clicks arrive here. A name like Item_5 splits into Item and 5, so
				// g_selectIndex becomes 5; any other name ends after the decide sound.
				string[] info = caller.name.Split(new char[]{'_'});
                if (info.Length < 2) { break; }
				if (info[0] != "Item") { break; }
				int prevSelIndex = g_selectIndex;
				g_selectIndex = int.Parse(info[1]);
				MyDebugLog.Log("prev " + prevSelIndex + " now " + g_selectIndex + "/" + m_itemGridSprites.Count);
				// Clicking the already selected row changes nothing.
				if(prevSelIndex == g_selectIndex ){ break; }
				// The old highlight is turned off only if that index still has a sprite. Then the
				// new one is lit and the buttons are refreshed without scrolling.
				if(prevSelIndex!= INVALID_SEL_ID && m_itemGridSprites.Count > prevSelIndex)
				{
					m_itemGridSprites[prevSelIndex].enabled = false;
				}
				m_itemGridSprites[g_selectIndex].enabled = true;
				basicBuutonUpdate(false);
			}break;
		}
	}

	/// <summary>
	/// Create clears the voice and registration data, saves a new file, selects the last entry in
	/// the file list and opens the edit menu. Exit frees memory and closes the dialog.
	/// </summary>
	IEnumerator dialogButton(GameObject caller)
	{
		switch (caller.name)
		{
		case "Button_Create":
			{
				playDecideSE();
				dialogEnable(m_dialog,false);

				// データ初期化
				MixModeParam.instance.voiceData.clear();
				MixModeParam.instance.registerAction.clear();
				MixModeParam.instance.registerVoice.clear();
				// セーブファイル作成
				MixModeParam.instance.saveFileData();
				MixModeSound.instance.stop();
				// Example: with 3 files after saving, g_selectIndex becomes 2.
				g_selectIndex = MixModeParam.instance.fileList.data().Count-1;
				Sound.Instance.pauseBgm(false);

				yield return CoroutinePlayer.Instance.StartCoroutine(startNextMenu(eMenu.MixModeEditSelect));
			}
			break;
		case "Button_Exit":
			{
				Resources.UnloadUnusedAssets();
				System.GC.Collect(System.GC.MaxGeneration,System.GCCollectionMode.Forced);
				System.GC.WaitForPendingFinalizers();
				// The second collection reclaims objects that the finalizers, run by
				// WaitForPendingFinalizers, have released.
				System.GC.Collect(System.GC.MaxGeneration,System.GCCollectionMode.Forced);

				playCancelSE();
				dialogEnable(m_dialog,false);
			}
			break;
		}
		// These steps run after the switch for every caller, once any menu change started by
		// Create has finished yielding.
		MixModeSound.instance.stop();
		m_musicIcon.animation.Stop();
		m_musicIcon.SetActiveRecursively(false);
		Sound.Instance.pauseBgm(false);
	}

	/// <summary>
	/// Yes swaps to the fix dialog, loads the selected file, sets MusicFileName from its original
	/// name and saves. It then reloads the list and rebuilds the grid with the last entry selected.
	/// </summary>
	IEnumerator copyDialogButton(GameObject caller)
	{
		switch (caller.name)
		{
		case "Button_Yes":
			{
				playDecideSE();
				dialogEnable(m_copyDialog,false);
				dialogEnable(m_copyFixDialog,true);
				MyDebugLog.Log("copy proc...");
				// 選択したファイルのコピーを作成
				List<MixModeParam.FileList.Data> listFileData = MixModeParam.instance.fileList.data();
				if(g_selectIndex < listFileData.Count)
				{
					MixModeParam.FileList.Data data = listFileData [g_selectIndex];
					MixModeParam.instance.selectData.fileName = data.m_name;
					MixModeParam.instance.selectData.defaultSettingFlag = data.m_defaultFlag;
					MyDebugLog.Log(MixModeParam.instance.selectData.fileName);
					MixModeParam.instance.loaderMusicString();
					string filename = MixModeUtilProc.MusicFileToIndexConv(MixModeParam.instance.selectData.originalName);
					// コピーファイルを作る
					MixModeParam.instance.MusicFileName = filename;
					MixModeParam.instance.saveFileData();
					MixModeParam.instance.loaderFileList();
					// グリッドの再作成
					UIDraggablePanel panel = m_panelGridObj.GetComponent<UIDraggablePanel>();
					if(panel != null)
					{
						panel.verticalScrollBar = null;// 破棄する前ににNULLを入れて参照してるスクロールバーのイベント潰しておく
					}
					// The grid is destroyed and recreated rather than patched, so GridItemUpdate
					// rebuilds every row and highlight from the reloaded list.
					Destroy(m_panelGridObj);
					// Set before CreateGrid so that the new last row is highlighted and scrolled
					// to; for example, index 4 in a list of 5.
					g_selectIndex = MixModeParam.instance.fileList.data().Count-1;
					CreateGrid();
				}
			}
			break;
		case "Button_No":
			{
				playCancelSE();
				dialogEnable(m_copyDialog,false);
			}
			break;
		}
		yield break;
	}

	IEnumerator copyFixDialogButton(GameObject caller)
	{
		if(caller.name == "Button_Exit")
		{
			playDecideSE();
			dialogEnable(m_copyFixDialog,false);
		}
		yield break;
	}

	/// <summary>
	/// Yes deletes the selected file, removes its entry from the list data() returned and calls
	/// listSave. It then moves the selection up one row, or to INVALID_SEL_ID when the list is
	/// empty, and rebuilds the grid.
	/// </summary>
	IEnumerator deleteDialogButton(GameObject caller)
	{
		switch (caller.name)
		{
		case "Button_Yes":
			{
				playDecideSE();
				dialogEnable(m_deleteDialog,false);
				dialogEnable(m_deleteFixDialog,true);
				MyDebugLog.Log("delete proc...");
				// ファイル削除を実行
				List<MixModeParam.FileList.Data> listFileData = MixModeParam.instance.fileList.data();
				MixModeParam.instance.deleteMusicFile(listFileData[g_selectIndex]);
				listFileData.RemoveAt(g_selectIndex);
				MixModeParam.instance.listSave();
				if(listFileData.Count>0)
				{
					// Example: deleting row 3 of 5 leaves 4 files and selects row 2.
					g_selectIndex--;
				}
				else
				{
					g_selectIndex = INVALID_SEL_ID;
				}
				// グリッドの再作成
				UIDraggablePanel panel = m_panelGridObj.GetComponent<UIDraggablePanel>();
				if(panel != null)
				{
					panel.verticalScrollBar = null;// 破棄する前ににNULLを入れて参照してるスクロールバーのイベント潰しておく
				}
				Destroy(m_panelGridObj);
				CreateGrid();
				// With rows left, g_selectIndex indexes m_itemGridSprites directly to light the
				// highlight again after the rebuild.
				if(m_itemGridSprites.Count>0)
				{
					m_itemGridSprites[g_selectIndex].enabled = true;
				}
			}
			break;
		case "Button_No":
			{
				playCancelSE();
				dialogEnable(m_deleteDialog,false);
			}
			break;
		}
		yield break;
	}

	IEnumerator deleteFixDialogButton(GameObject caller)
	{
		if(caller.name == "Button_Exit")
		{
			playDecideSE();
			dialogEnable(m_deleteFixDialog,false);
		}
		yield break;
	}

	/// <summary>
	/// Ties a dialog's visibility to BlockAllIcon: showing passes the dialog's z to EnableBlock,
	/// and hiding calls DenableBlock. Copy and delete hide one dialog and then show the next, so
	/// the block ends up enabled for the new one.
	/// </summary>
	void dialogEnable(GameObject dialog, bool enable)
	{
		dialog.SetActiveRecursively(enable);
		if(enable)
		{
			BlockAllIcon.Instance.EnableBlock(dialog.transform.position.z);
		}
		else
		{
			BlockAllIcon.Instance.DenableBlock(); 
		}
	}
}

/*
 * Shows the remix edit selection screen. start puts the current music file name into the label
 * named "Label_music_filename", and button maps five button names to a decide or cancel sound and
 * the next menu.
 */
using UnityEngine;
using System.Collections;

/**
 * リミックスモードのエディット選択メニュー
 */ 
public class Menu_MixModeEditSelect : MenuBase
{
	enum LoadPrefab
	{
		GUIEditSelect,
		Max
	}
	
	/**
	 * ゲーム起動中に画面暗転中等にロードすべきアセットを読み込む
	 */ 
	public override void load()
	{
		//! シーン構築で必要なアセットを読み込む
		string[] soLoadAssetArray =
		{
			"Prefab/Panel_mixmode_edit_menu",
		};
		for(int i = 0;i < soLoadAssetArray.Length;i++)
		{
			loadObject(soLoadAssetArray[i], typeof(GameObject));
		}
	}
	
	public override void start()
	{
		GameObject soObject = instantiateObject((int)LoadPrefab.GUIEditSelect, false);

		UILabel[] soLabel = soObject.GetComponentsInChildren<UILabel>();
		for(int i = 0;i < soLabel.Length;i++)
		{
			// 楽曲名 変更
			if(soLabel[i].name == "Label_music_filename")
			{
				soLabel[i].text = MixModeParam.instance.MusicFileName;
				// Only the first label with that name is updated.
				break;
			}
		}
	}
	
	IEnumerator button(GameObject caller)
	{
		// A name outside these cases does nothing and shows no menu change.
		switch(caller.name)
		{
			case "Button_Edit_Action":
				playDecideSE();
				yield return CoroutinePlayer.Instance.StartCoroutine(startNextMenu(eMenu.MixModeEditAction));
				break;
			case "Button_Edit_Bpm":
				playDecideSE();
				yield return CoroutinePlayer.Instance.StartCoroutine(startNextMenu(eMenu.MixModeBpm));
				break;
			case "Button_Edit_Voice":
				playDecideSE();
				yield return CoroutinePlayer.Instance.StartCoroutine(startNextMenu(eMenu.MixModeEditVoiceSetting));
				break;
			case "Button_Edit_Play":
				playDecideSE();
				// プレイ
				yield return CoroutinePlayer.Instance.StartCoroutine(startNextMenu(eMenu.MixModePlay));
				break;
			case "Button_back":
				playCancelSE();
				yield return CoroutinePlayer.Instance.StartCoroutine(startNextMenu(eMenu.MixModeTop));
				break;
		}
		yield break;
	}
}

/*
 * Runs the game-setting panel, which holds two choice groups: the three Button_otaku_count buttons
 * and the Button_otaku_on/off pair. These are kept in step with SaveData.Instance.optionData.
 * start instantiates the panel, finds each highlight sprite by its parent button's name and paints
 * the current state. button writes the chosen value into the option data and repaints through
 * updataButton. Values reach storage only when Button_back is pressed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Menu_GameSetting : MenuBase{

	// パーツデータ
	UISlicedSprite m_humNumTree = null;
	UISlicedSprite m_humNumFave = null;
	UISlicedSprite m_humNumOne = null;
	UISlicedSprite m_msgOn = null;
	UISlicedSprite m_msgOff = null;

	// ロードするオブジェクトの種類
	enum LoadPrefab
	{
		GUISetting,
		Max,
	}
	
	// コンストラクタ
	public Menu_GameSetting():base()
	{
	}
	
	// ロード関数
	public override void load()
	{
		// ロード内容
		string[] loadDataName = new string[]
		{
			"Prefab/Panel_menu_screen_setting",
		};
		
		// 同時ロード
		for( int i = 0; i < loadDataName.Length; i++ )
		{
			loadObject( loadDataName[i], typeof(GameObject) );
		}
	}

	// スタート関数
	public override void start()
	{
		// Each UISlicedSprite is identified by the name of its parent object, so the prefab's
		// button names must match the cases below; a sprite whose parent matches no case is
		// ignored, and a missing one leaves its field null for updataButton.
		GameObject settingPanel_ = instantiateObject((int)LoadPrefab.GUISetting, false);
		var stateImages = settingPanel_.GetComponentsInChildren<UISlicedSprite>();

		foreach( var imageRender in stateImages ){
			MyDebugLog.Log( imageRender.gameObject.transform.parent.gameObject.name );
			switch(imageRender.gameObject.transform.parent.gameObject.name){
			case "Button_otaku_count1":
				m_humNumOne = imageRender;
				break;
			case "Button_otaku_count3":
				m_humNumTree = imageRender;
				break;
			case "Button_otaku_count5":
				m_humNumFave = imageRender;
				break;
			case "Button_otaku_off":
				m_msgOff = imageRender;
				break;
			case "Button_otaku_on":
				m_msgOn = imageRender;
				break;
			}
		}

		//ボタン更新
		updataButton();
	}
	
	/// <summary>
	/// ボタン入力を処理する紐.
	/// </summary>
	/// <returns>The button.</returns>
	/// <param name="caller">Caller.</param>
	new IEnumerator button( GameObject caller )
	{
		switch( caller.name )
		{
		case "Button_back":
			playCancelSE();
			// Saving here, before leaving for the Option menu, is what persists the choices made
			// on this screen; the other cases change only the in-memory option data.
			SaveData.Instance.optionData.save();
			yield return CoroutinePlayer.Instance.StartCoroutine( startNextMenu( eMenu.Option ) );
			break;
		case "Button_reset":
			playDecideSE();
			// Reset picks the same count value as Button_otaku_count5.
			SaveData.Instance.optionData.humValue = SaveOptionData.eHumNum.fave;
			//メッセージはONに
			SaveData.Instance.optionData.msgValue = SaveOptionData.eMsg.On;
			break;
		case "Button_otaku_count1":
			playDecideSE();
			SaveData.Instance.optionData.humValue = SaveOptionData.eHumNum.one;
			break;
		case "Button_otaku_count3":
			playDecideSE();
			SaveData.Instance.optionData.humValue = SaveOptionData.eHumNum.tree;
			break;
		case "Button_otaku_count5":
			playDecideSE();
			SaveData.Instance.optionData.humValue = SaveOptionData.eHumNum.fave;
			break;
		case "Button_otaku_off":
			playDecideSE();
			SaveData.Instance.optionData.msgValue = SaveOptionData.eMsg.Off;
			break;
		case "Button_otaku_on":
			playDecideSE();
			SaveData.Instance.optionData.msgValue = SaveOptionData.eMsg.On;
			break;
		}
	
		//ボタン更新
		updataButton();
		
		yield break;
	}


	/// <summary>
	/// Shows one sprite per group: fave lights the count5 sprite, tree the count3 sprite, and any
	/// other value falls to the count1 sprite; the message pair shows On only for eMsg.On and Off
	/// otherwise.
	/// </summary>
	void updataButton(){
		//ボタン状態設定
		if( SaveData.Instance.optionData.humValue == SaveOptionData.eHumNum.fave ){
			m_humNumFave.enabled = true;
			m_humNumTree.enabled = false;
			m_humNumOne.enabled = false;
		}else if( SaveData.Instance.optionData.humValue == SaveOptionData.eHumNum.tree ){
			m_humNumFave.enabled = false;
			m_humNumTree.enabled = true;
			m_humNumOne.enabled = false;
		}else{
			m_humNumFave.enabled = false;
			m_humNumTree.enabled = false;
			m_humNumOne.enabled = true;
		}
		if( SaveData.Instance.optionData.msgValue == SaveOptionData.eMsg.On ){
			m_msgOn.enabled = true;
			m_msgOff.enabled = false;
		}else{
			m_msgOn.enabled = false;
			m_msgOff.enabled = true;
		}
	}

}

/*
 * Builds a debug page that gathers character objects from under one scene root and lets the user
 * switch each character and its two stick objects on and off. Start waits for the base menu setup,
 * then fills charaList_ once. execute and draw both act on chara_, which is taken from charaList_
 * at index_ when Start ends and again whenever the Name item changes index_.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DebugMenuCharacter : DebugMenuBase
{
	/// <summary>
	/// Item numbers handed to the base class for each row; Max is the row count passed to onStart.
	/// </summary>
	private enum eItem
	{
		Name = 0,

		Chara,
		LStick,
		RStick,

		Max,
	}

	/// <summary>
	/// Selects chara_ from charaList_; varyInt keeps it between 0 and Count-1.
	/// </summary>
	private int index_;
	private DebugMenuCharaData chara_;
	private List<DebugMenuCharaData> charaList_ = new List<DebugMenuCharaData>();

	//---------------------------------------------------

	private IEnumerator Start()
	{
		yield return StartCoroutine(onStart((int)eItem.Max, "Chara"));

		// キャラを探して配列に格納する.
		var charaRoot = GameObject.Find("Wotakus");
		if(charaRoot == null){
			yield break;
		}
		for(int i=0; i<charaRoot.transform.GetChildCount(); ++i){
			var chara = charaRoot.transform.GetChild(i);
			// A child is kept only if its name contains "human" and does not contain "mesh", so a
			// child whose name holds both strings is skipped.
			if(chara.name.Contains("human") && !chara.name.Contains("mesh")){
				var charaData = new DebugMenuCharaData();
				charaData.Chara = chara.gameObject;
				// setupStick runs before the entry is added, so LStick and RStick are filled in
				// before execute or draw read them.
				charaData.setupStick();
				charaList_.Add(charaData);
			}
		}

		if(!isChara()){
			yield break;
		}
		chara_ = charaList_[index_];
	}

	public override void execute()
	{
		if(!isChara()){
			return;
		}
		if(varyInt((int)eItem.Name, ref index_, 1, 0, charaList_.Count-1)){
			chara_ = charaList_[index_];
		}
		if(isPressCenterButton((int)eItem.Chara)){
			// Each toggle reads the current active flag and applies the opposite to the object and
			// all of its children.
			var active = chara_.Chara.active;
			chara_.Chara.SetActiveRecursively(!active);
		}
		if(isPressCenterButton((int)eItem.LStick)){
			var active = chara_.LStick.active;
			chara_.LStick.SetActiveRecursively(!active);
		}
		if(isPressCenterButton((int)eItem.RStick)){
			var active = chara_.RStick.active;
			chara_.RStick.SetActiveRecursively(!active);
		}
	}

	public override void draw()
	{
		if(!isChara()){
			return;
		}
		drawItem((int)eItem.Name, index_.ToString()+" : "+chara_.Chara.name);
		drawItemCenterOnly((int)eItem.Chara, "Chara   : "+chara_.Chara.active);
		drawItemCenterOnly((int)eItem.LStick, "LStrick : "+chara_.LStick.active);
		drawItemCenterOnly((int)eItem.RStick, "RStrick : "+chara_.RStick.active);
	}

//---------------------------------------------------
	bool isChara()
	{
		// Guards execute and draw: returns false when the list is null, when it is empty, or when
		// the selected entry is null, so chara_ is only read after at least one character was
		// collected.
		if(charaList_ == null){
			return false;
		}
		if(charaList_.Count <= 0){
			return false;
		}
		if(charaList_[index_] == null){
			return false;
		}
		return true;
	}
}

/*
 * Builds a debug page with one button that flips the saved info flag. Start caches
 * SaveData.Instance and its flag data, and both execute and draw return early unless both exist.
 */
using UnityEngine;
using System.Collections;

public class DebugMenuFlagData : DebugMenuBase
{
	private enum eItem
	{
		Info = 0,

		Max,
	}

	private SaveData saveData_;
	private SaveFlagData flagData_;

	//---------------------------------------------------

	private IEnumerator Start()
	{
		yield return StartCoroutine(onStart((int)eItem.Max, "FlagData"));

		saveData_ = SaveData.Instance;
		if(saveData_){
			flagData_ = saveData_.getFlagData();
		}
	}

	public override void execute()
	{
		if(saveData_ == null){
			return;
		}
		if(flagData_ == null){
			return;
		}
		// The flag is read before the press check, so a press saves the inverse of the stored
		// value.
		var info = flagData_.isLookInfo();
		if(isPressCenterButton((int)eItem.Info)){
			flagData_.saveInfoFlag(!info);
		}
	}

	public override void draw()
	{
		if(saveData_ == null){
			return;
		}
		if(flagData_ == null){
			return;
		}
		drawItemCenterOnly((int)eItem.Info, "Info : "+flagData_.isLookInfo());
	}
}

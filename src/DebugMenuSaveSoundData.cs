/*
 * Builds a debug page that edits saved per-song, per-level records: score, combo, rank, clear and
 * unlock. Start loads the song keys, then looks up soundData_ for the key at index_ and levelData_
 * for level_. execute keeps that chain current: soundData_ is fetched again when the song changes,
 * and levelData_ is fetched again whenever the song or the level changes. Every field edit is
 * saved straight through levelData_.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DebugMenuSaveSoundData : DebugMenuBase
{
	private enum eItem
	{
		SoundName = 0,
		Buy,
		Level,
		Score,
		Combo,
		Rank,
		Clear,
		Unlock,

		Max
	}

	private int index_;
	private SaveData saveData_;
	private SaveSoundData soundData_;
	private SaveLevelData levelData_;
	private List<eMusic> soundKeys_ = new List<eMusic>();
	/// <summary>
	/// The level shown and edited first is Normal.
	/// </summary>
	private eLevel level_ = eLevel.Normal;

	//---------------------------------------------------

	private IEnumerator Start()
	{
		yield return StartCoroutine(onStart((int)eItem.Max, "SoundData"));

		saveData_ = SaveData.Instance;
		if(saveData_ == null){
			yield break;
		}
		// The key list is filled through the ref argument, and index_ then selects one key from
		// it.
		saveData_.getSoundDataKeys(ref soundKeys_);
		soundData_ = saveData_.getSoundData(soundKeys_[index_]);
		levelData_ = soundData_.getLevelData(level_);
	}

	public override void execute()
	{
		if(saveData_ == null){
			return;
		}
		// Song index limits are 0 and Count-1; changing the song also fetches levelData_ again for
		// the current level_.
		if(varyInt((int)eItem.SoundName, ref index_, 1, 0, soundKeys_.Count-1)){
			soundData_ = saveData_.getSoundData(soundKeys_[index_]);
			levelData_ = soundData_.getLevelData(level_);
		}
		var level = (int)level_;
		// Level is edited as an int between 0 and 3; levelData_ is fetched again so later edits
		// reach the new level's record.
		if(varyInt((int)eItem.Level, ref level, 1, 0, 3)){
			level_ = (eLevel)level;
			levelData_ = soundData_.getLevelData(level_);
		}
		// Each field is read, offered to varyInt, and saved only when varyInt returns true, so
		// values are not saved every frame.
		var score = levelData_.getScore();
		// Score is passed an amount of 100 and limits 0 and 99999999.
		if(varyInt((int)eItem.Score, ref score, 100, 0, 99999999)){
			levelData_.saveScore(score);
		}
		var combo = levelData_.getCombo();
		if(varyInt((int)eItem.Combo, ref combo, 1, 0, 999)){
			levelData_.saveCombo(combo);
		}
		var rank = (int)levelData_.getRank();
		// Rank limits are 1 and 6 before the cast to eRank.
		if(varyInt((int)eItem.Rank, ref rank, 1, 1, 6)){
			levelData_.saveRank((eRank)rank);
		}
		var clear = levelData_.isClear();
		// Clear and Unlock each store the inverse of their current value on a press.
		if(isPressCenterButton((int)eItem.Clear)){
			levelData_.saveClear(!clear);
		}
		var unlock = levelData_.isUnlock();
		if(isPressCenterButton((int)eItem.Unlock)){
			levelData_.saveUnlock(!unlock);
		}
	}

	public override void draw()
	{
		if(saveData_ == null){
			return;
		}
		// The song row shows the enum name of the selected key.
		drawItem((int)eItem.SoundName, soundKeys_[index_].ToString());
		drawItem((int)eItem.Level, level_.ToString());
		drawItem((int)eItem.Score, "Score : "+levelData_.getScore());
		drawItem((int)eItem.Combo, "Combo : "+levelData_.getCombo());
		drawItem((int)eItem.Rank, "Rank  : "+levelData_.getRank());
		drawItemCenterOnly((int)eItem.Clear, "Clear  : "+levelData_.isClear());
		drawItemCenterOnly((int)eItem.Unlock, "Unlock : "+levelData_.isUnlock());
	}
}

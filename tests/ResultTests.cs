/*
 * Drives the result menu with hand-built results and checks what it saves in the record of one
 * song and level. ShowResult picks the song and level, puts an AceResultInfo in DataBase as the
 * pending result, switches to the result menu and reads back that level's saved data. Each test
 * calls Scene.Boot first, which gives it a new data folder, so no records carry over between
 * tests.
 */
using UnityEngine;
using Xunit;

public class ResultTests
{
	static SaveLevelData ShowResult(eMusic music, eLevel level, int score, int combo, eRank rank, float tension)
	{
		// The record read back at the end is the one for this song and level, so they must be set
		// before the menu opens.
		DataBase.instance.SetMusicInfo(Music.getMusicFileName(music), level, music);
		AceResultInfo result = new AceResultInfo();
		result.scoreValue = score;
		result.maxComboValue = combo;
		result.rankValue = rank;
		result.tensionRateValue = tension;
		DataBase.instance.resultInfo = result;
		// Open runs the loop for one second, and the check makes sure the result menu really
		// replaced the current one.
		Assert.NotNull(Scene.Open<Menu_Result>(eMenu.Result));
		return SaveData.Instance.getSoundData(music).getLevelData(level);
	}

	[Fact]
	public void RecordIsKeptUntilBeaten()
	{
		Scene.Boot();
		SaveLevelData record = ShowResult(eMusic.Sound003, eLevel.Hard, 0, 0, eRank.E, 10.0f);
		Assert.Equal(eRank.E, record.getRank());

		record = ShowResult(eMusic.Sound003, eLevel.Hard, 50000, 120, eRank.B, 75.0f);
		Assert.Equal(50000, record.getScore());
		Assert.Equal(120, record.getCombo());
		Assert.Equal(eRank.B, record.getRank());

		// The combo 200 and rank A are higher, but the score 40000 is lower, so none of them are
		// taken: the record stays 50000, 120 and B.
		record = ShowResult(eMusic.Sound003, eLevel.Hard, 40000, 200, eRank.A, 90.0f);
		Assert.Equal(50000, record.getScore());
		Assert.Equal(120, record.getCombo());
		Assert.Equal(eRank.B, record.getRank());
		// Saving touches only the level that was played. Normal of the same song stays at zero.
		Assert.Equal(0, SaveData.Instance.getSoundData(eMusic.Sound003).getLevelData(eLevel.Normal).getScore());
	}

	[Fact]
	public void ClearNeedsTensionSeventy()
	{
		Scene.Boot();
		// Here clear follows tension alone. 69.9 fails even with the best score of the three, and
		// 70.0 clears with rank D.
		Assert.False(ShowResult(eMusic.Sound001, eLevel.Easy, 30000, 50, eRank.E, 69.9f).isClear());
		Assert.True(ShowResult(eMusic.Sound001, eLevel.Easy, 20000, 40, eRank.D, 70.0f).isClear());
		// Tension 20 would fail, but the clear from the previous run is kept.
		Assert.True(ShowResult(eMusic.Sound001, eLevel.Easy, 10000, 30, eRank.E, 20.0f).isClear());
	}

	[Fact]
	public void ClearedNormalUnlocksHard()
	{
		Scene.Boot();
		SaveSoundData song = SaveData.Instance.getSoundData(eMusic.Sound002);
		ShowResult(eMusic.Sound002, eLevel.Normal, 30000, 50, eRank.E, 60.0f);
		// A Normal run at tension 60 is not a clear, so it unlocks nothing.
		Assert.False(song.getLevelData(eLevel.Hard).isUnlock());

		ShowResult(eMusic.Sound002, eLevel.Normal, 20000, 40, eRank.D, 70.0f);
		Assert.True(song.getLevelData(eLevel.Hard).isUnlock());
		// The unlock reaches one level up, and only on this song.
		Assert.False(song.getLevelData(eLevel.Extra).isUnlock());
		Assert.False(SaveData.Instance.getSoundData(eMusic.Sound001).getLevelData(eLevel.Hard).isUnlock());
	}
}

/*
 * Writes every field of one level record and flushes PlayerPrefs. It then starts a new run on the
 * same data folder and checks that the record loads unchanged, while every other song and level is
 * still empty.
 */
using UnityEngine;
using Xunit;

public class SaveTests
{
	[Fact]
	public void LevelRecordIsWhatTheNextRunLoads()
	{
		Scene.Boot();
		SaveLevelData record = SaveData.Instance.getSoundData(eMusic.Sound002).getLevelData(eLevel.Hard);
		record.saveScore(123456);
		record.saveCombo(321);
		record.saveRank(eRank.A);
		record.saveClear(true);
		record.saveUnlock(true);
		// Reload reads PlayerPrefs again from the folder's file, so without this flush the new run
		// would not see these values.
		PlayerPrefs.Save();

		Scene.Reload();

		SaveLevelData loaded = SaveData.Instance.getSoundData(eMusic.Sound002).getLevelData(eLevel.Hard);
		Assert.Equal(123456, loaded.getScore());
		Assert.Equal(321, loaded.getCombo());
		Assert.Equal(eRank.A, loaded.getRank());
		Assert.True(loaded.isClear());
		Assert.True(loaded.isUnlock());
		// Both loops count through the enums from first to last, so these values must be
		// consecutive.
		for (eMusic music = eMusic.Sound001; music <= eMusic.Sound003; music++)
		{
			for (eLevel level = eLevel.Easy; level <= eLevel.Extra; level++)
			{
				if (music == eMusic.Sound002 && level == eLevel.Hard)
				{
					continue;
				}
				SaveLevelData other = SaveData.Instance.getSoundData(music).getLevelData(level);
				// eRank.Invalid is what a record that was never written reports as its rank.
				Assert.True(other.getScore() == 0 && other.getCombo() == 0 && other.getRank() == eRank.Invalid
					&& !other.isClear() && !other.isUnlock(), music + " " + level);
			}
		}
	}
}

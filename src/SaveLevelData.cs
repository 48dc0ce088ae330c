/*
 * Stores one song level's score, combo, rank, clear state and unlock state, cached in fields and
 * kept in PlayerPrefs. load builds the item id from the song and the level index and reads all
 * five values. Each save method writes one value under the key built from that id, so load must
 * run before any save method.
 */
using UnityEngine;

public class SaveLevelData
{
    private int score_ = 0;
    private int combo_ = 0;
    private eRank rank_;
    private bool bClear_ = false;
    private bool bUnlock_ = false;

    private string id_ = string.Empty;

    public void load( eMusic type, int id)
    {
        // Adding an enum to a string uses the enum's name: Sound001 with level 2 gives
        // "Sound0012".
        id_ = type + id.ToString();
        string prefixName = string.Empty;
        prefixName = SaveDataStrings.getLevelDataScorePrefixName(id_);
        // Missing keys read as 0 or false, so a level never saved loads with a score of zero, not
        // cleared, not unlocked, and the eRank whose value is 0.
        score_ = PlayerPrefs.GetInt(prefixName);

        prefixName = SaveDataStrings.getLevelDataComboPrefixName(id_);
        combo_ = PlayerPrefs.GetInt(prefixName);

        prefixName = SaveDataStrings.getLevelDataRankPrefixName(id_);
        rank_ = (eRank)PlayerPrefs.GetInt(prefixName);

        prefixName = SaveDataStrings.getLevelDataClearPrefixName(id_);
        bClear_ = SaveData.getBool(prefixName);

        prefixName = SaveDataStrings.getLevelDataUnlockPrefixName(id_);
        bUnlock_ = SaveData.getBool(prefixName);
    }

    public void saveScore(int score)
    {
        string prefixName = string.Empty;
        prefixName = SaveDataStrings.getLevelDataScorePrefixName(id_);
        score_ = score;
        PlayerPrefs.SetInt(prefixName, score_);
    }

    public void saveCombo(int combo)
    {
        string prefixName = string.Empty;
        prefixName = SaveDataStrings.getLevelDataComboPrefixName(id_);
        combo_ = combo;
        PlayerPrefs.SetInt(prefixName, combo_);
    }

    public void saveRank(eRank rank)
    {
        string prefixName = string.Empty;
        prefixName = SaveDataStrings.getLevelDataRankPrefixName(id_);
        rank_ = rank;
        PlayerPrefs.SetInt(prefixName, (int)rank_);
    }

    public void saveClear(bool bClear)
    {
        string prefixName = string.Empty;
        prefixName = SaveDataStrings.getLevelDataClearPrefixName(id_);
        bClear_ = bClear;
        SaveData.saveBool(prefixName, bClear_);
    }

    public void saveUnlock(bool bUnlock)
    {
        string prefixName = string.Empty;
        prefixName = SaveDataStrings.getLevelDataUnlockPrefixName(id_);
        bUnlock_ = bUnlock;
        SaveData.saveBool(prefixName, bUnlock_);
    }

    public int getScore()
    { return score_; }

    public int getCombo()
    { return combo_; }

    public eRank getRank()
    { return rank_; }

    public bool isClear()
    { return bClear_; }

    public bool isUnlock()
    { return bUnlock_; }
}

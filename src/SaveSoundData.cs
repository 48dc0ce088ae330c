/*
 * Holds the four level records of one song. load creates and loads each with its index 0 to 3, and
 * getLevelData maps an eLevel value directly to that index, returning null for Invalid.
 */
using UnityEngine;

public class SaveSoundData
{
    private SaveLevelData[] levelDatas_ = new SaveLevelData[4];
    public void load(eMusic type)
    {
        for (int i = 0; i < levelDatas_.Length; ++i)
        {
            levelDatas_[i] = new SaveLevelData();
            levelDatas_[i].load(type, i);
        }
    }

    public SaveLevelData getLevelData(eLevel level)
    {
        if (level == eLevel.Invalid)
        {
            return null;
        }
        return levelDatas_[(int)level];
    }
}

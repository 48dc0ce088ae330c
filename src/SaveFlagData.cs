/*
 * Holds one-bit flags, currently only Info, in a Bitmap and mirrors each flag to PlayerPrefs under
 * a key that includes the app version. load must run first, since saveInfoFlag builds its key from
 * the version stored there.
 */
using UnityEngine;

public class SaveFlagData
{
    public enum eBit
    {
        Info = 0,
    }

    private int version_ = 0;
    private Bitmap bitmap_ = new Bitmap();

    public void load(int version)
    {
        string prefixName = string.Empty;
        version_ = version;
        prefixName = SaveDataStrings.getFlagDataInfoPrefixName(version_);
        bitmap_.setFlg((int)eBit.Info, SaveData.getBool(prefixName));
    }

    public bool isLookInfo()
    { return bitmap_.getFlg((int)eBit.Info); }

    public void saveInfoFlag(bool bLook)
    {
        bitmap_.setFlg((int)eBit.Info, bLook);
        string prefixName = SaveDataStrings.getFlagDataInfoPrefixName(version_);
        SaveData.saveBool(prefixName, bLook);
    }
}

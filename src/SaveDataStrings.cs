/*
 * Central list of PlayerPrefs key names for the save classes. Fixed keys are public static fields.
 * Per-item keys are built by static helpers that append an id or version to a private prefix, so
 * load and save get the same key from the same helper.
 */
using UnityEngine;

public class SaveDataStrings
{
    // App
    private const string PaymentDataSoundPrefixName = "PD_Sound";
    private const string FlagDataInfoPrefixName = "FD_Info";
    // Level
    private const string LevelDataScorePrefixName = "LD_Score";
    private const string LevelDataComboPrefixName = "LD_Combo";
    private const string LevelDataRankPrefixName = "LD_Rank";
    private const string LevelDataClearPrefixName = "LD_Clear";
    private const string LevelDataUnlockPrefixName = "LD_Unlock";

    public static string PaymentDataMixModePrefixName = "PD_MixMode";
    public static string PaymentDataAes = "PD_Aes";
    public static string AccountDataIDPrefixName = "AD_ID";
    public static string AccountDataScreenNamePrefixName = "AD_SN";
    public static string AccountDataTokenPrefixName = "AD_Token";
    public static string AccountDataTokenSecretPrefixName = "AD_TokenSecret";
    public static string AccountDataTweetNumPrefixName = "AD_TweetNum";

    // Option
    public static string OptionDataSEVolumePrefixName = "OD_SEVolume";
    public static string OptionDataBGMVolumePrefixName = "OD_BGMVolume";
    public static string OptionDataPrefixKeyName       = "OD_Setting";


    public static string getPaymentDataSoundPrefixName(int id)
    {
        // D3 pads the id to three digits: 7 gives "PD_Sound007" and 12 gives "PD_Sound012".
        return PaymentDataSoundPrefixName + id.ToString("D3");
    }

    public static string getFlagDataInfoPrefixName(int version)
    {
        // Version 1 gives "FD_Info1", so each app version has its own info flag.
        return FlagDataInfoPrefixName + version.ToString();
    }

    /// <summary>
    /// The id is appended as given; SaveLevelData passes the song name plus the level index, e.g.
    /// "LD_Score" + "Sound0012".
    /// </summary>
    public static string getLevelDataScorePrefixName(string id)
    { return LevelDataScorePrefixName + id; }

    public static string getLevelDataComboPrefixName(string id)
    { return LevelDataComboPrefixName + id; }

    public static string getLevelDataRankPrefixName(string id)
    { return LevelDataRankPrefixName + id; }

    public static string getLevelDataClearPrefixName(string id)
    { return LevelDataClearPrefixName + id; }

    public static string getLevelDataUnlockPrefixName(string id)
    { return LevelDataUnlockPrefixName + id; }
}

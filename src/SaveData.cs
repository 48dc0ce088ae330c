/*
 * Persistent singleton that owns each save section: account, flags, payment, options and per-song
 * sound data. The first instance's Awake creates sound data for eMusic values 0 to 2, loads every
 * section from PlayerPrefs, marks itself set up and survives scene loads. Any later instance
 * destroys its own GameObject. The static getBool and saveBool store booleans as 1 or 0 ints and
 * are used by the other save classes.
 */
using UnityEngine;
using System.Collections.Generic;

public class SaveData : MonoBehaviour
{
    private static SaveData instance_ = null;
    /// <summary>
    /// Becomes true once Awake has finished loading; isSetup reports it.
    /// </summary>
    private bool bSetup_ = false;

    private SaveAccountData accountData_ = new SaveAccountData();
    private SaveFlagData flagData_ = new SaveFlagData();
    private SavePaymentData paymentData_ = new SavePaymentData();
    private Dictionary<eMusic, SaveSoundData> soundDic_ = new Dictionary<eMusic, SaveSoundData>();
    public eMusic[] DefaultBuySounds;
    private SaveOptionData  m_optionData = new SaveOptionData();
    public SaveOptionData optionData
    {
        get { return m_optionData; }
    }

    /// <summary>
    /// Passed to SaveFlagData.load, which puts it into the flag key, so changing it makes the flag
    /// read a different key.
    /// </summary>
    public int AppVersion = 1;

    public static SaveData Instance
    {
        get { return instance_; }
    }

    void Awake()
    {
        if (instance_ == null)
        {
            instance_ = this;
            // Casts integer values 0 to 2 to eMusic; each must be unique, as createSoundData
            // asserts.
            for(int i = 0; i < 3;++i)
            {
                createSoundData((eMusic)i);
            }
            load();
            bSetup_ = true;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public bool isSetup()
    {
        return bSetup_;
    }

    private void createSoundData(eMusic type)
    {
        System.Diagnostics.Debug.Assert(soundDic_.ContainsKey(type) == false);
        soundDic_[type] = new SaveSoundData();
    }

    private void load()
    {
        foreach(eMusic key in soundDic_.Keys)
        {
            soundDic_[key].load(key);
        }

        accountData_.load();
        flagData_.load(AppVersion);
        paymentData_.load();
        m_optionData.load();
    }

    public SaveSoundData getSoundData(eMusic type)
    {
        if (!soundDic_.ContainsKey(type))
        {
            Debug.LogWarning("Not Contains Key! " + type);
            // Any key not created in Awake gives null with a warning.
            return null;
        }
        return soundDic_[type];
    }

    public void getSoundDataKeys(ref List<eMusic> keys)
    {
        foreach(eMusic key in soundDic_.Keys)
        {
            // Appends without clearing, so the caller's list must start empty to hold just these
            // keys.
            keys.Add(key);
        }
    }

    public SaveFlagData getFlagData()
    {
        return flagData_;
    }

    public SaveAccountData getAccountData()
    {
        return accountData_;
    }

    public SavePaymentData getPaymentData()
    {
        return paymentData_;
    }

    public static bool getBool(string key)
    {	return PlayerPrefs.GetInt(key) == 1 ? true : false; }

    public static void saveBool(string key, bool flg)
    { PlayerPrefs.SetInt(key, flg ? 1 : 0); }
}

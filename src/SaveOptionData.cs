/*
 * Keeps two option settings, a hum count and a message on/off choice, and stores them as one JSON
 * string in PlayerPrefs. save writes {"option":[{"num":..,"msg":..}]} and load parses the same
 * shape. With no stored string, the defaults fave and On remain.
 */
using UnityEngine;
using System.Collections;

public class SaveOptionData
{
	public enum eHumNum
	{
		fave = 0,
		tree,	
		one,
	}
    public enum eMsg
    {
        On = 0,
        Off,
    }

	private eHumNum m_hum = eHumNum.fave;
    private eMsg    m_msg = eMsg.On;

	//==============================
	// ハムの数
	//==============================
	public eHumNum humValue
	{
		get    { return m_hum; }
		set    { m_hum = value; }
	}
    public eMsg msgValue
    {
        get { return m_msg; }
        set { m_msg = value; }
    }


    public void load()
    {
        string jsonString = string.Empty;
        jsonString = PlayerPrefs.GetString(SaveDataStrings.OptionDataPrefixKeyName);

        // Nothing has been saved yet, so the defaults are kept.
        if (jsonString == string.Empty)
        { return; }

        MyDebugLog.Log(jsonString);
        Hashtable ht = MiniJSON.JsonDecode(jsonString) as Hashtable;
        ArrayList option = MiniJsonRap.getArrayList(ht, "option");
        // Each entry overwrites both fields, so with several entries the last one wins; save
        // always writes exactly one entry.
        for (int i = 0; i < option.Count; i++)
        {
            Hashtable data = option[i] as Hashtable;
            m_hum = (eHumNum)MiniJsonRap.getInt(data, "num");
            m_msg = (eMsg)MiniJsonRap.getInt(data, "msg");
        }
    }
    public void save()
    {
        Hashtable ht = new Hashtable();
        ArrayList option = new ArrayList();

        Hashtable data = new Hashtable();
        // Enums are stored as their integer values, which load casts back.
        data.Add("num", (int)m_hum);
        data.Add("msg", (int)m_msg);
        option.Add(data);

        ht.Add("option", option);
        string jsonString = MiniJSON.JsonEncode(ht);
        PlayerPrefs.SetString(SaveDataStrings.OptionDataPrefixKeyName, jsonString);
    }
}

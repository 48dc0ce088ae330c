/*
 * Holds the state of one mix-mode recording in a lazily created singleton and saves it as JSON
 * files under the application's persistent data path. SelectData carries the chosen music's name,
 * path, BPM and flags. SelectVoiceData is a fixed table of 16 voice slots, RegisterVoice and
 * RegisterAction are lists of timed events, and FileList names every saved recording. saveFileData
 * writes one recording file and then rewrites the list file; loaderMusicString and loaderFileList
 * read them back, clearing each in-memory list before refilling it. The file a recording maps to
 * depends on fileName and defaultSettingFlag, so both must be set before saving, loading or
 * deleting.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using UnityEngine;


public class MixModeParam
{
    /// <summary>
    /// Backing field for instance; it is created on first access and never reset here.
    /// </summary>
    static MixModeParam g_instance;

    //================================
    // Select Music Data
    //================================
    SelectData m_selectData = new SelectData();
    /// <summary>
    /// Metadata of the selected music: saveFileData stores these fields under the "music" key and
    /// loaderMusicString restores them. The static Json* methods supply the key strings for both
    /// directions, so renaming one changes the key that older files are read from.
    /// </summary>
    public class SelectData
    {
        /// <summary>
        /// Saved and loaded as is; nothing here checks or compares it.
        /// </summary>
        public int m_version;
        public string	m_path;
        /// <summary>
        /// Not written by saveFileData, so it lives in memory only and is set through
        /// MusicFileIndex.
        /// </summary>
        public int m_index;
        /// <summary>
        /// Serves as the recording's identity: it names the save file, either directly or
        /// Base64-encoded, and is the entry name stored in FileList.
        /// </summary>
        string m_fileName = string.Empty;
        string m_originalName = string.Empty;
        /// <summary>
        /// 100 is the starting BPM, and resetBpm restores the same value.
        /// </summary>
        public int m_bpmValue = 100;
        /// <summary>
        /// Marks the built-in default recording; when it is true, convEditFileName Base64-encodes
        /// the save file's name.
        /// </summary>
        bool m_defaultFlag;
        bool m_actionFlag;
        bool m_infoFlag;
        bool m_bpmFlag;
        //===============
        // Getter.Setter
        //===============
        public static string JsonHeader() {
            return "music";
        }
        public static string JsonVersion() {
            return "version";
        }
        public static string JsonBpm () {
            return "bpm";
        }
        public static string JsonPath () {
            return "path";
        }
        public static string JsonFile () {
            return "file";
        }
        public static string JsonOriginalFile() {
            return "original_file";
        }
        public static string JsonFlagDefault() {
            return "flagDefault";
        }
        public static string JsonFlagAction() {
            return "flagAction";
        }
        public static string JsonFlagInfo() {
            return "flagInfo";
        }
        public static string JsonFlagBpm() {
            return "flagBpm";
        }
        public int version {
            set { m_version = value; }
            get { return m_version; }
        }
        public string pathName {
            set { m_path = value; }
            get { return m_path; }
        }
        public string fileName {
            set { m_fileName = value; }
            get { return m_fileName; }
        }
        public string originalName {
            set { m_originalName = value; }
            get { return m_originalName; }
        }
        public int bpmValue {
            set { m_bpmValue = value; }
            get { return m_bpmValue; }
        }
        public bool defaultSettingFlag {
            set { m_defaultFlag = value; }
            get { return m_defaultFlag; }
        }
        public bool actionSettingFlag {
            set { m_actionFlag = value; }
            get { return m_actionFlag; }
        }
        public bool infoSettingFlag {
            set { m_infoFlag = value; }
            get { return m_infoFlag; }
        }
        public bool bpmSettingFlag {
            set { m_bpmFlag = value; }
            get { return m_bpmFlag; }
        }
        public void resetBpm() {
            m_bpmValue = 100;
        }
        /// <summary>
        /// Clears all four flags, including defaultSettingFlag, which changes the file name
        /// convEditFileName yields afterwards.
        /// </summary>
        public void flagClear() {
            m_defaultFlag = m_actionFlag = m_infoFlag = m_bpmFlag = false;
        }
    }

    public SelectData selectData {
        get { return m_selectData; }
    }

    /// <summary>
    /// 使用するボイス一覧格納用
    /// </summary>
    SelectVoiceData m_selectVoiceData = new SelectVoiceData();
    /// <summary>
    /// Fixed-size table of the voices picked for a recording. Occupied slots are those whose m_seId
    /// is not Invalid. Add fills the first free slot and _remove shifts later slots down, which
    /// keeps the occupied slots packed at the front; Num and saveFileData rely on that.
    /// </summary>
    public class SelectVoiceData
    {
        public class Data
        {
            public string m_titleName;
            public string m_buttonName;
            public Sound.eSe m_seId = Sound.eSe.Invalid;
            /// <summary>
            /// -1 is an unused slot's index, so GetDataParam(-1) and Remove(-1) can match an unused
            /// slot.
            /// </summary>
            public int m_index = -1;

            public void clear()
            {
                m_seId = Sound.eSe.Invalid;
                m_index = -1;
                m_titleName = string.Empty;
                m_buttonName = string.Empty;
            }
        }

        private class DataList
        {
            /// <summary>
            /// Slot objects are created once in the constructor and then reused. clear and _remove
            /// reset their fields instead of replacing them, so a Data reference a caller holds
            /// sees later changes.
            /// </summary>
            public Data[] m_item = new Data[REGISTER_NUM_MAX];

            public DataList()
            {
                for (int i=0; i<m_item.Length; i++)
                {
                    m_item[i] = new Data();
                }
            }

            public int Length
            {
                get { return m_item.Length; }
            }
        }

        /// <summary>
        /// Read when m_dataList is built during static initialization; assigning a new value later
        /// leaves the table's size and REGISTER_NUM_HALF unchanged.
        /// </summary>
        public static int REGISTER_NUM_MAX = 16;	//3小節(ボイスだけ)を16拍として計算、8D
        public static int	REGISTER_NUM_HALF = REGISTER_NUM_MAX / 2;	//2小節分の数

        /// <summary>
        /// Static, so every SelectVoiceData instance shares these slots, and clearing through one
        /// clears them for all.
        /// </summary>
        private static DataList m_dataList = new DataList();

        /// <summary>
        /// Resets every slot to unused; nothing is shifted because all slots become empty.
        /// </summary>
        public void clear()
        {
            for (int i=0; i<m_dataList.Length; i++)
            {
                m_dataList.m_item[i].clear();
            }
        }

        /// <summary>
        /// 追加 ( 登録ボイス一覧から )
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool Add(Sound.eSe id, int index, string titleName)
        {
            // Looks up the button name by title; when the loader has no entry, nothing is added
            // and false is returned. loaderMusicString uses this overload, so a saved voice whose
            // title is no longer known is dropped on load.
            MixModeVoiceData data = MixModeVoiceLoader.data(titleName);
            if (data == null) {
                return false;
            }
            return Add(id, index, titleName, data.m_buttonName);
        }
   
        /// <summary>
        /// 追加
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool Add(Sound.eSe id, int index, string titleName, string butName)
        {
	        // Takes the first slot whose m_seId is Invalid and does not check for duplicates, so
	        // the same voice can fill several slots. When all 16 are taken, it logs the table and
	        // returns false.
	        for ( int	i=0; i<m_dataList.Length; i++ ) {
		        if ( m_dataList.m_item[ i ].m_seId != Sound.eSe.Invalid ) {
			        continue;
		        }
                m_dataList.m_item[i].m_seId = id;
                m_dataList.m_item[i].m_index = index;
                m_dataList.m_item[i].m_titleName = titleName;
                m_dataList.m_item[i].m_buttonName = butName;
		        return	true;
	        }
	        if ( Debug.isDebugBuild ) {
		        for ( int	i=0; i<m_dataList.Length; i++  )
                {
			        MyDebugLog.Log( i + ":" + m_dataList.m_item[ i ].m_index + "/" + m_dataList.m_item[ i ].m_seId + "/" +m_dataList.m_item[ i ].m_titleName );
                }
	        }
            MyDebugLog.LogWarning("Add Over");
	        return	false;
        }

        /// <summary>
        /// 削除 ( 処理管理数,idから delete oneway)
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool Remove(int	index)
        {
	        // Matches on m_index, the caller's own number, not on the slot position; only the
	        // first match is removed.
	        for ( int	i=0; i<m_dataList.Length; i++ ) {
		        if ( m_dataList.m_item[ i ].m_index != index ) {
			        continue;
		        }
		        return	_remove( i );
	        }
            return false;
        }

        /// <summary>
        /// 削除 ( 処理管理数,配列番号から削除 )
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool RemoveArray(int index)
        {
            // Takes a slot position instead; positions past the end return false.
            return _remove(index);
        }

        /// <summary>
        /// Empties slot i and closes the gap. Example with slots [A,B,C,empty…] and i = 0: A is
        /// cleared, B and C move to positions 0 and 1, and the last slot is cleared, giving
        /// [B,C,empty…]. Removing an already empty slot only shifts empties and still returns true.
        /// </summary>
        private bool _remove(int i)
        {
	        //	末尾
	        if ( m_dataList.m_item.Length <= i ) {
		        return	false;
	        }
	        m_dataList.m_item[ i ].clear();

	        //	前詰め
	        for ( int	j=i; j<m_dataList.Length-1; j++ ) {
                // Fields are copied instead of swapping the Data objects, so each slot object
                // stays at its position.
                Data d = m_dataList.m_item[j + 1];
                m_dataList.m_item[ j ].m_index = d.m_index;
                m_dataList.m_item[ j ].m_seId = d.m_seId;
                m_dataList.m_item[ j ].m_titleName = d.m_titleName;
                m_dataList.m_item[ j ].m_buttonName = d.m_buttonName;
	        }
	        // The loop copied the last slot into the one before it, so without this clear the last
	        // entry would appear twice.
	        m_dataList.m_item[ m_dataList.Length-1 ].clear();

	        if ( Debug.isDebugBuild ) {
		        for ( int	i2=0; i2<m_dataList.Length; i2++ ) {
			        MyDebugLog.Log( i2+":"+m_dataList.m_item[ i2 ].m_index+"/"+m_dataList.m_item[ i2 ].m_seId + "/" + m_dataList.m_item[ i2 ].m_titleName );
		        }
	        }
	        return	true;
        }
        /// <summary>
        /// 登録数
        /// </summary>
        /// <returns></returns>
        public int Num()
        {
	        // Counts occupied slots across the whole table instead of stopping at the first empty
	        // one.
	        int	num = 0;
	        for ( int	i=0; i<m_dataList.Length; i++ ) {
		        //	未登録は数えない
		        if ( m_dataList.m_item[ i ].m_seId == Sound.eSe.Invalid ) {
			        continue;
		        }
		        num ++;
	        }
	        return	num;
        }
        /// <summary>
        /// indexから
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public Data GetDataParam(int index)
        {
            for (int i = 0; i < m_dataList.Length; i++)
            {
                if (m_dataList.m_item[i].m_index == index)
                {
                    return m_dataList.m_item[i];
                }
            }
            return null;
        }
        
        public Data GetDataParamByArray(int array_index)
        {
            // Returns the slot at array_index only when it is occupied; an empty slot or an index
            // outside 0 to 15 gives null.
            for (int i = 0; i < m_dataList.Length; i++)
            {
                if ( i == array_index)
                {
                    if (m_dataList.m_item[ i ].m_seId == Sound.eSe.Invalid)
                    {
                        return null;
                    }
                    return m_dataList.m_item[i];
                }
            }
            return null;
        }

    }

    /// <summary>
    /// 使用するボイス一覧格納用
    /// </summary>
    public SelectVoiceData voiceData
    {
        get { return m_selectVoiceData; }
    }

    /// <summary>
    /// 使用するボイス登録用
    /// </summary>
    RegisterVoice m_registerVoiceDataList = new RegisterVoice();
    /// <summary>
    /// Timed voice events, saved under "voice" as time and seId pairs. data() returns the live
    /// list, so items a caller adds to it directly are saved as well.
    /// </summary>
    public class RegisterVoice
    {
        public class Data
        {
            public float m_time;
            public Sound.eSe m_seid;
        }
        private List<Data> m_dataList = new List<Data>();
        public List<Data> data()
        {
            return m_dataList;
        }
        public void clear()
        {
            for (int i=0; i<m_dataList.Count; i++)
            {
                m_dataList.RemoveAt(i);
            }
            m_dataList.Clear();
        }
        public void Add(Data data)
        {
            m_dataList.Add(data);
        }
    }

    /// <summary>
    /// 登録用
    /// </summary>
    public RegisterVoice registerVoice 
    {
        get { return m_registerVoiceDataList; }
    }

    /// <summary>
    /// 使用するアクション登録用
    /// </summary>
    RegisterAction m_registerActionDataList = new RegisterAction();
    /// <summary>
    /// Timed action events, saved under "action" with each eAct value stored as an int.
    /// loaderMusicString casts the int back, so renumbering eAct changes how older files load.
    /// </summary>
    public class RegisterAction
    {
        public class Data
        {
            public float m_time;
            public eAct m_act;
        }
        private List<Data> m_dataList = new List<Data>();
        public List<Data> data()
        {
            return m_dataList;
        }
        public void clear()
        {
            for (int i = 0; i < m_dataList.Count; i++)
            {
                m_dataList.RemoveAt(i);
            }
            m_dataList.Clear();
        }
        public void Add(Data data)
        {
            m_dataList.Add(data);
        }
    }

    /// <summary>
    /// 登録用
    /// </summary>
    public RegisterAction registerAction
    {
        get { return m_registerActionDataList; }
    }

    /// <summary>
    /// Musicファイルリスト
    /// </summary>
    FileList m_fileList = new FileList();
    /// <summary>
    /// Index of saved recordings, written by listSave and read by loaderFileList. An entry's name
    /// and default flag are enough to locate its save file through convEditFileName.
    /// </summary>
    public class FileList
    {
        public static int MAX_SIZE = 50;
        public class Data
        {
            public string m_name;
            public bool m_defaultFlag;
        }
        private List<Data> m_list = new List<Data>();

        public static string JsonHeader() {
            return "mixFileList";
        }
        public static string JsonFileName() {
            return "filename";
        }
        public static string JsonFlagDefault() {
            return "flagDefault";
        }
        /// <summary>
        /// ファイルリスト
        /// </summary>
        /// <returns></returns>
        public List<Data> data()
        {
            return m_list;
        }
        /// <summary>
        /// 登録
        /// </summary>
        /// <param name="data"></param>
        public void Add(Data data)
        {
            // A name already present is not added again, even with a different flag, so the first
            // entry for a name wins.
            bool flag = true;
            for (int i = 0; i < m_list.Count;  i++)
            {
                if (m_list[i].m_name == data.m_name) {
                    flag = false;
                }
            }
            if (flag) {
                m_list.Add(data);
            }
        }
        /// <summary>
        /// 削除
        /// </summary>
        public void clear()
        {
            for (int i = 0; i < m_list.Count; i++)
            {
                m_list.RemoveAt(i);
            }
            m_list.Clear();
        }
    }
    public FileList fileList
    {
        get { return m_fileList; }
    }

    /// <summary>
    /// Created on first use; every caller of MixModeParam.instance shares this one object.
    /// </summary>
    public static MixModeParam instance
    {
        get
        {
            if (g_instance == null)
            {
                g_instance = new MixModeParam();
            }
            return g_instance;
        }
    }

    //============================
    //  一時セーブファイル拡張子設定
    //============================
    private static string EXTENSION = ".mf";

    /// <summary>
    /// This property and the three below forward to selectData fields, so both routes read and
    /// write the same storage.
    /// </summary>
    public string MusicFileName
    {
        set {
            m_selectData.fileName = value;
        }
        get {
            return m_selectData.fileName;
        }
    }

	public int MusicFileIndex
	{
		set
		{
			m_selectData.m_index = value;
		}
		get
		{
			return m_selectData.m_index;
		}
	}

    public string MusicFilePath
    {
        set {
            m_selectData.m_path = value;
        }
        get {
            return m_selectData.m_path;
        }
    }

    public int MusicBpm {
        set {
            m_selectData.m_bpmValue = value;
        }
        get {
            return m_selectData.m_bpmValue;
        }
    }

    /// <summary>
    /// Encodes the text's UTF-16 little-endian bytes as Base64; null and empty strings pass through
    /// unchanged. Example: "A" becomes the bytes 41 00 and then "QQA=".
    /// </summary>
    string CovBase64(string text)
    {
        MyDebugLog.Log("CovBase64:" + text);
        if (text == string.Empty || text == null)
        {
            return text;
        }
        return System.Convert.ToBase64String(System.Text.Encoding.Unicode.GetBytes(text));
    }
    
    /// <summary>
    /// Reverses CovBase64 with the same UTF-16 encoding; null and empty pass through, and text that
    /// is not valid Base64 makes FromBase64String throw a FormatException.
    /// </summary>
    string CovUnicode(string base64)
    {
        MyDebugLog.Log("CovUnicode:" + base64);
        if (base64 == string.Empty || base64 == null)
        {
            return base64;
        }
        return System.Text.Encoding.Unicode.GetString(System.Convert.FromBase64String(base64));
    }

    //===============
    // Common
    //===============
    string editKeyName
    {
        get { return "Mix_" + selectData.fileName; }
    }

    string editFileName
    {
        get { return selectData.fileName; }
    }

    /// <summary>
    /// Default recordings are saved under the Base64 form of their name and all others under the
    /// plain name, so the same name with a different flag points to a different file.
    /// </summary>
    string convEditFileName {
        get { 
            return selectData.defaultSettingFlag ? CovBase64(editFileName) : editFileName;
        }
    }

    // リストキー
    string listKeyName
    {
        get { return "MixFileList"; }
    }

    //================================
    // ファイルパスパーサ
    //================================
    string dataPath()
    {
        // Every file here sits directly in Unity's per-application persistent data folder.
        return Application.persistentDataPath + "/";
    }

    //================================
    // セーブ
    //================================
    public void saveFileData()
    {
        // Top-level JSON object; its keys "music", "selectVoice", "voice" and "action" are the
        // ones loaderMusicString reads back.
        Hashtable jData = new Hashtable();
        
        //====================================
        // Music File名とパス保存
        //====================================
        Hashtable hashString = new Hashtable();

        MyDebugLog.Log("saveFileData");
        MyDebugLog.Log(MusicFilePath);

        // Path, file name and original name are stored Base64-encoded, and loaderMusicString
        // decodes them with CovUnicode.
        string path = CovBase64(MusicFilePath);
        MyDebugLog.Log(path);

        MyDebugLog.Log("json version");
        hashString.Add(SelectData.JsonVersion(), selectData.version);
        MyDebugLog.Log("-json version");
        hashString.Add(SelectData.JsonBpm(), MusicBpm);
        hashString.Add(SelectData.JsonPath(), path );
        hashString.Add(SelectData.JsonFile(), CovBase64(MusicFileName.ToString()));
        hashString.Add(SelectData.JsonOriginalFile(), CovBase64(selectData.originalName));
        hashString.Add(SelectData.JsonFlagDefault(), selectData.defaultSettingFlag);
        hashString.Add(SelectData.JsonFlagAction(), selectData.actionSettingFlag);
        hashString.Add(SelectData.JsonFlagInfo(), selectData.infoSettingFlag);
        hashString.Add(SelectData.JsonFlagBpm(), selectData.bpmSettingFlag);

        ArrayList hashList = new ArrayList();
        hashList.Add(hashString);

        // The music block is written as an array with one element; on load each element is applied
        // in turn, so if there were several the last would win.
        jData.Add(SelectData.JsonHeader(), hashList);

        MyDebugLog.Log( "saveFileData - 1" );

        //====================================
        // ボイスの一覧保存
        //====================================
        ArrayList selectVoice = new ArrayList();

        // Walks slots 0 to Num()-1, which covers every occupied slot only because they are packed
        // at the front. The button name is not saved; loading looks it up again by title.
        for (int i = 0; i < voiceData.Num(); i++)
        {
            SelectVoiceData.Data data = voiceData.GetDataParamByArray(i);
            Hashtable  dataKeyValue = new Hashtable();

            dataKeyValue.Add("index", data.m_index);
            dataKeyValue.Add("seId", (int)data.m_seId);
            dataKeyValue.Add("title", CovBase64( data.m_titleName ));
            selectVoice.Add(dataKeyValue);
        }

        jData.Add("selectVoice", selectVoice);
        MyDebugLog.Log("saveFileData:json voice format");


        //====================================
        // ボイストラック
        //====================================
        ArrayList json_voice = new ArrayList();

        List<RegisterVoice.Data> voice = registerVoice.data();
        for ( int	i=0; i<voice.Count; i++ ) {
            RegisterVoice.Data	data = voice[ i ];

            Hashtable	record = new Hashtable();
            record.Add( "time", data.m_time );
            record.Add("seId", (int)data.m_seid );
            json_voice.Add( record );
        }
        jData.Add( "voice", json_voice );

        MyDebugLog.Log("saveFileData:json action format");

        //====================================
        // 登録されたアクション一覧取得
        //====================================
        ArrayList json_action = new ArrayList();
        
        List<RegisterAction.Data> mixMoveList = registerAction.data();
        for (int i = 0; i < mixMoveList.Count; i++)
        {
            RegisterAction.Data data = mixMoveList[i];
            Hashtable recordMove = new Hashtable();

            recordMove.Add("time", data.m_time);
            recordMove.Add("actId", (int)data.m_act);
            json_action.Add(recordMove);
        }
        jData.Add("action", json_action);
        //===============
        // WriteFile
        //===============
        string jsonData = MiniJSON.JsonEncode(jData);

        MyDebugLog.Log(jsonData);
        MyDebugLog.Log("PATH:" + dataPath() + convEditFileName + EXTENSION);

        // Written as UTF-16 with a byte-order mark, which lets File.ReadAllText in
        // loaderMusicString detect the encoding; an existing file with the same name is
        // overwritten.
        File.WriteAllText(dataPath() + convEditFileName + EXTENSION, jsonData, System.Text.Encoding.Unicode);

        debugPrint();

        //================================
        // 後からリストに追加
        //================================
        FileList.Data listData = new FileList.Data();
        listData.m_name = editFileName;
        listData.m_defaultFlag = selectData.defaultSettingFlag;

        fileList.Add( listData );
        listSave();
    }

    /// <summary>
    /// Rewrites the list file in full from fileList. Entry names are Base64-encoded, and the file's
    /// own name is the Base64 form of listKeyName. It uses File.WriteAllText's default encoding,
    /// unlike the UTF-16 recording files.
    /// </summary>
    public void listSave()
    {
        Hashtable jData = new Hashtable();
        
        //====================================
        // リストを保存
        //====================================
        ArrayList hashList = new ArrayList();
        List<FileList.Data> list = fileList.data();
        for (int i = 0; i < list.Count; i++) {
            FileList.Data data = list[i];
            Hashtable hash = new Hashtable();
            hash.Add(FileList.JsonFileName(), CovBase64(data.m_name) );
            hash.Add(FileList.JsonFlagDefault(), data.m_defaultFlag);
            hashList.Add(hash);
        }
        jData.Add(FileList.JsonHeader(), hashList);

        string jsonData = MiniJSON.JsonEncode(jData);

        File.WriteAllText(dataPath() + CovBase64(listKeyName) + EXTENSION, jsonData);
    }

    public void debugPrint()
    {
    }

    //Mix
    public bool loaderMusicString()
    {
        MyDebugLog.Log("loaderMusicString");
        MyDebugLog.Log(editFileName + "/" + convEditFileName );
        
        // Relies on fileName and defaultSettingFlag already being set, since convEditFileName
        // builds the path from them.
        string loadPath = dataPath() + convEditFileName + EXTENSION;
        
        if (File.Exists(loadPath))
        {
            MyDebugLog.Log(loadPath);
            
            string oldJson = File.ReadAllText(loadPath);
            
            MyDebugLog.Log("loaderMusicString:" + oldJson);

            // An empty file counts as a failed load and leaves all in-memory data as it was.
            if (oldJson == string.Empty) { return false; }

            Hashtable json = MiniJSON.JsonDecode(oldJson) as Hashtable;

            ArrayList hashList = MiniJsonRap.getArrayList(json, SelectData.JsonHeader());

            //====================================
            //  読み込み
            //====================================
            for (int i = 0; i < hashList.Count; i++) {
                Hashtable hash = hashList[i] as Hashtable;

                // These values replace the current selectData, including fileName and
                // defaultSettingFlag, so convEditFileName afterwards reflects the file's contents.
                selectData.version = MiniJsonRap.getInt(hash, SelectData.JsonVersion());
                MusicBpm = MiniJsonRap.getInt(hash, SelectData.JsonBpm());
                MusicFilePath = CovUnicode(MiniJsonRap.getString(hash, SelectData.JsonPath()).ToString());
                MusicFileName = CovUnicode(MiniJsonRap.getString(hash, SelectData.JsonFile()).ToString());
                selectData.originalName = CovUnicode(MiniJsonRap.getString(hash, SelectData.JsonOriginalFile()).ToString());
                selectData.defaultSettingFlag = MiniJsonRap.getBool(hash, SelectData.JsonFlagDefault());
                selectData.actionSettingFlag = MiniJsonRap.getBool(hash, SelectData.JsonFlagAction());
                selectData.infoSettingFlag = MiniJsonRap.getBool(hash, SelectData.JsonFlagInfo());
                selectData.bpmSettingFlag = MiniJsonRap.getBool(hash, SelectData.JsonFlagBpm());
            }
            
            //====================================
            //  ボイス一覧
            //====================================
            voiceData.clear();

            // The voice table was cleared just before this. Entries beyond 16, or whose title the
            // voice loader no longer knows, are dropped by Add.
            ArrayList jsonVoiceList = MiniJsonRap.getArrayList(json, "selectVoice");

            for (int i = 0; i < jsonVoiceList.Count; i++) {
                Hashtable jsonVoiceItem = jsonVoiceList[i] as Hashtable;
                voiceData.Add(
                    (Sound.eSe)MiniJsonRap.getInt(jsonVoiceItem, "seId"),
                    MiniJsonRap.getInt(jsonVoiceItem, "index"),
                    CovUnicode(MiniJsonRap.getString(jsonVoiceItem, "title") )
                );
            }
            
            //====================================
            //  ボイス登録一覧
            //====================================
            registerVoice.clear();

            ArrayList jsonVoice = MiniJsonRap.getArrayList(json, "voice");

            // Each list is cleared before it is refilled, so a load replaces the previous
            // recording's events instead of appending to them.
            for (int i = 0; i < jsonVoice.Count; i++) {
                Hashtable record = jsonVoice[i] as Hashtable;
                RegisterVoice.Data data = new RegisterVoice.Data();
                data.m_time = MiniJsonRap.getFloat(record, "time");
                data.m_seid = (Sound.eSe)MiniJsonRap.getInt(record, "seId");
                registerVoice.Add(data);
            }

            //====================================
            //  アクション登録一覧
            //====================================
            registerAction.clear();

            ArrayList jsonMove = MiniJsonRap.getArrayList(json, "action");

            for (int i = 0; i < jsonMove.Count; i++) {
                Hashtable record = jsonMove[i] as Hashtable;
                RegisterAction.Data data = new RegisterAction.Data();
                data.m_time = MiniJsonRap.getFloat(record, "time");
                data.m_act = (eAct)MiniJsonRap.getInt(record, "actId");

                registerAction.Add(data);
            }
            return true;
        }
        // A missing file returns false and leaves all data unchanged.
        MyDebugLog.LogWarning("Not File " + loadPath );
        return false;
    }
    
    //========================
    // ファイルリスト読み込み
    //========================
    public bool loaderFileList()
    {
        // Same path that listSave writes.
        string loadPath = dataPath() + CovBase64(listKeyName) + EXTENSION;
        MyDebugLog.Log("loaderMusicString");

        if (File.Exists(loadPath))
        {
            string oldJson = File.ReadAllText(loadPath);
            
            MyDebugLog.Log("loaderMusicString:" + oldJson);

            if (oldJson == string.Empty) { return false; }

			Hashtable json = MiniJSON.JsonDecode(oldJson) as Hashtable;

            // The list is cleared only after the file is found and is not empty, so a missing or
            // empty list file leaves the current fileList in place. Names repeated in the file are
            // merged by FileList.Add.
            m_fileList.clear();

            //=====================================
            // リスト取得
            //=====================================
            ArrayList hashList = MiniJsonRap.getArrayList(json, FileList.JsonHeader() );

            for (int i = 0; i < hashList.Count; i++) {
                Hashtable hash = hashList[i] as Hashtable;
                FileList.Data data = new FileList.Data();
                
                data.m_name = CovUnicode( MiniJsonRap.getString(hash, FileList.JsonFileName()) );
                data.m_defaultFlag = MiniJsonRap.getBool(hash, FileList.JsonFlagDefault());
                MyDebugLog.Log(i + ":" + data.m_name );
            	fileList.Add(data);
            }
            return true;
        }
        MyDebugLog.LogWarning("Not File " + loadPath);
        return false;
    }
    /// <summary>
    /// 指定した収録曲を削除
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public bool deleteMusicFile(FileList.Data data)
    {
        // Setting the name and flag first lets loaderMusicString find the file; the load then
        // replaces selectData with the file's values.
        MusicFileName = data.m_name;
        selectData.defaultSettingFlag = data.m_defaultFlag;
        if (loaderMusicString())
        {
            // The path is rebuilt from the freshly loaded name and flag. Only the recording file
            // and the in-memory lists are cleared; the entry in fileList and the list file stay as
            // they are.
            string path = dataPath() + convEditFileName + EXTENSION;
	        MyDebugLog.Log( path );

	        if ( System.IO.File.Exists( path ) ) {
		        System.IO.File.Delete( path );
	        }

            registerVoice.clear();
            registerAction.clear();
            voiceData.clear();
            return true;
        }
        return false;
    }

    public void initDefaultFileCreat()
    {
        // Returns at once when any listed entry already has the default flag, so fileList should
        // be loaded with loaderFileList before this call.
        List<FileList.Data> list = fileList.data();
        for (int i = 0; i < list.Count; i++) {
            FileList.Data data = list[i];
            if ( data.m_defaultFlag ) {
                return;
            }
        }
        //================================
        // フリー収録のデータが入ってなければ
        //================================
        string name = MessageResource.Instance.getMessage(19001);
        selectData.fileName = name;
        selectData.originalName = selectData.fileName;
        selectData.pathName = "dummy_path";
        selectData.bpmValue = 140;
        voiceData.clear();
        registerAction.clear();
        registerVoice.clear();
        // The default flag is set before saving, so the file is written under the Base64 name and
        // the list entry is flagged; the action, info and BPM flags keep their current values.
        selectData.defaultSettingFlag = true;

        MyDebugLog.Log( selectData.fileName );
        // saveFileData also adds the entry to fileList and rewrites the list file, so a later call
        // returns early.
        instance.saveFileData();
    }
}

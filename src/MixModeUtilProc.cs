/*
 * Shortens music titles for display and builds a name not yet used in MixModeParam's file list by
 * appending a counter.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Mixモード ユーティリティ
/// </summary>
public class MixModeUtilProc
{
	static int	MUSIC_TITLE_NAME_LEN = 15;

	/// <summary>
	/// ファイル名を表示用に切り詰める。
	/// </summary>
	/// <param name="filename"></param>
	/// <returns></returns>
	public static string MusicFileConv(string filename)
	{
		// A title over 15 characters keeps its first 15 plus "...", so a 20-character title
		// becomes 18 characters.
		if (filename.Length > MUSIC_TITLE_NAME_LEN)
		{
		    filename = filename.Substring(0, MUSIC_TITLE_NAME_LEN); 
		    filename += "...";
		}
		return filename;
	}
    
    /// <summary>
    /// 番号
    /// </summary>
    /// <param name="titleName"></param>
    /// <returns></returns>
    public static string MusicFileToIndexConv(string titleName)
    {
        string SelectTitle = titleName;
        
        MyDebugLog.Log("SelectTitle:" + SelectTitle);

        int count = 0;
        List<MixModeParam.FileList.Data> list = MixModeParam.instance.fileList.data();
        for (int i = 0; i < list.Count; i++)
        {
            string name = list[i].m_name;
            MyDebugLog.Log(i + ":" + name);

            // Each match raises the counter and restarts the scan. Example: with the list "Song",
            // "Song(1)" and the title "Song", the candidate becomes "Song(1)", then "Song(2)",
            // which matches nothing and is returned.
            if (name == SelectTitle)
            {
                count++;
                SelectTitle = titleName + "(" + count + ")";
                //1個見つけたらあとは被っているのの数を数える
                //リストの要素が変わっていると１つ目の被っているのと違う要素が出るので先頭にすべて戻る。．
                i = -1;
            }
        }
        return SelectTitle;
    }

}

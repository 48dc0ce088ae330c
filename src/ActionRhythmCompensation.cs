/*
 * Loads per-song timing offsets from a text resource of "song,offset" lines into a static list and
 * looks them up by song. load must run before data, and a later load replaces the whole list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

// アクション音ズレ補正パラメータ
public class CompensationParam
{
	public eMusic index;										// 楽曲番号
	public float time;											// 補正時間（-:キーを早める,+:キー操作を遅くする）
}

// アクション音ズレ補正
public class ActionRhyhmCompensation
{
	static List<CompensationParam> g_list = new List<CompensationParam>();

	public static void load()									// 楽曲ファイルローダー
	{
		g_list.Clear();
		TextAsset data = Object.Instantiate(Resources.Load("Parameter/ActionRhythmCompensation", typeof(TextAsset))) as TextAsset;
		string[] lines = data.text.Split('\n');													// 行で分割
		foreach(string line in lines) {
			int pos = line.IndexOf(',');
			if(pos == -1) {															// 空行は無視
				continue;
			}
			CompensationParam param = new CompensationParam();
			// 楽曲番号
			param.index = (eMusic)System.Int32.Parse(line.Substring(0,pos));
			pos+=1; //","による項目分
			// 補正
			string time = line.Substring(pos);
			// Invariant culture makes "0.05" parse the same in every locale, and a trailing
			// carriage return from CRLF files is accepted as whitespace.
			param.time = float.Parse(time, CultureInfo.InvariantCulture);
			pos+=1; //","による項目分
			
			MyDebugLog.Log( param.index + ":" + param.time );
			g_list.Add(param);
		}
		Object.Destroy(data);
	}
	
	public static CompensationParam data(eMusic music_index)							// 指定のパラメータを取得
	{
		// The first matching entry wins; a song with no entry gives null.
		for(int i=0;i<g_list.Count;i++) {
			if(g_list[i].index == music_index) {
				return g_list[i];
			}
		}
		return null;
	}
}

/*
 * Loads the Mix mode voice list from a text resource into a static list and picks voice variants
 * by BPM. Each line holds voice index, default flag, version count, title and button text
 * separated by commas, and lines without a comma are skipped. BpmVersionVoiceIndex maps a base
 * voice index to that index plus a version number chosen from the selected song's BPM.
 */
using UnityEngine;
using System.Collections.Generic;

//Mixモードでのveoceのにリストデータ
public class MixModeVoiceData
{
	public int m_voiceIndex;													//Seregister登録番号
	public bool m_default;														//バージョン分けの対象外 分ける場合は２つのボイスデータの内１つをfalseにする。分けないならtrue
	public int m_bpmVerNum;														//楽曲に合わせて何バージョン用意するか
	public string m_titleName;													//データ探し用にタイトル名 入力前提なので無対応
	public string m_buttonName;													//ボタンに表示する文字
}
//Mixモードで使うボイスリストの処理を行うスクリプト

public class MixModeVoiceLoader
{
	static List<MixModeVoiceData> g_list = new List<MixModeVoiceData>();
	
	public static void load()
	{
		g_list.Clear();
		TextAsset data = Object.Instantiate(Resources.Load("MixMode/VoiceList", typeof(TextAsset))) as TextAsset;
		string[] lines = data.text.Split('\n');													// 行で分割
		foreach(string line in lines) {
			int pos = line.IndexOf(',');
			if(pos == -1) {															// 空行は無視
				continue;
			}
			MixModeVoiceData param = new MixModeVoiceData();
			//ボイスのインデックス
			param.m_voiceIndex = System.Int32.Parse(line.Substring(0,pos));
			pos+=1; //","による項目分
			string def = line.Substring(pos);
			// pos tracks the absolute start of the next field: adding the comma's offset within
			// the remaining text, then 1, moves past that comma.
			pos += def.IndexOf(",");
			param.m_default = (System.Int32.Parse(def.Substring(0,def.IndexOf(","))) > 0)? true : false;
			pos+=1; //","による項目分
			string ver_num = line.Substring(pos);
			pos += ver_num.IndexOf(",");
			param.m_bpmVerNum = System.Int32.Parse(ver_num.Substring(0,ver_num.IndexOf(",")));
			pos+=1; //","による項目分
			string title_name = line.Substring(pos);
			pos += title_name.IndexOf(",");
			param.m_titleName = title_name.Substring(0,title_name.IndexOf(","));
			pos+=1; //","による項目分
			string button_name = line.Substring(pos);
			// The button field is the rest of the line, and each carriage return in it becomes a
			// line break, so "AB\r" turns into "AB\n".
			string[] parts = button_name.Split('\r');
			if(parts.Length > 0)
			{
			 button_name= "";
				for(int i = 0; i<parts.Length; i++)
				{
					button_name += parts[i];
					if(i < parts.Length-1)
						button_name+="\n";
				}
			}
			param.m_buttonName = button_name;
			pos+=1; //","による項目分
			
			g_list.Add(param);
		}
		Object.Destroy(data);
	}
	//メモリ解放用
	public static void clear()
	{
		g_list.Clear();
	}
	//あるものだけ欲しいこともあるので
	public static List<MixModeVoiceData> data()
	{
		// Returns the live list itself, so a later clear or load changes what callers hold.
		return g_list;
	}
	
	public static MixModeVoiceData data(string title) 							// 指定のパラメータを取得
	{
		for(int i=0;i<g_list.Count;i++) {
			if(g_list[i].m_titleName == title) {
				return g_list[i];
			}
		}
		return null;
	}
	//ボイスインデックス無いにあるバージョン番号で合成したボイスインデックスを撮ってくる
	public static int BpmVersionVoiceIndex(int seid)
	{
		// The first entry with this voice index decides; an unknown index is returned unchanged.
		for(int i=0;i<g_list.Count;i++) {
			if(g_list[i].m_voiceIndex == seid) {
				return BpmVersionVoiceIndex(g_list[i]);
			}
		}
		return seid;
	}
	public static int BpmVersionVoiceIndex(MixModeVoiceData data)
	{
		//バージョン数が0以下なら処理は素通し
		if(data.m_bpmVerNum <= 0)
			return data.m_voiceIndex;
		int bpm = MixModeParam.instance.selectData.bpmValue;
		//BPMの範囲をバージョン数で等分し、該当するバージョンを選ぶ
		int min = 100;
		int max = 240;
		int range = max - min;
		// Splits BPM 100..240 evenly. With 2 versions the step is 70, so BPM 150 gives index+0 and
		// 200 gives index+1. BPM 170 matches the first range because both bounds are inclusive,
		// and a BPM outside 100..240 falls through to the base index.
		float step = (float)range / (float)data.m_bpmVerNum;
		MyDebugLog.Log("[value]" + step + "[min]" + min + "[max]" + max);
		for(int i = 0; i < data.m_bpmVerNum; i++)
		{
			float lower = min + step * i;
			float upper = min + step * (i + 1);
			MyDebugLog.Log("[value]" + bpm + "[min]" + lower + "[max]" + upper);
			if(lower <= bpm && upper >= bpm)
			{
				int index = data.m_voiceIndex + i;
				MyDebugLog.Log(step + ":" + data.m_voiceIndex + ">" + index);
				return index;
			}
		}
		return data.m_voiceIndex;
	}
}

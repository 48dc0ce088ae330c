/*
 * Loads lyric cues for a sound from a text resource into a static list that WordsGui reads. Each
 * line holds "time,messageId". Example: "12.5,30" becomes Time 12.5 and MessageID 30. Lines
 * without a comma are skipped, and file order is kept, so times must ascend for the display to
 * work.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class LyricsData
{
	public float Time;
	public			int 	MessageID;
}

public class Lyrics   {
	private static List<LyricsData> lyricsList_ = new List<LyricsData>();
	
	public static void load(string soundName)
  	{
		lyricsList_.Clear();

		string fullPath = "Lyrics/" + soundName;
		
		TextAsset texAsset = Object.Instantiate(Resources.Load(fullPath, typeof(TextAsset))) as TextAsset;
		string fileText = texAsset.text;
		// The text has already been copied out, so the temporary asset can be destroyed before
		// parsing.
		Object.Destroy(texAsset);
		string[] texts = fileText.Split('\n');
		for(int i = 0; i < texts.Length; ++i)
		{
			string text = texts[i];
			int index = text.IndexOf (",");
			
			//置数だけならスルー
			if(index == -1) continue;
			
			float time = float.Parse(text.Substring(0,index), CultureInfo.InvariantCulture);
			int id = int.Parse(text.Substring(index+1));
			LyricsData data = new LyricsData();
			data.Time = time;
			data.MessageID = id;
			
			lyricsList_.Add(data);
		}
	}
	
	public static void clear()
	{
		lyricsList_.Clear();
	}
	
	public static List<LyricsData> getLyricsData()
	{
		return lyricsList_;
	}
}

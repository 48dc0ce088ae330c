using UnityEngine;
using System.Collections.Generic;


public class LightProductionLoader : LoaderBase{

    public enum eTag
    {
    	BiginProd,	//[Prod]
    	TimeMin,		//[Min]
    	TimeMax,		//[Max]
    	Interval,		//[Interval]
    	Anime,		//[Anime]
    	BiginSpotColor,	//[SpotColor]
    	EndSpotColor,		//[/SpotColor]
    	EndProd,		//[/Prod]
    	BiginColor,	//[Color]
    	Intensity,	//[Intensity]
    	RGBA,		//[RGBA]
    	EndColor,		//[/Color]
    	
    	Max,
    }
    
    public static Dictionary<string, eTag> TagDic = new Dictionary<string, eTag>
    {
    	{"Prod", eTag.BiginProd},
    	{"Min", eTag.TimeMin},
    	{"Max", eTag.TimeMax},
    	{"Interval", eTag.Interval},
    	{"Anime", eTag.Anime},
    	{"SpotColor", eTag.BiginSpotColor},
    	{"/SpotColor", eTag.EndSpotColor},
    	{"/Prod", eTag.EndProd},
    	{"Color", eTag.BiginColor},
    	{"Intensity", eTag.Intensity},
    	{"RGBA", eTag.RGBA},
    	{"/Color", eTag.EndColor},
    };
    
    public static string ResourcePath = "Light/";
	
	static List<LightProductionData> dataList_ = new List<LightProductionData>();
	static LightData defaultLight_ = new LightData();

	public static List<LightProductionData> getData()
	{
		return dataList_;
	}
	
	public static LightData getDefaultLight()
	{
		return defaultLight_;
	}

	public static void release()
	{
		dataList_.Clear();
	}
	
	public static void load(string fileName)
	{
		release();
		string fullPath = ResourcePath + fileName;
		TextAsset texAsset = Object.Instantiate(Resources.Load(fullPath,typeof(TextAsset))) as TextAsset;
		// Stripping carriage returns lets files with either line ending split into the same lines.
		string[] texts = texAsset.text.Replace("\r", "").Split('\n');
		LightProductionData lProdData = new LightProductionData();
		
		int index = loadDefaulColorData(texts, ref defaultLight_);
		
		bool bInProd = false;
		bool bInSpotColor = false;
		for(int i = index; i < texts.Length; ++i)
		{
			string text = texts[i];
			if(text.Length <= 0) continue;
			string tag = getTag(text);
			// A tag missing from TagDic throws KeyNotFoundException.
			switch(TagDic[tag])
			{
			case eTag.BiginProd:
				bInProd = false;
				break;
			case eTag.BiginColor:
				bInProd = true;
				bInSpotColor = false;
				break;
			case eTag.BiginSpotColor:
				bInSpotColor = true;
				break;
			}
			if(bInProd == false && bInSpotColor == false)
			{
				switch(TagDic[tag])
				{
				case eTag.TimeMin:
					lProdData.Min = getValueFloat(text);
					break;
				case eTag.TimeMax:
					lProdData.Max = getValueFloat(text);
					break;
				case eTag.Interval:
					lProdData.Interval = getValueFloat(text);
					break;
				case eTag.Anime:
					lProdData.IsAnimation = getValueBool(text);
					break;
				}
			}
			else if(bInSpotColor == true)
			{
				// Jumps to the [/SpotColor] line; the for loop's ++i then resumes after it.
				i = loadSpotColorData(texts,ref lProdData.SpotColors,i);
			}
			else
			{
				// The stored copy keeps its colours, while the working instance's list is cleared
				// for the next section.
				i = loadColorData(texts,ref lProdData.ColorList,i);
				LightProductionData lpData = new LightProductionData();
				lpData.setup(lProdData);
				lProdData.ColorList.Clear();
				dataList_.Add(lpData);
			}
		}
		Object.Destroy(texAsset);
	}
	
	static int loadDefaulColorData(string[] texts, ref LightData defaultLight)
	{
		for(int i = 0; i < 2; ++i)
		{
			string text = texts[i];
			if(text.Length <= 0) continue;
			string tag = getTag(text);
			switch(TagDic[tag])
			{
			case eTag.Intensity:
				defaultLight.Intensity = getValueFloat(text);
				break;
			case eTag.RGBA:
				defaultLight.Color = getValueColor(text);
				break;
			}
		}
		return 2;
	}
	
	static int loadSpotColorData(string[] texts, ref Color[] colors, int index)
	{
		int colorIndex = 0;
		Color color = Color.white;
		for(int i = index; i < texts.Length; ++i)
		{
			string text = texts[i];
			if(text.Length <= 0) continue;
			string tag = getTag(text);
			switch(TagDic[tag])
			{
			case eTag.EndSpotColor:
				return i;
			case eTag.RGBA:
				color = getValueColor(text);
				// Each RGBA fills the next slot; more RGBA lines than the array holds throw
				// IndexOutOfRangeException.
				colors[colorIndex++] = color;
				break;
			}
		}
		Debug.LogError("None Tag EndSpotColor");
		// A missing end tag ends the caller's loop at the end of the file.
		return texts.Length;
	}
	
	static int loadColorData(string[] texts, ref List<LightData> lightList, int index)
	{
		LightData data = new LightData();
		
		
		for(int i = index; i < texts.Length; ++i)
		{
			string text = texts[i];
			if(text.Length <= 0) continue;
			string tag = getTag(text);
			// Returns the [/Prod] index so the caller stores the section and continues after it.
			if(TagDic[tag] == eTag.EndProd)
			{
				return i;
			}
			switch(TagDic[tag])
			{
			case eTag.Intensity:
				data.Intensity = getValueFloat(text);
				break;
			case eTag.RGBA:
				data.Color = getValueColor(text);
				break;
			// Each [/Color] appends a copy, so later lines can overwrite the working LightData
			// without touching stored entries.
			case eTag.EndColor:
				LightData l = new LightData();
				l.setup(data);
				lightList.Add(l);
				break;
			}
		}
		Debug.LogError("None Tag End Prod");
		return texts.Length;
	}

}

/*
 * One timed light production. It holds the active window Min to Max in seconds, the hold time
 * Interval between colour steps, whether spot animation plays, four spot colours, and the colour
 * cycle.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class LightProductionData {
	public float Min;
	public float Max;
	public float Interval;
	public bool IsAnimation;
	public Color[] SpotColors = new Color[4];
	public List<LightData> ColorList = new List<LightData>();
	
	public void setup(LightProductionData source)
	{
		Min = source.Min;
		Max = source.Max;
		Interval = source.Interval;
		IsAnimation = source.IsAnimation;
		for(int i = 0; i < source.SpotColors.Length; ++i)
		{
			SpotColors[i] = source.SpotColors[i];
		}
		
		// Creates new LightData for each colour, so the copy stays intact when the loader clears
		// and reuses its working instance.
		ColorList.Clear();
		foreach(LightData data in source.ColorList)
		{
			LightData l = new LightData();
			l.setup(data);
			ColorList.Add(l);
		}
		
	}
	
}

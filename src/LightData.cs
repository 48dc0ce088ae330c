/*
 * Holds one light colour and intensity; setup copies both values from another instance.
 */
using UnityEngine;

[System.Serializable]
public class LightData {
	public Color Color;
	public float Intensity;
	
	public void setup(LightData source)
	{
		Color = source.Color;
		Intensity = source.Intensity;
	}
}

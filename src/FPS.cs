/*
 * Shows an averaged frames-per-second reading in its GUIText, refreshed every updateInterval
 * seconds and colored red below 10, yellow below 30 and green otherwise. It disables itself when
 * there is no GUIText and survives scene loads.
 */
using UnityEngine;
using System;
 
public class FPS : MonoBehaviour
{
	public  float updateInterval = 0.5f;
	
	private float accum = 0;
	private int frames = 0;
	private float timeleft;
	
	void  Start()
	{
		if( !GetComponent( typeof( GUIText ) ) ) { 
			
			MyDebugLog.Log("UtilityFramesPerSecond needs a GUIText component!"); 
			enabled = false 
				; 
			return; 
		} 
		DontDestroyOnLoad(transform.gameObject);
		timeleft = updateInterval;   
	}
	
	void  Update()
	{
		timeleft -= Time.deltaTime;
		// Sums the per-frame rate scaled by timeScale; the reading is accum/frames over the
		// interval.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		if( timeleft <= 0.0 )
		{
			float fps = accum / frames;
			string format = System.String.Format("{0:F2} FPS\n",fps);
			guiText.text = format;
			if(fps < 10)
				guiText.material.color = Color.red;
			else 
			{
				if(fps < 30)
					guiText.material.color = Color.yellow;
				else
					guiText.material.color = Color.green;        
			}
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
}

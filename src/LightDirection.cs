/*
 * Drives the scene light colour and the stage background colour through the timed light
 * productions loaded by LightProductionLoader. Start finds the tagged scene objects and the
 * background tile material, then launches execute. For each production entry, execute waits for
 * its start time and then runs three coroutines side by side: endCounter, lightColorProc and, when
 * IsAnimation is set, spotColorProc. They share m_lightProData and the bEnd_ flag, and the next
 * entry begins only after endCounter sets bEnd_. In mix mode the list repeats, offset by
 * lastEndTime_.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LightDirection : MonoBehaviour {
    /// <summary>
    /// Seconds each colour fade lasts. It is also the minimum gap to the next entry that still
    /// allows a fade back to the default light.
    /// </summary>
    const float LERP_TIME = 0.1f;
	int m_listCount = 0;
	
	GameObject m_rootObj;
	GameObject m_spotRootObj;
	GameObject m_stageRootObj;
	GameObject m_lightEffectObj;
	LightProductionData m_lightProData;
	LightData	defaultLight_;
	List<LightProductionData> dataList_;
	/// <summary>
	/// Set by endCounter when the current entry's end time passes; the colour and spot loops poll
	/// it to stop.
	/// </summary>
	bool bEnd_ = false;
	Material bgMat_;
	AnimationEventTrigger animeTrigger_;
	
	public float DefaultLightTime = 7.8f;//インターバル明け再生までの時間
	float lastEndTime_ = 0.0f;

	// Use this for initialization
	void Start () {
		dataList_ = LightProductionLoader.getData();
		defaultLight_ = LightProductionLoader.getDefaultLight();
	
		m_rootObj = GameObject.FindGameObjectWithTag("ColorEffectRoot");
		
		m_spotRootObj = GameObject.FindGameObjectWithTag("LightEffectRoot");
		m_lightEffectObj = m_spotRootObj.transform.FindChild("light_Effect1").gameObject;		
		m_lightEffectObj.SetActiveRecursively(false);
		m_spotRootObj.SetActiveRecursively(false);
		
		m_stageRootObj = GameObject.FindGameObjectWithTag("StageRoot");
		Material[] mats = m_stageRootObj.renderer.materials;
		foreach(Material mat in mats)
		{
			// Matched by substring because instanced materials carry a suffix after the asset
			// name.
			if(mat.name.Contains("bg_00_tile"))
			{
				bgMat_ = mat;
				break;
			}
		}
		StartCoroutine(execute());
	}
	
	IEnumerator execute()
	{
		if(ActionManager.mixmode == false)
		{
			GameObject animeObj = null;
			// Outside mix mode, polls each frame until the camera effect object exists. In mix
			// mode animeTrigger_ stays null, so the entry wait below is skipped.
			while(animeObj == null)
			{
				animeObj = GameObject.FindGameObjectWithTag("ActionCameraEffectRoot");
				yield return 0;
			}
			animeTrigger_ = animeObj.GetComponent<AnimationEventTrigger>();
		}
		
		//アイドル登場まで待機
		while(animeTrigger_ != null && animeTrigger_.IsEnter() == false)
		{
			yield return 0;
		}
		
		m_rootObj.light.color = defaultLight_.Color;
		m_rootObj.light.intensity = defaultLight_.Intensity;
		bgMat_.color = defaultLight_.Color;
		
		while(dataList_.Count > m_listCount)
		{
			m_lightProData = dataList_[m_listCount];
			
			// Example: Min 10 and Max 20 with lastEndTime_ 0 run the entry from 10 s to 20 s on
			// the game timer. On a later mix-mode pass with lastEndTime_ 60, the same entry runs
			// from 70 s to 80 s.
			float startTime = m_lightProData.Min + lastEndTime_;
			float endTime = m_lightProData.Max + lastEndTime_;
			
			bEnd_ = false;
			
			while(GlobalActionGameTimer.timeValue < startTime)
			{
				yield return 0;
			}
			
			StartCoroutine(endCounter(endTime));
			StartCoroutine(lightColorProc());
			
			if(m_lightProData.IsAnimation == true)
			{
				StartCoroutine(spotColorProc(endTime));
			}
			
			
			while(bEnd_ == false)
			{
				yield return 0;
			}
			m_listCount++;
			
			// In mix mode, after the last entry the list restarts, with every time measured from
			// that entry's end. Outside mix mode the outer loop exits after the last entry.
			if(ActionManager.mixmode && dataList_.Count <= m_listCount)
			{
				lastEndTime_ = endTime;
				m_listCount = 0;
			}
			
		}
		
	}
	
	IEnumerator endCounter(float endTime)
	{
		while(GlobalActionGameTimer.timeValue < endTime)
		{
			yield return 0;
		}
		
		bEnd_ = true;
	}
	
	IEnumerator lightColorProc()
	{
		// ColorList needs at least one entry, because index 0 is read without a check.
		List<LightData> lightDataList = m_lightProData.ColorList;
		
		int colorIndex = 0;
		LightData lightData = lightDataList[colorIndex];
		
		
		
		while(bEnd_ == false)
		{
			// Each cycle fades to the current colour and holds it for Interval seconds of
			// Time.time, not the game timer. It then steps to the next colour, wrapping to the
			// first, until bEnd_ is set.
			yield return StartCoroutine(lerpDirectionLight(m_rootObj.light.color, lightData.Color,
				m_rootObj.light.intensity, lightData.Intensity));
			if(bEnd_ == false)
			{
				float startTime = Time.time;
				while(Time.time <= startTime+m_lightProData.Interval)
				{
					if(bEnd_ == true)
					{
						break;
					}
					yield return 0;
				}
				colorIndex++;
				if(colorIndex >= lightDataList.Count)
				{
					colorIndex = 0;
				}
				lightData = lightDataList[colorIndex];
			}
		}
		
		//continue next light effect.
		if(dataList_.Count > m_listCount+1)
		{
			float nextTime = dataList_[m_listCount + 1].Min + lastEndTime_;
			if(GlobalActionGameTimer.timeValue + LERP_TIME <= nextTime)
			{
				yield return StartCoroutine(lerpDirectionLight(m_rootObj.light.color, defaultLight_.Color,
				m_rootObj.light.intensity, defaultLight_.Intensity));
			}
		}
		else
		{
			yield return StartCoroutine(lerpDirectionLight(m_rootObj.light.color, defaultLight_.Color,
				m_rootObj.light.intensity, defaultLight_.Intensity));
		}
	}
	
	IEnumerator lerpDirectionLight(Color fromColor, Color toColor, float fromIntensity, float toIntensity)
	{
		Color c = Color.white;
		float startTime = Time.time;
		while(Time.time-startTime < LERP_TIME)
		{
			// Progress is (now − start) / 0.1, so it climbs from 0 toward 1 over LERP_TIME.
			c = Color.Lerp(fromColor, toColor, (Time.time - startTime) / LERP_TIME);
			m_rootObj.light.color = c;
			bgMat_.color = c;
			
			m_rootObj.light.intensity = Mathf.Lerp(fromIntensity, toIntensity, (Time.time - startTime) / LERP_TIME);
			yield return 0;
		}
		// Snaps to the targets, because the last frame inside the loop usually stops short of full
		// progress.
		m_rootObj.light.color = toColor;
		bgMat_.color = toColor;
		m_rootObj.light.intensity = toIntensity;
	}
	
	IEnumerator spotColorProc(float endTime)
	{
		m_spotRootObj.SetActiveRecursively(true);
		m_lightEffectObj.SetActiveRecursively(true);
		
		SkinnedMeshRenderer spotsRend = m_lightEffectObj.GetComponent<SkinnedMeshRenderer>();
		// Material i takes SpotColors[i], so the renderer must not have more materials than
		// SpotColors holds. Editing sharedMaterials changes every renderer that uses them.
		Material[] mats = spotsRend.sharedMaterials;
		for(int i = 0; i < mats.Length; ++i)
		{
			mats[i].color = m_lightProData.SpotColors[i];
		}
		
		
		Animation spotAnime = m_spotRootObj.animation;
		spotAnime.wrapMode = WrapMode.Once;
		spotAnime.Play("Light_Effect_in");
		while(m_spotRootObj.animation.isPlaying == true)
		{
			yield return 0;
			
		}
		// Loops until the out clip's length before endTime, so the out animation finishes near
		// endTime. Example: endTime 20 with a 1.5 s out clip starts it at 18.5.
		spotAnime.wrapMode = WrapMode.ClampForever;
		spotAnime.Play("Light_Effect_Loop");
		
		float outAnimeLength = spotAnime.GetClip("Light_Effect_out").length;
		
		while(GlobalActionGameTimer.timeValue < endTime - outAnimeLength)
		{
			yield return 0;
		}
		
		spotAnime.wrapMode = WrapMode.Once;
		spotAnime.Play("Light_Effect_out");
		// Stops waiting when the clip finishes or bEnd_ is set, then stops the animation and hides
		// the spot objects.
		while(m_spotRootObj.animation.isPlaying == true && bEnd_ == false)
		{
			yield return 0;
		}
		spotAnime.Stop();
		m_spotRootObj.SetActiveRecursively(false);
		m_lightEffectObj.SetActiveRecursively(false);
		
	}
}

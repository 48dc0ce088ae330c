/*
 * Builds a debug page that picks and plays sound effects and BGM from the Sound singleton, and
 * stops them. The selected indices are static, so they keep their values across instances of this
 * page.
 */
using UnityEngine;
using System.Collections;

public class DebugMenuSound : DebugMenuBase
{
	private enum eItem
	{
		SE = 0,
		StopSE,
		BGM,
		StopBGM,

		Max,
	}

	Sound sound_;
	private static int seIndex_ = 0;
	private static int bgmIndex_ = 0;

	//---------------------------------------------------

	private IEnumerator Start()
	{
		yield return StartCoroutine(onStart((int)eItem.Max, "Sound"));

		sound_ = Sound.Instance;
	}

	public override void execute()
	{
		if(sound_ == null){
			return;
		}

		// The SE row both changes seIndex_ and plays on a center press; the same number indexes
		// se_clip for the label and is cast to Sound.eSe for playback.
		varyInt((int)eItem.SE, ref seIndex_, 1, 0, sound_.se_clip.Length-1);
		if(isPressCenterButton((int)eItem.SE)){
			sound_.playSe((Sound.eSe)seIndex_);
		}
		if(isPressCenterButton((int)eItem.StopSE)){
			sound_.stopSe();
		}

		// The BGM row works the same way, with bgm_clip for the label and Sound.eBgm for playback.
		varyInt((int)eItem.BGM, ref bgmIndex_, 1, 0, sound_.bgm_clip.Length-1);
		if(isPressCenterButton((int)eItem.BGM)){
			sound_.playBgm((Sound.eBgm)bgmIndex_, true);
		}
		if(isPressCenterButton((int)eItem.StopBGM)){
			sound_.stopBgm();	
		}
	}

	public override void draw()
	{
		if(sound_ == null){
			return;
		}

		drawItem((int)eItem.SE, "SE  : "+sound_.se_clip[seIndex_].name);
		drawItemCenterOnly((int)eItem.StopSE, "STOP SE");
		drawItem((int)eItem.BGM, "BGM : "+sound_.bgm_clip[bgmIndex_].name);
		drawItemCenterOnly((int)eItem.StopBGM, "STOP BGM");
	}
}

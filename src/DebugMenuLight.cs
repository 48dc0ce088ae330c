/*
 * Builds a debug page that lists the Lights in the scene and toggles the enabled flag of the
 * selected one. Start captures lights_ once with FindObjectsOfType, so lights created later are
 * not listed; index_ selects light_ from that array.
 */
using UnityEngine;
using System.Collections;

public class DebugMenuLight : DebugMenuBase
{
	private enum eItem
	{
		Name = 0,
		Active,

		Max,
	}

	Light[] lights_;
	private int index_;
	private Light light_;

	//---------------------------------------------------

	private IEnumerator Start()
	{
		yield return StartCoroutine(onStart((int)eItem.Max, "Light"));

		lights_ = FindObjectsOfType(typeof(Light)) as Light[];

		if(!isLight()){
			yield break;
		}
		light_ = lights_[index_];
	}

	public override void execute()
	{
		if(!isLight()){
			return;
		}
		// Limits 0 and Length-1 keep lights_[index_] inside the array.
		if(varyInt((int)eItem.Name, ref index_, 1, 0, lights_.Length-1)){
			light_ = lights_[index_];
		}
		if(isPressCenterButton((int)eItem.Active)){
			// light_.light reaches the Light component on the same GameObject, so this flips the
			// selected light itself.
			light_.light.enabled = !light_.light.enabled;
		}
	}

	public override void draw()
	{
		if(!isLight()){
			return;
		}
		drawItem((int)eItem.Name, index_.ToString()+" : "+light_.name);
		drawItemCenterOnly((int)eItem.Active, "Enable : "+light_.light.enabled);
	}
//---------------------------------------------------

	bool isLight()
	{
		// Same guard as the character page: false when the array is null, empty, or the selected
		// entry is null.
		if(lights_ == null){
			return false;
		}
		if(lights_.Length <= 0){
			return false;
		}
		if(lights_[index_] == null){
			return false;
		}
		return true;
	}
}

/*
 * Builds a debug page with one button that loads the additive scene "FPS", or destroys its root
 * object once it is loaded. bLoading_ blocks input while the asynchronous load runs, and whether
 * FPSRoot_ is null decides if the button loads or unloads.
 */
using UnityEngine;
using System.Collections;

public class DebugMenuFPS : DebugMenuBase
{
	private enum eItem
	{
		Load = 0,
		Max,
	}

	private GameObject FPSRoot_;
	private bool bLoading_;

	//---------------------------------------------------

	private IEnumerator Start()
	{
		yield return StartCoroutine(onStart((int)eItem.Max, "FPS"));
	}

	public override void execute()
	{
		if(bLoading_){
			return;
		}
		if(isPressCenterButton((int)eItem.Load)){
			// Unity reports a destroyed object as null, so after Destroy the next press loads the
			// scene again.
			if(FPSRoot_ == null){
				bLoading_ = true;
				StartCoroutine(load());
			}else{
				Destroy(FPSRoot_);
			}
		}
	}

	public override void draw()
	{
		if(FPSRoot_ == null){
			drawItemCenterOnly((int)eItem.Load, bLoading_ ? "Loading" : "Load");
		}else{
			drawItemCenterOnly((int)eItem.Load, "UnLoad");
		}
	}

	IEnumerator load()
	{
		yield return Application.LoadLevelAdditiveAsync("FPS");
		// The root is looked up by name only after the asynchronous load has finished.
		FPSRoot_ = GameObject.Find("FPSRoot");

		bLoading_ = false;
	}
}

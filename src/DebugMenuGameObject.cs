/*
 * Builds a debug page that finds a scene object by a typed name, toggles its active state, and
 * hands it to the DebugMenuVector3 pages among its children. Start collects those child pages
 * once, and each Find press passes the result to every one of them through setVec3Obj, or null
 * when no object matched.
 */
using UnityEngine;
using System.Collections;

public class DebugMenuGameObject : DebugMenuBase
{
	private enum eItem
	{
		Name = 0,
		Find,
		Active,

		Max,
	}

	private GameObject currentObj_;
	private string name_ = string.Empty;
	private DebugMenuVector3[] dmVecs_;

	//---------------------------------------------------

	private IEnumerator Start()
	{
		yield return StartCoroutine(onStart((int)eItem.Max, "GameObject"));

		// vec3 Get.
		dmVecs_ = GetComponentsInChildren<DebugMenuVector3>();
	}

	public override void execute()
	{
		varyString((int)eItem.Name, ref name_);
		if(isPressCenterButton((int)eItem.Find)){
			// GameObject.Find only returns active objects, so an object deactivated here cannot be
			// found again by name; a null result also clears the target of the child pages.
			currentObj_ = GameObject.Find(name_);
			setVec3Obj(currentObj_); // vec3 Set.
		}
		if(currentObj_ == null){
			return;
		}
		if(isPressCenterButton((int)eItem.Active)){
			// SetActiveRecursively applies the new state to the object and all of its children.
			currentObj_.SetActiveRecursively(!currentObj_.active);
		}
	}

	public override void draw()
	{
		drawItemCenterOnly((int)eItem.Name, string.Empty, eItemType.TextField);
		drawItemCenterOnly((int)eItem.Find, "Find");
		if(currentObj_ == null){
			return;
		}
		drawItemCenterOnly((int)eItem.Active, "Active : "+currentObj_.active);
	}
//---------------------------------------------------

	private void setVec3Obj(GameObject obj)
	{
		// Returns early if Find is pressed before Start has filled dmVecs_.
		if(dmVecs_ == null){
			return;
		}
		foreach(DebugMenuVector3 vec3 in dmVecs_){	
			vec3.setGameObject(obj);
		}
	}
}

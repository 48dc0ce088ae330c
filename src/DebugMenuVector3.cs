/*
 * Builds a debug page that edits the position, rotation or scale of a target object, chosen by
 * MenuType, which also names the page. The target comes from setGameObject, which also records the
 * current value for Reset. Each frame execute reads the vector, lets the X, Y and Z rows change it
 * by Vary, and writes it back; getParam and setParam use the same mapping for each type.
 */
using UnityEngine;
using System.Collections;

public class DebugMenuVector3 : DebugMenuBase
{
	private enum eItem
	{
		X = 0,
		Y,
		Z,

		/// <summary>
		/// X, Y and Z fill three consecutive rows from 0, which drawItemVec3 and varyVec3 count up
		/// from X.
		/// </summary>
		Reset,
		Zero,

		Max,
	}
	public enum eType
	{
		Position = 0,
		Rotation,
		Scale,
	}
	public eType MenuType;

	private GameObject targetObj_;
	private Vector3 initParam_ = Vector3.zero;

	/// <summary>
	/// Amount passed to varyFloat for each axis.
	/// </summary>
	public float Vary = 0.01f;

	//---------------------------------------------------

	private IEnumerator Start()
	{
		yield return StartCoroutine(onStart((int)eItem.Max, MenuType.ToString()));
	}

	public override void execute()
	{
		if(targetObj_ == null){
			return;
		}
		var vec = getParam(targetObj_);
		vec = varyVec3(eItem.X, vec, Vary);
		// The vector is written back every frame, even when no axis changed.
		setParam(targetObj_, vec);
		if(isPressCenterButton((int)eItem.Reset)){
			// Reset restores the value recorded in setGameObject, not the value from when the
			// scene started.
			setParam(targetObj_, initParam_);
		}
		if(isPressCenterButton((int)eItem.Zero)){
			setParam(targetObj_, Vector3.zero);
		}
	}

	public override void draw()
	{
		if(targetObj_ == null){
			return;
		}
		var vec = getParam(targetObj_);
		drawItemVec3(eItem.X, vec);
		drawItemCenterOnly((int)eItem.Reset, "Reset");
		drawItemCenterOnly((int)eItem.Zero, "Zero");
	}
//---------------------------------------------------

	public void setGameObject(GameObject obj)
	{
		targetObj_ = obj;
		// The value recorded here is what Reset later restores.
		initParam_ = getParam(targetObj_);
	}

	void drawItemVec3(eItem item, Vector3 vec3)
	{
		int i = (int)item;
		drawItem(i+0, "X : "+vec3.x);
		drawItem(i+1, "Y : "+vec3.y);
		drawItem(i+2, "Z : "+vec3.z);
	}

	Vector3 varyVec3(eItem item, Vector3 vec3, float vary)
	{
		float x = vec3.x;
		float y = vec3.y;
		float z = vec3.z;
		int i = (int)item;

		// Each axis has limits of -1000 and 1000.
		if(varyFloat(i+0, ref x, vary, -1000f, 1000f)){
			vec3.x = x;
		}
		if(varyFloat(i+1, ref y, vary, -1000f, 1000f)){
			vec3.y = y;
		}
		if(varyFloat(i+2, ref z, vary, -1000f, 1000f)){
			vec3.z = z;
		}
		return vec3;
	}

	Vector3 getParam(GameObject obj)
	{
		switch(MenuType){
		case eType.Position:
			// Position is read in world space, while rotation and scale use the local values.
			return obj.transform.position;
		case eType.Rotation:
			return obj.transform.localEulerAngles;
		case eType.Scale:
			return obj.transform.localScale;
		}
		return Vector3.zero;
	}

	void setParam(GameObject obj, Vector3 param)
	{
		switch(MenuType){
		case eType.Position:
			obj.transform.position = param;
			break;
		case eType.Rotation:
			obj.transform.localEulerAngles = param;
			break;
		case eType.Scale:
			obj.transform.localScale = param;
			break;
		}
	}
}

/*
 * Base component that caches assets from Resources in an indexed list and instantiates them as its
 * own children. Subclasses call loadObject in a fixed order so the indices keep their meaning,
 * then call instantiateObject by index. Each instantiation also routes the clicks of every
 * UIButton under this holder to a "button" message on this object.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadObjectsHolder : MonoBehaviour {

	protected List<Object> loaded_objects = new List<Object>();


	public void clearLoadedObjects() {
		loaded_objects.Clear();
	}
	/// <summary>
	/// Assets that Resources.Load cannot find are skipped without a placeholder, so each one
	/// missing shifts the index of everything loaded after it.
	/// </summary>
	protected void loadObject(string name, System.Type type) {
        Object obj = Resources.Load(name, type);
        if (obj == null) {
            return;
        }
		loaded_objects.Add(Resources.Load(name, type));
	}

	protected GameObject instantiateObject(int index) {
		return instantiateObject(index, true);
	}
	protected GameObject instantiateObject(int index, bool clear_local_transform) {
		// An index past the end returns null, which callers have to check.
		if (loaded_objects.Count <= index) {
			return null;
		}
		
		GameObject obj = (GameObject)Instantiate(loaded_objects[index]);
		
		Vector3	local_pos = obj.transform.localPosition;
		Quaternion local_rot = obj.transform.localRotation;
		Vector3	local_scl = obj.transform.localScale;
		
		obj.transform.parent = transform;
		obj.name = loaded_objects[index].name;
		if (clear_local_transform == true) {
			Utility.clearLocalTransform(obj.transform);
		}else {
			obj.transform.localPosition = local_pos;
			obj.transform.localRotation = local_rot;
			obj.transform.localScale = local_scl;
		}

		// ボタンイベント
		{
			UIButton[]	components = gameObject.GetComponentsInChildren<UIButton>();
			foreach(UIButton cmp in components) {
				UIButtonMessage buttonMessage = cmp.gameObject.GetComponent<UIButtonMessage>();
				if (buttonMessage == null) {
					buttonMessage = cmp.gameObject.AddComponent<UIButtonMessage>();
				}
				buttonMessage.target = this.gameObject;
				buttonMessage.functionName = "button";
			}
		}

		return obj;
	}
}

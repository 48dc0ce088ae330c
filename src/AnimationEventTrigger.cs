/*
 * Records in a flag, once an animation event calls OnEventEnter, what IsEnter reports; nothing
 * here clears it.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
[AddComponentMenu("PPPH Scripts/Animation/EventTrigger")]
public class AnimationEventTrigger : MonoBehaviour {

	private bool bEnter = false;
	
	public void OnEventEnter() { this.bEnter = true; }
	public bool IsEnter() { return this.bEnter; }
}

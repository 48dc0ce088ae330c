/*
 * Holds a character and its two hand-held sticks. setupStick takes the first child of the LeftHand
 * and RightHand transforms, searching inactive objects too, and stops once both are set.
 */
using UnityEngine;

public class DebugMenuCharaData {
	public GameObject Chara;
	public GameObject LStick;
	public GameObject RStick;
	
	public void setupStick()
	{
		Transform[] ts = Chara.transform.GetComponentsInChildren<Transform>(true);
		foreach( Transform t in ts  )	{
			if( t.name == "LeftHand" ) {
				LStick = t.GetChild(0).gameObject;
				if( RStick != null ) break;
			} else if( t.name == "RightHand" ) {
				RStick = t.GetChild(0).gameObject;
				if( LStick != null ) break;
			}
		}
	}
}

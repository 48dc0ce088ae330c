/*
 * Scene singleton that maps abstract sound roles to the Sound.eSe clips set in the inspector. The
 * first instance to wake builds the lookup; any later instance removes its own component.
 */
using UnityEngine;
using System.Collections.Generic;

public class SEConfig : MonoBehaviour {
	private	static SEConfig	instance = null;
	public static SEConfig Instance { get { return instance; } }

	public enum eSeType
	{
		Decide,
		Cancel,
	};
	[System.Serializable]
	public class SEInfo
	{
		public eSeType		Type;
		public Sound.eSe	Clip;
	}

	public SEInfo[] SeInfos;

	private Dictionary<eSeType, Sound.eSe> seDic_ = new Dictionary<eSeType,Sound.eSe>(); 

	// Use this for initialization
	void Awake () {
		if( instance == null ) {
			instance = this;
			setup();
		}else {
			Destroy(this);
			return;
		}
	}

	private void setup()
	{
		foreach( SEInfo info in SeInfos ) {
			seDic_[info.Type] = info.Clip;
		}
	}

	public Sound.eSe getSE( eSeType type )
	{
		if( !seDic_.ContainsKey( type ) ) {
			Debug.LogError("Not Contains Key : " + type);
			// An unmapped type logs an error and falls back to SE100 rather than throwing.
			return Sound.eSe.SE100;
		}

		return seDic_[ type ];
	}
}

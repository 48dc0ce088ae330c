/*
 * Plays short success effects from two fixed pools: four rings for touch commands and four arrows
 * for flicks. Start creates all eight hidden under the ActionGuiEnterRoot object. StartAnimation
 * starts the first inactive entry of the matching pool. Each Update, any entry whose animation has
 * ended hides itself, which returns it to the pool. When all four entries of a pool are busy, the
 * request is dropped.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
// 結果の際のリングのエフェクト.
public class ActResultRing {
	private GameObject m_obj;
	public GameObject gameobj {
		get { return(m_obj); }
		set { m_obj = value; }
	}
	public void active( bool b ) {
		m_obj.SetActiveRecursively( b );
	}
	/// <summary>
	/// Polled every frame by ResultRingMng; hides the object once its animation stops, which frees
	/// the entry.
	/// </summary>
	public void update() {
		if( m_obj.active ) {
			if( m_obj.animation.isPlaying == false ) {
				m_obj.SetActiveRecursively( false );
			}
		}
	}
	public void start() {
		active( true );
		m_obj.animation.Play();
		// Sampling frame 0 poses the object at the start of the clip right away, even if an
		// earlier play left it mid-clip.
		m_obj.SampleAnimation( m_obj.animation.clip , 0 );
	}
	public void start( string anim_name ) {
		MyDebugLog.Log( anim_name );
		active( true );
		m_obj.animation.Play( anim_name );
		m_obj.SampleAnimation( m_obj.animation.GetClip( anim_name ) , 0 );
	}
	public bool IsActive() {
		return( m_obj.active );
	}
}


public class ResultRingMng : MonoBehaviour {

	private UnityEngine.Object m_successRingResouce;	// ミニサクセスリングリソース
	private UnityEngine.Object m_successArrowResouce;	// サクセス矢印リソース
	private List<ActResultRing> m_listObj = new List<ActResultRing>();
	private List<ActResultRing> m_arrowListObj = new List<ActResultRing>();

	/// <summary>
	/// Size of each pool, so at most four rings and four arrows show at once.
	/// </summary>
	private const int LIST_MAX = 4;

	public ResultRingMng() {
	
	}
	private void OnDisable() {
	}
	private void Start() {
		m_successRingResouce = Resources.Load("Models/Obj/Prefab/Success_ring");
		m_successArrowResouce = Resources.Load("Models/Obj/Prefab/Success_ring_flic");


		GameObject root = GameObject.FindGameObjectWithTag( "ActionGuiEnterRoot" );
		for( int i = 0 ; i < LIST_MAX ; i++ ) {
			ActResultRing actResultRing = new ActResultRing();
			actResultRing.gameobj = (GameObject)Instantiate(m_successRingResouce);
			Vector3 scale = actResultRing.gameobj.transform.localScale;
			Quaternion rot = actResultRing.gameobj.transform.localRotation;
			Vector3 pos = actResultRing.gameobj.transform.localPosition;
			actResultRing.gameobj.transform.parent = root.transform;
			actResultRing.gameobj.transform.localPosition = pos;
			actResultRing.gameobj.transform.localScale = scale;
			actResultRing.gameobj.transform.localRotation = rot;
			actResultRing.gameobj.animation.Stop();
			actResultRing.active( false );
			m_listObj.Add( actResultRing );
		}
		for( int i = 0 ; i < LIST_MAX ; i++ ) {
			ActResultRing actResultRing = new ActResultRing();
			actResultRing.gameobj = (GameObject)Instantiate(m_successArrowResouce);
			Vector3 pos = actResultRing.gameobj.transform.localPosition;
			Vector3 scale = actResultRing.gameobj.transform.localScale;
			Quaternion rot = actResultRing.gameobj.transform.localRotation;
			actResultRing.gameobj.transform.parent = root.transform;
			actResultRing.gameobj.transform.localPosition = pos;
			actResultRing.gameobj.transform.localRotation = rot;
			actResultRing.gameobj.transform.localScale = scale;
			actResultRing.active( false );
			m_arrowListObj.Add( actResultRing );
		}
	}

	private void Update() {
		for( int i = 0 ; i < m_listObj.Count ; i++ ) {
			m_listObj[i].update();
		}
		for( int i = 0 ; i < m_arrowListObj.Count ; i++ ) {
			m_arrowListObj[i].update();
		}
	}

	/// <summary>
	/// Touch and Hold_Touch share the ring pool; commands not listed here start nothing.
	/// </summary>
	public void StartAnimation( ActionTypes.Command type ) {
		switch( type ) {
		case ActionTypes.Command.Touch:
		case ActionTypes.Command.Hold_Touch:
			for( int i = 0 ; i < m_listObj.Count ; i++ ) {
				ActResultRing actResultRing = m_listObj[i];
				// Busy entries are skipped and the loop breaks after the first start, so one call
				// uses at most one entry.
				if( actResultRing.IsActive() == true ) { continue; }

				actResultRing.start();
				break;
			}
			break;
		case ActionTypes.Command.Flick_U:
		case ActionTypes.Command.Flick_D:
		case ActionTypes.Command.Flick_L:
		case ActionTypes.Command.Flick_R:
			// Indexed by the command's numeric value with an empty entry 0, so Flick_U, Flick_D,
			// Flick_L and Flick_R must have the values 1 to 4 to get their matching clips.
			string[] names = {
								string.Empty,
								"Success_Effect_FlicUp",
								"Success_Effect_Flicdown",
								"Success_Effect_FlicLeft",
								"Success_Effect_FlicRight"
							
							};
			for( int i = 0 ; i < m_arrowListObj.Count ; i++ ) {
				ActResultRing actResultRing = m_arrowListObj[i];
				if( actResultRing.IsActive() == true ) { continue; }

				actResultRing.start( names[(int)type] );
				break;
			}
			break;
		}
	}
}

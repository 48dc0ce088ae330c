/*
 * Sets the texture of every object tagged CyalumeRenderer to the given colour index (Blue 0, Green
 * 1, Orange 2), using trail_textures for objects whose name contains "Trail" and textures for all
 * others.
 */
using UnityEngine;

/// <summary>
/// サイリューム色変更
/// </summary>
public class CyalumeColor : MonoBehaviour
{
	public const int Blue = 0;
	public const int Green = 1;
	public const int Orange = 2;

	private GameObject[] objs;
	[SerializeField]
	private Texture[] textures;
	[SerializeField]
	private Texture[] trail_textures;

	private static CyalumeColor instance = null;
	public static CyalumeColor Instance
	{
		get	{ return instance;	}
	}

	/// <summary>
	/// Awake
	/// </summary>
	private void Awake()
	{
		if( instance == null ) {
			instance = this;
		}else{
			Destroy( this );
			return;
		}
	}

	/// <summary>
	/// 色設定
	/// </summary>
	public void setColor( int color_index )
	{
		if( objs == null ) {
			// Found once and cached, so objects tagged later are not changed.
			objs = GameObject.FindGameObjectsWithTag( "CyalumeRenderer" );
		}
		foreach( GameObject obj in objs ) {
			if( !obj.name.Contains( "Trail" ) ) {
				// The shared material is changed, which affects every renderer that uses it.
				obj.renderer.sharedMaterial.SetTexture( "_MainTex", textures[ color_index ] );
			}else{
				obj.renderer.sharedMaterial.SetTexture( "_MainTex", trail_textures[ color_index ] );
			}
		}
	}
}

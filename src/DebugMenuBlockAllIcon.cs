/*
 * Debug menu page for the BlockAllIcon instance: left and right buttons on the first row call
 * block(false) and block(true), and the second row moves it along Z.
 */
using System.Collections;
using UnityEngine;

public class DebugMenuBlockAllIcon : DebugMenuBase {
	private enum eItem {
		RefCount		,
		PosZ			,
		Max				,
	}

	private BlockAllIcon block_;

	private IEnumerator Start()
	{
		yield return StartCoroutine( onStart( (int)eItem.Max, "Block" ) );
		
		block_ = BlockAllIcon.Instance;
	}

	public override void execute()
	{
		// block_ stays null until Start has run, or if no instance existed at that time.
		if( block_ == null ) return;

		if( isPressLeftButton( (int)eItem.RefCount ) )	{
			block_.block( false );
		}
		if( isPressRightButton( (int)eItem.RefCount ) )	{
			block_.block( true );
		}

		
		Vector3 v = block_.transform.position;
		if( varyFloat( (int)eItem.PosZ, ref v.z, 0.01f, -10f, 10f ) )	{
			block_.setPos( v );
		}
	}
	
	public override void draw()
	{
		if( block_ == null ) return;

		drawItem( (int)eItem.RefCount, block_.getRefCnt() );
		drawItem( (int)eItem.PosZ, block_.transform.position.z.ToString() );
	}
}

/*
 * Debug menu page with a single row: pressing its center button flips ActionManager.mixmode, and
 * the row shows the current value.
 */
using System.Collections;
using UnityEngine;

public class DebugMenuActionMng : DebugMenuBase {
	private enum eItem {
		MixMode			,
		Max				,
	}

	private IEnumerator Start()
	{
		yield return StartCoroutine( onStart( (int)eItem.Max, "ActionMng" ) );
	}

	public override void execute()
	{
		if( isPressCenterButton( (int)eItem.MixMode ) )	{
			ActionManager.mixmode = !ActionManager.mixmode;
		}
	}

	public override void draw()
	{
		drawItemCenterOnly( (int)eItem.MixMode, "MixMode : " + ActionManager.mixmode );
	}
}

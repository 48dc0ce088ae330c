/*
 * Phase that pauses the game timer on start and keeps the base end behaviour; it sets no next
 * phase itself.
 */
using UnityEngine;

public class MixModePahseSaveExit : PhaseBase 
{
	public override Kind GetKind()
	{
		return Kind.MixMode_SaveExit;
	}
	
	public override void start()
	{
		MyDebugLog.Log("start Phase:SaveExit");
		GlobalActionGameTimer.pause(true);
	}
	
	public override void end()
	{
		base.end();
	}
}

/*
 * Pause menu phase. start halts the game timer, Unity's time scale and the BGM, and end restores
 * all three after the base end. A zero timeScale also freezes Time.time, which the light fades
 * rely on.
 */
using UnityEngine;

public class PhaseMenu : PhaseBase
{
	
	public override Kind GetKind()
	{
		return Kind.Menu;
	}
	
	public override void start()
	{
		MyDebugLog.Log("start Phase:Menu");
		GlobalActionGameTimer.pause(true);
		Time.timeScale = 0;
		Sound.Instance.pauseBgm(true);
	}
	
	public override void end()
	{
		base.end();
		GlobalActionGameTimer.pause(false);
		Time.timeScale = 1;
		Sound.Instance.pauseBgm(false);
	}
}

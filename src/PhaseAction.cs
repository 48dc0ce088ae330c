/*
 * Play phase. start plays the idol animation, or the mix-mode screen animation, swaps the idol
 * mesh shader and reads the song length. It then starts the coroutine that waits for play to end.
 * Normal play moves to Result once the timer passes the length and pause is off. Mix mode waits
 * for the mix sound and every pause flag, then moves to ResultSuccess for Play type or
 * MixMode_SaveExit otherwise. OnGUI offers debug buttons that force a Result.
 */
using UnityEngine;
using System.Collections;

public class PhaseAction : PhaseBase
{
	GameObject m_idolObj;
	
	private float endTime_;
	
	public override Kind GetKind()
	{
		return Kind.Action;
	}
	
	public override void updata()
	{
	}
	
	public override void start()
	{
		if(m_idolObj == null)
		{
			 m_idolObj = GameObject.FindGameObjectWithTag("ActionGuiIdolRoot");
		}
		
		if(m_idolObj)
		{
	
			string animeName = string.Empty;
			if(ActionManager.mixmode == false)
			{
				// Two-digit format: selectIndex 3 gives "game_IdolSilhouette03_anim".
				animeName = string.Format("game_IdolSilhouette{0:00}_anim", ActionManager.selectIndex);
			}
			else
			{
				//mixmode
				animeName = "game_remixmode_screen";
			}
			
			m_idolObj.animation.Play(animeName);
			
			//materialのshaderをどうにかする
			SkinnedMeshRenderer mesh = m_idolObj.GetComponentInChildren<SkinnedMeshRenderer>();
			if(mesh)
			{
				// Renderer.materials gives this renderer its own material instances, so the shader
				// change does not reach other users of the shared materials.
				for(int i = 0; i < mesh.materials.Length; ++i)
				{
					mesh.materials[i].shader = Shader.Find("Unlit/Additive Colored QueueCustom");
				}
			}
		}
		
		
		endTime_ = ActionLoader.getLength();
		
		if(ActionManager.mixmode)
		{
			StartCoroutine(stateMixModePlaying());
		}
		else
		{
			StartCoroutine(statePlaying());
		}
	}
	
	IEnumerator statePlaying()
	{
		// Uses <=, so with a length of 90 the phase ends on the first frame the timer exceeds 90,
		// after any pause is lifted.
		while(GlobalActionGameTimer.timeValue <= endTime_)
		{
			yield return 0;
		}
		//ポーズ中なら戻るな
		while(ActionManager.pause == true)
		{
			yield return 0;
		}
		NextPhase(Kind.Result);
		finish();
	
	}
	
	
	IEnumerator stateMixModePlaying()
	{
		while(MixModeSound.instance.isPlaying() == true || ActionManager.pause == true || GlobalActionGameTimer.g_pause == true)
		{
			yield return 0;
		}
		
		MixModeSound.instance.stop();
		
		
		//mixmodeなら成功判定にいく
		if(ActionManager.mixmodeType == ActionManager.eMixModeType.Play)
		{
			NextPhase(Kind.ResultSuccess);
		}
		else
		{
			NextPhase(Kind.MixMode_SaveExit);
		}
		finish();
	}
	
	void OnGUI()
	{
		if(m_debugOnGui == false) 
		{
			return;
		}
		GameObject gui = GameObject.FindGameObjectWithTag("ActionGuiRoot");
		if(gui)
		{
			if(GUI.Button(new Rect(400, 10, 150, 50 ), "Success End"))
			{
				// Debug buttons push tension to an extreme (+100 or −100) before jumping to
				// Result.
				TensionProc tens = gui.GetComponentInChildren<TensionProc>();
				if(tens)
				{
					tens.DebugAdd(100f);
				}
				NextPhase(Kind.Result);
				finish();
			}
			if(GUI.Button(new Rect(400, 60, 150, 50 ), "Failure End"))
			{
				TensionProc tens = gui.GetComponentInChildren<TensionProc>();
				if(tens)
				{
					tens.DebugAdd(-100f);
				}
				NextPhase(Kind.Result);
				finish();
			}
			
		}
	}
}

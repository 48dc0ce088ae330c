/*
 * Runs the action game as a chain of phase components. Start attaches one component per phase to
 * this GameObject and starts the first phase. Each frame, Update calls updata() on the current
 * phase. Once that phase reports IsEnd(), Update ends and resets it, then starts whichever phase
 * was last stored through nextPhase. Phases are looked up by casting PhaseBase.Kind to an int
 * index into m_phase, so the Add order in Start must match the Kind values.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * アクション進行管理
 */
public class ActionPhaseMng : MonoBehaviour
{
	/// <summary>
	/// Set by the first component to wake and read through instatnce.
	/// </summary>
	private static ActionPhaseMng g_instatnce = null;
	
	private List<PhaseBase> m_phase = new List<PhaseBase>();

	
	/// <summary>
	/// The setter stores the target and calls finish() on the running phase. The actual switch
	/// happens in Update, only after that phase's IsEnd() returns true.
	/// </summary>
	public PhaseBase.Kind nextPhase
	{
		get{ return m_nextPhaseKind;}
		set{
			m_nextPhaseKind = value;
			if(m_currentPhaseKind != PhaseBase.Kind.Invalid)
			{
				PhaseBase phase = m_phase[(int)m_currentPhaseKind];
				if(phase){
					phase.finish();
				}
			}
		}
	}
	
	public bool finishEnable
	{
		get{return m_finish;}
		set{m_finish = value;}
	}
	
	PhaseBase.Kind m_currentPhaseKind = PhaseBase.Kind.Invalid;
	PhaseBase.Kind m_nextPhaseKind;
	
	bool m_finish;
	
	
	public static ActionPhaseMng instatnce{
		get {return g_instatnce;}
	}
	
	void Awake(){
		// A second manager destroys only its own component, not its GameObject, and keeps the
		// first instance registered.
		if(g_instatnce == null){
			g_instatnce = this;
		}else{
			Destroy(this);
			return;
		}
	}

	// Use this for initialization
	void Start () 
	{
		m_phase.Add (gameObject.AddComponent<PhaseStart>());
		m_phase.Add (gameObject.AddComponent<PhaseAction>());
		m_phase.Add (gameObject.AddComponent<PhaseResult>());
		m_phase.Add (gameObject.AddComponent<PhaseResultSuccess>());
		m_phase.Add (gameObject.AddComponent<PhaseResultFailure>());
		m_phase.Add (gameObject.AddComponent<PhaseResultEnd>());
		m_phase.Add (gameObject.AddComponent<PhaseMenu>());
		
		m_phase.Add (gameObject.AddComponent<MixModePahseSaveExit>());
		m_phase.Add (gameObject.AddComponent<MixModePhaseInfo>());
		
		// In mix mode outside Play type, a missing MixModeParam or an info flag that is already
		// set both lead to Start. Only a present MixModeParam with infoSettingFlag false opens
		// MixMode_Info first.
		if(ActionManager.mixmode == true && ActionManager.mixmodeType != ActionManager.eMixModeType.Play)
		{
			//mixmodeは情報が設定されていない場合遷移
			if(MixModeParam.instance != null && MixModeParam.instance.selectData.infoSettingFlag == false)
			{
				m_currentPhaseKind = PhaseBase.Kind.MixMode_Info;
			}
			else
			{
				m_currentPhaseKind = PhaseBase.Kind.Start;
			}
		}
		else
		{
			m_currentPhaseKind = PhaseBase.Kind.Start;
		}
		
		PhaseBase phase = m_phase[(int)m_currentPhaseKind];
		if(phase){
			phase.start();
		}
		
		finishEnable = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		int cur = (int)m_currentPhaseKind;
		// Skips the frame when the current kind casts to an index beyond the nine phases added in
		// Start.
		if(m_phase.Count <= cur ) 
		{
			return;
		}
		
		PhaseBase phase = m_phase[cur];
		if(phase)
		{
			phase.updata();
			
			// Order matters: end and reset the finished phase before starting the next one, so the
			// next phase begins from a clean state.
			if(phase.IsEnd()){
				phase.end();
				phase.reset();
				m_currentPhaseKind = m_nextPhaseKind;
				
				PhaseBase nextPhase = this.m_phase[(int)m_currentPhaseKind];
				if(nextPhase){
					nextPhase.start();
				}
			}
		}
	}
	
	/// <summary>
	/// Returns the running phase's own GetKind(), or Invalid before Start picks a phase or when the
	/// slot holds no component.
	/// </summary>
	public PhaseBase.Kind Type()
	{
		if(m_currentPhaseKind != PhaseBase.Kind.Invalid)
		{
			int cur = (int)m_currentPhaseKind;
			PhaseBase currentPhase = this.m_phase[cur];
			if(currentPhase)
			{
				return currentPhase.GetKind();
			}
		}
		return PhaseBase.Kind.Invalid;
	}
}

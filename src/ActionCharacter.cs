/*
 * Drives a row of crowd character models that play cheer animations in time with a shared game
 * clock. ActionCharacter, a single-instance MonoBehaviour, clones a prefab into one Character per
 * configured head count. Each frame during the action phase, it reads either the loaded action
 * data or the mix-mode registered actions. When an entry's time is at or before
 * GlobalActionGameTimer.timeValue, it plays that action's clip on every character. Character wraps
 * one model's legacy Animation component and scales playback by BPM/120. GlobalActionGameTimer
 * must be cleared first and then updated each frame; time spent paused is subtracted from its
 * value.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Common.Define;

/// <summary>
/// Wraps one model instance; call SetParam before any play or getAnim method, because those
/// dereference m_obj without a null check.
/// </summary>
public class Character
{
	private GameObject m_obj = null;
	private int m_index = 0;
	private float motionSpeed_ = 0;
	private string m_animName = string.Empty;

	public int index{get{return m_index;}}

	public Animation getAnim()
	{
		return m_obj.animation;
	}
	public void playActionAnimation(string anim,WrapMode mode)
	{
		m_obj.animation.Stop();//停止させないとうまく再生できないときがあった
		// Speed is set before Play; at 150 BPM motionSpeed_ is 1.25, so clips run 25% faster.
		m_obj.animation[anim].speed = motionSpeed_;
		m_obj.animation.Play(anim);
		m_obj.animation.wrapMode = mode;
		m_animName = anim;
	}
	public bool isPlayActionAnim()
	{
		if(m_obj.animation.IsPlaying(m_animName))
		{
			return true;
		}
		return false;
	}
	public void playMissAnim()
	{
		if(m_animName == string.Empty)
		{
			return;
		}
		// The miss clip name is derived from the last action clip, e.g. "ppph" gives "ppph_miss".
		string missAnim = m_animName + "_miss";
		// A miss only cross-fades in while the action clip it belongs to is still playing.
		if(false == m_obj.animation.IsPlaying(m_animName)){//action再生中はmissを再生しない
			return;
		}
		m_obj.animation.CrossFade(missAnim,0.3f);
		m_obj.animation.wrapMode = WrapMode.Once;
	}
	//idle用のアニメーション再生
	public void playIdleAnim()
	{
		string idleName = "stand_idle";

		m_obj.animation.CrossFade(idleName);

		m_obj.animation[idleName].speed = motionSpeed_;
		m_obj.animation.wrapMode = WrapMode.Loop;
	}
	//playIdleAnimのイーズアウト用(終了用)
	public void endPlayIdleAnim()
	{
		string idleName = "stand_idle";

		// Returns early if idle is already playing, so the per-frame calls from GamePlayUpdate
		// don't restart the 1-second cross-fade.
		if(m_obj.animation.IsPlaying(idleName)){
			return;
		}

		m_obj.animation.CrossFade(idleName,1.0f);

		m_obj.animation[idleName].speed = motionSpeed_;
		m_obj.animation.wrapMode = WrapMode.Loop;
	}

	public void SetParam(GameObject resouce,Transform form,int index,float speed)
	{
		if(null == resouce){
			MyDebugLog.LogError("Not Model resouce");
			return;
		}
		m_obj = resouce;
		// Reparenting keeps world rotation by changing localRotation, so the prefab's local
		// rotation is saved and restored around it.
		Quaternion qutate = m_obj.transform.localRotation;
		m_obj.transform.parent = form;
		m_obj.transform.localRotation = qutate;
		m_index = index;
		m_obj.name = "human_" + index;
		motionSpeed_ = speed;
	}
	public void SetPoint(Vector3 point)
	{
		if(m_obj){
			m_obj.transform.localPosition = point;
		}
	}
	public void SetScale(Vector3 scale)
	{
		if(m_obj){
			m_obj.transform.localScale = scale;
		}
	}

}

public class ActionCharacter : MonoBehaviour {

	private const int DEFAULT_BPM = 120;	//基準bpm
	private const int MAX_CHARA = 5;		//最大キャラ数

	/// <summary>
	/// m_point and m_size are indexed per character and need at least as many entries as characters
	/// created.
	/// </summary>
	public Vector3[] m_point;
	public Vector3[] m_size;

	public string m_AnimationIdle;		//アイドル
	public string m_AnimationMiss;		//ミス
	public string m_AnimationPPPH;		//PPPH
	public string m_AnimationRomance;	//ロマンス
	public string m_AnimationOAD;		//OAD
	public string m_AnimationKecha;		//ケチャ
	public string m_AnimationMatrix;	//マトリクス
	public string m_AnimationMawari;	//まわり
	public string m_AnimationRosary;	//ロザリオ
	public string m_AnimationThundersnake;//サンダースネーク

	private List<Character> m_listChara = new List<Character>();//キャラリスト
	private Object m_normalResouce = null;	//キャラの元データ
	/// <summary>
	/// m_listIndex and m_cmdIndex form a cursor into the action data and are rewound only by
	/// DebugReset.
	/// </summary>
	private int m_listIndex = 0;//アクションのリストインデックス
	private int m_cmdIndex = 0;	//アクション内のコマンドインデックス

	//debug
	public eAct m_debugAct = eAct.PPPH;
	
	private float motionSpeed_ = 0;

	private bool bStarted_ = false;

	//instance
	private static ActionCharacter g_instatnce = null;
	public static ActionCharacter instatnce{get{return g_instatnce;}}

	// Use this for initialization
	void Awake ()
	{
		//インスタンスの取得
		if (g_instatnce == null){
			g_instatnce = this;
		}else{
			// Destroys only this component on a duplicate, not its GameObject.
			Destroy(this);
		}
	}

	void Start () 
	{
		
		//bpm取得
		float totalBpm = 100;
		if(ActionManager.mixmode){
			totalBpm = MixModeParam.instance.MusicBpm;
		}else{
			totalBpm = ActionLoader.getBPM();
		}
		MyDebugLog.Log("BPM:" + totalBpm);
		// Float division, e.g. 90 BPM / 120 = 0.75 playback speed.
		motionSpeed_ = totalBpm / DEFAULT_BPM;

		m_normalResouce = 	Resources.Load("Models/Human/Prefab/human_normal");
		
		//人数取得
		int maxInstance = MAX_CHARA;
		if(null != SaveData.Instance){
			if(SaveData.Instance.optionData.humValue == SaveOptionData.eHumNum.tree){
				maxInstance = 3;
			}else if(SaveData.Instance.optionData.humValue == SaveOptionData.eHumNum.one){
				maxInstance = 1;
			}
		}
		
		//リソースから人数分の複製を作成
		for(int i = 0; i < maxInstance; i++)
		{
			Character chara = new Character();
			GameObject prefab = (GameObject)Instantiate(m_normalResouce);//GameObject

			chara.SetParam(prefab,this.transform,i,motionSpeed_);
			chara.SetPoint(m_point[i]);
			chara.SetScale(m_size[i]);
			
			chara.playIdleAnim();
			m_listChara.Add(chara);
			
		}

		// Update does nothing until this flag is set.
		bStarted_ = true;
	}

	// Update is called once per frame
	void Update () 
	{
		if(!bStarted_){
			return;
		}

		if(null == ActionPhaseMng.instatnce){
			return;
		}
		if(ActionPhaseMng.instatnce.Type() != PhaseBase.Kind.Action){
			return;
		}
		if(!ActionManager.mixmode){
			GamePlayUpdate();
			return;
		}else{
			// In mix mode, nothing plays while the actions are being edited.
			if(ActionManager.mixmodeType == ActionManager.eMixModeType.ActionEdit){
				return;
			}
			MixModePlayUpdate();
		}
	}

	//プレイ中の更新処理
	void GamePlayUpdate()
	{
		
		//ラスト
		if(ActionLoader.getActionNum() > m_listIndex)
		{
			// Consumes at most one command per frame, and assumes every action has at least one
			// command. With commands at 1.0, 1.5 and 2.0, the frame reaching 1.0 plays the clip.
			// The later commands only advance m_cmdIndex, and after the third the cursor moves to
			// the next action.
			ActionData actionData = ActionLoader.getLoadData()[m_listIndex];//アクションデータ
			ActionData commandData = actionData.CommandList[m_cmdIndex];//コマンドデータ
			float triggerTime = commandData.GlobalTime;
			if(triggerTime <= GlobalActionGameTimer.timeValue)
			{
				eAct type = actionData.Type;//アクション種類
				if(m_cmdIndex == 0){//最初のコマンドの時is play
					PlayActAnimation(type,WrapMode.Once);
				}
				m_cmdIndex++;
			}
			if(m_cmdIndex >= actionData.CommandList.Count){
				m_listIndex++;
				m_cmdIndex = 0;
			}
		}else{
			//endPlayIdleAnim
			for(int i = m_listChara.Count - 1; i >= 0; i--){
				if(m_listChara[i].isPlayActionAnim())
				{
					break;
				}
				m_listChara[i].endPlayIdleAnim();
			}
		}
		
		// Only the first character shows the miss. Only this path clears the flag, so in mix mode
		// it stays set.
		if(miss){
			Character chara = m_listChara[0];
			Animation anim = chara.getAnim();
			if(anim){
				chara.playMissAnim();
			}
		}
		miss = false;
	}

	//ミックスモードプレイ中の更新処理
	void MixModePlayUpdate()
	{
		List<MixModeParam.RegisterAction.Data> listData = MixModeParam.instance.registerAction.data();
		// Each registered action is a single timed entry with no commands, played looping, one per
		// frame at most.
		if(m_listIndex < listData.Count)
		{
			MixModeParam.RegisterAction.Data data = listData[m_listIndex];//アクションデータ
			float triggerTime = data.m_time;
			if(triggerTime <= GlobalActionGameTimer.timeValue){
				PlayActAnimation(data.m_act,WrapMode.Loop);
				m_listIndex++;
			}
		}
	}

	//アクションタイプごとのアニメーション再生
	public void PlayActAnimation(eAct actType,WrapMode mode)
	{
		//debug
		if(m_debugEnable){
			// When enabled, the debug action replaces every requested action.
			actType = m_debugAct;
		}

		string actAnimation = string.Empty;
		switch(actType)
		{
		case eAct.PPPH:		actAnimation = m_AnimationPPPH;break;
		case eAct.Romance:	actAnimation = m_AnimationRomance;break;
		case eAct.Kecak:	actAnimation = m_AnimationKecha;break;
		case eAct.OAD:		actAnimation = m_AnimationOAD;break;
		case eAct.Mawari:	actAnimation = m_AnimationMawari;break;
		case eAct.Matrix:	actAnimation = m_AnimationMatrix;break;
		case eAct.Rosary:	actAnimation = m_AnimationRosary;break;
		case eAct.ThunderSnake:actAnimation = m_AnimationThundersnake;break;
		}

		//コメントトリガー
		TriggerComment.Action(actType);
		// The sound effect fires only in mix mode; the comment trigger fires in both modes.
		if(ActionManager.mixmode){
			TriggerSE.Action(actType);
		}

		for(int i = 0; i < m_listChara.Count; i++){
			m_listChara[i].playActionAnimation(actAnimation,mode);
		}
	}

	//リザルト成功時アニメーション
	public void ResultSuccess()
	{
		for(int i = 0; i < m_listChara.Count; i++)
		{
			m_listChara[i].getAnim().Play("congratulation");
			m_listChara[i].getAnim().wrapMode = WrapMode.Once;
		}
		StartCoroutine(coroutineResultSuccess());
	}

	IEnumerator coroutineResultSuccess()
	{
		// Only the first character is polled, because all characters started the same clip at the
		// same speed together.
		Character top = m_listChara[0];
		while(top.getAnim().isPlaying)
		{
			yield return 0;
		}
		for(int i = 0; i < m_listChara.Count; i++)
		{
			m_listChara[i].getAnim().Play("congratulation_loop");
			m_listChara[i].getAnim().wrapMode = WrapMode.Loop;
		}
		yield return 0;
	}

	//リザルト失敗時アニメーション
	public void ResultFailure()
	{
		for(int i = 0; i < m_listChara.Count; i++)
		{
			m_listChara[i].getAnim().Play("failed");
			m_listChara[i].getAnim().wrapMode = WrapMode.Once;
		}
		StartCoroutine(coroutineResultFailure());
	}
	
	IEnumerator coroutineResultFailure()
	{
		Character top = m_listChara[0];
		while(top.getAnim().isPlaying)
		{
			yield return 0;
		}
		for(int i = 0; i < m_listChara.Count; i++)
		{
			m_listChara[i].getAnim().Play("failed_loop");
			m_listChara[i].getAnim().wrapMode = WrapMode.Loop;
		}
		yield return 0;
	}

	//リトライ時のリセット
	public void DebugReset()
	{
		// Rewinds the action cursor but not GlobalActionGameTimer. Idle here uses m_AnimationIdle
		// with Play, not the cross-faded "stand_idle".
		m_listIndex = 0;
		m_cmdIndex = 0;

		for(int i = 0; i < m_listChara.Count; i++)
		{
			Animation anim = m_listChara[i].getAnim();
			if(anim){
				anim.Play(m_AnimationIdle);
			}
		}
	}

	//ミス判定
	static bool g_miss = false;
	/// <summary>
	/// Static, so the flag persists across scenes until GamePlayUpdate clears it.
	/// </summary>
	public static bool miss{
		get{return g_miss;}
		set{g_miss = value;}
	}

	//debug
	public bool m_debugEnable = false;

}

/// <summary>
/// Static game clock measured from the last clear, excluding paused spans.
/// </summary>
public class GlobalActionGameTimer
{
	private static float g_startTime = 0;
	private static float g_pauseTime = 0;
	private static float g_subTime = 0;
	public static bool g_pause = false;
	
	private static float g_time = 0;
	public static float timeValue{get{return g_time;}}
	public static float pauseTimeValue{get{return g_pauseTime;}}
	public static float subTimeValue{get{return g_subTime;}}
	
	public static void clear(float compValue = 0)
	{
		// compValue moves the zero point. Clearing at Time.time 10 with 0.5 makes update at 10.2
		// give -0.3. The pause state is not reset here.
		g_startTime = Time.time + compValue;
		g_time = 0;
		g_subTime = 0;
		
		MyDebugLog.Log("compValue" + g_startTime);
	}
	
	public static void update()
	{
		if(g_pause){
			return;
		}
		// Elapsed since start minus the total paused duration; frozen while paused.
		g_time = Time.time - g_startTime - g_subTime;
	}
	
	public static void pause(bool b)
	{
		if(b){
			// Repeated pause(true) keeps the first pause time. Pausing at 5 and resuming at 8 adds
			// 3 to g_subTime.
			if(false == g_pause)
			{
				g_pauseTime = Time.time;
				g_pause = true;
			}
		}else{
			if(g_pause)
			{
				g_subTime += (Time.time - g_pauseTime);
				g_pause	 = false;
			}
		}
	}
}

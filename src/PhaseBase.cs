using UnityEngine;

/// <summary>
/// フェイズの基底クラスです
/// </summary>
public class PhaseBase : MonoBehaviour {
	/// <summary>
	/// フェイズ種別
	/// </summary>
	public enum Kind {
		Start,
		Action,
		Result,
		ResultSuccess,
		ResultFailure,
		ResultEnd,
		Menu,				//メニュー
		MixMode_SaveExit,	//混色保存時の画面、混色終了時の画面
		MixMode_Info,		//混色画面になった時の解説画面
		/// <summary>
		/// Max counts the real kinds; Invalid lies after it and is never a real stage.
		/// </summary>
		Max,
		Invalid			
	}
	
	/// <summary>
	/// メンバ変数です
	/// </summary>
	protected bool	m_isEnd;
	public bool m_debugOnGui;
	
	//------------
	//
	//	アクセサ
	//
	//------------
	protected void clear() {
		m_isEnd = false;
	}
	public void finish() {
		m_isEnd = true;
	}

	/// <summary>
	/// フェイズの切り替え処理を行います
	/// </summary>
	/// <param name="next">Next.</param>
	protected void NextPhase(Kind next) {
		// Looks only on this object and its children, so a stage placed outside the ActionPhaseMng
		// hierarchy changes nothing and only logs.
		ActionPhaseMng phase = gameObject.GetComponentInChildren<ActionPhaseMng>();
		if (phase != null) {
			phase.nextPhase = next;
			MyDebugLog.Log("NextPhase:" + phase.nextPhase);
		}
		
		// Logged even when no ActionPhaseMng was found, so the log alone does not prove the switch
		// happened.
		MyDebugLog.Log("NextPhase:" + next);
	}

	/// <summary>
	/// フェイズの種類を返します
	/// </summary>
	/// <returns>フェイズ</returns>
	public virtual Kind GetKind() { return Kind.Invalid;}
	/// <summary>
	/// フェイズが終わっているか判定します
	/// </summary>
	/// <returns>終わっている場合はtrueを返します、他はfalseを返します</returns>
	public virtual bool IsEnd()   { return m_isEnd;}
	/// <summary>
	/// フェイズの処理を実行します
	/// </summary>
	public virtual void updata(){}
	/// <summary>
	/// フェイズ開始時に処理する
	/// </summary>
	public virtual void start(){}
	/// <summary>
	/// フェイズ終了時に処理する
	/// </summary>
	public virtual void end(){}
	/// <summary>
	/// フェイズの情報をリセットします
	/// </summary>
	public void reset(){ clear();}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

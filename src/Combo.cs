/*
 * Counts consecutive successful hits and shows the count in a prefab panel placed under MenuRoot.
 * Add and Clear change the counts and set a refresh flag. Update shows the panel once the count
 * passes 1, slides it in with iTween, replays the bump animation and rewrites the label. Clear
 * also returns the panel to its prefab position, so the next slide starts from there, and both
 * calls may change the cyalume colour.
 */
using UnityEngine;

//☆アクションゲーム経過時間からコンボをカウント
//		コンボが200を超えるとかなりでかくなるので、位置の調整が必要（予め横にずらしておく感じでは）

//--------------------------------------------------
/**  コンボクラス
 */
//--------------------------------------------------
public class Combo : MonoBehaviour
{


    //==================================================
    // public inspector
    public Vector2 m_movePoint;
	public float m_time;
	
	public iTween.EaseType m_easeType=iTween.EaseType.easeOutCirc;
	
	//==================================================
	// public
	
	//--------------------------------------------------
	/**@brief 最大値のコンボ取得
	 */
	public int maxNumValue{
		get{
			return m_maxNum;
		}
	}
	

 	//--------------------------------------------------
	/**@brief 現在値のコンボ取得
	 */
	public int numValue{
		get{
			return m_num;
		}
	}
	
 	//--------------------------------------------------
	/**@brief ミスを含めないコンボを取得(CyalumeColorフラッシュ用に
	 */
	public int missNumValue{
		get{
			return m_missNum;
		}
	}
	
	//--------------------------------------------------
	/**@brief start
	 */
	void Start(){
		m_comboObj = (GameObject)Instantiate( Resources.Load("Prefab/Panel_game_ComboCount"));
		
		//トランスフォームを統一
		Vector3 local_pos=m_comboObj.transform.localPosition;
		// Assigning transform.parent keeps the world position, so the prefab's local position,
		// scale and rotation are saved first and restored afterwards to keep its authored layout
		// under MenuRoot.
		Vector3 local_scale=m_comboObj.transform.localScale;
		Quaternion local_rotate=m_comboObj.transform.localRotation;
		
		m_comboObj.transform.parent = GameObject.FindGameObjectWithTag("MenuRoot").transform;
		
		m_comboObj.transform.localPosition=local_pos;
		m_comboObj.transform.localScale=local_scale;
		m_comboObj.transform.localRotation=local_rotate;
		
		//記憶しておく（離れた場所にいくので、予めPrefabの場所に記録しておく)
		m_localPoint=local_pos;
	
		m_comboObj.active=false;
		
	}

	
    //--------------------------------------------------
	/**@brief update
	 */
	void Update()
	{
		//クリの実装
		if(m_num>1){
			// The slide-in starts only on the frame the panel turns on, for example when the count
			// goes from 1 to 2.
			if(m_comboObj.active==false){
				startGui();
				m_comboObj.active=true;
			}
		}else if(m_debugMode==false){
			m_comboObj.active=false;
		}
		
		// The label and animation are refreshed at most once per frame, however many times Add or
		// Clear ran.
		if(m_updata==true){
			
			//更新
			Animation anim=m_comboObj.GetComponentInChildren<Animation>();
			if(anim){
				anim.animation.Play("NGUI_game_combo_up");
			}else{
				MyDebugLog.LogWarning("m_comboObj");
			}
			
			UILabel label=m_comboObj.GetComponentInChildren<UILabel>();
			if(label){
				label.text=m_num.ToString();
			}
			
		}
		m_updata=false;
	}
	
	//--------------------------------------------------
	/**@brief クリ
	 * 		ReplayData.Actionからのみ飛んでくる
	 */
	public void Clear()
	{
		if(m_debugMode){
			return;	
		}	
		
		// m_missNum counts the Clear calls since the last Add.
		m_missNum=m_missNum+1;
		m_num = 0;
		m_updata = true;	
		// Putting the panel back at its saved point makes the next startGui slide play from the
		// start again.
		m_comboObj.transform.localPosition=m_localPoint;
		
		//CyalumeColorフラッシュ
		CyalumeColor.Instance.setColor(CyalumeColor.Blue);
	}

	//--------------------------------------------------
	/**@brief 加算
	 * 		ReplayData.Actionからのみ飛んでくる
	 */
	public void Add()
	{
		//クリ回数をリセット
		m_missNum=0;
		
		//加算
		m_num = m_num + 1;
		
		if(m_num > m_maxNum)
		{
			m_maxNum = m_num;
		}
		
		TriggerSE.Combo( m_num);
		
		//CyalumeColorフラッシュ
		if( m_num >= 40 )
		{
			// Counts from 20 to 39 pick green and 40 or more pick orange; lower counts leave the
			// colour unchanged.
			CyalumeColor.Instance.setColor(CyalumeColor.Orange);
		}
		else if( m_num >= 20 )
		{
			CyalumeColor.Instance.setColor(CyalumeColor.Green);
		}
		m_updata = true;
	}
		
	
	//--------------------------------------------------
	/**@brief 破棄
	 * */
	void OnDisable(){
		// The panel lives under MenuRoot, not under this object, so it has to be destroyed
		// explicitly.
		Destroy(m_comboObj);
	}
	
	
	//--------------------------------------------------
	/**@brief guiスタート
	 * */
    void startGui()
    {
		iTween.MoveTo(m_comboObj.gameObject,
			iTween.Hash("x", m_movePoint.x, 
			"y", m_movePoint.y, 
			"time", m_time, 
			"islocal", true,"easeType",iTween.EaseType.easeOutCirc)
			);
    }
	
	//--------------------------------------------------
	/**@brief GUI更新（ここでは使用しない
	 * */
    void countUpGui()
    {
    }

    //==================================================
    // private
    private GameObject m_comboObj;					//!<コンボプレハブオブジェクト

    private bool m_updata = false;					//!<コンボの更新ON/OFF

    private int m_maxNum;							//!<コンボ最大数
    private int m_num;								//!<現在のコンボ数
    private int m_missNum;							//!<ミスで途切れるが必須
	
	private Vector3 m_localPoint;					//!<記憶場所
	
	/// <summary>
	/// In this mode Clear returns at once and Update stops hiding the panel, while Add still
	/// counts.
	/// </summary>
	public bool m_debugMode = false;				//!<エディタ用
};

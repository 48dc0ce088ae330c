/*
 * Holds one placed command: its kind, placement time, hold length, sprite and judgement result,
 * plus timing windows that the caller sets. Each window is the open interval from the placement
 * time minus its Min width to the placement time plus its Max width, tested against
 * GlobalActionGameTimer. The range, good and great tests are independent, so how they nest depends
 * on the widths given. update is called repeatedly to fade the sprite by the angle accumulated
 * through Add and to refresh the range state, and isEnd reports a full turn.
 */
using UnityEngine;

//--------------------------------------------------
/**  拡大描画
 */
//--------------------------------------------------
public class CommandParam
{

	//☆角度データは現在使用しない
	//☆スタート地点追加
	public GameObject m_obj;			//!<オブジェクト
	
	//--------------------------------------------------
	//RingRootOnObject用
	public float m_startRootAngle;		//!<ルート角度（現在はこのパラメータを使用してない
	
	/// <summary>
	/// Add only ever increases this total turned angle; it drives the fade and isEnd.
	/// </summary>
	public float m_addAngle ;			//!<加算角度（クリ判定
	//--------------------------------------------------
	
	
	//--------------------------------------------------
	private ActionTypes.Command m_type ;	//!<コマンドタイプ
	private ActionTypes.Result m_result ;//!<判定
	//--------------------------------------------------
	

	private float m_globalTime;			//!<設置時刻
	private float m_len;				//!<ロング長
	private float m_clickTime;			//!<となった時刻
	private uint m_id;					//!<ロングを構成するコマンドID
	private int m_index;				//!<インデックス　※オブジェクトに持たせてもよい
	private eAct m_actType;				//!<現在は使用してません
	
	private float m_greatMinTime;		//!<Great・Min
	private float m_greatMaxTime;		//!<Great・Max
	
	private float m_goodMinTime;		//!<Good・Min
	private float m_goodMaxTime;		//!<Good・Max
	
	private float m_rangeMinTime;		//!<範囲・Min
	private float m_rangeMaxTime;		//!<範囲・Max
	
	private UISprite m_sprite;			//!<スプライト
	private int m_color;				//!<色
	private eRangeState m_state;		//!<状態
	
	
	public ActionTypes.Command type{
		get{
			return m_type;
		}
	}
	
	public ActionTypes.Result result{
		get{
			return m_result;
		}
		set{
			m_result=value;
			// Every assignment through this property stamps the current game time, but SetType and
			// SetPartsParam write the field directly and leave the stamp alone.
			m_clickTime=GlobalActionGameTimer.timeValue;
		}
	}
	
	public float globalTimeValue{
		get{
			return m_globalTime;
		}
		set{
			m_globalTime=value;
		}
	}
	
	public float lenValue{
		get{
			return m_len;
		}
	}
	
	public float clickTimeValue{
		get{
			return m_clickTime;
		}
	}

	public uint id{
		get{
			return m_id;
		}
	}
	
	public int index{
		get{
			return m_index;
		}
		set{
			m_index=value;
		}
	}

	public eAct act{
		get{
			return m_actType;
		}
		set{
			m_actType=value;
		}
	}
	
	public float greatMinTime{
		// The window widths are write-only here and are read back only through the Min/Max value
		// properties below.
		set{
			m_greatMinTime=value;
		}
	}
	
	public float greatMaxTime{
		set{
			m_greatMaxTime=value;
		}
	}
	
	
	public float goodMinTime{
		set{
			m_goodMinTime=value;
		}
	}
	public float goodMaxTime{
		set{
			m_goodMaxTime=value;
		}
	}
	
	public float rangeMinTime{
		set{
			m_rangeMinTime=value;
		}
	}
	
	public float rangeMaxTime{
		set{
			m_rangeMaxTime=value;
		}
	}

	//---------------------
	//状態の判定
	enum eRangeState{
		None,
		Great,Good,Bad,
	}
	
 	public int colorValue{
		get{
			return m_color;
		}
	}
	
//-----------------------
	
	//--------------------------------------------------
	/**@brief 更新
	 */
	public void update(bool debug_color)
	{
		//m_spriteがない場合の取得　※PARTS_ROOTからではAddいしないと角度追加が飛んでこないため
		if(m_sprite==null){
			// The sprite is looked up lazily on the first call, and the method does nothing while
			// none is found.
			m_sprite=m_obj.GetComponentInChildren<UISprite>();
		}
		if(m_sprite==null){	//初めから居ない場合は帰る
			return;
		}
		
		//フェードイン
		if(m_addAngle<310.0f && m_addAngle>30.0f ){
			float alpha=m_sprite.color.a;
			
			alpha=alpha+0.05f;
			alpha = (alpha>1.0f)?1.0f:alpha;
			
			m_sprite.color=new Color(m_sprite.color.r,m_sprite.color.g,m_sprite.color.b,alpha);
		}else if(m_addAngle>=310.0f ){
			float alpha=m_sprite.color.a;
			
			alpha=alpha-0.05f;
			alpha = (alpha<0.0f)?0.0f:alpha;
			
			m_sprite.color=new Color(m_sprite.color.r,m_sprite.color.g,m_sprite.color.b,alpha);
		}
		

		// REDデバッグカラー
		if ( debug_color && m_result == ActionTypes.Result.None)
		{
			// The debug tint is red inside great, else green inside good, else blue inside the
			// range, else white. It keeps the current alpha, and judged commands keep their
			// colour.
			if ( IsTouchGreatRange() )				// Great判定内なら
			{
				m_sprite.color = new Color(1.0f, 0.0f , 0.0f, m_sprite.color.a);
			}
			else if ( IsTouchGoodRange() )
			{
				m_sprite.color = new Color(0.0f, 1.0f , 0.0f, m_sprite.color.a);
			}
			else if ( IsTouchRange() )
			{
				m_sprite.color = new Color(0.0f ,0.0f, 1.0f, m_sprite.color.a);
			}
			else
			{
				m_sprite.color = new Color(1.0f ,1.0f, 1.0f, m_sprite.color.a);
			}
		}
		
		updateColor();
	}
	
	//--------------------------------------------------
	/**@brief カラー更新
	 */
	void updateColor(){
		// The tests run in the same order as the debug tint, so great wins where the windows
		// overlap.
		if(IsTouchGreatRange()){
			m_state=eRangeState.Great;
		}else if(IsTouchGoodRange()){
			m_state=eRangeState.Good;
		}else if(IsTouchRange()){
			m_state=eRangeState.Bad;
		}else{
			m_state=eRangeState.None;
		}
	}


    /**@brief 加算
	 * @param	angle	角度
	 * 
	 */
	public void Add( float angle )
	{
		// Negative angles are added as their magnitude; for example, -5 adds 5.
		if(angle>=0.0f){
			m_addAngle += angle;
		}else{
			m_addAngle += angle*-1;
		}
	}

	/**@brief 終了
	 * 
	 */
	public bool isEnd()
	{
		// 360 or more means one full turn.
		if(m_addAngle>=360.0f){
			return true;
		}
		return false;
	}
	/**@brief スプライト名変換
	 * @param	name	入力
	 * @return	名前を返す
	 */
	string colorSpriteName(string name){
		// Returns the name unchanged.
		return name;
	}

    /**@brief 設定
     * @param	act	コマンド
	 * @param	dir	オブジェクト方向
	 * @param	time	設置時刻
	 * @param	len	ロング長
	 * @param	id	コマンドロングのID、指定なしにはID::Undefを代入
     */
    public void SetType( eAct act , eDir dir , float time , float len , uint id , int listIndex)
    {
        // Result, time, length and id are set before the sprite check, but type and colour only
        // after it, so without a sprite the command keeps its earlier type.
        m_result = ActionTypes.Result.None;
        m_globalTime = time;
        m_len = len;
        m_id = id;

        

        UISprite sprite = m_obj.GetComponentInChildren<UISprite>();

        if ( !sprite )
        {
            return;
        }
		
		
		// Alternates 0 and 1 by list position; for example, index 4 gives 0 and index 7 gives 1.
		m_color=listIndex%2;
		
		
		switch ( act )
        {
		case eAct.Tap:
			sprite.spriteName = colorSpriteName("Tap");
			m_type = ActionTypes.Command.Touch;
			
			break;
		case eAct.Flick:
			// A flick whose direction is none of the four leaves both m_type and the sprite name
			// unchanged.
			if ( dir == eDir.L) {
				sprite.spriteName = colorSpriteName("Slide Left");
				m_type = ActionTypes.Command.Flick_L;
			} else if ( dir == eDir.R) {
				sprite.spriteName = colorSpriteName("Slide Right");
				m_type = ActionTypes.Command.Flick_R;
			} else if ( dir == eDir.U ) {
				sprite.spriteName = colorSpriteName("Slide Up");
				m_type = ActionTypes.Command.Flick_U;
			} else if ( dir == eDir.D ) {
				sprite.spriteName = colorSpriteName("Slide Down");
				m_type = ActionTypes.Command.Flick_D;
			}
			break;
		case eAct.Press:
			sprite.spriteName = colorSpriteName("Long_Tap_Begin");
			m_type = ActionTypes.Command.Hold_Touch;
			break;
        }
		
		// The sprite starts fully transparent so that update can fade it in.
		sprite.color=new Color(1.0f,1.0f,1.0f,0.0f);
        
    }

    /**@brief 外周子オブジェクト用のパラメータ設置
     * @param	ロングタイプ
     */
    public void SetPartsParam( ActionTypes.Command type , int color)
    {
        m_result = ActionTypes.Result.None;

        UISprite sprite = m_obj.GetComponentInChildren<UISprite>();

        if ( !sprite )
        {
            return;
        }

		// Only Hold and Hold_Tap pick a sprite; other types keep the current sprite name but still
		// get the new type and colour.
		switch ( type )
		{
		case ActionTypes.Command.Hold:
			sprite.spriteName = colorSpriteName("Long_Tap_Mid");
			break;
		case ActionTypes.Command.Hold_Tap:
			sprite.spriteName = colorSpriteName("Long_Tap_End");
			break;
		}
		
		//色
		m_color=color;
		
		sprite.color=new Color(1.0f,1.0f,1.0f,0.0f);
		
		m_type = type;
    }

	public bool IsTouchRange()
	{
		// The comparisons are strict: with placement time 10 and widths of 0.2, the times 9.8 and
		// 10.2 themselves fall outside.
		if ( GlobalActionGameTimer.timeValue < MaxTimeValue && GlobalActionGameTimer.timeValue > MinTimeValue )
			return true;

		return false;
	}
	
	public bool IsTouchGreatRange()
	{
		if ( GlobalActionGameTimer.timeValue > MinRankAValue && GlobalActionGameTimer.timeValue < MaxRankAValue )
			return true;
		
		return false;
	}

	public bool IsTouchGoodRange()
	{
		if ( GlobalActionGameTimer.timeValue < MaxRankBValue && GlobalActionGameTimer.timeValue > MinRankBValue )
			return true;
		
		return false;
	}
	
	public float MinRankAValue
	{
		get {
			// For example, time 10 with great widths 0.05 and 0.05 gives a great window from 9.95
			// to 10.05.
			return m_globalTime - m_greatMinTime;
		}
	}
	
	public float MaxRankAValue
	{
		get {
			return m_globalTime + m_greatMaxTime;
		}
	}

	public float MinRankBValue
	{
		get {
			return m_globalTime - m_goodMinTime;
		}
	}
	
	public float MaxRankBValue
	{
		get {
			return m_globalTime + m_goodMaxTime;
		}
	}
	
	public float MinTimeValue
	{
		get{
			return m_globalTime-m_rangeMinTime;
		}
	}
	
	public float MaxTimeValue
	{
		get{
			return m_globalTime+m_rangeMaxTime;
		}
	}

	/**@brief オブジェクトの使用済み
	 * 		一部のSpriteでは外す必要がある
	 */
	public void UsedColor(){
		// Hold kinds keep their sprite and the others switch to "none", but only after update has
		// cached m_sprite.
		if(m_type==ActionTypes.Command.Hold
			|| m_type==ActionTypes.Command.Hold_Tap
			||m_type==ActionTypes.Command.Hold_Touch
			){
			return;
		}
		
		if(m_sprite){
			m_sprite.spriteName=colorSpriteName("none");	
		}
	}
}

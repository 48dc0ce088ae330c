/*
 * Mutable record for one command root: its command and action kinds, placement time, hold length,
 * number of hold parts and colour index. Each value is exposed through a plain get/set property
 * with no checks.
 */
using UnityEngine;

//--------------------------------------------------
/**  ピン（setsumeiのため、一度整理する）
 */
//--------------------------------------------------
public class CmdPartsRootInfo
{

	//☆コマンド種類（タッチ・フリック・ロング）
	private ActionTypes.Command m_type;
	//☆アクション用コマンド
	private eAct m_actType;
	
	//☆グローバル時刻 外周用
	private float m_globalTime = 0.0f;
	
	//☆ロングオブジェクトの長さ
	private float m_len = 0.0f;
	
	//☆ロングの個数
	private int m_partsCount = 0;
	
	//☆パーツ間の色
	private int m_color = 0;
	
	//--------------------------------------------------
	/**@brief タイプ
	 */
	public ActionTypes.Command type{
		get{
			return m_type;
		}set{
			m_type=value;
		}
	}
	
	//--------------------------------------------------
	/**@brief 同時刻の時間
	 */
	public float globalTimeValue{
		get{
			// The placement time is stored as given; nothing here relates it to the game timer.
			return m_globalTime;
		}
		set{
			m_globalTime=value;
		}
	}
	
	//--------------------------------------------------
	/**@brief ロングオブジェクトの長さ
	 */
	public float lenValue{
		get{
			return m_len;
		}
		set{
			m_len=value;
		}
	}
	
	//--------------------------------------------------
	/**@brief ロング生成数
	 */
	public int partsCountValue{
		get{
			// The parts count and length both start at 0, so a record that never sets them
			// describes a command without hold parts.
			return m_partsCount;
		}
		set{
			m_partsCount=value;
		}
	}
	
	//--------------------------------------------------
	/**@brief パーツ間の色
	 */
	public int colorValue{
		get{
			// The colour index accepts any int, because there is no range check.
			return m_color;
		}
		set{
			m_color=value;
		}
	}
	
	//--------------------------------------------------
	/**@brief コマンド構造（次フレーム以降実装
	 */
	public eAct act{
		get{
			return m_actType;
		}
		set{
			m_actType=value;
		}
	}
	
}

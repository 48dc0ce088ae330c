using UnityEngine;

//--------------------------------------------------
/** リザルトの計算用クラス
 * 
 */
//--------------------------------------------------
public class ResultCalc
{
	//--------------------------------------------------
	/** コンストラクタ
	 * @param	rate	リザルトレートの値
	 * @param	clearRate	船クリアの値
	 */
	public ResultCalc(float rate,float clearRate ){
		m_value=rate;
		m_line=clearRate;
	}
	
    // メソッド

    /**@brief 計算
	 */
    public bool calc()
    {
        // The clear line is inclusive: a rate equal to the line counts as a clear.
        if ( m_value >= m_line )
        {
			return true;          // クリアしていたら、trueを返す
        }
        return false;
    }
	
	//==================================================
    // private
    private float m_value;		//!<リザルトレートの値
	private float m_line;		//!<船クリアの値
}

/*
 * Shared judgement and command enums, plus a helper that computes time from an angle and a speed.
 */
using UnityEngine;

//**************************************************
/** 型
 */
public class ActionTypes
{
	/**@brief 時間計算
	 * @param	deg	１回転角度
	 * @param	speed	角速度
	 * 回転角度と角速度から所要時間を求める
	 */
	static public float calcTime( float deg , float speed )
	{
		// Computes angle over speed; for example, 360 at 90 gives 4, and a zero speed returns 0
		// instead of dividing.
		if ( speed != 0.0f )
			return deg / speed;
		return 0;
	}
	
	   
	//==================================================
	// enum
    public enum Result
    {
        Miss,
        Bad,
        Normal,
        Good,
        Max,
        /// <summary>
        /// None is -1, so Miss to Good take 0 to 3 and Max equals their count.
        /// </summary>
        None = -1,
    }
	
	public enum Command
    {
        Touch=0,
        Flick_U,
        Flick_D,
        Flick_L,
        Flick_R,
        Hold_Touch,
        Hold,
        Hold_Tap,
        None,
    }
};

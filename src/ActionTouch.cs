/*
 * Test menu that plays character animations from flick gestures. Start creates a touch device of
 * its own, and each Update reads it and switches m_Object's animation when the device reports a
 * direction.
 */
using UnityEngine;

//**************************************************
/** アクションメニュー
 */
//**************************************************
public class ActionTouch : MonoBehaviour
{
	//==================================================
	// public

    public GameObject m_Object;

    public string m_animNameIdle;
    public string m_animNameActPPPH;
	public string m_animNameActRomance;
	public string m_animNameActOAD;
	
	public string m_animNameActRotate;
		

    /**
     * Start
     */
    void Start()
    {
        // device setup
        m_device = new TouchDevice();
        m_device.Start();
    }
	
	
    /**
     * Update
     */
    void Update()
    {
		// Any result other than None is enough to proceed; the direction comes from the device's
		// separate result() call.
		TouchDevice.eResult device_result = m_device.Update(10.0f);

		//-------------------------
		// タッチ処理（ためしに
		//-------------------------
		if(device_result != TouchDevice.eResult.None){
			
			if( m_device.result() == TouchDevice.eDirType.Right ){
				//右フリック（ロマンスアニメに
				m_Object.animation.Stop();
				m_Object.animation.Play(m_animNameActRomance);
				// Romance plays at double speed while OAD keeps its clip speed; Up and Down flicks
				// do nothing.
				m_Object.animation[m_animNameActRomance].speed=2.0f;
				
			} else if (m_device.result() == TouchDevice.eDirType.Left) {
				//左フリック（OADに
				m_Object.animation.Stop();
				m_Object.animation.Play(m_animNameActOAD);
			}
		}
    }
    //==================================================
    // private
    private TouchDevice m_device;
};

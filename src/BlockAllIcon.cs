/*
 * Keeps one scene-surviving blocking icon shown while a reference count is zero or above. init
 * sets the count to -1 and hides the icon; each block(true) adds one and each block(false)
 * subtracts one, toggling the object when the count crosses between -1 and 0.
 */
using UnityEngine;

public class BlockAllIcon : MonoBehaviour {
	GameObject go_;
	int refCnt_;
	Vector3 initPos_ = Vector3.zero;

	private static BlockAllIcon instance_ = null;
	public static BlockAllIcon Instance
	{
		get {
			return instance_;
		}
	}
	
	void Awake()
	{
		if( instance_ == null )
		{
			instance_ = this;
			init();
			DontDestroyOnLoad( this );
		}
		else
		{
			Destroy( this.gameObject );
		}
	}

	void init() {
		go_ = this.gameObject;
		refCnt_ = 0;
		initPos_ = transform.position;
		block( false );
	}
	
	public void setPos( Vector3 pos ) {
		transform.position = pos;
	}

	public void block(bool b) {
		refCnt_ += b?1:-1;
		if( go_.active ) {
			if( refCnt_ < 0 ) {
				go_.SetActiveRecursively( b );
			}
		} else {
			if( refCnt_ >= 0 ) {
				go_.SetActiveRecursively( b );
			}
		}
	}
	
	/// <summary>
	/// Holds only one saved position, so DenableBlock restores the position stored by the latest
	/// EnableBlock.
	/// </summary>
	private Vector3 m_prevPos;
	public void EnableBlock( float base_z ) {
		this.block( true );
		Vector3 pos = this.transform.position;
		m_prevPos = pos;
		pos.z = base_z + 0.01f;
		MyDebugLog.Log(pos);
		this.setPos( pos );
	}
	public void DenableBlock() {
		block( false );
		setPos( m_prevPos );
	}

	public string getRefCnt() {
		return refCnt_.ToString();
	}
	
	public void resetPos() {
		transform.position = initPos_;
	}
	
	public bool isBlocked() {
		return refCnt_ >= 0?true:false;
	}
}

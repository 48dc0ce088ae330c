/*
 * Keeps one instance alive across scene loads so that coroutines started on it survive scene
 * changes; later copies destroy their own GameObject.
 */
using UnityEngine;

// -----------------------
// SceneがまたがるCoroutine用オブジェクト
public class CoroutinePlayer : MonoBehaviour {

	private static CoroutinePlayer instance_ = null;

	public static CoroutinePlayer Instance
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
			DontDestroyOnLoad( this );
		}
		else
		{
			Destroy( this.gameObject );
		}
	}
}

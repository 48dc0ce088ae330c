/*
 * Fits the camera viewport to a fixed design aspect ratio, 960x640 by default, by letterboxing or
 * pillarboxing. Start runs adjustmentViewPort once, which sets camera.rect from calcAspect, so the
 * screen size is read only at that moment.
 */
using UnityEngine;
using System.Collections;

/**********************************************/
/* UIの解像度を自動で調整するクラス
 * 
 * このスクリプトを追加して、Rootの大きさを変えるだけで、
 * 比率を保ったままいろんな解像度に調整してくれる
 * 
 *	- 適切な位置に配置されているかどうか
 *	- 画面のサイズに相対的なサイズになっているかどうか
 * 
 * public var ScreenSize : Vector2 = new Vector2(960, 640) を調整して
 * 随時オブジェクトのスケールを指定することでResolutionを変えれます
 * 
 * 
 */
/**********************************************/

public class AspectRatioController : MonoBehaviour
{
    [SerializeField]
	private Vector2 ScreenSize = new Vector2(960f, 640f);	// 960x640 がオリジナルの大きさ

	#region MonoBehaviour function

    /**********************************/	
    /*
     * Startアクションで最初にResolutionを変更しておきます
     */
	/**********************************/
	void Start () {
		StartCoroutine( adjustmentViewPort() );
	}


	void Update(){
	}	

	#endregion
	
	#region Privat Functions
	
	
	/**********************************/	
	/*
	 * Resize function
	 * 
	 * 画面のResizeを行います
	 * 
	 */
	/**********************************/
	IEnumerator adjustmentViewPort(){
		camera.rect = calcAspect( ScreenSize.x, ScreenSize.y );
		yield break;
	}
	

	Rect calcAspect(float width, float height) {
		float boxAspect 	= width / height;
		float screenAspect	= (float)Screen.width / (float)Screen.height;
		float relativeAspect= screenAspect / boxAspect;
		
		Rect result = new Rect( 0, 0, 1, 1 );
		// Screen narrower than the design: full width, with the height shortened and centred
		// vertically. For 1024x768 against 960x640, relativeAspect is 0.889, giving height 0.889
		// and y 0.056.
		if( 1.0f > relativeAspect ) {
			result.x      = 0f;
			result.y      = (1.0f - relativeAspect) / 2.0f;
			result.width  = 1.0f;
			result.height = relativeAspect;
		} else {
			// Screen wider than the design: full height, with the width narrowed and centred
			// horizontally. For 1280x720, relativeAspect is 1.185, giving width 0.844 and x 0.078.
			float relativeAspectInv =  1.0f / relativeAspect;
			result.x      = (1.0f - relativeAspectInv) / 2.0f;
			result.y      = 0f;
			result.width  = relativeAspectInv;
			result.height = 1.0f;
		}
		return result;
	}
	
	#endregion

}

/*
 * Fades the screen through the alpha of a child UITexture's material, on one instance that
 * survives scene loads. startFade records the range and start time, then runs updateFade, which
 * brings the overlay forward, interpolates alpha by elapsed time each frame, and hides the overlay
 * again only when the fade ends fully transparent. A new fade is refused while one is running.
 */
using UnityEngine;
using System.Collections;

// ----------------------------------
// シーン遷移でまたげるフェードクラス
public class Fade : MonoBehaviour {

	private GameObject fadeObject_;
	private Material fadeMaterial_;
	private float fromAlpha_, toAlpha_;
	private float fadeDuration_;
	private float startTime_;
	private bool bFade_;
	
	public float FadeTime = 0.3f;

	// -------------------
	// フェード本体
	private static Fade instance_ = null;

	public static Fade Instance {
		get {
			if( instance_ == null ) {
				Debug.LogError("Fade instance Null");
			}
			return instance_;
		}
	}

	void Awake() {
		if( instance_ == null ) {
			instance_ = this;
			DontDestroyOnLoad( this );
			UITexture texture = this.gameObject.GetComponentInChildren<UITexture>();
			fadeMaterial_ = texture.material;
			fadeObject_ = texture.gameObject;

			fadeObject_.SetActiveRecursively(false);
		} else {
			Destroy( this.gameObject );
		}
	}

	// フェード更新
	IEnumerator updateFade() {
		Vector3 pos = this.gameObject.transform.position;
		gameObject.transform.position = new Vector3( pos.x, pos.y, -0.5f );
		fadeObject_.SetActiveRecursively(true);
		bFade_ = true;
		
		Color color = fadeMaterial_.color;
		// Alpha follows elapsed time over duration: with FadeTime 0.3, a fade-in at 0.15 seconds
		// has alpha Lerp(1, 0, 0.5) = 0.5.
		while( Time.time - startTime_ < fadeDuration_ ) {
			// 経過時間(Time.time - startTime_)をもとに現在のalpha値を求め、
			color.a = Mathf.Lerp( fromAlpha_, toAlpha_, (Time.time - startTime_) / fadeDuration_);
			// フェード用マテリアルの色に反映させる
			fadeMaterial_.color = color;
			yield return 0;
		}
		
		// 最後はちゃんと指定した値になるように
		color.a = toAlpha_;
		fadeMaterial_.color = color;
		
		// After a fade-out the overlay stays opaque and at z -0.5 until a later fade-in reaches
		// zero.
		if( color.a <= 0.0f ) {
			fadeObject_.SetActiveRecursively(false);
			gameObject.transform.position = new Vector3( pos.x, pos.y, 0.0f );
		}
		bFade_ = false;
	}

	
	// フェードを開始する
	public IEnumerator startFade( float from, float to, float duration ) {
		// 暗転中は新たに開始しない
		if( bFade_ ) {
			Debug.LogWarning("It is among fade now");
			yield break;
		}

		// フェード開始
		fromAlpha_ = from;
		toAlpha_   = to;
		fadeDuration_ = duration;
		startTime_ = Time.time;
		// StartCoroutine runs updateFade up to its first yield, so bFade_ is already set within
		// this same frame.
		yield return StartCoroutine( updateFade() );
	}

	// フェードイン便利
	public IEnumerator startFadeIn() {
		yield return StartCoroutine( startFade( 1.0f, 0.0f, FadeTime ) );
	}

	// フェードアウト便利
	public IEnumerator startFadeOut() {
		yield return StartCoroutine( startFade( 0.0f, 1.0f, FadeTime ) );
	}
	
	public bool isFade() {
		return bFade_;
	}
}

/*
 * Shows the information panel, plays its intro animation with input blocked, and returns to the
 * Option menu when Button_back is pressed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Menu_Infomation : MenuBase {
	GameObject bg_;
	
	// コンストラクタ
	public Menu_Infomation():base()
	{
	}
	
	// ロード関数
	public override void load()
	{
		loadObject( "Prefab/Panel_menu_infomation", typeof(GameObject) );
	}
	
	// スタート関数
	public override void start()
	{
		bg_ = instantiateObject( 0 );
		CoroutinePlayer.Instance.StartCoroutine(execute());
	}
	
	/// <summary>
	/// メイン処理.
	/// </summary>
	IEnumerator execute()
	{
		// Waiting half the fade time starts the animation mid-fade; input then stays blocked until
		// the panel's animation stops playing, polled once per frame.
		yield return new WaitForSeconds( Fade.Instance.FadeTime / 2.0f );
		
		// 入力ブロック
		BlockAllIcon.Instance.block( true );
		
		while( bg_ == null ){
			yield return 0;
		}
		
		bg_.animation.Play();
		
		while( bg_.animation.isPlaying ){
			yield return 0;
		}
		
		// 入力ブロック開放
		BlockAllIcon.Instance.block( false );
	}


	/// <summary>
	/// ボタン入力を処理する唐.
	/// </summary>
	/// <returns>The button.</returns>
	/// <param name="caller">Caller.</param>
	new IEnumerator button( GameObject caller )
	{
		switch( caller.name )
		{
		case "Button_back":
			playDecideSE();
			yield return CoroutinePlayer.Instance.StartCoroutine( startNextMenu( eMenu.Option ) );
			break;
		}
	}
}

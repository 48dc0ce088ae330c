/*
 * Builds the difficulty selection screen for the song held in DataBase.instance.musicInfo. start
 * fills each difficulty button with the saved combo, score and rank for that song, and greys out
 * and disables Hard and Extra when their level data is not unlocked. It then runs the intro
 * animation with input blocked. Pressing a difficulty stores it in musicInfo.level and moves to
 * the game, while Button_back returns to song selection.
 */
using UnityEngine;
using System.Collections;

public class Menu_LevelSelect : MenuBase
{
	DataBase dataBase_;		// データベース
	SaveSoundData	soundData_;	// 楽曲データ（セーブデータ）
	
	GameObject levelSelect_;// 難易度選択画面全体
	
	UISprite musicTitle_;
	
	// コンストラクタ
	public Menu_LevelSelect():base()
	{
	}

	/// <summary>
	/// ロード関数
	/// </summary>
	public override void load(){
		loadObject( "Prefab/Panel_menu_select_Difficulty", typeof(GameObject) );
	}

	/// <summary>
	/// スタート関数
	/// </summary>
	public override void start()
	{
		dataBase_ = DataBase.instance;

		levelSelect_ = instantiateObject( 0 );
		
		// 楽曲タイトルスプライトを変更
		musicTitle_ = GameObject.Find( "Sprite_LevelSelect (menu_top_board_levelselect)" ).GetComponent<UISprite>();
		// The sprite name is built from the song's enum value padded to two digits, so a value of
		// 3 selects "menu_music_name03"; the atlas needs one such sprite per song.
		musicTitle_.spriteName = "menu_music_name"+((int)dataBase_.musicInfo.musicType).ToString("D2");
		musicTitle_.MakePixelPerfect();
		
		eMusic selectMusicType_ = dataBase_.musicInfo.musicType;
		
		soundData_ = SaveData.Instance.getSoundData( selectMusicType_ );
		
		// The true argument includes inactive buttons in the search; buttons with other names are
		// left untouched.
		UIButton[] buttons = base.GetComponentsInChildren<UIButton>(true);
		SaveLevelData levelData = null;
		foreach( UIButton b in buttons ){
			switch( b.name ){
				case "Button_Easy":
					levelData = soundData_.getLevelData( eLevel.Easy );
					setParam( b.gameObject, levelData );
					break;
				case "Button_Normal":
					levelData = soundData_.getLevelData( eLevel.Normal );
					setParam( b.gameObject, levelData );
					break;
				case "Button_Hard":
					levelData = soundData_.getLevelData( eLevel.Hard );
					// For a locked level the collider is turned off and the children greyed, yet
					// setParam still fills its labels and rank from the save data.
					if( !soundData_.getLevelData( eLevel.Hard ).isUnlock() ){
						disableButton( b );
						ButtonUnLock( b.gameObject );
					}
					setParam( b.gameObject, levelData );
					break;
				case "Button_Extra":
					levelData = soundData_.getLevelData( eLevel.Extra );
					if( !soundData_.getLevelData( eLevel.Extra ).isUnlock() ){
						disableButton( b );
						ButtonUnLock( b.gameObject );
					}
					setParam( b.gameObject, levelData );
					break;
			}
		}
		
		// メイン処理コルーチン開始
		CoroutinePlayer.Instance.StartCoroutine( execute() );
	}
		
	/// <summary>
	/// メイン処理.
	/// </summary>
	IEnumerator execute()
	{
		// Waits half the fade time, then keeps input blocked until the difficulty panel's
		// animation finishes playing.
		yield return new WaitForSeconds( Fade.Instance.FadeTime / 2.0f );
		
		// 入力ブロック
		BlockAllIcon.Instance.block( true );
		
		while( levelSelect_ == null ){
			yield return 0;
		}
		
		levelSelect_.animation.Play();
		
		while( levelSelect_.animation.isPlaying ){
			yield return 0;
		}
		
		// 入力ブロック開放
		BlockAllIcon.Instance.block( false );
	}
	
	/// <summary>
	/// ボタン入力を処理する紐.
	/// </summary>
	/// <returns>The button.</returns>
	/// <param name="caller">Caller.</param>
	new IEnumerator button( GameObject caller )
	{
		switch( caller.name )
		{
			case "Button_Easy":
				playDecideSE();
				dataBase_.musicInfo.level = eLevel.Easy;
				// Each difficulty button only sets the level; the song read in start stays as it
				// is in musicInfo.
				yield return CoroutinePlayer.Instance.StartCoroutine( startNextMenu( eMenu.Game ) );
				break;
			case "Button_Normal":
				playDecideSE();
				dataBase_.musicInfo.level = eLevel.Normal;
				yield return CoroutinePlayer.Instance.StartCoroutine( startNextMenu( eMenu.Game ) );
				break;
			case "Button_Hard":
				playDecideSE();
				dataBase_.musicInfo.level = eLevel.Hard;
				yield return CoroutinePlayer.Instance.StartCoroutine( startNextMenu( eMenu.Game ) );
				break;
			case "Button_Extra":
				playDecideSE();
				dataBase_.musicInfo.level = eLevel.Extra;
				yield return CoroutinePlayer.Instance.StartCoroutine( startNextMenu( eMenu.Game ) );
				break;
			case "Button_back":
				playCancelSE();
				yield return CoroutinePlayer.Instance.StartCoroutine( startNextMenu( eMenu.SoundSelect ) );
				break;
		}
	}

	/// <summary>
	/// ボタンを無効化.
	/// </summary>
	/// <param name="btn">Button.</param>
	void disableButton( UIButton btn ){
		// Tweens the button to its disabledColor over 0.15 seconds and switches off its collider
		// so it no longer receives presses.
		var c = btn.disabledColor;
		
		TweenColor.Begin( btn.gameObject, 0.15f, c );
		
		btn.collider.enabled = false;
	}

	
	/// <summary>
	/// ボタンパラメーターセット
	/// </summary>
	/// <param name="button">Button.</param>
	void setParam( GameObject button,SaveLevelData levelData ){
		// Writes combo and score into the two named child labels, then picks the rank sprite;
		// eRank.Invalid hides the rank icon and its children instead of choosing a sprite, and a
		// rank not listed keeps the prefab's sprite.
		int combo = levelData.getCombo();
		int score = levelData.getScore();
	
		UILabel[] labels = button.GetComponentsInChildren<UILabel>(true);
		foreach( UILabel l in labels ){
			switch( l.name ){
				case "Label_ComboCount":
					l.text = combo.ToString();
					break;
				case "Label_ScoreCount":
					l.text = score.ToString();
					break;
			}
		}
		
		// ランクスプライト
		UISprite rankSprite = button.transform.FindChild( "Sprite_icon_rank" ).GetComponent<UISprite>();
		eRank rank = levelData.getRank();
		switch( rank ){
		case eRank.S:	rankSprite.spriteName = "menu_rank_Ss";	 break;
		case eRank.A:	rankSprite.spriteName = "menu_rank_As";	 break;
		case eRank.B:	rankSprite.spriteName = "menu_rank_Bs";	 break;
		case eRank.C:	rankSprite.spriteName = "menu_rank_Cs";	 break;
		case eRank.D:	rankSprite.spriteName = "menu_rank_Ds";	 break;
		case eRank.E:	rankSprite.spriteName = "menu_rank_Es";	 break;
		case eRank.Invalid:
			rankSprite.gameObject.SetActiveRecursively( false );
			break;
		}
		rankSprite.MakePixelPerfect();
	}

	/// <summary>
	/// ボタンロック解除.
	/// </summary>
	/// <param name="button">Button.</param>
	void ButtonUnLock( GameObject button ){
		// Every child label and sprite is tinted to 122/255 of full, about 0.478 per channel,
		// giving the flat grey used for locked levels; alpha stays at the Color constructor's
		// default of 1.
		float decimalPlace1 = 1 / 255f;

		var labels = button.GetComponentsInChildren<UILabel>();
		foreach( UILabel l in labels ){
			l.color = new Color( decimalPlace1 * 122, decimalPlace1 * 122, decimalPlace1 * 122 );
		}
		var sprites = button.GetComponentsInChildren<UISprite>();
		foreach( UISprite s in sprites ){
			s.color = new Color( decimalPlace1 * 122, decimalPlace1 * 122, decimalPlace1 * 122 );
		}
	}

}

/*
 * Drives the mix-mode BPM screen: the user nudges a BPM value, can play, pause or stop a preview
 * track, then confirms or backs out to the edit select menu. start builds the main panel and three
 * hidden dialogs, attaches BpmBgmPlayer and BpmSound, and seeds BpmSound from MixModeParam. Every
 * press goes through button, which routes by which dialog is visible. A visible grayout sprite
 * makes its button ignore presses, and Update keeps these in step when playback ends on its own.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Menu_MixModeBPM : MenuBase{

	enum LoadPrefab
	{
		GUIEditSelect,
		GUIEditExitDialog,
		GUIEditNoSaveDialog,
		GUIEditMenuDialog,
		Max,
	}

	private static Menu_MixModeBPM g_instatnce = null;
	bool m_play = false;
	/// <summary>
	/// The BPM held by MixModeParam when start ran; Button_back compares against it to choose
	/// between leaving directly and asking whether to save.
	/// </summary>
	int m_prevBpm = 0;

	// パーツデータ
	UISlicedSprite   m_buttonPlay = null;
	UISlicedSprite   m_buttonStop = null;
	UISlicedSprite   m_buttonTempStop = null;
	
	// ダイアログ
	GameObject m_exitDialog = null;
	GameObject m_backDialog = null;
	GameObject m_menuDialog = null;
	GameObject m_bpmSprite = null;
	/// <summary>
	/// Index of the lit BPM beat sprite; -1 means none is lit.
	/// </summary>
	int		   bpmEffectCount = -1;

	public static Menu_MixModeBPM instance{
		get{ return g_instatnce;}
	}
	
	
	// コンストラクタ
	public Menu_MixModeBPM() : base()
	{
	}
	/// <summary>
	/// A later instance destroys the existing one and becomes the static one.
	/// </summary>
	void Awake(){
		if( g_instatnce == null ){
			g_instatnce = this;
		}else{
			Destroy( g_instatnce );
			g_instatnce = this;
		}
	}
	
	// ロード関数
	public override void load()
	{
		// ロード内容
		string[] loadDataName = new string[]
		{
			"Prefab/Panel_mixmode_bpm_set",
			"Prefab/Panel_mixmode_act_edit_exit_dialog",
			"Prefab/Panel_mixmode_act_edit_nosave_exit_dialog",
			"Prefab/Panel_remix_edit_exit_menu",
		};
		
		// 同時ロード
		for( int i = 0; i < loadDataName.Length; i++ )
		{
			loadObject( loadDataName[i], typeof(GameObject) );
		}

		// The regular BGM stays paused while this screen is open and is resumed when leaving
		// through Button_bpm_fix, an unchanged Button_back or any press on the exit dialog.
		Sound.Instance.pauseBgm( true );
	}
	
	// スタート関数
	public override void start()
	{
		GameObject editSelect = instantiateObject( (int)LoadPrefab.GUIEditSelect, false);
		
		if( editSelect ){
			editSelect.AddComponent<BpmBgmPlayer>();
			editSelect.AddComponent<BpmSound>();
		
			// ファイル名設定
			UILabel[] labels = editSelect.GetComponentsInChildren<UILabel>();
			for( int i=0; i< labels.Length; i++ ){
				if( labels[i].name == "Label_music_filename" ){
					labels[i].text = MixModeParam.instance.MusicFileName;
					break;
				}
			}
			
			UIButton[] button_stop = editSelect.GetComponentsInChildren<UIButton>();
			BoxCollider[] slider_play = editSelect.GetComponentsInChildren<BoxCollider>();

			// 再生バーは押させない
			for( int i=0; i< slider_play.Length; i++ ){
				if( slider_play[i].gameObject.name == "Slider_play" ){
					slider_play[i].enabled = false;
				}
			}

			// ボタングレー設定
			for( int i=0; i< button_stop.Length; i++ ){
				if( button_stop[i].gameObject.name == "Button_Play" ||
				    button_stop[i].gameObject.name == "Button_Stop" ||
				    button_stop[i].gameObject.name == "Button_tempStop" ){

					UISlicedSprite[] sprites = button_stop[i].gameObject.GetComponentsInChildren<UISlicedSprite>();
					foreach( UISlicedSprite sprite in sprites ){

						if( sprite.name == "SlicedSprite_grayout" ){
							switch( button_stop[i].gameObject.name ){
							case "Button_Play":
								m_buttonPlay = sprite;
								m_buttonPlay.enabled = false;
								break;
							case "Button_Stop":
								m_buttonStop = sprite;
								m_buttonStop.enabled = true;
								break;
							case "Button_tempStop":
								m_buttonTempStop = sprite;
								m_buttonTempStop.enabled = true;
								break;
							}
							break;
						}

					}

				}
			}
		}


		// The dialogs are created hidden; their active flags are what button checks to route
		// input.
		m_menuDialog = instantiateObject( (int)LoadPrefab.GUIEditMenuDialog, false );
		if( m_menuDialog ){
			m_menuDialog.SetActiveRecursively( false );
		}
		
		m_backDialog = instantiateObject( (int)LoadPrefab.GUIEditNoSaveDialog, false );
		if( m_backDialog ){
			m_backDialog.SetActiveRecursively( false );
		}
		
		m_exitDialog = instantiateObject( (int)LoadPrefab.GUIEditExitDialog, false );
		if( m_exitDialog ){
			m_exitDialog.SetActiveRecursively( false );
		}

		m_bpmSprite = editSelect.transform.FindChild( "BPM_animation" ).gameObject;
		BpmAllClear();
		BpmSound.instatnce.bpmValue = MixModeParam.instance.MusicBpm;
		m_prevBpm = MixModeParam.instance.MusicBpm;
		BpmSound.instatnce.enable = true;
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// When the preview track stops by itself while m_play is set, the buttons return to the
		// stopped layout and Stop is called; m_play is cleared on every frame the player is idle.
		if (!BpmBgmPlayer.instance.isPlay) {
			if( m_play ){
				m_buttonPlay.enabled = false;
				m_buttonStop.enabled = true;
				m_buttonTempStop.enabled = true;
				BpmBgmPlayer.instance.Stop();
			}
			m_play = false;
		}
	}

	/// <summary>
	/// ボタン入力を処理する唐.
	/// </summary>
	/// <returns>The button.</returns>
	/// <param name="caller">Caller.</param>
	new IEnumerator button( GameObject caller )
	{
		
		// 終了ダイアログ有効時の処理
		if( (m_exitDialog) && (m_exitDialog.active == true) )
		{
			// The exit dialog takes priority over the back and menu dialogs if more than one is
			// active; each handler runs as a separate coroutine on this component, and button
			// returns at once.
			StartCoroutine( exitButton( caller ) );
			yield break;
		}
		// 戻るダイアログ有効時の処理
		else if( (m_backDialog) && (m_backDialog.active == true) )
		{
			StartCoroutine( backButton( caller ) );
			yield break;
		}
		// メニューダイアログ有効時の処理
		else if( (m_menuDialog) && (m_menuDialog.active == true) )
		{
			StartCoroutine( menuButton( caller ) );
			yield break;
		}
		// 通常表示時の処理
		else
		{
			StartCoroutine( defaultButton( caller ) );
			yield break;
		}
	}

	/// <summary>
	/// 通常表示時のボタン処理
	/// </summary>
	/// <returns>The default button.</returns>
	/// <param name="caller">Caller.</param>
	IEnumerator defaultButton( GameObject caller ){

		switch( caller.name ){
			case "Button_bpm_down":
				{
					// Up and down change BpmSound's value by one per press with no limit checked
					// here; the value is copied into MixModeParam after the switch.
					BpmSound.instatnce.bpmValue--;

				}
				break;
			case "Button_bpm_up":
				{
					BpmSound.instatnce.bpmValue++;
				}
				break;
			case "Button_Play":
				{
					// A visible grayout means the button is inactive, so Play does nothing while
					// already playing; otherwise it resumes a paused track or starts playback.
					if( m_buttonPlay.enabled ) break;

					m_play = !m_play;
					if( BpmBgmPlayer.instance.isPause() ){
						BpmBgmPlayer.instance.Pause( false );
					}else{
						BpmBgmPlayer.instance.Play();
					}
					m_buttonPlay.enabled = true;
					m_buttonStop.enabled = false;
					m_buttonTempStop.enabled = false;
					
				} break;
			case "Button_Stop":
				{
					if( m_buttonStop.enabled ) break;

					// Stop and pause both flip m_play and restore the stopped layout, so Play
					// becomes pressable again while Stop and pause grey out.
					m_play = !m_play;
					m_buttonPlay.enabled = false;
					m_buttonStop.enabled = true;
					m_buttonTempStop.enabled = true;
					BpmBgmPlayer.instance.Stop();
				} break;
			case "Button_tempStop":
				{
					if( m_buttonTempStop.enabled ) break;

					m_play = !m_play;
					m_buttonPlay.enabled = false;
					m_buttonStop.enabled = true;
					m_buttonTempStop.enabled = true;
					BpmBgmPlayer.instance.Pause( true );
				} break;
			case "Button_bpm_fix":
				{
					BpmBgmPlayer.instance.Stop();
					Sound.Instance.pauseBgm( false );
					playDecideSE();
					yield return CoroutinePlayer.Instance.StartCoroutine( startNextMenu( eMenu.MixModeEditSelect ) );
				}break;
			case "Button_back":
				{
					// Because each press copies BpmSound's value into MixModeParam, an edit shows
					// up here: starting at 120 and pressing up once leaves MusicBpm at 121, which
					// differs from m_prevBpm and opens the exit dialog over an input block placed
					// at the dialog's depth.
					if( m_prevBpm != MixModeParam.instance.MusicBpm ){
						BpmBgmPlayer.instance.Stop();
						BpmSound.instatnce.enable = false;
						// ダイアログを出します
						playDecideSE();
						m_exitDialog.SetActiveRecursively( true );
						BlockAllIcon.Instance.EnableBlock( m_exitDialog.transform.position.z );
					}else{
						BpmBgmPlayer.instance.Stop();
						Sound.Instance.pauseBgm( false );
						playCancelSE();
						MixModeParam.instance.MusicBpm = m_prevBpm;
						yield return CoroutinePlayer.Instance.StartCoroutine( startNextMenu( eMenu.MixModeEditSelect ) );
					}
				} break;
		}
		// Runs after every case, including those that just started a menu transition, so
		// MixModeParam follows BpmSound after each press on the main panel.
		MixModeParam.instance.MusicBpm = BpmSound.instatnce.bpmValue;

		yield break;
	}

	/// <summary>
	/// 保存確認ダイアログ表示時
	/// </summary>
	/// <returns>The exit button.</returns>
	/// <param name="caller">Caller.</param>
	IEnumerator exitButton( GameObject caller ){
		// Any press while the exit dialog is shown stops the preview, resumes the BGM, lifts the
		// block and hides the dialog; only Button_save and Button_nosave then leave the screen,
		// save writing the file and nosave restoring the BPM held on entry.
		BpmBgmPlayer.instance.Stop();
		Sound.Instance.pauseBgm( false );
		BlockAllIcon.Instance.DenableBlock();
		m_exitDialog.SetActiveRecursively( false );
		switch( caller.name ){
		case "Button_save":
			playDecideSE();
			MixModeParam.instance.saveFileData();
			yield return CoroutinePlayer.Instance.StartCoroutine( startNextMenu( eMenu.MixModeEditSelect ) );
			break;
		case "Button_nosave":
			playDecideSE();
			MixModeParam.instance.MusicBpm = m_prevBpm;
			yield return CoroutinePlayer.Instance.StartCoroutine( startNextMenu( eMenu.MixModeEditSelect ) );
			break;
		}
		yield break;
	}

	IEnumerator backButton( GameObject caller ){
		yield break;
	}

	IEnumerator menuButton( GameObject caller ){
		yield break;
	}

	void BpmAllClear(){
		// Resetting to -1 makes the next BpmAddEffect light the first sprite.
		bpmEffectCount = -1;
		if( m_bpmSprite ){
			var bpms = m_bpmSprite.GetComponentsInChildren<UISprite>();
			foreach( UISprite bpm in bpms ){
				bpm.enabled = false;
			}
		}
	}

	public void BpmAddEffect(){
		MyDebugLog.Log( "BpmAddEffect" );
		if( m_bpmSprite ){
			var bpms = m_bpmSprite.GetComponentsInChildren<UISprite>();
			// The counter cycles 0, 1, 2, 3 and wraps, so from 3 it becomes 4 and is reset to 0;
			// the child sprite at that index is shown and all the others are hidden.
			bpmEffectCount ++;
			bpmEffectCount = bpmEffectCount >= 4 ? 0 : bpmEffectCount;
			for( int i=0; i< bpms.Length; i++ ){
				UISprite bpm = bpms[i];
				if( i == bpmEffectCount ){
					bpm.enabled = true;
				}else{
					bpm.enabled = false;
				}
			}
		}
	}
}

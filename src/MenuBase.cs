/*
 * Base for menu screens, which switch through startNextMenu. It blocks input and fades out, then
 * builds the next menu under MenuRoot as a component named by Menu.getMenuName. It runs that
 * menu's load and optional asyncLoad, ends and destroys the current menu, starts the new one,
 * frees unused memory and fades back in.
 */
using UnityEngine;
using System.Collections;

public abstract class MenuBase :
	LoadObjectsHolder
{
	public static string prev_menu = string.Empty;


	public abstract void load();
	public abstract void start();

	private bool bUseAsyncLoad_ = false;

	public virtual IEnumerator asyncLoad()
	{
		yield break;
	}

	public void playDecideSE()
	{
		Sound.eSe se = SEConfig.Instance.getSE( SEConfig.eSeType.Decide );
		Sound.Instance.playSe( se );
	}
	
	public void playCancelSE()
	{
		Sound.eSe se = SEConfig.Instance.getSE( SEConfig.eSeType.Cancel );
		Sound.Instance.playSe( se );
	}

	public void useAsyncLoad()
	{
		// Must be set before nextMenu checks it right after load, for example from Awake, which
		// runs inside AddComponent.
		bUseAsyncLoad_ = true;
	}

	public bool isUseAsyncLoad()
	{
		return bUseAsyncLoad_;
	}

	IEnumerator nextMenu( string menu_name, bool isFade )
	{
		if(isFade) {
			
			
			//楽曲選択画面に遷移する場合はロード中表示を出す
			if(menu_name == Menu.getMenuName(eMenu.MixModeMusicSelect))
			{
				GameObject LoadObj = GameObject.Find("Panel_now_loading");
				if(LoadObj)
					LoadObj.GetComponentInChildren<UILabel>().enabled = true;
			}	
				
			
			yield return CoroutinePlayer.Instance.StartCoroutine( Fade.Instance.startFadeOut() );
		}

		// Static, so the next menu can read which menu it came from.
		prev_menu = this.name;

		GameObject menu_obj = new GameObject(menu_name);
		menu_obj.transform.parent = GameObject.FindGameObjectWithTag("MenuRoot").transform;
		Utility.clearLocalTransform( menu_obj.transform );
		MenuBase next_menu = (MenuBase)menu_obj.AddComponent( menu_name );
		next_menu.load();

		if(next_menu.isUseAsyncLoad()) {
			yield return StartCoroutine( next_menu.asyncLoad() );
		}

		end();

		Destroy( this.gameObject );

		// Destroy takes effect at the end of the frame, so the old menu is gone before the new one
		// starts.
		yield return new WaitForEndOfFrame();
		next_menu.start();

		next_menu.clearLoadedObjects();

		yield return Resources.UnloadUnusedAssets();
		System.GC.Collect( System.GC.MaxGeneration, System.GCCollectionMode.Forced );

		System.GC.WaitForPendingFinalizers();
		System.GC.Collect( System.GC.MaxGeneration, System.GCCollectionMode.Forced );
		
		yield return null;

		if(isFade) {
			yield return CoroutinePlayer.Instance.StartCoroutine ( Fade.Instance.startFadeIn() );
		}
	}

	public IEnumerator startNextMenu(eMenu menu)
	{
		BlockAllIcon.Instance.block(true);
		yield return CoroutinePlayer.Instance.StartCoroutine( nextMenu( Menu.getMenuName(menu), true ) );
		BlockAllIcon.Instance.block(false);
	}

	protected virtual void end()
	{

	}
}

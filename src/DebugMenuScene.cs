/*
 * Builds a debug page that switches between menus through the current MenuBase. refresh finds a
 * MenuBase in the scene and records its type as both current and next; when none is found only a
 * Refresh button is shown. Otherwise the user picks nextMenuType_, and Load runs
 * nowMenu_.startNextMenu, then finds the new menu object by name and makes it current, with
 * bLoading_ blocking input until that finishes.
 */
using UnityEngine;
using System.Collections;

public class DebugMenuScene : DebugMenuBase
{
	private enum eItem
	{
		Refresh = 0,

		Menu,
		Load,

		Max
	}

	private MenuBase nowMenu_;
	private eMenu nowMenuType_ = eMenu.Invalid;
	private eMenu nextMenuType_ = eMenu.Invalid;
	private bool bLoading_;

	//---------------------------------------------------

	private IEnumerator Start()
	{
		yield return StartCoroutine(onStart((int)eItem.Max, "Scene"));

		refresh();
	}

	public override void execute()
	{
		if(bLoading_){
			return;
		}
		if(nowMenu_ == null){
			if(isPressCenterButton((int)eItem.Refresh)){
				refresh();
			}
		}else{
			var menu = (int)nextMenuType_;
			// Menu limits are 0 and 20, and the int is cast back to eMenu.
			if(varyInt((int)eItem.Menu, ref menu, 1, 0, 20)){
				nextMenuType_ = (eMenu)menu;
			}
			if(isPressCenterButton((int)eItem.Load)){
				// Load does nothing when the chosen menu equals the current one.
				if(nowMenuType_ != nextMenuType_){
					StartCoroutine(load());
					bLoading_ = true;
				}
			}
		}
	}

	public override void draw()
	{
		if(nowMenu_ == null){
			drawItemCenterOnly((int)eItem.Refresh, "Refresh");
		}else{
			drawItem((int)eItem.Menu, nextMenuType_.ToString());
			drawItemCenterOnly((int)eItem.Load, bLoading_ ? "Loading" : "Load");
		}
	}

	IEnumerator load()
	{
		yield return StartCoroutine(nowMenu_.startNextMenu(nextMenuType_));
		// The new menu is looked up by the name from Menu.getMenuName only after startNextMenu has
		// finished.
		nowMenu_ = GameObject.Find(Menu.getMenuName(nextMenuType_)).GetComponent<MenuBase>();
		nowMenuType_ = nextMenuType_;

		bLoading_ = false;
	}

	void refresh()
	{
		nowMenu_ = FindObjectOfType(typeof(MenuBase)) as MenuBase;
		if(nowMenu_ != null){
			// The menu type comes from the object's name, and next starts equal to current, so
			// Load has no effect until another menu is chosen.
			nowMenuType_ = Menu.getMenuType(nowMenu_.name);
			nextMenuType_ = nowMenuType_;
		}
	}
}

/*
 * Loads nothing and, once started, hands control straight to the Game menu through startNextMenu.
 */
using UnityEngine;
using System.Collections;

// メニュープレファブのロード
public class Menu_NextMenu : MenuBase
{
	public override void load()
	{
	}
	public override void start()
	{
		StartCoroutine(next());
	}

    IEnumerator next()
    {
    	yield return CoroutinePlayer.Instance.StartCoroutine(startNextMenu(eMenu.Game));
    }
}

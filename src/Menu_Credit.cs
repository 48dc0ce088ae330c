/*
 * Credits screen: it loads one panel prefab, plays the panel's animation while input is blocked,
 * and returns to the option menu when Button_back is pressed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Menu_Credit : MenuBase
{
	private GameObject bg_;

	public override void load()
	{
		string[] files = {
			"Prefab/Panel_menu_credit",
		};
		
		for(int i=0; i<files.Length; i++) {
			loadObject(files[i],typeof(GameObject));
		}
	}

	public override void start()
	{
		bg_ = instantiateObject(0);
		CoroutinePlayer.Instance.StartCoroutine(execute());
	}

	IEnumerator execute()
	{
		// Waits half the fade time so the animation starts during the fade-in, then loops until
		// bg_ is set.
		yield return new WaitForSeconds(Fade.Instance.FadeTime/2f);
		
		BlockAllIcon.Instance.block(true);

		while(bg_ == null) {
			yield return 0;
		}

		bg_.animation.Play();
		while(bg_.animation.isPlaying) {
			yield return 0;
		}
		
		BlockAllIcon.Instance.block(false);
	}

	IEnumerator button( GameObject caller )
	{
		switch(caller.name) {

		case "Button_back":
		{
			playDecideSE();
			yield return CoroutinePlayer.Instance.StartCoroutine( startNextMenu(eMenu.Option) );
		}
			break;
		}
	}
}

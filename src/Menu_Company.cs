/*
 * Company logo screen: load queues the logo prefab and start instantiates it. Start's coroutine
 * waits for any fade to finish, then moves to the title menu after 2 seconds or on a mouse
 * release.
 */
using UnityEngine;
using System.Collections;

public class Menu_Company : MenuBase
{
	public override void load()
	{
		loadObject("Prefab/Panel_campanyLogo", typeof(GameObject));
	}
	
	public override void start()
	{
		instantiateObject(0);
	}
	


	void Start ()
	{
		StartCoroutine(execute());
	}
	
	IEnumerator execute()
	{
		while ( Fade.Instance.isFade() ) {
			yield return 0;
		}
		
		float startTime = Time.time;
		bool bSkip = false;
		while( (Time.time - startTime) <= 2.0f && !bSkip )
		{
			if(Input.GetMouseButtonUp(0))
			{
				bSkip = true;
			}
			yield return 0;
		}
		
		yield return CoroutinePlayer.Instance.StartCoroutine( startNextMenu( eMenu.Title ) );
	}
}

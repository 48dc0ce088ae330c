/*
 * Shared helpers: coroutines that wait for a click, a tap or a finished web request, plus a
 * transform reset and the persistent data path.
 */
using System.Collections;
using UnityEngine;


public class Utility
{
    public static IEnumerator clickCoroutine()
    {
        while (!Input.GetMouseButtonDown(0))
        {
            yield return 0;
        }
        while (!Input.GetMouseButtonUp(0))
        {
            yield return 0;
        }
    }

    public static IEnumerator tapCoroutine(float range)
    {
        // Loops until one press-release pair ends less than range pixels from where it began;
        // longer drags are ignored and the wait restarts.
        bool bTap = false;
        while (!bTap)
        {
            while (!Input.GetMouseButtonDown(0))
            {
                yield return 0;
            }
            Vector3 touchPos_ = Input.mousePosition;
            while (!Input.GetMouseButtonUp(0))
            {
                yield return 0;
            }
            if (Vector3.Distance(touchPos_, Input.mousePosition) < range)
            {
                bTap = true;
            }
        }
    }

    public static IEnumerator wwwCoroutine( WWW www, WWWForm form )
    {
        while (true) {
            // Chechk isDone
            while (!www.isDone)
            {
                yield return 0;
            }
		
            // A failed request is retried with the same url and form, with no limit and at least
            // one frame apart. Only the local variable is replaced, so the caller's reference
            // still points to the first request.
            if (www.error == null)
            {
                break;
            }
		
            // Retry
            www = new WWW( www.url, form );
            yield return 0;
        }
    }
	
	///////////////////////////
	// transform解除
	public static void clearLocalTransform(Transform t)
	{
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
	}
	
	public static string getDocumentsPath()
	{
		return Application.persistentDataPath;
	}
}

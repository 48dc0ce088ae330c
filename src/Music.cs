/*
 * Builds music file names and looks up display names for eMusic values.
 */
using UnityEngine;

public class Music
{
	// メッセージリソースID
	private const int MusicMsgID = 19001;
	
	public static string getMusicFileName(eMusic key)
	{
		return getMusicFileName( key, eLevel.Invalid );
	}
	
	public static string getMusicFileName(eMusic key, eLevel level)
	{
		// Uses the lower-cased enum name, plus "_" and the lower-cased level unless the level is
		// Invalid; Sound001 alone gives "sound001".
		string fName = key.ToString().ToLower();
		
		if ( level != eLevel.Invalid )
		{
			fName = fName + "_" + level.ToString().ToLower();
		}
		
		return fName;
	}
	
	public static string getMusicName(eMusic key)
	{
		string str = MessageResource.Instance.getMessage(MusicMsgID+(int)key);
	
		return str;
	}
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The message table: every text the game shows, by id. Each line of a table file reads
/// "id,text"; lines without a comma are skipped.
/// </summary>
public class MessageResource : MonoBehaviour {
	private	static MessageResource	instance = null;
	public static MessageResource Instance { get { return instance; } }

	const string MessagePath = "Message/Message";
	const string LyricsPath = "Message/Lyrics/";

	private Dictionary<int, string> messageDic_ = new Dictionary<int, string>();
	private Dictionary<int, string> lyricsDic_ = new Dictionary<int, string>();

	void Awake () {
		if( instance == null ) {
			instance = this;
		}else {
			Destroy(this);
			return;
		}

		load( MessagePath, messageDic_ );
	}

	public string getMessage( int id )
	{
		string message;
		if( messageDic_.TryGetValue( id, out message ) || lyricsDic_.TryGetValue( id, out message ) ) {
			return message;
		}

		Debug.LogWarning("Message Not Found : " + id);
		return string.Empty;
	}

	/// <summary>
	/// Loads the lyric messages of one song (e.g. "sound001" or "MixMode001"), replacing those of
	/// the previous one.
	/// </summary>
	public void loadLyricsMsg( string name )
	{
		lyricsDic_.Clear();
		load( LyricsPath + name, lyricsDic_ );
	}

	public void clearLyricsMsg()
	{
		lyricsDic_.Clear();
	}

	private static void load( string path, Dictionary<int, string> dic )
	{
		TextAsset data = Resources.Load( path, typeof( TextAsset ) ) as TextAsset;
		string[] lines = data.text.Split('\n');
		foreach( string line in lines ) {
			int pos = line.IndexOf(',');
			if( pos == -1 ) {
				continue;
			}
			dic[ int.Parse( line.Substring( 0, pos ) ) ] = line.Substring( pos + 1 );
		}
	}
}

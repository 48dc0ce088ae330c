/*
 * Asks the Android activity for a list of audio files, keeps the MP3 entries as parallel title and
 * path arrays, and loads a chosen file into an AudioClip. getTitleList must run before
 * getAudioPath, whose index matches the returned titles; requestAudioClip reports the clip, or
 * null, through its callback.
 */
using System.Collections;
using System.Collections.Generic;     // List<> を使うのに必要
using System.Text.RegularExpressions; // 正規表現を使うのに必要
using UnityEngine;


/** オーディオファイルリストの作成
 */
public class ExternalAudio : MonoBehaviour
{
	static ExternalAudio instance = null;
	public static ExternalAudio Instance { get { return instance; } }

	private string[] title_list;
	private string[] path_list;

	void Awake() {
		if (instance == null) {
			instance = this;
		} else {
			Destroy(this);
		}
	}

	/** オーディオファイルのアクセス情報リストを作成
	 */
	public string[] getTitleList() {
		string[] audioInfoList;
		string audioInfo = Activity.unityPlayer().Call<string>("getAudioInfo");
		MyDebugLog.Log("audioInfo:" + audioInfo);
		if ( audioInfo == null ) {
			return null;
		}

		// Records are separated by '*', and the trailing '*' is trimmed so no empty record
		// results; within a record fields split on '|', and the code takes field 0 as the title
		// and field 1 as the path.
		audioInfoList = Activity.unityPlayer().Call<string>("getAudioInfo").TrimEnd('*').Split('*');
/*		
		 * string[0]に一つのオーディオファイルに関する情報が、
		 * ?|あーてぃすと名|あるばむ名|ぱす?|たいとる|おぶ時間?*の形式で格納されている。
		 */

		List<string> titleList = new List<string>();
		List<string> pathList = new List<string>();
		for(int i = 0; i < audioInfoList.Length; i++) {
			var item = audioInfoList[i].Split('|');
			if(item.Length<2) {
				continue;
			}
			if(!item[1].EndsWith("mp3")){
				continue;
			}
			MyDebugLog.Log("path : " + item[1]);
			titleList.Add(item[0]);
			pathList.Add(item[1]);
		}

		title_list = titleList.ToArray();
		path_list = pathList.ToArray();

		return title_list;
	}

	public string getAudioPath( int index ) {
		if ( path_list==null || index<0 || index>=path_list.Length ) {
			return string.Empty;
		}

		return path_list[index];
	}

	public void requestAudioClip(string path, System.Action<AudioClip> func) {
		Debug.Log("path "+path);
		// A null or empty path calls back with null at once, without starting a coroutine.
		if( path==null || path.Length==0 ) {
			func(null);
			return;
		}

		StartCoroutine(getAudioClip(path, func));
	}

	IEnumerator getAudioClip(string path, System.Action<AudioClip> func) {
		WWW www = new WWW("file://" + path);
		yield return www;

		if(www.error != null) {
			Debug.Log("www.error "+www.error);
			func(null);
			yield break;
		}

		// Loads the file as non-3D, streamed MPEG audio.
		AudioClip clip = www.GetAudioClip(false, true, AudioType.MPEG);
		clip.name = System.IO.Path.GetFileName(path);

		func(clip);
		yield break;
	}
}

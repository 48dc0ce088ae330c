/*
 * Plays sound effects on a song's timeline: loadMusicVoiceData reads time and id pairs, and
 * startMusicVoice runs a coroutine that plays each entry once GlobalActionGameTimer.timeValue
 * reaches its time. In mix mode no file is read, and the coroutine plays the voice data registered
 * in MixModeParam instead. Both coroutines share index_, which loadMusicVoiceData resets, so
 * loadMusicVoiceData must run before each start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

// 音楽に合わせて発声させる
public class Voice : MonoBehaviour {

	static Voice instance = null;
	public static Voice Instance { get { return instance; } }

	void Awake() {
		if (instance == null) {
			instance = this;
		} else {
			Destroy(this);
			return;
		}
	}

	private class VoiceData {
		public float Time;
		public Sound.eSe SE;
	}

	// Secに符号を除いて小数点二位までの数値
	private List<VoiceData> voiceDataList_ = new List<VoiceData>();
	private int index_;

	public void loadMusicVoiceData(string music_name)
	{
		voiceDataList_.Clear();
		index_ = 0;
		// Mix mode loads nothing, whatever its type; only index_ and the list have been reset.
		if (ActionManager.mixmode) {
			if (ActionManager.mixmodeType == ActionManager.eMixModeType.ActionEdit  || ActionManager.mixmodeType == ActionManager.eMixModeType.VoiceEdit ) {
				return;
			}
			
			return;
		}
		
		TextAsset textAsset = Resources.Load( "Voice/"+music_name, typeof( TextAsset ) ) as TextAsset;
		string[] strAryAll = textAsset.text.Replace( "\r", "" ).Split( '\n' );
		for (int i = 0; i < strAryAll.Length; ++i) 
		{
			if(strAryAll[i].Length <= 0 ) {
				continue;
			}
			string[] wk = strAryAll[i].Split( ',' );
			// Each line holds time,id pairs, so "1.50,12,3.00,14" adds two entries; an odd field
			// count leaves wk[j + 1] out of range.
			for( int j=0; j<wk.Length; j+=2 ) {
				VoiceData data = new VoiceData();
				// Invariant culture keeps the decimal point a '.' under any device locale.
				data.Time = float.Parse( wk[ j ], CultureInfo.InvariantCulture );
				data.SE = (Sound.eSe)(int.Parse( wk[ j + 1 ]));
				voiceDataList_.Add( data );
			}
		}
	}
	
	public void startMusicVoice() {
		if (ActionManager.mixmode) {
			if (ActionManager.mixmodeType == ActionManager.eMixModeType.VoiceEdit) {
				return;
			}
			StartCoroutine( mixModeMusicCoroutine() );
			return;
		}
		StartCoroutine( musicVoiceCoroutine() );
	}

	public void stopMusicVoice() {
		StopAllCoroutines();
		voiceDataList_.Clear();
		voiceDataList_ = new List<VoiceData>();
	}

	// 音楽時間に合わせて発声する
	private IEnumerator musicVoiceCoroutine()
	{
		VoiceData data = null;
		while( index_ < voiceDataList_.Count ) {
			data = voiceDataList_[ index_ ];
			float music_time = GlobalActionGameTimer.timeValue;
			// At most one entry plays per frame and index_ only advances, so entries must be in
			// ascending time order.
			if( data.Time <= music_time ) {
				Sound.Instance.playSe( data.SE );
				index_ ++;
			}
			yield return 0;
		}
		yield break;
	}
	
	private IEnumerator mixModeMusicCoroutine()
	{
		List<MixModeParam.RegisterVoice.Data> dataList = MixModeParam.instance.registerVoice.data();
		Sound.eSe se_id;

		while( index_ < dataList.Count ) {

			MixModeParam.RegisterVoice.Data data = dataList[ index_ ];
			if( data.m_time <= GlobalActionGameTimer.timeValue ) {
				se_id = (Sound.eSe)(MixModeVoiceLoader.BpmVersionVoiceIndex((int)data.m_seid));
				Sound.Instance.playSe( se_id );
				index_++;
			}
			yield return 0;
		}
		yield break;
	}
}

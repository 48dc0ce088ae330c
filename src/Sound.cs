/*
 * Central audio player kept as a scene singleton. BGM alternates between two AudioSources:
 * stopping one fades it out over half a second while the next track starts on the other, and a
 * per-source play counter keeps a stale fade from clearing a newer track. Sound effects play on a
 * pool of ten AudioSources, except SE101 and SE208, which are preloaded into two Java-side slots
 * and played through calls on the activity. The clip arrays are indexed by enum value, so their
 * inspector order must match eBgm and eSe.
 */
using System;
using UnityEngine;
using System.Collections;

public class Sound : MonoBehaviour {
	private	static Sound	instance = null;
	public static Sound Instance { get { return instance; } }

	// BGM Index
	public enum eBgm {
		BGM001,
		BGM002,
		BGM003,
		BGM004,
		BGM_ACT_000,
		BGM_ACT_001,
		BGM_ACT_002,
		FREE_RECORDING_C,
	};

	// SE Index 
	public enum eSe {
		SE100,
		SE101,
		SE102,
		SE110,
		SE111,
		SE200,
		SE201,
		SE202,
		SE203,
		SE204,
		SE205,
		SE208,
		Voice_F_K_00,
		Voice_F_K_01,
		Voice_F_K_02,
		Voice_F_K_03_a,
		Voice_F_K_03_b,
		Voice_F_K_03_c,
		Voice_F_K_04_a,
		Voice_F_K_04_b,
		Voice_F_K_04_c,
		Voice_F_K_05,
		Voice_F_K_06,
		Voice_F_K_07,
		Voice_F_K_08,
		Voice_F_K_09,
		Voice_F_K_10,
		Voice_F_K_11,
		Voice_F_K_12,
		Voice_F_K_13,
		Voice_F_K_14,
		Voice_F_Y_00,
		Voice_F_Y_01,
		Voice_F_Y_02,
		Voice_F_Y_03,
		Voice_F_Y_04,
		Voice_F_Y_05,
		Voice_F_Y_06,
		Voice_M_K_00,
		Voice_M_K_01,
		Voice_M_K_02,
		Voice_M_K_03,
		Voice_M_K_04,
		Voice_M_K_05,
		Voice_M_K_06,
		Voice_M_K_07,
		Voice_M_K_08,
		Voice_M_K_09,
		Voice_M_K_10,
		Voice_M_K_11,
		Voice_M_K_12,
		Voice_M_K_13,
		Voice_M_K_14_a,
		Voice_M_K_14_b,
		Voice_M_K_14_c,
		Voice_M_K_15_a,
		Voice_M_K_15_b,
		Voice_M_K_15_c,
		Voice_M_K_16_a,
		Voice_M_K_16_b,
		Voice_M_K_16_c,
		Voice_M_K_17_a,
		Voice_M_K_17_b,
		Voice_M_K_17_c,
		Voice_M_K_18_a,
		Voice_M_K_18_b,
		Voice_M_K_18_c,
		Voice_M_K_19_a,
		Voice_M_K_19_b,
		Voice_M_K_19_c,
		Voice_M_K_20_1_a,
		Voice_M_K_20_1_b,
		Voice_M_K_20_1_c,
		Voice_M_K_20_a,
		Voice_M_K_20_b,
		Voice_M_K_20_c,
		Voice_M_K_21,
		Voice_M_K_22_a,
		Voice_M_K_22_b,
		Voice_M_K_22_c,
		Voice_M_K_23_a,
		Voice_M_K_23_b,
		Voice_M_K_23_c,
		Voice_M_K_24,
		Voice_M_M_00,
		Voice_M_M_01_a,
		Voice_M_M_01_b,
		Voice_M_M_02_a,
		Voice_M_M_02_b,
		Voice_M_M_03_a,
		Voice_M_M_03_b,
		Voice_M_M_04_a,
		Voice_M_M_04_b,
		Voice_M_M_05_a,
		Voice_M_M_05_b,
		Voice_M_M_06_a,
		Voice_M_M_06_b,
		Voice_M_M_07_a,
		Voice_M_M_07_b,
		Voice_M_M_08_a,
		Voice_M_M_08_b,
		Voice_M_M_09_a,
		Voice_M_M_09_b,
		Voice_M_M_10_a,
		Voice_M_M_10_b,
		Voice_M_M_11_a,
		Voice_M_M_11_b,
		Voice_M_M_12_a,
		Voice_M_M_12_b,
		Voice_M_M_13_a,
		Voice_M_M_13_b,
		Voice_M_M_14_a,
		Voice_M_M_14_b,
		Voice_M_M_15_a,
		Voice_M_M_15_b,
		Voice_M_M_16_a,
		Voice_M_M_16_b,
		Voice_M_M_17_a,
		Voice_M_M_17_b,
		Voice_M_M_18_a,
		Voice_M_M_18_b,
		Voice_M_M_19_a,
		Voice_M_M_19_b,
		Voice_M_M_20_a,
		Voice_M_M_20_b,
		Voice_M_M_21_a,
		Voice_M_M_21_b,
		Voice_M_M_22_a,
		Voice_M_M_22_b,
		Voice_M_M_23_a,
		Voice_M_M_23_b,
		Voice_M_S_00,
		Voice_M_S_01,
		Voice_M_S_02,
		Voice_M_S_03,
		Voice_M_S_04,
		Voice_M_S_05,
		Voice_M_S_06,
		Voice_M_S_07,
		Voice_M_S_08,
		Voice_M_S_09,
		Voice_M_S_10,
		Voice_M_S_11,
		Voice_M_S_12,
		Voice_M_Y_00,
		Voice_M_Y_01,
		Voice_M_Y_02_a,
		Voice_M_Y_02_b,
		Voice_M_Y_02_c,
		Voice_M_Y_03_a,
		Voice_M_Y_03_b,
		Voice_M_Y_03_c,
		Voice_M_Y_04,
		Voice_M_Y_05,
		Voice_M_Y_06,
		Voice_M_Y_07,
		/// <summary>
		/// Max equals the number of entries before it. Invalid is -1, which is not a usable index
		/// into se_clip.
		/// </summary>
		Max,
		Invalid = -1
	};

	public enum eSeType {
		Decide,
		Cancel,
	};

	const int BGM_SOURCE_NUM = 2;
	const int SE_SOURCE_NUM = 10;

	public AudioClip[] bgm_clip;
	int bgm_audio_index;
	/// <summary>
	/// playBgm increments the counter for the source it starts, and stopBgmCoroutine compares it to
	/// detect a restart during the fade.
	/// </summary>
	int[] bgm_play_count = new int[BGM_SOURCE_NUM];
	public AudioClip[] se_clip;
	AudioSource[] bgm_audio = new AudioSource[BGM_SOURCE_NUM];
	AudioSource[] se_audio = new AudioSource[SE_SOURCE_NUM];

	/// <summary>
	/// Records the Time.time at which each SE source was last handed out; it decides which source
	/// to cut when all are busy.
	/// </summary>
	float[] se_start_time = new float[SE_SOURCE_NUM];

	[System.Serializable]
	public class SoundInfo
	{
		public eSeType	Type;
		public eSe		Clip;
	}
	// Use this for initialization
	void Awake () {
		// A duplicate removes only this component, so AudioSources are added only for the instance
		// that survives.
		if( instance == null ) {
			instance = this;
		}else {
			Destroy(this);
			return;
		}

		for (int i=0; i<bgm_audio.Length; i++) {
			bgm_audio [i] = gameObject.AddComponent<AudioSource>();
		}
		for (int i=0; i<se_audio.Length; i++) {
			se_audio [i] = gameObject.AddComponent<AudioSource>();
			se_audio[i].playOnAwake = false;
		}
	}

	// Use this for initialization
	void Start () {
		// Prepares two Java-side audio slots, loading SE101 into slot 0 and SE208 into slot 1;
		// playSe and isPlayingSe use the same slot indices.
		Activity.unityPlayer().Call ("initAudio", 2);
		Activity.unityPlayer().Call ("loadAudio", 0, "SE101.wav");
		Activity.unityPlayer().Call ("loadAudio", 1, "SE208.wav");
	}

	void OnApplicationQuit()
	{
	}

	// 使われていないAudioSourceを取得します
	private AudioSource getUnusedAudioSource()
	{
		AudioSource source = null;
			
		if( source == null )
		{
			for (int i=0; i<se_audio.Length; i++)
			{
				if (se_audio[i].isPlaying == false)
				{
					source = se_audio[i];
					se_start_time[i] = Time.time;
					break;
				}
			}
		}

		// All sources are busy, so the earliest-started one is taken. Start times of 1.0, 0.5 and
		// 2.0 at time 3.0 pick index 1; if none is earlier than now, index 0 is reused.
		if( source == null ) {
			// 少し前に鳴り始めたSEを切る
			float since = Time.time;
			int index = 0;
			for (int i=0; i<se_audio.Length; i++) {
				if (se_start_time[i] < since) {
					since = se_start_time[i];
					index = i;
				}
			}
			source = se_audio[index];
			se_start_time[index] = Time.time;
		}
		
		return source;
	}

	// Se playback.
	public void playSe(eSe num) {
		playSe(num, 1.0f);
	}

	public void playSe(eSe num, float volume) {
		switch(num){
		case eSe.SE101:
			Activity.unityPlayer().Call("playAudio", 0, volume);
			break;
		case eSe.SE208:
			Activity.unityPlayer().Call("playAudio", 1, volume);
			break;
		default:
			AudioSource source = getUnusedAudioSource();
			// Stop clears whatever a taken source was still playing before its clip is swapped.
			source.Stop();
			source.clip = se_clip [(int)num];
			source.volume = volume;
			source.Play();
			break;
		}
	}

	public void stopSe() {
		Activity.unityPlayer().Call("stopAudio");
		for (int i=0; i<se_audio.Length; i++) {
			se_audio [i].Stop();
		}
	}

	public float playBgm(eBgm num, bool b_loop) {
		// When the current source is playing, stopBgm moves bgm_audio_index to the other source,
		// so the new track starts there while the old one fades. Volume is reset to 1 because an
		// earlier fade on this source left it at 0.
		stopBgm();
		bgm_play_count [bgm_audio_index]++;
		bgm_audio [bgm_audio_index].clip = bgm_clip [(int)num];
		bgm_audio [bgm_audio_index].volume = 1.0f;
		bgm_audio [bgm_audio_index].loop = b_loop;
		bgm_audio [bgm_audio_index].Play ();
		return bgm_audio [bgm_audio_index].clip.length;
	}

	public void pauseBgm(bool b_pause) {
		if (b_pause) {
			bgm_audio [bgm_audio_index].Pause ();
		} else {
			bgm_audio [bgm_audio_index].Play ();
		}
	}

	public void stopBgm() {
		// A paused or stopped source is not playing, so the index stays put and the next playBgm
		// replaces its clip directly.
		if (bgm_audio [bgm_audio_index].isPlaying) {
			StartCoroutine(stopBgmCoroutine(bgm_audio_index));
			bgm_audio_index = (bgm_audio_index+1)%BGM_SOURCE_NUM;
		}
	}

	IEnumerator stopBgmCoroutine( int index ) {
		AudioSource source = bgm_audio [index];
		int play_count = bgm_play_count [index];
		// iTween drives the volume to 0 over 0.5 s, and the wait matches that duration before the
		// source is cleared.
		iTween.AudioTo( this.gameObject, iTween.Hash( "audiosource", source, "volume", 0, "time", 0.5f ) );
		yield return new WaitForSeconds( 0.5f );
		// A playBgm in the meantime may have started the next BGM on this source.
		if( play_count != bgm_play_count [index] ) yield break;
		source.clip = null;
		source.Stop();
	}

	public float timeBgm() {
		// timeBgm and setBGMTime act on the current source; after stopBgm, that is the source
		// about to play, not the one fading out.
		return bgm_audio [bgm_audio_index].time;
	}

	public void setBGMTime(float time) {
		bgm_audio [bgm_audio_index].time = time;
	}

	public bool isPlayingSe() {
		bool	ret_vals = false;
		// The Java side is queried with -1 first; if it reports true, the pooled sources are not
		// checked.
		bool	java = Activity.unityPlayer().Call<bool>("isPlayingAudio", -1);
		if(java == true){
			return true;
		}
		for (int i=0; i<se_audio.Length; i++) {
			if (se_audio [i].isPlaying) {
				ret_vals = true;
			}
		}
		return ret_vals;
	}

	public bool isPlayingSe(eSe num) {
		if (num == eSe.SE101) {
			if (Activity.unityPlayer ().Call<bool>("isPlayingAudio", 0)){
				return true;
			}
		}
		if (num == eSe.SE208) {
			if (Activity.unityPlayer ().Call<bool>("isPlayingAudio", 1)){
				return true;
			}
		}
		for (int i=0; i<se_audio.Length; i++){
			// Compares by clip reference, so any pooled source playing that clip counts.
			if (se_audio[i].isPlaying && se_audio[i].clip == se_clip[(int)num]){
				return true;
			}
		}
		return false;
	}

	public bool isPlayingBgm() {
		bool	ret_vals = false;
		if (bgm_audio [bgm_audio_index].isPlaying) {
			ret_vals = true;
		}
		return ret_vals;
	}
}

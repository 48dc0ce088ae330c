/*
 * Plays sound effects, voices and BGM on Sound.Instance for game events, with one static method
 * per event. Most methods play fixed ids; the start-phase voice methods pick one entry at random
 * from a local list, and GameStartPhaseIdolVoice returns its pick. A static ActParam of five
 * counters is shared and is zeroed by Clear.
 */
using UnityEngine;

public class TriggerSE {


	/// <summary>
	/// Holds five integer counters with plain accessors; Clear sets all of them to zero.
	/// </summary>
	public class ActParam {
		private int m_oad;
		private int m_romance;
		private int m_mawari;
		private int m_matrix;
		private int m_ppph;

		public void Clear() {
			m_oad = 0;
			m_romance = 0;
			m_mawari = 0;
			m_matrix = 0;
			m_ppph = 0;
		}

		public int oad {
			set { m_oad = value; }
			get { return m_oad; }
		}
		public int romance {
			set { m_romance = value; }
			get { return m_romance; }
		}
		public int mawari {
			set { m_mawari = value; }
			get { return m_mawari; }
		}
		public int matrix {
			set { m_matrix = value; }
			get { return m_matrix; }
		}
		public int ppph {
			set { m_ppph = value; }
			get { return m_ppph; }
		}

	}
	
	private static ActParam g_actParam = new ActParam();

    private static void playRandomSE(Sound.eSe min_se, Sound.eSe max_se)
    {
        int seid_min = (int)min_se;
        // Adds one because integer Random.Range excludes its maximum, making both ends possible:
        // for ids 3 to 5 it draws 3, 4 or 5. Every id in between must be a valid enum value.
        int seid_max = (int)max_se + 1;
        Sound.Instance.playSe((Sound.eSe)Random.Range(seid_min, seid_max));
    }
	
	public static void Clear() {
		g_actParam.Clear();
	}
	
	// ------------------------------------- ƒRƒ}ƒ“ƒh
	public static void CmdSuccess () {
		Sound.Instance.playSe( Sound.eSe.SE208, 0.5f );
	}
	
	public static void CmdError () {
		Sound.Instance.playSe( Sound.eSe.SE101 );
	}

	// ------------------------------------- ˆ—
	public static void CallPrevAction( eAct act ) {
	}
	
	public static void Action( eAct act ) {
		switch( act ) {
			case eAct.OAD: Sound.Instance.playSe(Sound.eSe.Voice_M_S_00) ;break;
			case eAct.PPPH: Sound.Instance.playSe(Sound.eSe.Voice_M_S_01) ;break;
			case eAct.Romance: Sound.Instance.playSe(Sound.eSe.Voice_M_S_02) ;break;
			case eAct.Mawari: Sound.Instance.playSe(Sound.eSe.Voice_M_S_05) ;break;
			case eAct.Kecak: Sound.Instance.playSe(Sound.eSe.Voice_M_S_03) ;break;
			case eAct.Matrix: Sound.Instance.playSe(Sound.eSe.Voice_M_S_04) ;break;
			case eAct.ThunderSnake: Sound.Instance.playSe(Sound.eSe.Voice_M_S_08) ;break;
			case eAct.Rosary: Sound.Instance.playSe(Sound.eSe.Voice_M_S_07) ;break;
		}
	}
	
	// ------------------------------------- “¬–S//‘¼
	public static void Combo( int num ) {
		// Only combo counts of exactly 20 and 40 play a sound, and both play the same one.
		if( num == 20 ) {
			Sound.Instance.playSe(Sound.eSe.SE201);
		} else if( num == 40 ) {
			Sound.Instance.playSe(Sound.eSe.SE201);
		}
	}


	// ------------------------------------- ‹È
	public static void GameStartPhaseYell () {
		Sound.Instance.playSe(Sound.eSe.SE200);
	}

	public static Sound.eSe GameStartPhaseIdolVoice () {
		Sound.eSe[] voicelist = {
			Sound.eSe.Voice_F_K_07,
			Sound.eSe.Voice_F_K_00,
			Sound.eSe.Voice_F_K_10,
			Sound.eSe.Voice_F_K_11,
			Sound.eSe.Voice_F_K_12,
			Sound.eSe.Voice_F_K_13,
			Sound.eSe.Voice_F_K_14,
		};
		// A range over the list length gives each of the seven voices an equal chance; the id is
		// returned so the caller knows which voice played.
		int n = Random.Range( 0, voicelist.Length );
		Sound.eSe rv = voicelist[n];
		Sound.Instance.playSe(rv);
		return rv;
	}

	public static void CallGameStartIdolVoice () {
		Sound.eSe[] voicelist = {
			Sound.eSe.Voice_F_K_04_a,
			Sound.eSe.Voice_F_K_04_b,
			Sound.eSe.Voice_F_K_04_c,
		};
		// Makes the same random pick over three variants, here and over two in the next method,
		// but nothing is returned.
		int n = Random.Range( 0, voicelist.Length );
		Sound.Instance.playSe( voicelist[n] );
	}

	public static void CallGameStartWotakuVoice () {
		Sound.eSe[] voicelist = {
			Sound.eSe.Voice_M_K_12,
			Sound.eSe.Voice_M_K_13,
		};
		int n = Random.Range( 0, voicelist.Length );
		Sound.Instance.playSe( voicelist[n] );
	}


	public static void MissionComplete() {
		// Plays a voice and then starts BGM003, passing false as the second argument;
		// MissionFailed does the same with its own pair.
		Sound.Instance.playSe(Sound.eSe.Voice_M_Y_07);
		Sound.Instance.playBgm(Sound.eBgm.BGM003, false);
	}
	public static void MissionFailed() {
		Sound.Instance.playSe(Sound.eSe.Voice_M_Y_06);
		Sound.Instance.playBgm(Sound.eBgm.BGM004, false);
	}

	public static void MissionFailedCallVoice() {
		Sound.Instance.playSe(Sound.eSe.Voice_M_Y_00);
	}
}

/*
 * Emits on-screen comments for game events, choosing message ids from numbered MessageResource
 * blocks and passing colors and random numeric arguments to Comment.Instance.emit. Each public
 * method is a stateless static trigger: bursts for maximum tension and for results emit many
 * comments with random colors and a true final flag, while the other events emit one to three.
 */
using UnityEngine;
using System;

public class TriggerComment {

    // 開始位置~指定個のコメントをランダムに取得する
    private static string GetRandomMsg( int top, int size ) {
        // Integer Random.Range excludes its upper bound, so (6001, 3) picks 6001, 6002 or 6003.
        int idx = UnityEngine.Random.Range( top, top + size );
        return MessageResource.Instance.getMessage( idx );
    }
	private static Color GetRandomColor() {
		// Produces an opaque color with each channel drawn independently from 0 to 1.
		float v1 = UnityEngine.Random.Range( 0.0f, 1.0f );
		float v2 = UnityEngine.Random.Range( 0.0f, 1.0f );
		float v3 = UnityEngine.Random.Range( 0.0f, 1.0f );
		return new Color( v1, v2, v3, 1 );
	}

	// ----------------------------“c•ÏŠ¯
	public static void TensionMax() {
		MyDebugLog.Log("Comment:TensionMax");
        // "œVŠ´“®"
        int hitsu = UnityEngine.Random.Range( 10, 20 );
        // Emits 10 to 19 comments, since the integer upper bound is excluded; the float ranges
        // below include both ends.
        for( int i=0; i<hitsu; i++ ) {
            Comment.Instance.emit( GetRandomMsg( 6001, 3 ), GetRandomColor(), UnityEngine.Random.Range( 0.5f, 1.3f ), UnityEngine.Random.Range( 1f, 2f ), true );
        }
	}
	public static void TensionClearLine() {
		MyDebugLog.Log("Comment:ClearLine");
        // "I—¹"
        Comment.Instance.emit( GetRandomMsg( 5001, 5 ), new Color( 1f, 1f, 1f, 1f ), 1f, 1f, false );
	}
	public static void TensionDown () {
		MyDebugLog.Log("Comment:TensionDown");
        // "I—¹~I—¹"
        Comment.Instance.emit( GetRandomMsg( 7001, 3 ), new Color( 1f, 1f, 1f, 1f ), 1f, 1f, false );
	}


	// ----------------------------ƒRƒ}ƒ“ƒh
	public static void CommandResultGreat() {
		Comment.Instance.emit( GetRandomMsg( 3001, 2 ), new Color( 1f, 0f, 0f, 1f ), UnityEngine.Random.Range( 1.0f, 1.5f ), UnityEngine.Random.Range( 1f, 2.5f ), false );
	}
	public static void CommandResultGood() {
		Comment.Instance.emit( GetRandomMsg( 3101, 3 ), new Color( 1f, 1f, 0f, 1f ), UnityEngine.Random.Range( 0.5f, 1.3f ), UnityEngine.Random.Range( 1f, 3f ), false );
	}
	public static void CommandResultMiss( int missNum ) {
		// Only miss counts that are multiples of five (0, 5, 10, and so on) produce a comment.
		int n = missNum % 5;
		if( n != 0 ) {
			return;
		}
		Comment.Instance.emit( GetRandomMsg( 4001, 6 ), new Color( 1f, 1f, 1f, 1f ), UnityEngine.Random.Range( 0.3f, 0.9f ), UnityEngine.Random.Range( 1f, 3f ), false );
	}

	// ----------------------------‹È
	public static void PhaseEnd() {
    }

	// ----------------------------ƒŠƒUƒ‹ƒg
	public static void ResultSuccess() {
        // A success bursts 15 to 19 comments, and a failure 10 to 19.
        int hitsu = UnityEngine.Random.Range(15, 20);
        for (int i = 0; i < hitsu; i++) {
            Comment.Instance.emit( GetRandomMsg( 1001, 8 ), GetRandomColor(), UnityEngine.Random.Range( 0.5f, 1.3f ), UnityEngine.Random.Range( 1f, 3f ), true );
        }
	}
	public static void ResultFailure() {
        int hitsu = UnityEngine.Random.Range(10, 20);
        for (int i = 0; i < hitsu; i++) {
            Comment.Instance.emit( GetRandomMsg( 2001, 7 ), GetRandomColor(), UnityEngine.Random.Range( 0.5f, 1.3f ), UnityEngine.Random.Range( 1f, 3f ), true );
        }
    }

	// ----------------------------ˆ—”­“®
	public static void Action( eAct actType ) {
		// Each listed action maps to one fixed id from 8001 to 8008; any other type leaves 0 and
		// returns without a comment.
		int message_id = 0;
		switch( actType ) {
		case eAct.OAD:		message_id = 8001;	break;
		case eAct.PPPH:		message_id = 8002;	break;
		case eAct.Romance:	message_id = 8003;	break;
		case eAct.Kecak:	message_id = 8004;	break;
		case eAct.Mawari:	message_id = 8005;	break;
		case eAct.Rosary:	message_id = 8006;	break;
		case eAct.ThunderSnake:	message_id = 8007;	break;
		case eAct.Matrix:	message_id = 8008;	break;
		default:			break;
		}
		if( message_id == 0 ) {
			return;
		}

		// The same message is emitted two or three times.
		int cnt = UnityEngine.Random.Range( 2, 4 );
		for( int i=0; i<cnt; i++ ) {
			Comment.Instance.emit( MessageResource.Instance.getMessage( message_id ), GetRandomColor(), UnityEngine.Random.Range( 1f, 1.5f ), UnityEngine.Random.Range( 1f, 2f ), false );
		}
	}
}

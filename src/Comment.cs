/*
 * Scrolls coloured text comments from right to left across the screen and plays timed comment
 * lists for a song. loadMusicCommentData parses a text resource into groups keyed by emit time.
 * startMusicComment runs a coroutine that emits each group once the game timer passes its time.
 * emit builds a label, picks a row other than the previous one and tweens it off screen, where
 * oncomplete destroys it; stopMusicComment stops the coroutine and drops the loaded groups.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// 流れるコメント
/// </summary>
public class Comment : MonoBehaviour
{
	const float SCREEN_WIDTH = 14.0f;
	const float SCREEN_TOP = 4.0f;
	const float SCREEN_BOTTOM = 0.8f;
	const float DEFAULT_SCALE = 0.8f;
	const int LINE_NUM = 4;

	public GameObject comment_base;
	private TextAsset music_comment;
	private int listCount_;
	private float lastTime_;
	/// <summary>
	/// Row of the previous comment; -1 until the first emit.
	/// </summary>
	private int last_line_index = -1;
	private List<CommentEmitData> dataList_ = new List<CommentEmitData>();
	// One generator for every pick, so picks made in the same moment still differ.
	private static System.Random rand = new System.Random();

	private static Comment instance = null;
	public static Comment Instance
	{
		get	{ return instance;	}
	}

	/// <summary>
	/// Awake
	/// </summary>
	private void Awake()
	{
		if( instance == null ) {
			instance = this;
		}else{
			Destroy( this );
			return;
		}
	}

	/// <summary>
	/// コメント発生
	/// </summary>
	public void emit( string comment, Color color, float size, float time, bool b_danmaku )
	{
		//オプションでコメント非表示
		if( SaveData.Instance != null && SaveData.Instance.optionData.msgValue == SaveOptionData.eMsg.Off ) {
			return;
		}

		// Reached only when no save data exists or the message option is not Off.
		GameObject obj = (GameObject)Object.Instantiate( comment_base );
		obj.name = "comment";
		obj.transform.parent = transform;

		UILabel label = obj.GetComponent< UILabel >();
		label.text = comment;
		label.color = color;
		size = DEFAULT_SCALE * size;
		obj.transform.localScale = new Vector3( size, size, 1.0f );

		//表示行の決定
		int line_num = LINE_NUM;
		// Danmaku comments use 8 rows instead of 4, which halves the row spacing.
		if( b_danmaku ) {
			line_num *= 2;
		}
		int line_index;
		// The first pick covers 0..line_num inclusive; later picks draw from line_num values and
		// step over the previous row, e.g. with line_num 4 and last row 2, draws 2 and 3 become 3
		// and 4 while 0 and 1 stay, so a row is never used twice in a row.
		if( last_line_index == -1 ) {
			line_index = rand.Next( line_num + 1 );
		}else{
			//前回と同じ行は避ける
			line_index = rand.Next( line_num );
			if( line_index >= last_line_index ) {
				line_index++;
			}
		}
		last_line_index = line_index;

		// Starts at x 7, the right edge; y = 0.8 + 3.2 / line_num * row, e.g. row 2 of 4 sits at
		// 2.4.
		obj.transform.localPosition = new Vector3( SCREEN_WIDTH / 2.0f, SCREEN_BOTTOM + ( SCREEN_TOP - SCREEN_BOTTOM ) / line_num * line_index, 0.0f );

		//画面外まで流す
		Hashtable hash = iTween.Hash(
			"x", -SCREEN_WIDTH - label.relativeSize.x,
			"time", time,
			"easeType", iTween.EaseType.linear,
			"oncomplete", "oncomplete",
			"oncompletetarget", gameObject,
			"oncompleteparams", obj );
		// A relative move of -(14 + label width) carries the label fully past the left edge, after
		// which oncomplete on this object destroys it.
		iTween.MoveAdd( obj, hash );
	}

	/// <summary>
	/// 移動終了
	/// </summary>
	private void oncomplete( Object obj )
	{
		Destroy( (GameObject)obj );
	}

	/// <summary>
	/// 楽曲用コメントデータ読み込み
	/// </summary>
	public void loadMusicCommentData( string music_name )
	{
		// Records are separated by '|' and fields by ','; the fields are time, message ids joined
		// by ':', r:g:b, size, duration and the danmaku flag.
		music_comment = Resources.Load( "Comment/" + music_name, typeof( TextAsset ) ) as TextAsset;
		List<string> lines = new List<string>( music_comment.text.Split( '|' ) );
		for( int i = 0; i < lines.Count; ++i ) {
			CommentEmitData emit_data = new CommentEmitData();
			string[] datas = lines[ i ].Split( ',' );
			// Invariant culture keeps '.' as the decimal point whatever the device locale.
			float emit_time = float.Parse( datas[ 0 ], CultureInfo.InvariantCulture );
			emit_data.EmitTime = emit_time;
			emit_data.CommentData.Add( createCommentData( datas ) );

			//同時刻のコメントはまとめる
			while( lines.Count > i + 1 ) {
				string[] next_datas = lines[ i + 1 ].Split( ',' );
				float next_time = float.Parse( next_datas[ 0 ], CultureInfo.InvariantCulture );
				if( emit_time == next_time ) {
					emit_data.CommentData.Add( createCommentData( next_datas ) );
					i++;
				}else{
					break;
				}
			}
			dataList_.Add( emit_data );
		}
	}

	/// <summary>
	/// コメントデータ生成
	/// </summary>
	private CommentData createCommentData( string[] datas )
	{
		CommentData data = new CommentData();

		//メッセージIDはランダムで選択
		string[] ids = datas[ 1 ].Split( ':' );
		// One id from the list is picked at random when the data is loaded.
		string message = MessageResource.Instance.getMessage( int.Parse( ids[ rand.Next( ids.Length ) ] ) );

		string[] rgb = datas[ 2 ].Split( ':' );
		Color color = new Color( float.Parse( rgb[ 0 ], CultureInfo.InvariantCulture ), float.Parse( rgb[ 1 ], CultureInfo.InvariantCulture ), float.Parse( rgb[ 2 ], CultureInfo.InvariantCulture ) );
		float size = float.Parse( datas[ 3 ], CultureInfo.InvariantCulture );
		float time = float.Parse( datas[ 4 ], CultureInfo.InvariantCulture );
		// Only the value "1" turns danmaku on.
		bool danmaku = datas[ 5 ] == "1";

		data.setup( message, color, size, time, danmaku );
		return data;
	}

	/// <summary>
	/// 楽曲コメント開始
	/// </summary>
	public void startMusicComment()
	{
		StartCoroutine( musicCommentCoroutine() );
	}

	/// <summary>
	/// 楽曲コメント停止
	/// </summary>
	public void stopMusicComment()
	{
		StopAllCoroutines();
		music_comment = null;
		dataList_.Clear();
	}

	/// <summary>
	/// 楽曲コメント処理
	/// </summary>
	private IEnumerator musicCommentCoroutine()
	{
		// Emits at most one group per frame; the loop ends when the list is used up, unless mix
		// mode wraps it.
		while( dataList_.Count > listCount_ ) {
			float music_time = GlobalActionGameTimer.timeValue;
			CommentEmitData data = dataList_[ listCount_ ];
			float emit_time = data.EmitTime + lastTime_;
			if( emit_time < music_time ) {
				foreach( CommentData d in data.CommentData ) {
					emit( d.Comment, d.RGB, d.Size, d.Time, d.IsDanmaku );
				}
				listCount_++;

				//ミックスモードは繰り返し
				if( ActionManager.mixmode && dataList_.Count <= listCount_ ) {
					listCount_ = 0;
					lastTime_ = emit_time;
				}
			}
			yield return 0;
		}
	}

	/// <summary>
	/// コメント情報
	/// </summary>
	public class CommentData
	{
		public float Size;
		public float Time;
		public bool IsDanmaku;
		public string Comment = string.Empty;
		public Color RGB = Color.white;

		public void setup( string comment, Color rgb, float size, float time, bool bDanmaku )
		{
			this.Comment = comment;
			RGB = rgb;
			Size = size;
			Time = time;
			IsDanmaku = bDanmaku;
		}
	}

	/// <summary>
	/// 発生時刻ごとのコメント
	/// </summary>
	public class CommentEmitData
	{
		public float EmitTime;
		public List<Comment.CommentData> CommentData = new List<Comment.CommentData>();
	}
}

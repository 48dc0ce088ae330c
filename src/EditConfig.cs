/*
 * Timing ruler for a song in the editor. While playing, it scrolls a time line and a beat line
 * left in step with the AudioSource and plays a sound effect when an ActionObject reaches the
 * center marker. Every Update, including in edit mode, it repositions numbered second and beat
 * labels and draws tick marks with Debug.DrawLine. getLineInfo gives drawTimeLine and drawNote a
 * line's left edge and tick spacing, and drawLine extends each tick above and below the line.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class EditConfig : MonoBehaviour {

	public float Graduation = 100f;
	public int BPM = 85;

	private const float MINUTE = 60f;
	public static float DEFAULT_BPM = 120f;
	public GameObject Line;
	public GameObject BPMLine;
	public GameObject ActionRoot;
	public GameObject Empty;
	public GameObject Center;
	public AudioClip SE;
	
	public enum eNote{
		Note4 = 4,
		Note8 = 8,
		Note16 = 16,
		Note32 = 32,
	}
	
	public eNote Note = eNote.Note4;
	
	public float BGMStartTime = 0f;

	public float DataLength = 3f;

	public GameObject[] TimeTexts;
	public GameObject[] NoteTexts;

	private bool isEnd_;

	private float move_;
	private float leftPos_;

	/// <summary>
	/// Half-height of a tick per subdivision, so coarser beats get longer marks.
	/// </summary>
	static Dictionary<eNote,float> NoteLineLength = new Dictionary<eNote, float>(){
		{eNote.Note4	,10},
		{eNote.Note8	,8},
		{eNote.Note16	,6},
		{eNote.Note32	,4},
	};

	ActionObject beforeHitAction_;
	
	// Use this for initialization
	void Awake () {
		if(Application.isPlaying){
			isEnd_= false;
			float w = Line.transform.localScale.x;
			// World units per second of audio: with a width of 300 and DataLength 3, the line
			// moves 100 units per second.
			move_ = w/DataLength;
			// Chosen so that at audio.time == BGMStartTime the line sits at its scene position,
			// since x = leftPos_ - time*move_.
			leftPos_ = Line.transform.position.x + BGMStartTime*move_;
			audio.Play();
			audio.time = BGMStartTime;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Application.isPlaying){
			if(!isEnd_){
				Vector3 pos = Line.transform.position;
				pos.x = leftPos_ - audio.time*move_;
				Line.transform.position = pos;
				pos.y += 20;
				BPMLine.transform.position = pos;
				if(audio.time >= audio.clip.length){
					isEnd_ = true;
				}

				Vector2 cpos = Camera.mainCamera.WorldToScreenPoint(Center.transform.position);
				Ray ray = Camera.main.ScreenPointToRay(new Vector3(cpos.x,cpos.y,-10));
				RaycastHit hit;
				// Casts a ray from the center marker's screen point. beforeHitAction_ makes the
				// sound play once per object rather than on every frame it stays under the marker,
				// and objects named "color" are skipped.
				if(Physics.Raycast(ray,out hit,20)){
					ActionObject obj = hit.collider.gameObject.GetComponent<ActionObject>();
					if(obj != null && obj.name != "color" && beforeHitAction_ != obj){
						audio.PlayOneShot(SE);
						beforeHitAction_ = obj;
					}
				}
			}
		}

		

		// val is one tick's width, so labels fall on every tenth tick: Graduation 100 gives ticks
		// 0..100 and labels 0..10.
		float val = Line.transform.localScale.x/Graduation;
		drawTime(TimeTexts, 0.45f, Line, val*10, Graduation/10);



		drawTimeLine(Line,(int)Graduation+1,Graduation);

		// Worked with Graduation 100, BPM 85 and Note4: d=10, N=1 and v≈0.167, so the beat line is
		// split into 85*0.167≈14.2 intervals, and max = 20*1*85/120≈14.2 draws 15 ticks.
		float d = Graduation/10;
		float N = (int)Note/4f;
		float v = d/(MINUTE/N);
		// Beat labels are spaced at the line width divided by Graduation*BPM/240 and numbered up
		// to Graduation/10*BPM/240, which is 3.54 at the values above, giving labels 0..3.
		val = BPMLine.transform.localScale.x / (Graduation * (BPM / MINUTE) / 4);
		drawTime(NoteTexts, 0.55f, BPMLine, val*10, Graduation/10 * (BPM / MINUTE) /4);

		float max  = ((Graduation / 5) * ((int)Note/4));
		
		max *= (float)BPM / DEFAULT_BPM;
		
		drawNote(BPMLine,(int)max + 1, BPM * v);
	}

	void getLineInfo(GameObject line, float unit, out float left, out float interval, out Vector3 from, out Vector3 to)
	{
		// Left edge of a line scaled about its center; interval is the width split into unit
		// parts.
		left = line.transform.position.x - line.transform.localScale.x/2;
		interval = line.transform.localScale.x/unit;
		from = line.transform.position;
		to = line.transform.position;
	}

	void drawTimeLine(GameObject line, int max, float unit)
	{
		float left;
		float interval;
		Vector3 from;
		Vector3 to;
		getLineInfo(line, unit, out left, out interval, out from, out to);
		for(int i=0;i<max;i++){
			float X = left+interval*i;
			
			if(i%10 ==0){
				drawLine(new Vector3(X, from.y, from.z), new Vector3(X, to.y, to.z), 10);
			} else {
				drawLine(new Vector3(X, from.y, from.z), new Vector3(X, to.y, to.z), 5);
			}
		}
	}

	void drawNote(GameObject line, int max, float unit)
	{
		float left;
		float interval;
		Vector3 from;
		Vector3 to;
		getLineInfo(line, unit, out left, out interval, out from, out to);
		for(int i=0;i<max;i++){
			float X = left+interval*i;

			// Every Note-th tick is red. The others get shorter marks the finer the subdivision
			// they fall on: for Note32, tick 8 gets the Note4 length, tick 4 the Note8 length,
			// tick 2 the Note16 length and odd ticks the Note32 length.
			if(i%(int)Note ==0){
				drawLine(new Vector3(X, from.y, from.z), new Vector3(X, to.y, to.z), NoteLineLength[eNote.Note4],Color.red);
			} else {
				switch (Note) {
				case eNote.Note4:
					drawLine (new Vector3 (X, from.y, from.z), new Vector3 (X, to.y, to.z), NoteLineLength [eNote.Note4]);
					break;
					
				case eNote.Note8:
					if (i % 2 != 0)
					drawLine(new Vector3(X, from.y, from.z), new Vector3(X, to.y, to.z), NoteLineLength[Note]);
					else
					drawLine(new Vector3(X, from.y, from.z), new Vector3(X, to.y, to.z), NoteLineLength[eNote.Note4]);
					break;

				case eNote.Note16:
					if(i%2 !=0)
						drawLine(new Vector3(X, from.y, from.z), new Vector3(X, to.y, to.z), NoteLineLength[Note]);
					else{
						if(i%4 == 0)
							drawLine(new Vector3(X, from.y, from.z), new Vector3(X, to.y, to.z), NoteLineLength[eNote.Note4]);
						else
							drawLine(new Vector3(X, from.y, from.z), new Vector3(X, to.y, to.z), NoteLineLength[eNote.Note8]);
					}
					break;
				case eNote.Note32:
					if(i%2 !=0)
						drawLine(new Vector3(X, from.y, from.z), new Vector3(X, to.y, to.z), NoteLineLength[Note]);
					else{
						if(i%8 == 0)
							drawLine(new Vector3(X, from.y, from.z), new Vector3(X, to.y, to.z), NoteLineLength[eNote.Note4]);
						else if(i%4 == 0)
							drawLine(new Vector3(X, from.y, from.z), new Vector3(X, to.y, to.z), NoteLineLength[eNote.Note8]);
						else
							drawLine(new Vector3(X, from.y, from.z), new Vector3(X, to.y, to.z), NoteLineLength[eNote.Note16]);
					}
					break;
				}
			}
		}
	}

	void drawTime(GameObject[] texts , float heightOffset ,GameObject line,float second,float max)
	{
		// Converts the line's left edge to a 0..1 screen fraction for GUIText positions, treating
		// world x as pixels from the screen center and world y as pixels from the bottom.
		float half = Screen.width/2f;
		float X = line.transform.position.x - line.transform.localScale.x/2;
		float Y = line.transform.position.y/Screen.height;
		X += half;
		X /= Screen.width;
		
		float pixel = second/Screen.width;
		
		Vector3 drawPos = Vector3.zero;
		drawPos.y = Y+heightOffset;
		for(int i=0;i<texts.Length;i++){
			// Labels with an index up to max are shown and numbered; the rest are hidden.
			if(i <= max){
				texts[i].SetActiveRecursively(true);
				drawPos.x = pixel*i+X;
				texts[i].transform.position = drawPos;
				texts[i].guiText.text = i.ToString();
				
			}else{
				texts[i].SetActiveRecursively(false);
				
			}
		}
	}
	
	void drawLine(Vector3 from, Vector3 to, float height, Color color )
	{
		// Stretches the segment by height below from and above to; Debug.DrawLine draws only in
		// the editor's views.
		Debug.DrawLine(new Vector3(from.x,from.y-height,from.z), new Vector3(to.x,to.y+height,to.z), color);
	}

	void drawLine(Vector3 from, Vector3 to, float height )
	{
		drawLine(from, to, height, Color.white);
	}

}

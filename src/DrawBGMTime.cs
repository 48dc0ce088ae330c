using UnityEngine;

public class DrawBGMTime : MonoBehaviour {

	private EditConfig config_;
	// Use this for initialization
	void Awake () {
		config_ = GameObject.Find("EditConfig").GetComponent<EditConfig>();
	}
	
	// Update is called once per frame
	void Update () {
		if(guiText == null || config_ == null){
		    return;
		}
		// Three digits of seconds and three decimals, e.g. 12.5 becomes "012.500".
		guiText.text = "BGM Time : "+config_.audio.time.ToString("000.000");
	}
}

/*
 * Writes a seconds value into a label as minutes and seconds with hundredths: 75.25 shows as
 * "01:15.25".
 */
using UnityEngine;

public class LabelTimeConv {
	public static void conv( UILabel label, float time ) {
		if( label == null ) {
			return;
		}
		
		int min  = (int)time / 60;
		int sec = (int)time % 60;
		int digit = (int)time;
		float digit_float = time - digit;
		digit_float += sec;
		string str = string.Format( "{0:00}:{1:00.00}", min, digit_float );
		label.text = str;
	}
}

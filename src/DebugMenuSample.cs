/*
 * Builds a sample page that fills fifteen rows with seven int counters and eight bool flags.
 * Counters take rows 0 to 6 and flags take rows 7 to 14, offset by counts_.Length, so execute and
 * draw must use the same offsets.
 */
using UnityEngine;
using System.Collections;

public class DebugMenuSample : DebugMenuBase
{
	private enum eItem
	{
		item1=0,
		item2,
		item3,
		item4,
		item5,
		item6,
		item7,
		item8,
		item9,
		item10,
		item11,
		item12,
		item13,
		item14,
		item15,

		Max,
	}

	/// <summary>
	/// Seven counters plus eight flags give fifteen rows, matching eItem.Max.
	/// </summary>
	int[] counts_ = new int[7];
	bool[] flgs_ = new bool[8];

	//---------------------------------------------------

	private IEnumerator Start()
	{
		yield return StartCoroutine(onStart((int)eItem.Max, "Sample"));
	}

	public override void execute()
	{
		for(int i=0; i<counts_.Length; ++i){
			// Each counter uses an amount of 1 and limits 0 and 200.
			varyInt(i, ref counts_[i], 1, 0, 200);
		}
		for(int i=0; i<flgs_.Length; ++i){
			varyBool(i+counts_.Length, ref flgs_[i]);
		}
	}

	public override void draw()
	{
		for(int i=0; i<counts_.Length; ++i){
			drawItem(i, "12345678901234567890"+i+" : "+counts_[i]);
		}
		for(int i=0; i<flgs_.Length; ++i){
			// The label number i restarts at 0 for the flags, so flag 0 in row 7 shows the same
			// label prefix as counter 0 in row 0.
			drawItem(i+counts_.Length, "12345678901234567890"+i+" : "+flgs_[i]);
		}
	}
}

/*
 * Builds a debug page that shows and edits the current music and result values held by the
 * DataBase singleton. Start waits for the base menu setup, then caches DataBase.instance; until
 * that is set, execute and draw return early. For each edited value, execute copies it out, lets
 * the base varyInt or varyFloat change it within fixed limits, and writes it back only when that
 * call returns true.
 */
using UnityEngine;
using System.Collections;

public class DebugMenuDataBase : DebugMenuBase
{
	private enum eItem
	{
		SoundName = 0,
		Level,
		Tension,
		Score,
		Rank,
		Combo,
		Great,
		Good,
		Bad,
		Miss,

		Max,
	}

	private DataBase dataBase_;

	//---------------------------------------------------

	private IEnumerator Start()
	{
		yield return StartCoroutine(onStart((int)eItem.Max, "DataBase"));

		dataBase_ = DataBase.instance;
	}

	public override void execute()
	{
		if(dataBase_ == null){
			return;
		}
		// Level is edited as an int between 0 and 3 and cast back to eLevel before it is stored.
		var level = (int)dataBase_.musicInfo.level;
		if(varyInt((int)eItem.Level, ref level, 1, 0, 3)){
			dataBase_.musicInfo.level = (eLevel)level;
		}
		var tension = dataBase_.resultInfo.tensionRateValue;
		// Tension is a float with an amount of 1 and limits 0 and 100.
		if(varyFloat((int)eItem.Tension, ref tension, 1f, 0f, 100f)){
			dataBase_.resultInfo.tensionRateValue = tension;
		}
		var score = dataBase_.resultInfo.scoreValue;
		// Score is passed an amount of 100 and limits 0 and 999999.
		if(varyInt((int)eItem.Score, ref score, 100, 0, 999999)){
			dataBase_.resultInfo.scoreValue = score;
		}
		var rank = (int)dataBase_.resultInfo.rankValue;
		// Rank limits are 1 and 6, so the cast to eRank never receives 0.
		if(varyInt((int)eItem.Rank, ref rank, 1, 1, 6)){
			dataBase_.resultInfo.rankValue = (eRank)rank;
		}
		var great = dataBase_.resultInfo.numValue.greatValue;
		// The Great, Good, Bad and Miss counts all use limits 0 and 999.
		if(varyInt((int)eItem.Great, ref great, 1, 0, 999)){
			dataBase_.resultInfo.numValue.greatValue = great;
		}
		var good = dataBase_.resultInfo.numValue.goodValue;
		if(varyInt((int)eItem.Good, ref good, 1, 0, 999)){
			dataBase_.resultInfo.numValue.goodValue = good;
		}
		var bad = dataBase_.resultInfo.numValue.badValue;
		if(varyInt((int)eItem.Bad, ref bad, 1, 0, 999)){
			dataBase_.resultInfo.numValue.badValue = bad;
		}
		var miss = dataBase_.resultInfo.numValue.missValue;
		if(varyInt((int)eItem.Miss, ref miss, 1, 0, 999)){
			dataBase_.resultInfo.numValue.missValue = miss;
		}
	}

	public override void draw()
	{
		if(dataBase_ == null){
			return;
		}
		// The sound name has no edit step in execute; it is only drawn.
		drawItemCenterOnly((int)eItem.SoundName, "Sound  : "+dataBase_.musicInfo.soundName);
		drawItem((int)eItem.Level, "Level  : "+dataBase_.musicInfo.level);
		drawItem((int)eItem.Tension, "Tension: "+dataBase_.resultInfo.tensionRateValue);
		drawItem((int)eItem.Score, "Score  : "+dataBase_.resultInfo.scoreValue);
		drawItem((int)eItem.Rank, "Rank   : "+dataBase_.resultInfo.rankValue);
		drawItem((int)eItem.Great, "Great  : "+dataBase_.resultInfo.numValue.greatValue);
		drawItem((int)eItem.Good, "Good   : "+dataBase_.resultInfo.numValue.goodValue);
		drawItem((int)eItem.Bad, "Bad    : "+dataBase_.resultInfo.numValue.badValue);
		drawItem((int)eItem.Miss, "Miss   : "+dataBase_.resultInfo.numValue.missValue);
	}
}

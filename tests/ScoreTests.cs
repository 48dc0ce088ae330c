/*
 * Builds a game scene by hand with one chart and a ScoreProc, feeds results to the counter
 * directly and checks the counts, score and rank it works out. PlayChart boots, sets the song and
 * level, adds the ActionManager and counter, and then steps once so both start before any score is
 * added.
 */
using UnityEngine;
using Xunit;

public class ScoreTests
{
	// The game scene's ActionManager loads the chosen chart; the score counter sits in its GUI.
	static ScoreProc PlayChart(eMusic music, eLevel level)
	{
		Scene.Boot();
		DataBase.instance.SetMusicInfo(Music.getMusicFileName(music), level, music);
		new GameObject("ActionManager").AddComponent<ActionManager>();
		ScoreProc score = new GameObject("Score").AddComponent<ScoreProc>();
		PlayerLoop.Step();
		return score;
	}

	[Fact]
	public void AllGreatRunReachesMaximum()
	{
		ScoreProc score = PlayChart(eMusic.Sound001, eLevel.Hard);
		int commands = ActionLoader.getCommandNum();
		Assert.True(commands > 0 && score.maxScoreValue > ActionManager.cmdNormalMaxNum * 200);

		for (int combo = 1; combo <= commands; combo++)
		{
			// Result.Good is counted in greatNumValue. One per command, with a rising combo, adds
			// up to exactly maxScoreValue.
			score.AddScore(ActionTypes.Result.Good, combo);
		}

		Assert.Equal(commands, score.greatNumValue);
		Assert.Equal(score.maxScoreValue, score.scoreValue);
		// Full score at tension 70 gives rank S.
		Assert.Equal(eRank.S, score.rankCalu(70.0f));
	}

	[Fact]
	public void RankFollowsShareOfMaximum()
	{
		ScoreProc score = PlayChart(eMusic.Sound002, eLevel.Normal);
		Assert.Equal(8400, score.maxScoreValue);
		Assert.Equal(eRank.E, score.rankCalu(69.9f));

		// A Good without combo is 100 points: 42 of them are 50 % of the maximum.
		int[] goods = { 41, 42, 50, 51, 67, 68, 83, 84 };
		// Each pair of counts falls on either side of a rank line. 5000 of 8400 is 59.5 % and
		// gives C, while 5100 is 60.7 % and gives B. 6700 (79.8 %) gives B and 6800 (81 %) gives
		// A. 8300 (98.8 %) gives A and 8400 (100 %) gives S.
		eRank[] ranks = { eRank.D, eRank.C, eRank.C, eRank.B, eRank.B, eRank.A, eRank.A, eRank.S };
		for (int i = 0; i < goods.Length; i++)
		{
			while (score.goodNumValue < goods[i])
			{
				// Result.Normal with no combo adds to goodNumValue, one per call.
				score.AddScore(ActionTypes.Result.Normal);
			}
			Assert.Equal(ranks[i], score.rankCalu(70.0f));
		}
		// Even at full score, tension below 70 gives E.
		Assert.Equal(eRank.E, score.rankCalu(69.9f));
	}

	[Fact]
	public void ClearLineIsInclusive()
	{
		// The first argument is the value and the second is the line. The value clears when it is
		// equal to the line or higher.
		Assert.True(new ResultCalc(70.0f, 70.0f).calc());
		Assert.False(new ResultCalc(69.9f, 70.0f).calc());
	}
}

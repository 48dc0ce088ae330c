/*
 * Checks the text loaders against their resource files and against hand-written edge cases: chart
 * tags for every song and level, the song-start timelines, the mix-mode voice list, unknown tags,
 * unclosed blocks, CRLF line ends and culture-independent numbers. The tests call Scene.Boot
 * first. Tests that write their own files put them in the folder Boot returns and reach them
 * through a Resources path relative to that folder. Shared static state, such as
 * ActionLoader.ResourcePath and the current culture, is put back in finally blocks so later tests
 * see the defaults.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class DataTests
{
	/// <summary>
	/// Builds the same path as the Resources stub, Resources/&lt;path&gt;.txt beside the test
	/// assembly, so the test compares against the file the loader read.
	/// </summary>
	static string resource(string path)
	{
		return Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
	}

	[Fact]
	public void EveryChartLoadsAsItsFileWrites()
	{
		Scene.Boot();
		// Both loops rely on enum order: every song before tutorial, and every level from Easy up
		// to but not including Invalid.
		for (eMusic music = eMusic.Sound001; music < eMusic.tutorial; music++)
		{
			for (eLevel level = eLevel.Easy; level < eLevel.Invalid; level++)
			{
				ActionLoader.load(music, level);
				string chart = music + "_" + level;
				List<ActionData> actions = ActionLoader.getLoadData();
				Assert.Equal(chart, ActionLoader.getFileName());
				Assert.Equal(ActionLoader.getActionNum(), actions.Count);
				Assert.Equal(ActionLoader.getCommandNum(), actions.Sum(a => a.CommandList.Count));

				// Action and command types and command directions, in the file's order.
				string loaded = "";
				foreach (ActionData action in actions)
				{
					loaded += "[Type]" + (int)action.Type + "\n";
					foreach (ActionData command in action.CommandList)
					{
						loaded += "[Type]" + (int)command.Type + "\n";
						// A command whose Dir is Invalid adds no [Dir] line, so the match below
						// holds only if the file leaves [Dir] out for such commands.
						loaded += command.Dir == eDir.Invalid ? "" : "[Dir]" + (int)command.Dir + "\n";
					}
				}
				// For Sound002 at Hard this reads ResourcePath + "Sound002/Sound002_Hard". Every
				// other kind of line is dropped before comparing, and ReadAllLines has already
				// stripped the line ends.
				string[] lines = File.ReadAllLines(resource(ActionLoader.ResourcePath + music + "/" + chart));
				Assert.Equal(string.Concat(lines.Where(l => l.StartsWith("[Type]") || l.StartsWith("[Dir]")).Select(l => l + "\n")), loaded);
			}
		}
	}

	[Fact]
	public void SongStartLoadsItsChartAndTimelines()
	{
		Scene.Boot();
		ActionManager.mixmode = false;
		DataBase.instance.musicInfo.soundName = Music.getMusicFileName(eMusic.Sound002);
		DataBase.instance.musicInfo.musicType = eMusic.Sound002;
		DataBase.instance.musicInfo.level = eLevel.Hard;
		GameObject ringRoot = new GameObject("ActionRingRoot");
		ringRoot.tag = "ActionRingRoot";
		GameObject commentBase = new GameObject("CommentBase");
		commentBase.AddComponent<UILabel>();
		new GameObject("Comment").AddComponent<Comment>().comment_base = commentBase;
		new GameObject("Voice").AddComponent<Voice>();
		GameObject timer = new GameObject("ActionGameTime");
		timer.AddComponent<GUIText>();
		timer.AddComponent<ActionGameTime>();
		// The new ringRoot has no child when it is made, yet the child 0 read just below must
		// exist, so that read has to stay after these components are added.
		new GameObject("ActionManager").AddComponent<ActionManager>();
		// The flash ring prefab's animation.
		ringRoot.transform.GetChild(0).gameObject.AddComponent<Animation>();
		// The asserts below read what this single frame loaded.
		PlayerLoop.Step();

		Assert.Equal("Sound002_Hard", ActionLoader.getFileName());
		Assert.Equal(6, ActionManager.cmdNormalMaxNum);
		Assert.Equal(new[] { 5.0f, 9.0f, 13.0f }, Lyrics.getLyricsData().Select(l => l.Time));
		Assert.Equal(new[] { 10101, 10102, 10103 }, Lyrics.getLyricsData().Select(l => l.MessageID));
		Assert.NotEmpty(MessageResource.Instance.getMessage(10101));
		Assert.Equal(1.0f, LightProductionLoader.getDefaultLight().Intensity);
		LightProductionData light = Assert.Single(LightProductionLoader.getData());
		Assert.Equal(new[] { 4.0f, 8.0f, 0.5f }, new[] { light.Min, light.Max, light.Interval });
		Assert.Equal(new[] { 1.2f, 1.2f }, light.ColorList.Select(c => c.Intensity));
		for (eMusic music = eMusic.Sound001; music < eMusic.tutorial; music++)
		{
			// Every song's compensation is zero, which is why the timer below is cleared to zero
			// seconds.
			Assert.Equal(0.0f, ActionRhyhmCompensation.data(music).time);
		}

		// As PhaseStart starts the song: comment 3.0 s (message 9001 or 9002), voice 4.0 s (SE 12).
		Comment.Instance.startMusicComment();
		Voice.Instance.startMusicVoice();
		GlobalActionGameTimer.clear(ActionRhyhmCompensation.data(eMusic.Sound002).time);
		GlobalActionGameTimer.pause(false);
		// 4.5 s is past both the 3.0 s and 4.0 s marks, so both the comment and the voice have
		// fired.
		PlayerLoop.Run(4.5f);
		UILabel comment = Assert.Single(Comment.Instance.GetComponentsInChildren<UILabel>());
		Assert.Contains(comment.text, new[] { MessageResource.Instance.getMessage(9001), MessageResource.Instance.getMessage(9002) });
		// Sources with nothing to play may hold no clip, hence the null check before reading the
		// name.
		Assert.Contains(Sound.Instance.GetComponents<AudioSource>(), s => s.clip != null && s.clip.name == Sound.eSe.Voice_F_K_00.ToString());
	}

	[Fact]
	public void VoiceListReadsEveryLine()
	{
		Scene.Boot();
		MixModeVoiceLoader.load();
		// Each entry is written back as five comma-separated fields, with the default flag as 1 or
		// 0, so the file's lines must use exactly that form and order.
		IEnumerable<string> loaded = MixModeVoiceLoader.data().Select(v =>
			v.m_voiceIndex + "," + (v.m_default ? 1 : 0) + "," + v.m_bpmVerNum + "," + v.m_titleName + "," + v.m_buttonName);
		// Only blank lines are skipped, so the loader must keep every other line and its order.
		Assert.Equal(File.ReadAllLines(resource("MixMode/VoiceList")).Where(l => l.Length > 0), loaded);
		// A name that is absent from the list gives null rather than throwing.
		Assert.Equal(15, MixModeVoiceLoader.data("Voice 2").m_voiceIndex);
		Assert.Null(MixModeVoiceLoader.data("Voice 4"));
	}

	[Fact]
	public void BrokenChartThrowsOrEndsWithTheFile()
	{
		string data = Scene.Boot();
		string path = ActionLoader.ResourcePath;
		Directory.CreateDirectory(Path.Combine(data, "Sound001"));
		// Easy has an unknown tag at the top level, Normal has one inside a command, and Hard
		// never closes its action.
		File.WriteAllText(Path.Combine(data, "Sound001", "Sound001_Easy.txt"), "[Name]Bad\n[Colour]1\n[Action]\n[/Action]\n");
		File.WriteAllText(Path.Combine(data, "Sound001", "Sound001_Normal.txt"),
			"[Name]Bad\n[Action]\n[Type]3\n[Command]\n[Type]0\n[Colour]1\n[/Command]\n[/Action]\n");
		File.WriteAllText(Path.Combine(data, "Sound001", "Sound001_Hard.txt"), "[Name]Open\n[Action]\n[Type]3\n[Command]\n[Type]0\n[/Command]\n");
		try
		{
			// A Resources path that leads to the test's own folder.
			ActionLoader.ResourcePath = Path.GetRelativePath(Path.Combine(AppContext.BaseDirectory, "Resources"), data) + "/";
			// An unknown tag surfaces as KeyNotFoundException instead of being skipped.
			Assert.Throws<KeyNotFoundException>(() => ActionLoader.load(eMusic.Sound001, eLevel.Easy));
			Assert.Throws<KeyNotFoundException>(() => ActionLoader.load(eMusic.Sound001, eLevel.Normal));
			loads(() => ActionLoader.load(eMusic.Sound001, eLevel.Hard));
			// The unclosed action still yields one action holding its one command.
			Assert.Single(Assert.Single(ActionLoader.getLoadData()).CommandList);
		}
		finally
		{
			// ResourcePath is static, so it is put back even when an assert fails; otherwise later
			// chart loads would read the test folder.
			ActionLoader.ResourcePath = path;
		}
	}

	// A Resources path, relative to the folder that the loader reads, that leads to the file.
	static string written(string data, string folder, string name, string text)
	{
		File.WriteAllText(Path.Combine(data, name + ".txt"), text);
		// The returned path has no extension because the Resources stub appends .txt itself.
		return Path.GetRelativePath(Path.Combine(AppContext.BaseDirectory, "Resources", folder), data) + "/" + name;
	}

	// On a worker, so that a loader that never ends fails the test instead of hanging it.
	static void loads(Action load)
	{
		// After ten seconds the test fails while the worker keeps running. An exception thrown
		// inside the load comes out of Wait and fails the test as well.
		Assert.True(Task.Run(load).Wait(10000), "the load did not end");
	}

	[Fact]
	public void UnclosedLightBlockEndsWithTheFile()
	{
		string data = Scene.Boot();
		string light = "[Intensity]1.0\n[RGBA]1,1,1,1\n[Prod]\n[Min]4\n[Max]8\n[Interval]0.5\n[Anime]true\n";
		// The [Prod] block is never closed, yet with a closed [Color] inside it still gives one
		// production with one color.
		loads(() => LightProductionLoader.load(written(data, "Light", "prod", light + "[Color]\n[Intensity]1.2\n[RGBA]1,1,1,1\n[/Color]\n")));
		Assert.Single(Assert.Single(LightProductionLoader.getData()).ColorList);
		// An unclosed [SpotColor] at the end leaves no production at all.
		loads(() => LightProductionLoader.load(written(data, "Light", "spot", light + "[SpotColor]\n[RGBA]1,0,0,1\n")));
		Assert.Empty(LightProductionLoader.getData());
	}

	[Fact]
	public void CrLfFileWithBlankLinesLoads()
	{
		string data = Scene.Boot();
		// Blank lines and CRLF ends appear both in the header and inside the production.
		LightProductionLoader.load(written(data, "Light", "crlf",
			"[Intensity]1.0\r\n[RGBA]1,1,1,1\r\n\r\n[Prod]\r\n[Min]4\r\n[Max]8\r\n[Interval]0.5\r\n[Anime]false\r\n\r\n[Color]\r\n[Intensity]1.2\r\n[RGBA]1,1,1,1\r\n[/Color]\r\n[/Prod]\r\n"));
		Assert.Equal(8.0f, Assert.Single(LightProductionLoader.getData()).Max);
	}

	[Fact]
	public void NumbersReadTheSameInEveryCulture()
	{
		Scene.Boot();
		CultureInfo culture = CultureInfo.CurrentCulture;
		// German culture uses a comma as the decimal separator, so reading "0.5" with the current
		// culture would not give 0.5.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			LightProductionLoader.load("sound002");
			Assert.Equal(1.0f, LightProductionLoader.getDefaultLight().Intensity);
			Assert.Equal(0.5f, LightProductionLoader.getData()[0].Interval);
			Lyrics.load("sound002");
			Assert.Equal(5.0f, Lyrics.getLyricsData()[0].Time);
		}
		finally
		{
			// The culture is restored even on failure, so later code on this thread parses as
			// before.
			CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void NextSongOnTheSameVoiceSpeaksFromItsStart()
	{
		Scene.Boot();
		ActionManager.mixmode = false;
		GameObject timer = new GameObject("ActionGameTime");
		timer.AddComponent<GUIText>();
		timer.AddComponent<ActionGameTime>();
		Voice voice = new GameObject("Voice").AddComponent<Voice>();
		// The second pass checks that stopping the voice and clearing the timer let the same voice
		// data start again from zero.
		for (int song = 0; song < 2; song++)
		{
			// As ActionManager and PhaseStart do for each song, and ActionManager.OnDisable after it.
			voice.loadMusicVoiceData("sound002");
			voice.startMusicVoice();
			GlobalActionGameTimer.clear(0.0f);
			GlobalActionGameTimer.pause(false);
			PlayerLoop.Run(4.5f);
			Assert.Contains(Sound.Instance.GetComponents<AudioSource>(), s => s.isPlaying && s.clip.name == Sound.eSe.Voice_F_K_00.ToString());
			voice.stopMusicVoice();
			GlobalActionGameTimer.clear(0.0f);
		}
	}
}

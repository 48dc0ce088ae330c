using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class DataTests
{
	static string resource(string path)
	{
		return Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
	}

	[Fact]
	public void EveryChartLoadsAsItsFileWrites()
	{
		Scene.Boot();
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
						loaded += command.Dir == eDir.Invalid ? "" : "[Dir]" + (int)command.Dir + "\n";
					}
				}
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
		new GameObject("ActionManager").AddComponent<ActionManager>();
		// The flash ring prefab's animation.
		ringRoot.transform.GetChild(0).gameObject.AddComponent<Animation>();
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
			Assert.Equal(0.0f, ActionRhyhmCompensation.data(music).time);
		}

		// As PhaseStart starts the song: comment 3.0 s (message 9001 or 9002), voice 4.0 s (SE 12).
		Comment.Instance.startMusicComment();
		Voice.Instance.startMusicVoice();
		GlobalActionGameTimer.clear(ActionRhyhmCompensation.data(eMusic.Sound002).time);
		GlobalActionGameTimer.pause(false);
		PlayerLoop.Run(4.5f);
		UILabel comment = Assert.Single(Comment.Instance.GetComponentsInChildren<UILabel>());
		Assert.Contains(comment.text, new[] { MessageResource.Instance.getMessage(9001), MessageResource.Instance.getMessage(9002) });
		Assert.Contains(Sound.Instance.GetComponents<AudioSource>(), s => s.clip != null && s.clip.name == Sound.eSe.Voice_F_K_00.ToString());
	}

	[Fact]
	public void VoiceListReadsEveryLine()
	{
		Scene.Boot();
		MixModeVoiceLoader.load();
		IEnumerable<string> loaded = MixModeVoiceLoader.data().Select(v =>
			v.m_voiceIndex + "," + (v.m_default ? 1 : 0) + "," + v.m_bpmVerNum + "," + v.m_titleName + "," + v.m_buttonName);
		Assert.Equal(File.ReadAllLines(resource("MixMode/VoiceList")).Where(l => l.Length > 0), loaded);
		Assert.Equal(15, MixModeVoiceLoader.data("Voice 2").m_voiceIndex);
		Assert.Null(MixModeVoiceLoader.data("Voice 4"));
	}

	[Fact]
	public void UnknownChartTagThrows()
	{
		string data = Scene.Boot();
		string path = ActionLoader.ResourcePath;
		Directory.CreateDirectory(Path.Combine(data, "Sound001"));
		File.WriteAllText(Path.Combine(data, "Sound001", "Sound001_Easy.txt"), "[Name]Bad\n[Colour]1\n[Action]\n[/Action]\n");
		File.WriteAllText(Path.Combine(data, "Sound001", "Sound001_Normal.txt"),
			"[Name]Bad\n[Action]\n[Type]3\n[Command]\n[Type]0\n[Colour]1\n[/Command]\n[/Action]\n");
		try
		{
			// A Resources path that leads to the test's own folder.
			ActionLoader.ResourcePath = Path.GetRelativePath(Path.Combine(AppContext.BaseDirectory, "Resources"), data) + "/";
			Assert.Throws<KeyNotFoundException>(() => ActionLoader.load(eMusic.Sound001, eLevel.Easy));
			Assert.Throws<KeyNotFoundException>(() => ActionLoader.load(eMusic.Sound001, eLevel.Normal));
		}
		finally
		{
			ActionLoader.ResourcePath = path;
		}
	}
}

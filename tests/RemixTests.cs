/*
 * Exercises the mix-mode recording files: saving, listing, loading, deleting and naming
 * duplicates. Each recording is written as <name>.mf in the folder Scene.Boot returns. In these
 * tests the file list starts with the default entry, named by message 19001, ahead of the saved
 * recordings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class RemixTests : IDisposable
{
	// The remix list lives for the whole process: each test starts and ends as a new install.
	public RemixTests() { MixModeParam.instance.fileList.clear(); }
	public void Dispose() { MixModeParam.instance.fileList.clear(); }

	static MixModeParam OpenRemixTop()
	{
		Scene.Open<Menu_MixModeTop>(eMenu.MixModeTop);
		return MixModeParam.instance;
	}

	/// <summary>
	/// Fills selectData as for a freshly chosen song, clears its voices and registered events, then
	/// saves, which adds a list entry and a .mf file. Calling it again for the same song gives a
	/// numbered name.
	/// </summary>
	static void NewRecording(MixModeParam remix, string song)
	{
		remix.selectData.originalName = song;
		remix.selectData.fileName = MixModeUtilProc.MusicFileToIndexConv(song);
		remix.selectData.pathName = "/music/" + song + ".mp3";
		remix.selectData.resetBpm();
		remix.selectData.flagClear();
		remix.voiceData.clear();
		remix.registerAction.clear();
		remix.registerVoice.clear();
		remix.saveFileData();
	}

	/// <summary>
	/// Copies the entry's name and default flag into selectData, then loads the entry; the load
	/// must report success.
	/// </summary>
	static void Select(MixModeParam remix, MixModeParam.FileList.Data data)
	{
		remix.selectData.fileName = data.m_name;
		remix.selectData.defaultSettingFlag = data.m_defaultFlag;
		Assert.True(remix.loaderMusicString());
	}

	[Fact]
	public void RecordingIsSavedListedLoadedAndDeleted()
	{
		string dataPath = Scene.Boot();
		MixModeParam remix = OpenRemixTop();
		string defaultName = MessageResource.Instance.getMessage(19001);
		Assert.NotEmpty(defaultName);

		NewRecording(remix, "Track");
		remix.MusicBpm = 180;
		Assert.True(remix.voiceData.Add(Sound.eSe.SE110, 0, "Voice 2"));
		remix.registerVoice.Add(new MixModeParam.RegisterVoice.Data { m_time = 1.5f, m_seid = Sound.eSe.SE110 });
		remix.registerAction.Add(new MixModeParam.RegisterAction.Data { m_time = 2.25f, m_act = eAct.Flick });
		// Saving a second time, after the voice and events are added, makes the file hold them.
		remix.saveFileData();
		string file = Path.Combine(dataPath, "Track.mf");
		Assert.True(File.Exists(file));

		// Clearing first makes loaderFileList rebuild the list from disk instead of keeping what
		// saveFileData added.
		remix.fileList.clear();
		Assert.True(remix.loaderFileList());
		List<MixModeParam.FileList.Data> list = remix.fileList.data();
		Assert.Equal(2, list.Count);
		Assert.Equal(defaultName, list[0].m_name);
		Assert.True(list[0].m_defaultFlag);
		Assert.Equal("Track", list[1].m_name);
		Assert.False(list[1].m_defaultFlag);

		Select(remix, list[0]);
		// The default entry loads its own settings, 140 BPM and no voices, whatever was set
		// before.
		Assert.Equal(140, remix.MusicBpm);
		Assert.Equal(0, remix.voiceData.Num());

		Select(remix, list[1]);
		Assert.Equal(180, remix.MusicBpm);
		Assert.Equal("/music/Track.mp3", remix.MusicFilePath);
		Assert.Equal(1, remix.voiceData.Num());
		Assert.Equal("Voice 2", remix.voiceData.GetDataParamByArray(0).m_titleName);
		Assert.Equal(Sound.eSe.SE110, remix.voiceData.GetDataParamByArray(0).m_seId);
		Assert.Equal(1.5f, remix.registerVoice.data()[0].m_time);
		Assert.Equal(Sound.eSe.SE110, remix.registerVoice.data()[0].m_seid);
		Assert.Equal(2.25f, remix.registerAction.data()[0].m_time);
		Assert.Equal(eAct.Flick, remix.registerAction.data()[0].m_act);

		// The entry is then dropped from the list and listSave writes the list out. Reloading from
		// disk finds only the default, with no voices left loaded.
		Assert.True(remix.deleteMusicFile(list[1]));
		list.RemoveAt(1);
		remix.listSave();
		Assert.False(File.Exists(file));
		remix.fileList.clear();
		Assert.True(remix.loaderFileList());
		Assert.Single(remix.fileList.data());
		Assert.Equal(0, remix.voiceData.Num());
	}

	[Fact]
	public void DeleteAfterOpeningTheDefaultRemovesTheFile()
	{
		string dataPath = Scene.Boot();
		MixModeParam remix = OpenRemixTop();
		NewRecording(remix, "Track");
		Select(remix, remix.fileList.data()[0]);

		// Reopening the top reloads the list; having opened the default first must not disturb the
		// Track entry or its file.
		Scene.Open<Menu_MixModeTop>(eMenu.MixModeTop);
		Assert.Equal(2, remix.fileList.data().Count);
		Assert.True(remix.deleteMusicFile(remix.fileList.data()[1]));
		Assert.False(File.Exists(Path.Combine(dataPath, "Track.mf")));
	}

	[Fact]
	public void SameSongGetsNumberedNames()
	{
		string dataPath = Scene.Boot();
		MixModeParam remix = OpenRemixTop();
		NewRecording(remix, "Track");
		NewRecording(remix, "Track");
		NewRecording(remix, "Track");

		// Index 0 is the default entry, so the three recordings start at index 1.
		Assert.Equal(new[] { "Track", "Track(1)", "Track(2)" }, remix.fileList.data().GetRange(1, 3).ConvertAll(d => d.m_name));
		Assert.True(File.Exists(Path.Combine(dataPath, "Track(1).mf")));
		Assert.True(File.Exists(Path.Combine(dataPath, "Track(2).mf")));
	}
}

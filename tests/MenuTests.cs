/*
 * Checks that menu ids and menu class names convert both ways. Also checks that the background
 * music ends in the right state when a new track is started, or the music stopped, one frame after
 * the previous switch, while the old track is still fading.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void EveryMenuMapsToItsClassAndBack()
	{
		for (eMenu menu = 0; menu < eMenu.Invalid; menu++)
		{
			string name = Menu.getMenuName(menu);
			Type type = typeof(MenuBase).Assembly.GetType(name);
			Assert.True(type != null && type.IsSubclassOf(typeof(MenuBase)), menu + " -> " + name);
			Assert.Equal(menu, Menu.getMenuType(name));
		}
		// A name that matches no menu gives Invalid instead of throwing.
		Assert.Equal(eMenu.Invalid, Menu.getMenuType("Menu_Nothing"));
	}

	[Fact]
	public void BgmStartedWhileTheLastFadesKeepsPlaying()
	{
		Scene.Boot();
		Sound.Instance.playBgm(Sound.eBgm.BGM001, true);
		PlayerLoop.Run(1.0f);
		Sound.Instance.playBgm(Sound.eBgm.BGM002, true);
		PlayerLoop.Step();
		// Started one frame after BGM002, while BGM001 is still fading out.
		Sound.Instance.playBgm(Sound.eBgm.BGM003, true);
		PlayerLoop.Run(1.0f);
		Assert.Contains(Sound.Instance.GetComponents<AudioSource>(), s => s.isPlaying && s.clip.name == Sound.eBgm.BGM003.ToString());
	}

	[Fact]
	public void BgmStoppedWhileTheLastFadesStopsBoth()
	{
		Scene.Boot();
		Sound.Instance.playBgm(Sound.eBgm.BGM001, true);
		PlayerLoop.Run(1.0f);
		Sound.Instance.playBgm(Sound.eBgm.BGM002, true);
		PlayerLoop.Step();
		Sound.Instance.stopBgm();
		PlayerLoop.Run(1.0f);
		Assert.False(Sound.Instance.isPlayingBgm());
		Assert.DoesNotContain(Sound.Instance.GetComponents<AudioSource>(), s => s.isPlaying && s.clip != null && s.clip.name.StartsWith("BGM"));
	}
}

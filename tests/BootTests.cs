/*
 * Boots the scene, runs four simulated seconds, and checks three things: the title menu has
 * replaced the company splash, and the save data is set up.
 */
using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void CompanySplashGivesWayToTitle()
	{
		Scene.Boot();
		Transform root = GameObject.FindGameObjectWithTag("MenuRoot").transform;
		Assert.NotNull(root.GetComponentInChildren<Menu_Company>());

		PlayerLoop.Run(4.0f);

		Assert.Null(root.GetComponentInChildren<Menu_Company>());
		Assert.NotNull(root.GetComponentInChildren<Menu_Title>());
		Assert.True(SaveData.Instance.isSetup());
	}
}

using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine is one per process: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the player does, with PlayerPrefs and files in a folder of the test's own.
/// </summary>
public static class Scene
{
	public static string Boot()
	{
		string dataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dataPath);
		Reload();
		return dataPath;
	}

	/// <summary>
	/// A new run on the same data folder: PlayerPrefs are read again from its file.
	/// </summary>
	public static void Reload()
	{
		PlayerLoop.Reset();
		Program.BuildBootScene();
		PlayerLoop.Step();
	}

	/// <summary>
	/// Opens a menu the way the game goes from one menu to the next.
	/// </summary>
	public static T Open<T>(eMenu menu) where T : MenuBase
	{
		MenuBase current = GameObject.FindGameObjectWithTag("MenuRoot").GetComponentInChildren<MenuBase>();
		CoroutinePlayer.Instance.StartCoroutine(current.startNextMenu(menu));
		PlayerLoop.Run(1.0f);
		return GameObject.FindGameObjectWithTag("MenuRoot").GetComponentInChildren<T>();
	}

	/// <summary>
	/// A touch on a button of a menu: NGUI sends the menu's button message with the button.
	/// </summary>
	public static void Press(MenuBase menu, string button)
	{
		menu.gameObject.SendMessage("button", new GameObject(button));
		PlayerLoop.Run(1.0f);
	}
}

using System;
using System.IO;
using UnityEngine;
using Xunit;

public class DebugMenuTests
{
	[Fact]
	public void MenuWithoutPagesStillDrawsItsColumns()
	{
		PlayerLoop.Reset();
		// As the debug scene holds it: the skin set in the Inspector, and no page under it.
		GameObject obj = new GameObject("DebugMenu");
		obj.active = false;
		obj.AddComponent<DebugMenu>().Skin = new GUISkin();
		obj.active = true;
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			PlayerLoop.Step();
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.DoesNotContain("Exception", log.ToString());
	}
}

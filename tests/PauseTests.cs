using UnityEngine;
using Xunit;

public class PauseTests
{
	[Fact]
	public void NestedPausesHoldUntilEveryUnpause()
	{
		Scene.Boot();
		PPPH.pause = true;
		PPPH.pause = true;
		PPPH.pause = false;
		Assert.True(PPPH.pause);
		Assert.Equal(0.0f, Time.timeScale);

		PPPH.pause = false;
		Assert.False(PPPH.pause);
		Assert.Equal(1.0f, Time.timeScale);

		// An extra unpause must not leave a debt for the next pause.
		PPPH.pause = false;
		PPPH.pause = true;
		Assert.Equal(0.0f, Time.timeScale);
		PPPH.pause = false;
		Assert.False(PPPH.pause);
		Assert.Equal(1.0f, Time.timeScale);
	}

	[Fact]
	public void EscapeOpensQuitDialogAndReturnResumes()
	{
		Scene.Boot();
		PlayerLoop.Run(5.0f);
		Assert.NotNull(GameObject.FindGameObjectWithTag("MenuRoot").GetComponentInChildren<Menu_Title>());
		Assert.False(BlockAllIcon.Instance.isBlocked());
		PPPH ppph = GameObject.Find("PPPH").GetComponent<PPPH>();

		// While a menu blocks input, Escape is ignored.
		BlockAllIcon.Instance.block(true);
		Input.SetKeyUp(KeyCode.Escape);
		PlayerLoop.Step();
		Assert.False(PPPH.pause);
		Assert.False(ppph.IsPause());
		BlockAllIcon.Instance.block(false);

		Input.SetKeyUp(KeyCode.Escape);
		PlayerLoop.Step();
		Assert.True(PPPH.pause);
		Assert.Equal(0.0f, Time.timeScale);
		Assert.True(ppph.IsPause());
		Assert.True(BlockAllIcon.Instance.isBlocked());

		// A second Escape while the dialog shows must not stack another pause.
		Input.SetKeyUp(KeyCode.Escape);
		PlayerLoop.Step();

		ppph.gameObject.SendMessage("button", new GameObject("Button_return_to_menu"));
		PlayerLoop.Step();
		Assert.False(PPPH.pause);
		Assert.Equal(1.0f, Time.timeScale);
		Assert.False(ppph.IsPause());
		Assert.False(BlockAllIcon.Instance.isBlocked());
	}
}

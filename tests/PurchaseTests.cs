/*
 * Checks purchase state on a new install: the tutorial and the first song count as bought, while
 * the mix mode and later songs do not. The free-mode button leads to the mix-mode info until the
 * mix mode is marked bought and the scene reloaded, and after that to the mix-mode top.
 */
using UnityEngine;
using Xunit;

public class PurchaseTests
{
	static MenuBase FreeModeFromTop()
	{
		Menu_Top top = Scene.Open<Menu_Top>(eMenu.Top);
		Scene.Press(top, "Button_freemode");
		// Returns whichever menu the button opened under MenuRoot.
		return GameObject.FindGameObjectWithTag("MenuRoot").GetComponentInChildren<MenuBase>();
	}

	[Fact]
	public void NothingBoughtAnswersUnpaid()
	{
		Scene.Boot();
		SavePaymentData payment = SaveData.Instance.getPaymentData();
		Assert.False(payment.isBuy(SavePaymentData.eBit.MixMode));
		Assert.False(payment.isBuy(eMusic.Sound002));
		Assert.False(payment.isBuy(eMusic.Sound003));
		Assert.True(payment.isBuy(eMusic.tutorial));
		Assert.True(payment.isBuy(eMusic.Sound001));

		// Song 1 is free: choosing it opens level select, not the purchase dialog.
		Scene.Press(Scene.Open<Menu_SoundSelect>(eMenu.SoundSelect), "Button_music0");
		Assert.NotNull(GameObject.FindGameObjectWithTag("MenuRoot").GetComponentInChildren<Menu_LevelSelect>());
	}

	[Fact]
	public void FreeModeLeadsToInfoUntilBoughtThenToMixModeTop()
	{
		Scene.Boot();
		Assert.IsType<Menu_MixModeInfo>(FreeModeFromTop());

		SaveData.Instance.getPaymentData().saveBuy(SavePaymentData.eBit.MixMode, true);
		PlayerPrefs.Save();
		Scene.Reload();

		SavePaymentData payment = SaveData.Instance.getPaymentData();
		Assert.True(payment.isBuy(SavePaymentData.eBit.MixMode));
		Assert.False(payment.isBuy(eMusic.Sound002));
		Assert.IsType<Menu_MixModeTop>(FreeModeFromTop());
	}
}

/*
 * Checks that the crowd-size and comment options start at fave and On and change through the
 * game-setting buttons. Leaving the menu stores them as JSON under the option prefs key, and they
 * read back after saving prefs and reloading the scene.
 */
using System.Collections;
using UnityEngine;
using Xunit;

public class OptionTests
{
	[Fact]
	public void CrowdSizeAndCommentSwitchSurviveReload()
	{
		Scene.Boot();
		SaveOptionData options = SaveData.Instance.optionData;
		Assert.Equal(SaveOptionData.eHumNum.fave, options.humValue);
		Assert.Equal(SaveOptionData.eMsg.On, options.msgValue);

		Menu_GameSetting setting = Scene.Open<Menu_GameSetting>(eMenu.OptionGameSetting);
		Scene.Press(setting, "Button_otaku_count1");
		Scene.Press(setting, "Button_otaku_off");
		Scene.Press(setting, "Button_back");
		Assert.IsType<Hashtable>(MiniJSON.JsonDecode(PlayerPrefs.GetString(SaveDataStrings.OptionDataPrefixKeyName)));

		PlayerPrefs.Save();
		Scene.Reload();

		Assert.Equal(SaveOptionData.eHumNum.one, SaveData.Instance.optionData.humValue);
		Assert.Equal(SaveOptionData.eMsg.Off, SaveData.Instance.optionData.msgValue);
	}
}

/*
 * Maps each listed eMenu value to a menu name string and back, using one table built in the static
 * constructor before first use.
 */
using System.Collections.Generic;
using UnityEngine;

public class Menu
{
	private static Dictionary<eMenu, string> menuDic_;
	
	static Menu()
	{
		// Add throws on a repeated key, so each eMenu appears once; the names are also distinct,
		// which keeps the reverse lookup unambiguous.
		Dictionary<eMenu, string> table = new Dictionary<eMenu,string>();
		table.Add(eMenu.Title			, "Menu_Title");
		table.Add(eMenu.Company			, "Menu_Company");
		table.Add(eMenu.Top				, "Menu_Top");
		table.Add(eMenu.SoundSelect		, "Menu_SoundSelect");
		table.Add(eMenu.LevelSelect		, "Menu_LevelSelect");
		table.Add(eMenu.Game			, "Menu_Game");
		table.Add(eMenu.Result			, "Menu_Result");
		table.Add(eMenu.Option			, "Menu_Option");
		// Names mostly follow "Menu_" plus the enum name, but not here or for MixModeBpm, so
		// derive nothing from the enum text.
		table.Add(eMenu.OptionGameSetting			, "Menu_GameSetting");
		table.Add(eMenu.NextMenu		, "Menu_NextMenu");
		table.Add(eMenu.Credit			, "Menu_Credit");
		table.Add(eMenu.MixModeTop		, "Menu_MixModeTop");
		table.Add(eMenu.MixModeMusicSelect , "Menu_MixModeMusicSelect");
		table.Add(eMenu.MixModeEditSelect , "Menu_MixModeEditSelect");
		table.Add(eMenu.MixModeEditVoiceSetting , "Menu_MixModeEditVoiceSetting");
		table.Add(eMenu.MixModeEditVoice , "Menu_MixModeEditVoice");
		table.Add(eMenu.MixModeEditAction , "Menu_MixModeEditAction");
		table.Add(eMenu.MixModeBpm		, "Menu_MixModeBPM");
		table.Add(eMenu.MixModePlay		, "Menu_MixModePlay");
		table.Add(eMenu.MixModeInfo		, "Menu_MixModeInfo");
		table.Add(eMenu.Infomation		, "Menu_Infomation");


		menuDic_ = table;
	}
	
	// メニュー名
	public static string getMenuName(eMenu key)
	{
		// Unlisted keys, such as Invalid, log a warning and return an empty string instead of
		// throwing.
		if (!menuDic_.ContainsKey(key)){
			Debug.LogWarning("Not Contains Key : " + key);
			return string.Empty;
		}
		
		return menuDic_[key];
	}
	
	// メニュー名からタイプを取得
	public static eMenu getMenuType(string menuName)
	{
		// Linear scan over the keys: "Menu_Game" gives eMenu.Game, and an unknown or empty name
		// yields eMenu.Invalid.
		foreach (eMenu effType in menuDic_.Keys){
			if (menuDic_[effType] == menuName)
			{
				return effType;
			}
		}

		return eMenu.Invalid;
	}
}

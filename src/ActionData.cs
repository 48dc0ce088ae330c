/*
 * Serializable record of one action: its kind, direction, length, local and global times, owning
 * ActionObject and child action records. init resets every field to defaults, and the two setup
 * overloads fill it either from another record or from separate values plus a list of
 * ActionObjects whose Data records become the children.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//**************************************************
/** アクション編曲 Dataクラス（オブジェクトは外部参照するので切る必要あり）
 */
//**************************************************
[System.Serializable]
public class ActionData
{
	public string Name;							//!<アクションデータ名前
	public eAct Type;							//!<Actionの種類
	public eDir Dir;
	public float Length;						//!<アクション長さ：progress専用
	public ActionObject Parent;					//!<親
	public float LocalTime;						//!<アクションローカル時間
	public float GlobalTime;					//!<アクショングローバル時間
	public List<ActionData> CommandList = new List<ActionData>();		//!<コマンドリスト

	public void init()
	{
		Name = string.Empty;
		Type = eAct.Tap;
		Length = 1.0f;
		LocalTime = 0.0f;
		GlobalTime = 0.0f;
		Parent = null;
		Dir = eDir.Invalid;
		CommandList.Clear();
	}

	/// <summary>
	/// Existing children stay and the source's children are appended after them; ActionData is a
	/// class, so both lists then share the same child instances rather than copies.
	/// </summary>
	public void setup(ActionData source)
	{
		Name = source.Name;
		Type = source.Type;
		Length = source.Length;
		LocalTime = source.LocalTime;
		GlobalTime = source.GlobalTime;
		Parent = source.Parent;
		Dir = source.Dir;
		foreach (ActionData elem in source.CommandList)
		{
			CommandList.Add(elem);
		}
	}

	public void setup(string name, eAct type, float length, float localTime, float globalTime, ActionObject parent, eDir dir, List<ActionObject> cmdList)
	{
		Name = name;
		Type = type;
		Length = length;
		LocalTime = localTime;
		GlobalTime = globalTime;
		Parent = parent;
		Dir = dir;
		
		// A null list adds no children; each object's Data record is added by reference.
		if(cmdList!=null){
			foreach (ActionObject obj in cmdList)
			{
				CommandList.Add(obj.Data);
			}
		}
	}
}

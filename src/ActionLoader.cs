/*
 * Parses a chart text resource for one music and level into static state: header values first,
 * then a list of actions, each with its own command list. load clears the list, clones the
 * resource, passes the header scan's stop index to the body parser, and destroys the clone. Each
 * non-empty line's tag is looked up with the TagDic indexer, so a tag absent from that table
 * throws. Results stay in static fields, read through the getters, until the next load or release.
 */
using UnityEngine;
using System.Collections.Generic;



public class ActionLoader : LoaderBase
{
	/// <summary>
	/// タグ列挙型
	/// </summary>
	public enum eTag
	{
		Name = 0,
		ActNum,
		CmdNum,
		Speed,
		BPM,
		BiginAction,
		BiginCommand,
		EndAction,
		EndCommand,
		Type,
		Length,
		Dir,
		LTime,
		GTime,
		Max
	}

	/// <summary>
	/// データファイルタグ文字列
	/// </summary>
	public static Dictionary<string, eTag> TagDic = new Dictionary<string, eTag >() {
										{"Name", eTag.Name},
										{"ActNum", eTag.ActNum},
										{"CmdNum",eTag.CmdNum},
										{"Speed",eTag.Speed},
										{"BPM", eTag.BPM},
										{"Action", eTag.BiginAction},
										{"Command", eTag.BiginCommand},
										{"/Action",eTag.EndAction},
										{"/Command",eTag.EndCommand},
										{"Type",eTag.Type},
										{"Length",eTag.Length},
										{"Dir",eTag.Dir},
										{"LTime",eTag.LTime},
										{"GTime",eTag.GTime},
	};



	private static string fileName_ = string.Empty;
	private static float length_ = 0.0f;
	private static int cmdNum_ = 0;
	private static int actNum_ = 0;
	private static float speed_ = 0.0f;
	private static int bpm_ = 0;

	private static List<ActionData> actionList_ = new List<ActionData>();

	/// <summary>
	/// 登録用のデータ
	/// </summary>
	private static ActionData tmpActData_ = new ActionData();
	private static ActionData tmpCmdData_ = new ActionData();

	/// <summary>
	/// 読み込み解放
	/// </summary>
	public static void release()
	{
		// Only the action list is cleared; header values such as BPM keep their last loaded
		// values.
		actionList_.Clear();
	}
	/// <summary>
	/// 読み込み済みか？
	/// </summary>
	public static bool isLoaded()
	{
		// Loaded status depends only on the action count, so a file with a header but no completed
		// action reports false.
		return (actionList_.Count > 0) ? true : false;
	}
	public static string getFileName()
	{
		return fileName_;
	}
	public static float getLength()
	{
		return length_;
	}
	public static int getCommandNum()
	{
		return cmdNum_;
	}
	public static int getActionNum()
	{
		return actNum_;
	}
	public static float getSpeed()
	{
		return speed_;
	}
	public static int getBPM()
	{
		return bpm_;
	}
	/// <summary>
	/// 読み込みしたデータを取得
	/// </summary>
	public static List<ActionData> getLoadData()
	{
		return actionList_;
	}

	public static string ResourcePath = "Sound/Data/";
	/// <summary>
	/// ロード(とりあえずここへ)
	/// </summary>
	public static void load(eMusic music, eLevel level)
	{
		actionList_.Clear();
		// For example, music A with level B resolves to the resource Sound/Data/A/A_B.
		string fileName = music.ToString() + "_" + level.ToString();
		string filePath = ResourcePath + music.ToString() + "/"; 

		// Instantiate clones the loaded asset, so the Destroy below removes the clone.
		TextAsset ta = Instantiate(Resources.Load(filePath + fileName,typeof(TextAsset)))as TextAsset;

		int actionBeginIndex = loadMakeData(ta);
		loadActionData(ta, actionBeginIndex);
		Destroy(ta);
	}
	private static int loadMakeData(TextAsset ta)
	{
		string[] texts = ta.text.Replace("\r", "").Split('\n');

		for(int i = 0;i < texts.Length; i++)
		{
			string line = texts[i];
			if(line.Length <= 0 )	continue;
			string tag = getTag(line);

			// Header tags are read until the first Action line, whose index is returned so the
			// body parser starts after it. A header tag missing from the file leaves its previous
			// value in place.
			switch(TagDic[tag])
			{
			case eTag.BiginAction:
				{
					return i;
				}
			case eTag.ActNum:
				{
					actNum_ = getValueInt(line);
				}
				break;
			case eTag.CmdNum:
				{
					cmdNum_ = getValueInt(line);
				}
				break;
			case eTag.Length:
				{
					length_ = getValueFloat(line);
				}
				break;
			case eTag.Name:
				{
					fileName_ = getValueString(line);
				}
				break;
			case eTag.Speed:
				{
					speed_ = getValueFloat(line);
					break;
				}
			case eTag.BPM:
				{
					bpm_ = getValueInt(line);
				}
				break;
			}
		}

		// With no Action line the result is 0, so the body parse starts from the second line.
		Debug.LogError ("None Action!!");

		return 0;
	}
	/// <summary>
	/// データ本体読み込み
	/// </summary>
	private static void loadActionData(TextAsset ta, int beginIndex)
	{

		// Command sets this flag and Action clears it. It stays true after a command block
		// returns, so the next non-empty line should be an Action tag; any other tag starts
		// another command read.
		bool isCommand = false;

		tmpActData_.init();

		string[] texts = ta.text.Replace("\r", "").Split('\n');

		for(int i = beginIndex+1;i < texts.Length; i++ )
		{
			string line = texts[i];
			if(line.Length <= 0)	continue;
			string str = getTag(line);

			switch(TagDic[str])
			{
			case eTag.BiginCommand:
				{
					isCommand = true;
					break;
				}
			case eTag.BiginAction:
				{
					isCommand = false;
					break;
				}
			}

			// Outside a command block, tags fill the current action's own fields, and Dir is
			// ignored here.
			if(!isCommand)
			{

				switch(TagDic[str])
				{
				case eTag.Name:
					{
						tmpActData_.Name = getValueString(line);
						break;
					}
				case eTag.Type:
					{
						tmpActData_.Type = (eAct)getValueInt(line);
						break;
					}
				case eTag.LTime:
					{
						tmpActData_.LocalTime = getValueFloat(line);
						break;
					}
				case eTag.GTime:
					{
						tmpActData_.GlobalTime = getValueFloat(line);
						break;
					}
				case eTag.Length:
					{
						tmpActData_.Length = getValueFloat(line);
						break;
					}
				}
			}
			else
			{
				// The command reader consumes lines through the matching /Action and returns its
				// index, so the loop's increment resumes on the following line. The action is
				// stored only at this point.
				i = loadCommandData(texts, ref tmpActData_.CommandList, i);

				// A new ActionData takes the values through setup before init resets the shared
				// scratch object for the next action.
				ActionData copy = new ActionData();
				
				copy.setup(tmpActData_);
				actionList_.Add(copy);

				tmpActData_.init();
			}
		}
	}
	/// <summary>
	/// コマンド部分読み込み
	/// </summary>
	private static int loadCommandData(string[] texts,ref List<ActionData> cmdList, int beginIndex)
	{
		tmpCmdData_.init();

		for(int i = beginIndex+1;i < texts.Length; i++ )
		{
			string line = texts[i];
			if(line.Length <= 0)	continue;
			string str = getTag(line);
			// Each /Command appends one command and resets the scratch; tags after the last
			// /Command but before /Action are not stored.
			switch(TagDic[str])
			{
			case eTag.Name:
				{
					tmpCmdData_.Name = getValueString(line);
					break;
				}
			case eTag.Type:
				{
					tmpCmdData_.Type = (eAct)getValueInt(line);
					break;
				}
			case eTag.Dir:
				{
					tmpCmdData_.Dir = (eDir)getValueInt(line);
					break;
				}
			case eTag.LTime:
				{
					tmpCmdData_.LocalTime = getValueFloat(line);
					break;
				}
			case eTag.GTime:
				{
					tmpCmdData_.GlobalTime = getValueFloat(line);
					break;
				}
			case eTag.Length:
				{
					tmpCmdData_.Length = getValueFloat(line);
					break;
				}
			case eTag.EndCommand:
				{
					ActionData copy = new ActionData();
					copy.setup(tmpCmdData_);
					cmdList.Add(copy);
					tmpCmdData_.init();
					break;
				}

			case eTag.EndAction:
				{
					return i;
				}
			}
		}

		// A missing /Action ends the caller's loop at the end of the file.
		Debug.LogError ("Invalid Data!!");
		return texts.Length;
	}

}

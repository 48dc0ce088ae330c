// The start: does the host's part that Unity does for the game. It builds the boot scene (the
// objects and Inspector values the scene file would hold) and runs the frames through the engine
// stand-in's player loop, driven by commands on standard input.
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		BuildBootScene();
		string line;
		while (!Application.isQuitRequested && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				continue;
			}
			switch (words[0])
			{
				case "wait":
					PlayerLoop.Run(number(words[1]));
					break;
				case "tap":
					Vector3 pos = new Vector3(number(words[1]), number(words[2]), 0.0f);
					Input.SetMouse(pos, true);
					PlayerLoop.Step();
					Input.SetMouse(pos, false);
					PlayerLoop.Step();
					break;
				case "button":
					click(words[1], words.Length > 2 ? words[2] : null);
					PlayerLoop.Step();
					break;
				case "back":
					Input.SetKeyUp(KeyCode.Escape);
					PlayerLoop.Step();
					break;
				case "screen":
					GameObject root = GameObject.FindGameObjectWithTag("MenuRoot");
					if (root)
					{
						print(root.transform, 0);
					}
					break;
				case "quit":
					Application.Quit();
					break;
				default:
					Console.WriteLine("unknown command: " + words[0]);
					break;
			}
		}
		PlayerPrefs.Save();
		return 0;
	}

	/// <summary>
	/// The boot scene: what Unity would load first.
	/// </summary>
	public static void BuildBootScene()
	{
		GameObject menuRoot = new GameObject("MenuRoot");
		menuRoot.tag = "MenuRoot";

		// Inspector values first, on inactive objects, so that Awake reads them.
		Sound sound = add<Sound>("Sound");
		sound.bgm_clip = clips(typeof(Sound.eBgm), 90.0f);
		sound.se_clip = clips(typeof(Sound.eSe), 1.0f);
		SEConfig seConfig = add<SEConfig>("SEConfig");
		seConfig.SeInfos = new SEConfig.SEInfo[] {
			new SEConfig.SEInfo { Type = SEConfig.eSeType.Decide, Clip = Sound.eSe.SE100 },
			new SEConfig.SEInfo { Type = SEConfig.eSeType.Cancel, Clip = Sound.eSe.SE102 },
		};
		add<SaveData>("SaveData");
		add<DataBase>("DataBase");
		add<CoroutinePlayer>("CoroutinePlayer");
		Fade fade = add<Fade>("Fade");
		GameObject fadeTexture = new GameObject("FadeTexture");
		fadeTexture.transform.parent = fade.transform;
		fadeTexture.AddComponent<UITexture>().material = new Material(Shader.Find("Unlit/Transparent"));
		add<BlockAllIcon>("BlockAllIcon");
		AuditionBGM audition = add<AuditionBGM>("AuditionBGM");
		audition.LoopTimes = new AuditionBGM.AuditionBGMLoopTime[] {
			new AuditionBGM.AuditionBGMLoopTime { Bigin = 10.0f, End = 40.0f },
			new AuditionBGM.AuditionBGMLoopTime { Bigin = 10.0f, End = 40.0f },
		};
		add<ExternalAudio>("ExternalAudio");
		add<MessageResource>("MessageResource");
		add<DebugMenuFactory>("DebugMenuFactory");
		PPPH ppph = add<PPPH>("PPPH");
		ppph.m_startMenu = eMenu.Company;

		// Now the scene is loaded: every object wakes.
		foreach (Transform obj in scene_)
		{
			obj.gameObject.active = true;
		}
		scene_.Clear();
	}

	static System.Collections.Generic.List<Transform> scene_ = new System.Collections.Generic.List<Transform>();

	// A component on an object of its own, asleep until the scene is loaded.
	static T add<T>(string name) where T : Component
	{
		GameObject obj = new GameObject(name);
		obj.active = false;
		scene_.Add(obj.transform);
		return obj.AddComponent<T>();
	}

	// Blank placeholder clips, one for each member of the enum, indexed by its value.
	static AudioClip[] clips(Type e, float length)
	{
		AudioClip[] list = new AudioClip[Enum.GetValues(e).Length];
		foreach (object value in Enum.GetValues(e))
		{
			if ((int)value >= 0 && (int)value < list.Length)
			{
				list[(int)value] = new AudioClip(value.ToString(), length);
			}
		}
		return list;
	}

	// A touch on a button, as NGUI does: OnClick goes to the touched object. With no such button on
	// screen (the prefabs are blank), the button's UIButtonMessage is done here: the message "button"
	// with an object of that name goes to TARGET, or else to the current menu.
	static void click(string name, string target)
	{
		foreach (UnityEngine.Object found in UnityEngine.Object.FindObjectsOfType(typeof(UIButton)))
		{
			UIButton button = (UIButton)found;
			if (button.name == name && (!button.collider || button.collider.enabled))
			{
				button.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				return;
			}
		}
		GameObject root = GameObject.FindGameObjectWithTag("MenuRoot");
		MenuBase menu = root ? root.GetComponentInChildren<MenuBase>() : null;
		GameObject to = target != null ? GameObject.Find(target) : (menu ? menu.gameObject : null);
		if (!to)
		{
			Console.WriteLine("no button " + name + " on screen, and no " + (target ?? "menu") + " to send it to");
			return;
		}
		to.SendMessage("button", new GameObject(name));
		Console.WriteLine("button " + name + " sent to " + to.name);
	}

	static float number(string word)
	{
		return float.Parse(word, System.Globalization.CultureInfo.InvariantCulture);
	}

	static void print(Transform obj, int depth)
	{
		if (!obj.gameObject.active)
		{
			return;
		}
		UILabel label = obj.GetComponent<UILabel>();
		Console.WriteLine(new string(' ', depth * 2) + obj.name + (label ? ": " + label.text : string.Empty));
		for (int i = 0; i < obj.GetChildCount(); i++)
		{
			print(obj.GetChild(i), depth + 1);
		}
	}
}

/*
 * Keeps a single persistent object that shows a "Debug Menu" label and opens or closes the debug
 * menu with a two-step mouse gesture. It is created only in debug builds, unless IsDebugOnly is
 * cleared. A mouse release inside the bottom-left corner area arms the gesture. The next release
 * inside the bottom-right area then loads the "debug" scene additively, or closes the menu if it
 * is already open. After loading, Update looks up the object named "DebugMenu", so
 * destroyDebugMenu, which is also called from the menu's Closed button, can remove it.
 */
using UnityEngine;

public class DebugMenuFactory : MonoBehaviour
{
	/// <summary>
	/// Side length in pixels of the corner areas that the gesture tests.
	/// </summary>
	private const float Length = 100f;

	public bool IsDebugOnly = true;
	public enum eTextPos
	{
		TopRight,
		TopLeft,
		ButtomRight,
		ButtomLeft,
	}
	public eTextPos TextPos = eTextPos.ButtomLeft;

	static DebugMenuFactory instance_ = null;
	bool isCreate_ = false;
	GameObject debugScene_ = null;
	/// <summary>
	/// These are rebuilt in Awake and on every mouse release from the current screen size.
	/// </summary>
	Rect beginRect = new Rect(0, Screen.height - Length, Length, Screen.height);
	Rect endRect = new Rect(Screen.width - Length, Screen.height - Length, Screen.width, Screen.height);
	/// <summary>
	/// Set by a release in the begin area; cleared by any other release.
	/// </summary>
	bool isRected_ = false;

	public static DebugMenuFactory Instance
	{
		get
		{
			if (DebugMenuFactory.instance_ == null)
			{
				Debug.LogWarning("DebugMenuFactory instance Null");
			}

			return DebugMenuFactory.instance_;
		}
	}

	void Awake()
	{
		bool isCreate = false;

		// debug“Ie
		if (!(this.IsDebugOnly))
		{
			isCreate = true;
		}
		// debugƒrƒ‹ƒh
		else if (Debug.isDebugBuild)
		{
			isCreate = true;
		}

		if (isCreate)
		{
			if (DebugMenuFactory.instance_ == null)
			{
				// Ž©•ª
				this.beginRect =
				new Rect(0, Screen.height - DebugMenuFactory.Length, DebugMenuFactory.Length, Screen.height);
				this.endRect =
				new Rect(Screen.width - DebugMenuFactory.Length, Screen.height - DebugMenuFactory.Length, Screen.width, Screen.height);

				// guiText
				this.addGUIText();

				// instance
				DebugMenuFactory.instance_ = this;

				// don't destroy
				DontDestroyOnLoad(this);
			}
			else
			{
				Destroy(this.gameObject);
			}
		}
		else
		{
			Debug.LogWarning("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
			Debug.LogWarning("   debug menu cannot create   ");
			Debug.LogWarning("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");

			Destroy(this.gameObject);
		}
	}

	/// <summary>
	/// GUITextÇÃçÏê¨
	/// </summary>
	void addGUIText()
	{
		// guiText
		GUIText guiText = this.gameObject.GetComponent<GUIText>();
		// An existing GUIText keeps its own text; only a newly added one gets the label.
		if (guiText == null)
		{
			// add
			guiText = this.gameObject.AddComponent<GUIText>();
			guiText.text = "Debug Menu";
		}

		// position
		Vector3 pos = Vector3.zero;
		TextAlignment align = TextAlignment.Left;
		TextAnchor anchor = TextAnchor.UpperCenter;

		switch (this.TextPos)
		{
			case eTextPos.ButtomLeft:
				align = TextAlignment.Left;
				anchor = TextAnchor.LowerLeft;
				// Positions are viewport fractions, inset 0.01 from the chosen corner.
				pos = new Vector3(0.01f, 0.01f, 0.0f);
				break;

			case eTextPos.ButtomRight:
				align = TextAlignment.Right;
				anchor = TextAnchor.LowerRight;
				pos = new Vector3(0.99f, 0.01f, 0.0f);
				break;

			case eTextPos.TopLeft:
				align = TextAlignment.Left;
				anchor = TextAnchor.UpperLeft;
				pos = new Vector3(0.01f, 0.99f, 0.0f);
				break;

			case eTextPos.TopRight:
				align = TextAlignment.Right;
				anchor = TextAnchor.UpperRight;
				pos = new Vector3(0.99f, 0.99f, 0.0f);
				break;
		}

		// Š±
		guiText.anchor = anchor;
		guiText.alignment = align;

		// position
		this.transform.position = pos;
	}

	/// <summary>
	/// XVˆ—
	/// </summary>
	void Update()
	{
		if (this.isCreate_)
		{
			// Debug“SŠeàÁ‚³‚ê‚½‚ç
			if (this.debugScene_ == null)
			{
				// ”OˆÚì¬
				this.debugScene_ = GameObject.Find("DebugMenu");
			}
		}

		if (Input.GetMouseButtonUp(0))
		{
			this.beginRect.x = 0f;
			this.beginRect.y = Screen.height - DebugMenuFactory.Length;
			this.beginRect.width = DebugMenuFactory.Length;
			this.beginRect.height = Screen.height;

			this.endRect.x = Screen.width - DebugMenuFactory.Length;
			this.endRect.y = Screen.height - DebugMenuFactory.Length;
			this.endRect.width = Screen.width;
			this.endRect.height = Screen.height;

			// The end area is checked before re-arming. A release there while not armed doesn't
			// open the menu; it only clears the armed flag.
			if (this.isRected_ && this.endRect.Contains(Input.mousePosition))
			{
				this.isRected_ = false;

				if (!this.isCreate_)
				{
					Application.LoadLevelAdditive("debug");
					this.isCreate_ = true;
				}
				else
				{
					this.destroyDebugMenu();
				}
			}
			else
			{
				if (this.beginRect.Contains(Input.mousePosition))
				{
					this.isRected_ = true;
				}
				else
				{
					this.isRected_ = false;
				}
			}
		}
	}

	/// <summary>
	/// debugƒƒjƒ…[‚Ì”jŠü
	/// </summary>
	public void destroyDebugMenu()
	{
		// If the DebugMenu object hasn't been found yet, nothing changes and isCreate_ stays true.
		if (this.debugScene_ != null)
		{
			Destroy(this.debugScene_);
			this.debugScene_ = null;
			this.isCreate_ = false;
		}
	}

	/// <summary>
	/// debugƒƒjƒ…[‚ª—§‚Á‚Ä‚¢‚é‚©
	/// </summary>
	public bool isOpenMenu()
	{
		// True from the scene load until destroyDebugMenu removes the found object.
		return this.isCreate_;
	}
}

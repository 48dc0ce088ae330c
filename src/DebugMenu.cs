/*
 * Draws a debug menu in three GUILayout regions: the current page's items, a scrolling list of
 * that page's child pages under its name, and an option panel with a back button, a Repeat toggle
 * and a Closed button. The first DebugMenu to wake is kept as a singleton across scene loads. In
 * Start it collects DebugMenuBase pages from its direct children and makes the first one current.
 * While IsRatioConsider is set, each OnGUI pass recomputes the ratio of screen size to
 * DefaultResolution and scales areas, button sizes and the shared skin's font sizes by it. Pages
 * read their scaled sizes back through the public getters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Layout of one side panel. Area and ButtonSize are in DefaultResolution units and are scaled only
/// at draw time. scrollPos_ keeps the panel's scroll offset between OnGUI calls.
/// </summary>
[System.Serializable]
public class MenuInfo
{
	public Rect Area;
	public Vector2 ButtonSize;
	[HideInInspector]
	public Vector2 scrollPos_;

	public MenuInfo(Rect area, Vector2 buttonSize)
	{
		this.Area = area;
		this.ButtonSize = buttonSize;
	}
}

/// <summary>
/// ƒfƒoƒbƒN—p‚Ìƒƒjƒ…[
/// </summary>
public class DebugMenu : MonoBehaviour
{
	public Vector2 DefaultResolution = new Vector2(960, 640);
	public GUISkin Skin = null;

	/// <summary>
	/// Floor ‚Ì
	/// </summary>
	public MenuInfo FloorMenu = new MenuInfo(new Rect(0, 0, 275, 385), new Vector2(250, 50));

	/// <summary>
	/// OPTION ‚Ì
	/// </summary>
	public MenuInfo OptionMenu = new MenuInfo(new Rect(0, 460, 275, 170), new Vector2(250, 50));

	/// <summary>
	/// ãƒŠŠƒƒjƒ…[‚Ég—p‚·‚éGUIŠJnˆÊ’u
	/// </summary>
	public Rect MenuArea = new Rect(270, 0, 680, 620);

	/// <summary>
	/// ’†‰›ƒ{ƒ^ƒ“‚Ì•‚Ì
	/// </summary>
	public float CenterButtonWidth = 480;

	/// <summary>
	/// ‚‘¤ƒ{ƒ^ƒ“‚Ì•‚Ì
	/// </summary>
	public float SideButtonWidth = 80;

	/// <summary>
	/// ‚‚³
	/// </summary>
	public float ButtonHeight = 50;

	/// <summary>
	/// When set, every area, width, height and skin font size is scaled by resolutionRate_.
	/// resolutionRate_ is only recomputed while this is set, and starts at (1,1).
	/// </summary>
	public bool IsRatioConsider = true;

	/// <summary>
	/// Shared width and height options, overwritten by setLayoutOption. The floor and option panels
	/// each call it before laying out their own buttons.
	/// </summary>
	GUILayoutOption[] tmpOptions_ = new GUILayoutOption[2];
	List<DebugMenuBase> menuList_ = new List<DebugMenuBase>();
	DebugMenuBase currentMenu_ = null;

	/// <summary>
	/// Unscaled font sizes read from the skin in Awake. Scaling always starts from these, so
	/// repeated OnGUI passes don't compound the factor.
	/// </summary>
	float initButtonFontSize_ = 0;
	float initBoxFontSize_ = 0;

	Vector2 resolutionRate_ = new Vector2(1.0f, 1.0f);

	/// <summary>
	/// Toggled by the Repeat button; while true, pages draw their side buttons as RepeatButtons.
	/// </summary>
	bool isRepeat_ = false;

	static DebugMenu instance = null;

	public static DebugMenu Instance
	{
		get { return DebugMenu.instance; }
	}

	/// <summary>
	/// ‰Šú‰»
	/// </summary>
	void Awake()
	{
		// Without a skin this object neither registers nor destroys itself, so Instance stays null
		// unless another DebugMenu registers.
		if (Skin == null)
		{
			Debug.LogError("Skin NULL !!");
			return;
		}

		// The first DebugMenu to wake becomes the singleton and survives scene loads; any later
		// one destroys its whole GameObject.
		if (DebugMenu.instance == null)
		{
			// These are captured before updateFontSize overwrites the skin's values.
			this.initButtonFontSize_ = Skin.button.fontSize;
			this.initBoxFontSize_ = Skin.box.fontSize;

			if (this.IsRatioConsider)
			{
				this.updateResolutionRate();
				this.updateFontSize();
			}

			DebugMenu.instance = this;

			DontDestroyOnLoad(this.gameObject);
		}
		else
		{
			Debug.LogWarning("loaded instance");

			Destroy(this.gameObject);
		}
	}

	/// <summary>
	/// ŽqƒI[ƒuƒWƒFƒNƒg‚ðŽæ“¾
	/// </summary>
	IEnumerator Start()
	{
		// Only direct children are scanned, and GetComponent takes at most one page per child.
		for (int i = 0; i < this.transform.GetChildCount(); i++)
		{
			Transform child = this.transform.GetChild(i);
			DebugMenuBase menu = child.GetComponent<DebugMenuBase>();

			if (menu != null)
			{
				this.menuList_.Add(menu);
			}
		}

		if (this.menuList_.Count > 0)
		{
			this.currentMenu_ = this.menuList_[0];
		}

		yield break;
	}

	/// <summary>
	/// Puts the shared GUISkin asset's font sizes back, because the scaled values would otherwise
	/// persist on the asset. Only the instance that stored them does so.
	/// </summary>
	void OnDestroy()
	{
		if (DebugMenu.instance != this) return;
		Skin.button.fontSize = (int)(this.initButtonFontSize_);
		Skin.box.fontSize = (int)(this.initBoxFontSize_);
	}

	/// <summary>
	/// •`‰æ
	/// </summary>
	void OnGUI()
	{
		// Runs on every pass, so a change in screen size takes effect immediately. Font sizes are
		// written into the shared skin before anything is drawn.
		if (this.IsRatioConsider)
		{
			this.updateResolutionRate();
			this.updateFontSize();
		}

		// current menu‚Ì•`‰æ
		if (this.currentMenu_ != null)
		{
			this.currentMenu_.drawMenuItems();
		}

		// --------------------
		// floor menu‚Ì•`‰æ
		// --------------------
		Vector2 rate = this.getResolutionRate();

		Rect floorArea = this.FloorMenu.Area;
		Vector2 floorSize = this.FloorMenu.ButtonSize;

		if (this.IsRatioConsider)
		{
			// Example: at 1920x1280 with the default 960x640, the rate is (2,2). The floor Area
			// (0,0,275,385) becomes (0,0,550,770), and each button becomes 500x100.
			floorSize = this.multiplyVec2(floorSize, rate);
			floorArea = this.multiplyRect(floorArea, rate);
		}

		this.setLayoutOption(floorSize);

		GUILayout.BeginArea(floorArea);
		this.FloorMenu.scrollPos_ = GUILayout.BeginScrollView(this.FloorMenu.scrollPos_, this.Skin.scrollView);

		// menuName
		if (currentMenu_ != null)
		{
			GUILayout.Box(currentMenu_.getMenuName(), this.Skin.box, this.tmpOptions_);
		}

		// floor buttons
		if (currentMenu_ != null)
		{
			foreach (DebugMenuBase child in this.currentMenu_.getMenus())
			{
				if (GUILayout.Button(child.getMenuName(), this.Skin.button, this.tmpOptions_))
				{
					// Selecting a child makes it the current page. The break stops drawing the
					// rest of the old page's children in this pass.
					this.currentMenu_ = child;
					break;
				}
			}
		}

		GUILayout.EndScrollView();
		GUILayout.EndArea();

		// --------------------
		// option menu‚Ì•`‰æ
		// --------------------
		Rect optionArea = this.OptionMenu.Area;
		Vector2 optionSize = this.OptionMenu.ButtonSize;

		if (this.IsRatioConsider)
		{
			optionSize = this.multiplyVec2(optionSize, rate);
			optionArea = this.multiplyRect(optionArea, rate);
		}

		this.setLayoutOption(optionSize);

		GUILayout.BeginArea(optionArea);
		this.OptionMenu.scrollPos_ = GUILayout.BeginScrollView(this.OptionMenu.scrollPos_, this.Skin.scrollView);

		// A page whose transform parent holds no DebugMenuBase has no parent, so a "None" box
		// replaces the back button.
		DebugMenuBase parent = this.currentMenu_ != null ? this.currentMenu_.getParent() : null;

		if (parent != null)
		{
			if (GUILayout.Button(parent.getMenuName(), this.Skin.button, this.tmpOptions_))
			{
				this.currentMenu_ = parent;
			}
		}
		else
		{
			GUILayout.Box("None", this.Skin.box, this.tmpOptions_);
		}

		if (GUILayout.Button("Repeat", this.Skin.button, this.tmpOptions_))
		{
			this.isRepeat_ = !this.isRepeat_;
		}

		if (GUILayout.Button("Closed", this.Skin.button, this.tmpOptions_))
		{
			// Asks the factory to destroy the loaded debug scene object, which removes this menu
			// along with it.
			DebugMenuFactory.Instance.destroyDebugMenu();
		}

		GUILayout.EndScrollView();
		GUILayout.EndArea();
	}

	/// <summary>
	/// menu‚ÌƒŠƒs[ƒgon/off
	/// </summary>
	public bool isRepeat()
	{
		return this.isRepeat_;
	}

	/// <summary>
	/// resolution rate
	/// </summary>
	public Vector2 getResolutionRate()
	{
		return this.resolutionRate_;
	}

	/// <summary>
	/// debug menu‚Ì•`‰æŒù•W
	/// </summary>
	public Rect getMenuArea()
	{
		Rect ret = this.MenuArea;

		Vector2 rate = this.getResolutionRate();
		if (this.IsRatioConsider)
		{
			ret = this.multiplyRect(ret, rate);
		}

		return ret;
	}

	public float getCenterButtonWidth()
	{
		float ret = this.CenterButtonWidth;
		if (this.IsRatioConsider)
		{
			Vector2 rate = this.getResolutionRate();
			// Widths scale by the horizontal rate and heights by the vertical rate, so buttons
			// stretch with the screen's aspect ratio.
			ret = this.multiplyWidth(ret, rate.x);
		}

		return ret;
	}

	public float getSideButtonWidth()
	{
		float ret = this.SideButtonWidth;
		if (this.IsRatioConsider)
		{
			Vector2 rate = this.getResolutionRate();
			ret = this.multiplyWidth(ret, rate.x);
		}

		return ret;
	}

	public float getButtonHeight()
	{
		float ret = this.ButtonHeight;
		if (this.IsRatioConsider)
		{
			Vector2 rate = this.getResolutionRate();
			ret = this.multiplyHeight(ret, rate.y);
		}

		return ret;
	}

	/// <summary>
	/// resolution rate‚ÌXV
	/// </summary>
	void updateResolutionRate()
	{
		// Example: a 1280x720 screen against 960x640 gives a rate of (1.333, 1.125).
		Vector2 nowRate = new Vector2(Screen.width, Screen.height);
		Vector2 baseRate =  this.DefaultResolution;
		this.resolutionRate_ = new Vector2(nowRate.x / baseRate.x, nowRate.y / baseRate.y);
	}

	/// <summary>
	/// ƒtƒHƒ“ƒgƒTƒCƒY‚ðXV
	/// </summary>
	void updateFontSize()
	{
		Vector2 rate = this.resolutionRate_;

		// Fonts follow only the vertical rate. Example: a size of 20 at rate.y 1.125 gives 22.5,
		// which is truncated to 22.
		Skin.button.fontSize = (int)(this.initButtonFontSize_ * rate.y);
		Skin.box.fontSize = (int)(this.initBoxFontSize_ * rate.y);
	}

	/// <summary>
	/// GUILayoutOption‚ðÝ’è
	/// </summary>
	void setLayoutOption(Vector2 size)
	{
		this.tmpOptions_[0] = GUILayout.Width(size.x);
		this.tmpOptions_[1] = GUILayout.Height(size.y);
	}

	float multiplyWidth(float width, float rate)
	{
		float ret = width;
		if (this.IsRatioConsider)
		{
			ret *= rate;
		}

		return ret;
	}

	float multiplyHeight(float height, float rate)
	{
		float ret = height;
		if (this.IsRatioConsider)
		{
			ret *= rate;
		}

		return ret;
	}

	/// <summary>
	/// Position is scaled along with size, so a panel keeps the same relative place on any screen.
	/// </summary>
	Rect multiplyRect(Rect rect, Vector2 vec)
	{
		Rect ret = rect;

		ret.x *= vec.x;
		ret.y *= vec.y;
		ret.width *= vec.x;
		ret.height *= vec.y;

		return ret;
	}

	Vector2 multiplyVec2(Vector2 vec1, Vector2 vec2)
	{
		Vector2 ret = vec1;

		ret.x = ret.x * vec2.x;
		ret.y = ret.y * vec2.y;

		return ret;
	}
}

/*
 * Base class for one page of the debug menu, which subclasses fill in with draw and execute.
 * onStart records the page's name and item count, links the page to its parent and child pages
 * through the transform hierarchy, and waits for DebugMenu.Instance. Until it finishes, nothing is
 * drawn. Each item ID is a row of left, center and right buttons, or a text field in the center.
 * drawItem stores this pass's presses in buttonInfos_, and the vary and isPress helpers read them
 * back. drawMenuItems, called from DebugMenu.OnGUI, clears the presses, runs draw inside the
 * scaled menu area, then runs execute, so execute sees the presses from the same pass.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class DebugMenuBase : MonoBehaviour
{
	public enum eItemType
	{
		Button,
		TextField
	}

	/// <summary>
	/// Per-item state. The button flags describe only the current pass; Text persists because setup
	/// never resets it.
	/// </summary>
	class ButtonInfo
	{
		public bool LButton = false;
		public bool RButton = false;
		public bool CButton = false;
		public string Text = "";
	}

	/// <summary>
	/// Sized to itemMax in onStart; item IDs index into it directly.
	/// </summary>
	ButtonInfo[] buttonInfos_ = null;

	protected DebugMenu menu_ = null;

	string menuName_ = "";
	int itemMax_ = 0;

	/// <summary>
	/// Set only at the end of onStart, once a DebugMenu instance exists and buttonInfos_ is built.
	/// </summary>
	bool isStarted_ = false;

	GUILayoutOption[] centerBtnOptions_ = new GUILayoutOption[2];
	GUILayoutOption[] sideBtnOptions_ = new GUILayoutOption[2];

	Vector2 scrollPos_ = Vector2.zero;

	List<DebugMenuBase> menuList_ = new List<DebugMenuBase>();
	DebugMenuBase parent_ = null;

	public abstract void execute();

	public abstract void draw();

	/// <summary>
	/// 子要素を確認
	/// </summary>
	protected IEnumerator onStart(int itemMax, string name)
	{
		// parent作成
		Transform parent = this.transform.parent;
		// When the transform parent is the DebugMenu object, it holds no DebugMenuBase, so parent_
		// stays null.
		if (parent != null)
		{
			this.parent_ = parent.GetComponent<DebugMenuBase>();
		}

		// meunListに突っ込む
		for (int i = 0; i < this.transform.GetChildCount(); i++)
		{
			Transform child = this.transform.GetChild(i);
			// Every page component on each direct child is added, so a child carrying two pages
			// produces two floor buttons.
			DebugMenuBase[] menus = child.GetComponents<DebugMenuBase>();

			foreach (DebugMenuBase menu in menus)
			{
				this.menuList_.Add(menu);
			}
		}

		// 基本情報
		this.menuName_ = name;
		this.itemMax_ = itemMax;
		this.menu_ = DebugMenu.Instance;

		// Waits one frame at a time until DebugMenu.Awake has registered; if no instance ever
		// registers, the page never starts.
		while (this.menu_ == null)
		{
			this.menu_ = DebugMenu.Instance;
			yield return null;
		}

		// An itemMax of zero gives an empty array, and then every item ID fails checkIndex.
		this.buttonInfos_ = new ButtonInfo[itemMax];
		for (int i = 0; i < this.buttonInfos_.Length; i++)
		{
			this.buttonInfos_[i] = new ButtonInfo();
		}

		this.isStarted_ = true;

		yield break;
	}

	/// <summary>
	/// setup
	/// </summary>
	void setup()
	{
		// Clears presses at the start of each pass, so a click is seen only in the pass in which
		// drawItem reported it.
		for (int i = 0; i < this.buttonInfos_.Length; i++)
		{
			this.buttonInfos_[i].LButton = false;
			this.buttonInfos_[i].RButton = false;
			this.buttonInfos_[i].CButton = false;
		}
	}

	/// <summary>
	/// Menu items Œãî•\Ž¦
	/// </summary>
	public void drawMenuItems()
	{
		if (!this.isStarted())
		{
			return;
		}

		this.setup();

		GUILayout.BeginArea(this.menu_.getMenuArea());
		this.scrollPos_ = GUILayout.BeginScrollView(this.scrollPos_, this.menu_.Skin.scrollView);

		this.draw();

		GUILayout.EndScrollView();
		GUILayout.EndArea();

		// Runs after the layout, so the presses stored during draw are visible here.
		execute();
	}

	/// <summary>
	/// 子要素のmenuを返す
	/// </summary>
	public List<DebugMenuBase> getMenus()
	{
		return this.menuList_;
	}

	#region method for Int
	protected bool varyInt(int itemID, ref int val, int vary, int min, int max)
	{
		if (!this.checkIndex(itemID))
		{
			return false;
		}

		bool ret = false;

		// Left takes priority over right. The clamp runs even without a press, so an out-of-range
		// value is pulled into range while the method returns false. Example: val 5, vary 2, range
		// 0..6: a right press gives 7, which is clamped to 6, and the method returns true.
		if (this.buttonInfos_[itemID].LButton)
		{
			val -= vary;
			ret = true;
		}
		else if (this.buttonInfos_[itemID].RButton)
		{
			val += vary;
			ret = true;
		}

		val = Mathf.Clamp(val, min, max);

		return ret;
	}
	#endregion

	#region method for Float
	protected bool varyFloat(int itemID, ref float val, float vary, float min, float max)
	{
		if (!this.checkIndex(itemID))
		{
			return false;
		}

		bool ret = false;

		if (this.buttonInfos_[itemID].LButton)
		{
			val -= vary;
			ret = true;
		}
		else if (this.buttonInfos_[itemID].RButton)
		{
			val += vary;
			ret = true;
		}

		val = Mathf.Clamp(val, min, max);

		return ret;
	}
	#endregion

	#region method for Bool
	protected bool varyBool(int itemID, ref bool val)
	{
		if (!this.checkIndex(itemID))
		{
			return false;
		}

		bool ret = false;

		// Left sets the value to false and right sets it to true; without a press the value is
		// left unchanged.
		if (this.buttonInfos_[itemID].LButton)
		{
			val = false;
			ret = true;
		}
		else if (this.buttonInfos_[itemID].RButton)
		{
			val = true;
			ret = true;
		}

		return ret;
	}
	#endregion

	#region method for string
	protected void varyString(int itemID, ref string text)
	{
		if (!this.checkIndex(itemID))
		{
			return;
		}

		// The stored text excludes any prefix. An invalid ID leaves text unchanged.
		text = this.buttonInfos_[itemID].Text;
	}
	#endregion

	#region button
	protected bool isPressLeftButton(int itemID)
	{
		if (!this.checkIndex(itemID))
		{
			return false;
		}

		return this.buttonInfos_[itemID].LButton;
	}

	protected bool isPressRightButton(int itemID)
	{
		if (!this.checkIndex(itemID))
		{
			return false;
		}

		return this.buttonInfos_[itemID].RButton;
	}

	protected bool isPressCenterButton(int itemID)
	{
		if (!this.checkIndex(itemID))
		{
			return false;
		}

		return this.buttonInfos_[itemID].CButton;
	}
	#endregion

	#region Item
	/// <summary>
	/// •`‰æ
	/// </summary>
	protected void drawItem(int itemID, string text)
	{
		this.drawItem(itemID, text, DebugMenuBase.eItemType.Button);
	}

	/// <summary>
	/// ’†‰›ƒ{ƒ^ƒ“‚Ì‚Ý•`‰æ
	/// </summary>
	protected void drawItemCenterOnly(int itemID, string text)
	{
		this.drawItemCenterOnly(itemID, text, DebugMenuBase.eItemType.Button);
	}

	/// <summary>
	/// •`‰æ
	/// </summary>
	protected void drawItem(int itemID, string text, eItemType type)
	{
		// This method does no index check, so itemID must be below the itemMax passed to onStart.
		if (!this.isStarted_)
		{
			return;
		}

		float height = this.menu_.getButtonHeight();

		// Options are rebuilt on each call, so a row always uses the current scaled sizes.
		this.setOptions(ref this.centerBtnOptions_
						, new Vector2(this.menu_.getCenterButtonWidth(), height));
		this.setOptions(ref this.sideBtnOptions_
						, new Vector2(this.menu_.getSideButtonWidth(), height));

		GUIStyle style = this.menu_.Skin.button;

		GUILayout.BeginHorizontal();
		// RepeatButton reports true on every pass while it is held, so with Repeat on, a vary
		// helper keeps changing the value; a plain Button reports only the click.
		if (this.menu_.isRepeat())
		{
			this.buttonInfos_[itemID].LButton = GUILayout.RepeatButton("<<", style, this.sideBtnOptions_);
			this.drawCenterButton(itemID, type, text);
			this.buttonInfos_[itemID].RButton = GUILayout.RepeatButton(">>", style, this.sideBtnOptions_);
		}
		else
		{
			this.buttonInfos_[itemID].LButton = GUILayout.Button("<", style, this.sideBtnOptions_);
			this.drawCenterButton(itemID, type, text);
			this.buttonInfos_[itemID].RButton = GUILayout.Button(">", style, this.sideBtnOptions_);
		}
		GUILayout.EndHorizontal();
	}

	protected void drawItemCenterOnly(int itemID, string text, eItemType type)
	{
		if (!this.isStarted_)
		{
			return;
		}

		float height = this.menu_.getButtonHeight();

		// The center control spans a full row. With the defaults, that is 480 + 2 × 80 + 8 = 648
		// before scaling.
		float sideWidth = this.menu_.getSideButtonWidth() * 2;
		float centerMargin = 8;
		this.setOptions(ref this.centerBtnOptions_
						, new Vector2(this.menu_.getCenterButtonWidth() + sideWidth + centerMargin, height));

		// No side buttons are drawn, so their flags stay false after setup and the vary helpers
		// return false for this item.
		this.drawCenterButton(itemID, type, text);
	}

	void drawCenterButton(int itemID, eItemType type, string text)
	{
		switch (type)
		{
			case DebugMenuBase.eItemType.Button:
				this.buttonInfos_[itemID].CButton = GUILayout.Button(text, this.menu_.Skin.button, this.centerBtnOptions_);
				break;

			case DebugMenuBase.eItemType.TextField:
				string tmp;

				// A non-empty text acts as a fixed prefix. The field shows prefix plus the typed
				// text, and only the typed part is stored. If the edit cuts into or changes the prefix,
				// the input is reset to the prefix, which clears the stored text.
				if (text.Length > 0)
				{
					// Example: with the prefix "Name: " and stored text "abc", the field shows
					// "Name: abc". Typing "d" then stores "abcd".
					tmp = GUILayout.TextField(text + this.buttonInfos_[itemID].Text, this.menu_.Skin.textField, this.centerBtnOptions_);
					if (!tmp.StartsWith(text))
					{
						tmp = text;
					}
					this.buttonInfos_[itemID].Text = tmp.Substring(text.Length);
				}
				else
				{
					// With an empty text, the field edits the stored text directly.
					this.buttonInfos_[itemID].Text = GUILayout.TextField(this.buttonInfos_[itemID].Text, this.menu_.Skin.textField, this.centerBtnOptions_);
				}
				break;
		}
	}
	#endregion

	#region get
	/// <summary>
	/// menu名を返す
	/// </summary>
	public string getMenuName()
	{
		return this.menuName_;
	}

	/// <summary>
	/// 使用可能か
	/// </summary>
	public bool isStarted()
	{
		return this.isStarted_;
	}

	/// <summary>
	/// parentを取得
	/// </summary>
	public DebugMenuBase getParent()
	{
		return this.parent_;
	}
	#endregion

	#region private method
	private void setOptions(ref GUILayoutOption[] options, Vector2 size)
	{
		options[0] = GUILayout.Width(size.x);
		options[1] = GUILayout.Height(size.y);
	}

	/// <summary>
	/// index‚ÌÁ“ž‚Ý
	/// </summary>
	private bool checkIndex(int itemID)
	{
		// Valid IDs run from 0 to itemMax-1. Any other ID is logged and treated as having no
		// press.
		if (itemID >= this.itemMax_ || itemID < 0)
		{
			Debug.LogWarning("itemID Over : " + itemID);
			return false;
		}

		return true;
	}
	#endregion
}

// Stands in for NGUI 2.x, the user-interface library. It draws nothing: the widgets keep the values
// the code sets, a click (OnClick sent to the object, as NGUI's touch does) reaches UIButtonMessage,
// and TweenColor brings a widget to its colour over time.
using System;
using System.Collections.Generic;
using UnityEngine;

public class BetterList<T>
{
	public List<T> items = new List<T>();

	public int size { get { return items.Count; } }

	public void Add(T item)
	{
		items.Add(item);
	}
}

// One batch of widgets sharing a material; only counted here.
public class UIDrawCall
{
}

public class UIWidget : MonoBehaviour
{
	Color color_ = Color.white;

	public Color color
	{
		get { return color_; }
		set { color_ = value; }
	}

	public float alpha
	{
		get { return color_.a; }
		set { color_.a = value; }
	}

	// Sizes the widget to its source pixels; there are none here.
	public virtual void MakePixelPerfect()
	{
	}
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UISlicedSprite : UISprite
{
}

public class UILabel : UIWidget
{
	string text_ = "";

	public string text
	{
		get { return text_; }
		set { text_ = value ?? ""; }
	}

	// Printed size in units of the font size: each character counts one unit wide, each line one
	// unit high.
	public Vector2 relativeSize
	{
		get
		{
			string[] lines = text_.Split('\n');
			int width = 0;
			foreach (string line in lines)
				width = Math.Max(width, line.Length);
			return new Vector2(width, lines.Length);
		}
	}
}

public class UITexture : UIWidget
{
	public Material material;
}

public class UIPanel : MonoBehaviour
{
	public BetterList<UIDrawCall> drawCalls = new BetterList<UIDrawCall>();

	// A panel holding widgets has one draw call once it has been drawn (after its first frame).
	void LateUpdate()
	{
		if (drawCalls.size == 0 && GetComponentInChildren<UIWidget>() != null)
			drawCalls.Add(new UIDrawCall());
	}
}

public class UIGrid : MonoBehaviour
{
	public float cellHeight = 200f;
	public bool sorted;
}

public class UIScrollBar : MonoBehaviour
{
}

public class UIDraggablePanel : MonoBehaviour
{
	public UIScrollBar verticalScrollBar;
}

public class UIButton : MonoBehaviour
{
	public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);
}

public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger
	{
		OnClick,
	}

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;

	// Sends functionName(this object) to the target, or to this object when there is none.
	void OnClick()
	{
		if (!enabled || trigger != Trigger.OnClick || string.IsNullOrEmpty(functionName))
			return;
		GameObject receiver = target != null ? target : gameObject;
		receiver.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

public class UICheckbox : MonoBehaviour
{
	public bool isChecked;
}

public class UISlider : MonoBehaviour
{
	float value_ = 1f;

	public float sliderValue
	{
		get { return value_; }
		set { value_ = Math.Max(0f, Math.Min(1f, value)); }
	}
}

// Brings the colour of the widget on (or under) its object to a target colour over a duration.
public class TweenColor : MonoBehaviour
{
	UIWidget widget;
	Color from;
	Color to;
	float duration;
	float elapsed;

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor tween = go.GetComponent<TweenColor>();
		if (tween == null)
			tween = go.AddComponent<TweenColor>();
		tween.widget = go.GetComponentInChildren<UIWidget>();
		tween.from = tween.widget != null ? tween.widget.color : color;
		tween.to = color;
		tween.duration = duration;
		tween.elapsed = 0f;
		tween.enabled = true;
		return tween;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = duration > 0f ? Math.Min(1f, elapsed / duration) : 1f;
		if (widget != null)
			widget.color = Color.Lerp(from, to, t);
		if (t >= 1f)
			enabled = false;
	}
}

// Stands in for iTween, the tweening library: a small working replacement. Each tween is an iTween
// component on the object, moved on by Update with the game time; it brings the position, rotation,
// scale or volume to the end value linearly (every ease type is taken as linear), then sends
// oncomplete. A looping tween restarts instead of completing.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeOutCirc,
		easeInBounce,
	}

	public enum LoopType
	{
		none,
		loop,
	}

	enum Kind { Move, Rotate, Scale, Audio }

	Kind kind;
	Hashtable args;
	bool isLocal;
	bool loop;
	float time;
	float elapsed;
	Vector3 from;
	Vector3 to;
	AudioSource source;
	bool done;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Move, false);
	}

	public static void MoveAdd(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Move, true);
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Rotate, false);
	}

	public static void RotateAdd(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Rotate, true);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Scale, false);
	}

	public static void AudioTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Audio, false);
	}

	// Tweens are never paused here, so there is nothing to resume.
	public static void Resume(GameObject target)
	{
	}

	static void Launch(GameObject target, Hashtable raw, Kind kind, bool add)
	{
		Hashtable args = new Hashtable();
		foreach (DictionaryEntry entry in raw)
			args[entry.Key.ToString().ToLowerInvariant()] = entry.Value;

		// A new tween of a kind replaces the running one of that kind, as in iTween.
		foreach (iTween old in target.GetComponents<iTween>())
		{
			if (old.kind == kind && !old.done)
			{
				old.done = true;
				Destroy(old);
			}
		}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.isLocal = args["islocal"] is bool && (bool)args["islocal"];
		tween.loop = args["looptype"] is LoopType && (LoopType)args["looptype"] == LoopType.loop;
		tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		if (kind == Kind.Audio)
		{
			tween.source = args["audiosource"] as AudioSource;
			if (tween.source == null)
				tween.source = target.GetComponent<AudioSource>();
			float volume = tween.source != null ? tween.source.volume : 0f;
			tween.from = new Vector3(volume, 0f, 0f);
			tween.to = new Vector3(args.ContainsKey("volume") ? Convert.ToSingle(args["volume"]) : volume, 0f, 0f);
			return;
		}
		tween.from = tween.Current();
		tween.to = new Vector3(Value(args, "x", tween.from.x, add), Value(args, "y", tween.from.y, add), Value(args, "z", tween.from.z, add));
	}

	// The end value of one axis: the given value (added to the start for the Add kinds) or the start.
	static float Value(Hashtable args, string key, float start, bool add)
	{
		if (!args.ContainsKey(key))
			return start;
		float v = Convert.ToSingle(args[key]);
		return add ? start + v : v;
	}

	Vector3 Current()
	{
		Transform t = transform;
		switch (kind)
		{
		case Kind.Move:
			return isLocal ? t.localPosition : t.position;
		case Kind.Rotate:
			return (isLocal ? t.localRotation : t.rotation).eulerAngles;
		default:
			return t.localScale;
		}
	}

	void Apply(Vector3 v)
	{
		Transform t = transform;
		switch (kind)
		{
		case Kind.Move:
			if (isLocal)
				t.localPosition = v;
			else
				t.position = v;
			break;
		case Kind.Rotate:
			if (isLocal)
				t.localRotation = Quaternion.Euler(v.x, v.y, v.z);
			else
				t.rotation = Quaternion.Euler(v.x, v.y, v.z);
			break;
		case Kind.Scale:
			t.localScale = v;
			break;
		case Kind.Audio:
			if (source != null)
				source.volume = v.x;
			break;
		}
	}

	void Update()
	{
		if (done)
			return;
		elapsed += Time.deltaTime;
		float p = time > 0f ? Math.Min(1f, elapsed / time) : 1f;
		Apply(from + (to - from) * p);
		if (p < 1f)
			return;
		if (loop)
		{
			elapsed = 0f;
			return;
		}
		done = true;
		string oncomplete = args["oncomplete"] as string;
		GameObject receiver = args["oncompletetarget"] as GameObject;
		if (receiver == null)
			receiver = gameObject;
		Destroy(this);
		if (!string.IsNullOrEmpty(oncomplete))
			receiver.SendMessage(oncomplete, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
	}
}

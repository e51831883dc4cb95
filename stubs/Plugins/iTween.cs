// Stand-in for iTween: MoveTo, MoveBy, ScaleTo and Stop with the Hashtable keys the game passes; the move runs on the frame driver (linear for every ease type), then "oncomplete" is sent.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Hashtable args;
	string kind;
	bool isBy;
	bool running;
	float delayLeft, time, elapsed;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move", false); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, "move", true); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale", false); }

	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) t.Dispose();
	}

	// Keys are case-insensitive, as in iTween.
	static void Launch(GameObject target, Hashtable args, string kind, bool isBy)
	{
		iTween t = target.AddComponent<iTween>();
		t.args = new Hashtable();
		foreach (DictionaryEntry e in args) t.args[e.Key.ToString().ToLowerInvariant()] = e.Value;
		t.kind = kind;
		t.isBy = isBy;
		t.delayLeft = t.Number("delay", 0f);
		t.time = t.Number("time", 1f);
	}

	float Number(string key, float otherwise) { return args.Contains(key) ? Convert.ToSingle(args[key]) : otherwise; }

	// MoveTo works on the world position unless "islocal"; MoveBy moves by world units, as Translate does.
	bool Local { get { return kind == "scale" || (args.Contains("islocal") && (bool)args["islocal"]); } }

	Vector3 Value
	{
		get { return kind == "scale" ? transform.localScale : Local ? transform.localPosition : transform.position; }
		set { if (kind == "scale") transform.localScale = value; else if (Local) transform.localPosition = value; else transform.position = value; }
	}

	void Dispose()
	{
		enabled = false;
		Destroy(this);
	}

	// At the start (after the delay) a running tween of the same kind on the object gives way, and the ends are fixed from the current value.
	void Begin()
	{
		foreach (iTween t in GetComponents<iTween>())
		{
			if (t != this && t.enabled && t.running && t.kind == kind) t.Dispose();
		}
		running = true;
		from = Value;
		to = isBy ? from + new Vector3(Number("x", 0f), Number("y", 0f), Number("z", 0f)) : new Vector3(Number("x", from.x), Number("y", from.y), Number("z", from.z));
	}

	// A copy made by Instantiate has no arguments (iTween's are not serialized) and does nothing.
	void Update()
	{
		if (args == null) return;
		if (!running)
		{
			delayLeft -= Time.deltaTime;
			if (delayLeft > 0f) return;
			Begin();
		}
		elapsed += Time.deltaTime;
		float p = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		Value = from + (to - from) * p;
		if (p < 1f) return;
		string loop = args.Contains("looptype") ? args["looptype"].ToString().ToLowerInvariant() : "none";
		if (loop != "none")
		{
			if (loop == "pingpong") { Vector3 v = from; from = to; to = v; }
			else Value = from;
			elapsed = 0f;
			return;
		}
		Dispose();
		if (!args.Contains("oncomplete")) return;
		GameObject target = args["oncompletetarget"] as GameObject;
		(target != null ? target : gameObject).SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
	}
}

// Stand-in for iTween (the tween plug-in, not iTween itself): a MonoBehaviour on the target that
// moves or scales it toward the target over the given time, each frame of scaled time.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInOutQuad, easeOutQuart }

	enum Kind { Scale, Move, Shake }

	Kind kind;
	bool local, pingPong, stopped;
	float duration, elapsed;
	Vector3 from, to, amount;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	static float Get(Hashtable args, string key, float fallback)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	static iTween Add(GameObject target, Kind kind, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.duration = Get(args, "time", 1f);
		tween.local = args.ContainsKey("islocal") && (bool)args["islocal"];
		// Any looptype other than pingPong plays once here, while iTween also repeats with loop.
		tween.pingPong = args.ContainsKey("looptype") && args["looptype"].ToString() == "pingPong";
		return tween;
	}

	static Vector3 Target(Hashtable args, Vector3 current)
	{
		return new Vector3(Get(args, "x", current.x), Get(args, "y", current.y), Get(args, "z", current.z));
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		iTween t = Add(target, Kind.Scale, args);
		t.from = target.transform.localScale;
		t.to = Target(args, t.from);
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween t = Add(target, Kind.Move, args);
		t.from = t.local ? target.transform.localPosition : target.transform.position;
		t.to = Target(args, t.from);
	}

	public static void MoveBy(GameObject target, Hashtable args)
	{
		iTween t = Add(target, Kind.Move, args);
		t.local = true;
		t.from = target.transform.localPosition;
		t.to = t.from + Target(args, Vector3.zero);
	}

	// Shakes the scale and returns it to where it was.
	public static void ShakeScale(GameObject target, Hashtable args)
	{
		iTween t = Add(target, Kind.Shake, args);
		t.from = target.transform.localScale;
		t.amount = args.ContainsKey("amount") ? (Vector3)args["amount"] : Vector3.zero;
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.transform.GetComponentsInChildren<iTween>())
		{
			if (t.gameObject != target) continue;
			t.stopped = true;
			Destroy(t);
		}
	}

	void Update()
	{
		if (stopped) return;
		elapsed += Time.deltaTime;
		float p = duration <= 0 ? 1 : elapsed / duration;
		if (pingPong) { p %= 2; if (p > 1) p = 2 - p; }
		else if (p > 1) p = 1;

		// Progress is always applied linearly and the easetype argument is never read, unlike
		// iTween, which eases its tweens.
		switch (kind)
		{
		case Kind.Scale:
			transform.localScale = Vector3.Lerp(from, to, p);
			break;
		case Kind.Move:
			if (local) transform.localPosition = Vector3.Lerp(from, to, p);
			else transform.position = Vector3.Lerp(from, to, p);
			break;
		case Kind.Shake:
			float left = 1 - p;
			transform.localScale = p >= 1 ? from : from + new Vector3(UnityEngine.Random.Range(-amount.x, amount.x), UnityEngine.Random.Range(-amount.y, amount.y), UnityEngine.Random.Range(-amount.z, amount.z)) * left;
			break;
		}

		if (!pingPong && p >= 1)
		{
			stopped = true;
			Destroy(this);
		}
	}
}

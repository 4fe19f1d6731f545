// Stand-in for the iTween tween library: linear move/scale/shake of the target's transform, then oncomplete.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	static List<iTween> running = new List<iTween>();
	public string type;
	public Hashtable args;
	public Vector3 from;
	public Vector3 to;
	public float time;
	public float elapsed;
	public float done;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Vector3 p = target.transform.position;
		// Only the x, y and z keys are read here, while iTween also accepts a position key (a
		// Vector3 or a Transform).
		Launch(target, "moveto", args, p, Axes(args, p));
	}

	public static void MoveBy(GameObject target, Hashtable args)
	{
		Launch(target, "moveby", args, new Vector3(0, 0, 0), Axes(args, new Vector3(0, 0, 0)));
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, "scaleto", args, target.transform.localScale, (Vector3)args["scale"]);
	}

	public static void ShakePosition(GameObject target, Hashtable args)
	{
		Launch(target, "shake", args, target.transform.position, (Vector3)args["amount"]);
	}

	// The stand-in's materials have no colour, so a fade only takes its time.
	public static void FadeTo(GameObject target, float alpha, float time)
	{
		Launch(target, "fade", Hash("alpha", alpha, "time", time), new Vector3(0, 0, 0), new Vector3(0, 0, 0));
	}

	static Vector3 Axes(Hashtable args, Vector3 v)
	{
		if (args.Contains("x")) v.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) v.y = Convert.ToSingle(args["y"]);
		if (args.Contains("z")) v.z = Convert.ToSingle(args["z"]);
		return v;
	}

	// As iTween does: a tween of the same kind running on the target is replaced, unless the new one is identical.
	static void Launch(GameObject target, string type, Hashtable args, Vector3 from, Vector3 to)
	{
		running.RemoveAll(t => t == null);
		foreach (iTween old in running.ToArray())
		{
			if (old.gameObject != target || old.type != type) continue;
			if (Same(old.args, args)) return;
			running.Remove(old);
			Destroy(old);
		}
		iTween tween = target.AddComponent<iTween>();
		tween.type = type;
		tween.args = args;
		tween.from = from;
		tween.to = to;
		// Only time sets the timing here; iTween's delay, speed and easetype keys have no effect
		// in this stub.
		tween.time = Convert.ToSingle(args["time"]);
		running.Add(tween);
	}

	static bool Same(Hashtable a, Hashtable b)
	{
		if (a.Count != b.Count) return false;
		foreach (DictionaryEntry e in a)
			if (!b.Contains(e.Key) || !Equals(e.Value, b[e.Key])) return false;
		return true;
	}

	void Update()
	{
		if (!running.Contains(this)) return;
		elapsed += Boo.Lang.Runtime.RuntimeServices.ToBool(args["ignoretimescale"]) ? Engine.FrameTime : Time.deltaTime;
		float p = time > 0 ? Math.Min(elapsed / time, 1) : 1;
		Transform t = transform;
		if (type == "moveto") t.position = from + (to - from) * p;
		else if (type == "moveby") t.position += to * (p - done);
		else if (type == "scaleto") t.localScale = from + (to - from) * p;
		else if (type == "shake") t.position = from + new Vector3(Shake(to.x), Shake(to.y), Shake(to.z)) * (1 - p);
		done = p;
		if (p < 1) return;
		running.Remove(this);
		Destroy(this);
		// Like iTween, oncomplete needs no receiver.
		if (args["oncomplete"] != null) gameObject.Send((string)args["oncomplete"], false, null, false, true);
	}

	static float Shake(float amount)
	{
		return UnityEngine.Random.Range(-amount, amount);
	}
}

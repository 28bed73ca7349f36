// Stand-in for iTween and iTweenPath, the tweening plug-in: a small working tweener on scaled time.
// "From" sets the given value now and runs back to the value it found; "To" runs to the given value.
// Every ease type runs linear.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutBack, easeOutSine, easeOutExpo }

	enum Kind { Fade, Scale, Move, Rotate }
	Kind kind;
	Hashtable args;
	bool from, begun;
	float elapsed, delay, time;
	Vector3 start, end;
	Vector3[] path;

	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[args[i]] = args[i + 1];
		return h;
	}

	public static void FadeFrom(GameObject target, Hashtable args) => Launch(target, Kind.Fade, true, args);
	public static void FadeTo(GameObject target, Hashtable args) => Launch(target, Kind.Fade, false, args);
	public static void ScaleFrom(GameObject target, Hashtable args) => Launch(target, Kind.Scale, true, args);
	public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, Kind.Scale, false, args);
	public static void MoveFrom(GameObject target, Hashtable args) => Launch(target, Kind.Move, true, args);
	public static void MoveTo(GameObject target, Hashtable args) => Launch(target, Kind.Move, false, args);
	public static void RotateTo(GameObject target, Vector3 rotation, float time) =>
		Launch(target, Kind.Rotate, false, Hash("x", rotation.x, "y", rotation.y, "z", rotation.z, "time", time));

	static void Launch(GameObject target, Kind kind, bool from, Hashtable args)
	{
		var t = target.AddComponent<iTween>();
		t.kind = kind;
		t.from = from;
		t.args = args;
		t.delay = Number(args, "delay", 0);
		t.time = Number(args, "time", 1);
		t.path = args["path"] as Vector3[];
		if (from)
		{
			t.end = t.Get();
			t.start = t.Given(t.end);
			t.Set(t.start);
		}
	}

	static float Number(Hashtable args, string key, float otherwise) => args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : otherwise;

	// Alpha as x; scale, position or angles as they are.
	Vector3 Get()
	{
		switch (kind)
		{
			case Kind.Fade:
				// Only this object fades here; iTween's fades also reach the children unless
				// includechildren is false.
				var s = GetComponent<SpriteRenderer>();
				var g = GetComponent<GUITexture>();
				var m = GetComponent<TextMesh>();
				return new Vector3(s ? s.color.a : g ? g.color.a : m ? m.color.a : 1, 0, 0);
			case Kind.Scale: return transform.localScale;
			case Kind.Move: return transform.position;
			default: return transform.eulerAngles;
		}
	}

	void Set(Vector3 v)
	{
		switch (kind)
		{
			case Kind.Fade:
				var s = GetComponent<SpriteRenderer>();
				var g = GetComponent<GUITexture>();
				var m = GetComponent<TextMesh>();
				if (s) s.color = new Color(s.color.r, s.color.g, s.color.b, v.x);
				if (g) g.color = new Color(g.color.r, g.color.g, g.color.b, v.x);
				if (m) m.color = new Color(m.color.r, m.color.g, m.color.b, v.x);
				break;
			case Kind.Scale: transform.localScale = v; break;
			case Kind.Move: transform.position = v; break;
			default: transform.eulerAngles = v; break;
		}
	}

	Vector3 Given(Vector3 found) => kind == Kind.Fade
		? new Vector3(Number(args, "a", found.x), 0, 0)
		: new Vector3(Number(args, "x", found.x), Number(args, "y", found.y), Number(args, "z", found.z));

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay)
			return;
		if (!begun && !from)
		{
			start = Get();
			end = path != null ? path[path.Length - 1] : Given(start);
		}
		begun = true;
		float t = time > 0 ? Mathf.Clamp01((elapsed - delay) / time) : 1;
		if (path != null)
		{
			float p = t * (path.Length - 1);
			int i = System.Math.Clamp((int)p, 0, path.Length - 2);
			// The path runs along straight segments between nodes, whereas iTween follows a
			// Catmull-Rom curve through them.
			Vector3 at = Vector3.Lerp(path[i], path[i + 1], p - i);
			if (args["orienttopath"] is bool orient && orient && (at - transform.position).magnitude > 0)
				transform.rotation = Quaternion.LookRotation(at - transform.position);
			transform.position = at;
		}
		else
			Set(Vector3.Lerp(start, end, t));
		if (t < 1)
			return;
		Destroy(this);
		if (args["oncomplete"] is string method)
			((args["oncompletetarget"] as GameObject) ?? gameObject).SendMessage(method);
	}
}

// A named path of nodes, registered when enabled, for iTween's "path".
public class iTweenPath : MonoBehaviour
{
	static readonly Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	void OnEnable() => paths[pathName] = this;

	public static Vector3[] GetPath(string requestedName) => paths[requestedName].nodes.ToArray();
}

// Stand-in for the Unity engine (UnityEngine): cameras, 2D and 3D colliders, rigidbodies and the
// renderer-only components, which keep their values and draw nothing.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	// Orthographic: world = camera position + (screen - centre) / 100.
	public class Camera : Behaviour
	{
		public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");
		/// <summary>
		/// Both conversions ignore rotation and use a fixed 100 pixels per unit. Unity projects
		/// through the camera's rotation and its field of view or orthographic size.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p) =>
			transform.position + new Vector3((p.x - Screen.width / 2f) / 100, (p.y - Screen.height / 2f) / 100, p.z);
		public Vector3 WorldToScreenPoint(Vector3 p) =>
			new Vector3((p.x - transform.position.x) * 100 + Screen.width / 2f, (p.y - transform.position.y) * 100 + Screen.height / 2f, p.z - transform.position.z);
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Sprite : Object { }
	public class AudioClip : Object { }

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	// Placed as in Unity 4: transform.position in viewport units (0 to 1) plus pixelInset in pixels.
	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = Color.white;
		public Rect pixelInset;
		public Rect GetScreenRect() =>
			new Rect(transform.position.x * Screen.width + pixelInset.x, transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
	}

	public class Animation : Behaviour
	{
		/// <summary>
		/// Does nothing in this stub, whereas Unity's Play starts the default clip.
		/// </summary>
		public void Play() { }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }
		public AudioClip lastPlayed { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip) => lastPlayed = clip;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public static class GUI
	{
		public static Matrix4x4 matrix;
		/// <summary>
		/// Draws nothing in this stub; in Unity it draws the texture during OnGUI.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivot) { }
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		internal bool Contains(Vector2 p)
		{
			Vector3 c = transform.position, s = transform.lossyScale;
			return Mathf.Abs(p.x - c.x) <= size.x * Mathf.Abs(s.x) / 2 && Mathf.Abs(p.y - c.y) <= size.y * Mathf.Abs(s.y) / 2;
		}
	}

	public static class Physics2D
	{
		/// <summary>
		/// Only enabled BoxCollider2D boxes are tested here, and the first one found wins. Unity
		/// tests every 2D collider shape.
		/// </summary>
		public static Collider2D OverlapPoint(Vector2 point) =>
			Object.FindObjectsOfType<BoxCollider2D>().FirstOrDefault(c => c.enabled && c.Contains(point));
	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// isKinematic is only stored. No body in this stub is moved by forces or gravity, unlike
		/// in Unity.
		/// </summary>
		public bool isKinematic;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (var t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody>() is Rigidbody r)
						return r;
				return null;
			}
		}
	}

	// Axis-aligned, as the box of its size scaled, around its transform's position.
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal bool Overlaps(BoxCollider o)
		{
			Vector3 d = transform.position - o.transform.position, a = Vector3.Scale(size, transform.lossyScale), b = Vector3.Scale(o.size, o.transform.lossyScale);
			return Mathf.Abs(d.x) * 2 < a.x + b.x && Mathf.Abs(d.y) * 2 < a.y + b.y && Mathf.Abs(d.z) * 2 < a.z + b.z;
		}
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject => collider.gameObject;
	}

	// No collision response: each frame only tells the scripts which boxes began, go on or stopped
	// touching. Triggers are reported for each pair of colliders; collisions for each pair of bodies.
	public static class Physics
	{
		static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		static Dictionary<(Object, Object), (Collider a, Collider b, bool trigger)> touching = new Dictionary<(Object, Object), (Collider, Collider, bool)>();

		public static void IgnoreCollision(Collider a, Collider b)
		{
			ignored.Add((a, b));
			ignored.Add((b, a));
		}

		static Object Body(Collider c) => (Object)c.attachedRigidbody ?? c;

		internal static void Step()
		{
			var cols = Object.FindObjectsOfType<BoxCollider>().Where(c => c.enabled).ToList();
			var now = new Dictionary<(Object, Object), (Collider a, Collider b, bool trigger)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i], b = cols[j];
					bool trigger = a.isTrigger || b.isTrigger;
					if (Body(a) == Body(b) || (a.attachedRigidbody == null && b.attachedRigidbody == null) || ignored.Contains((a, b)) || !cols[i].Overlaps(cols[j]))
						continue;
					now[trigger ? (a, b) : (Body(a), Body(b))] = (a, b, trigger);
				}
			foreach (var p in now)
				if (!touching.ContainsKey(p.Key))
					Send(p.Value, p.Value.trigger ? "OnTriggerEnter" : "OnCollisionEnter");
				else if (p.Value.trigger)
					Send(p.Value, "OnTriggerStay");
			foreach (var p in touching)
				if (!now.ContainsKey(p.Key) && p.Value.trigger)
					Send(p.Value, "OnTriggerExit");
			touching = now;
		}

		// To the scripts of each collider's object and of its rigidbody's object.
		static void Send((Collider a, Collider b, bool trigger) p, string message)
		{
			foreach (var (self, other) in new[] { (p.a, p.b), (p.b, p.a) })
			{
				object arg = p.trigger ? other : new Collision { collider = other };
				var to = new List<GameObject> { self.gameObject };
				if (self.attachedRigidbody && self.attachedRigidbody.gameObject != self.gameObject)
					to.Add(self.attachedRigidbody.gameObject);
				foreach (var g in to)
					g.SendMessage(message, arg);
			}
		}
	}
}

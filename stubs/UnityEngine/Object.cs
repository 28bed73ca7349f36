// Stand-in for the Unity engine (UnityEngine): the object model (Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform) and its life cycle in Unity's order, run by Engine.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string _name;
		public virtual string name { get { return _name; } set { _name = value; } }

		// A destroyed object tests false, as in Unity.
		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

		/// <summary>
		/// Both methods destroy at once here; Unity's Destroy waits until the end of the current
		/// frame, so there the object still tests true until then.
		/// </summary>
		public static void Destroy(Object o) => Engine.Destroy(o);
		public static void DestroyImmediate(Object o) => Engine.Destroy(o);
		public static Object Instantiate(Object original) => Engine.Instantiate(original);
		/// <summary>
		/// Only a GameObject is accepted here, and a Component throws InvalidCastException; Unity
		/// applies the call to the component's GameObject.
		/// </summary>
		public static void DontDestroyOnLoad(Object o) => ((GameObject)o).transform.Root.gameObject.kept = true;
		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object =>
			Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		public bool activeSelf { get; private set; } = true;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public GameObject gameObject => this;
		public Camera camera => GetComponent<Camera>();
		public GUITexture guiTexture => GetComponent<GUITexture>();

		public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name && g.activeInHierarchy);

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			c.Wake();
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		// Behaviours that were active before the change get OnDisable; those now active get Awake
		// (the first time) and OnEnable.
		public void SetActive(bool value)
		{
			if (activeSelf == value)
				return;
			var was = transform.Subtree().Where(g => g.activeInHierarchy).ToList();
			activeSelf = value;
			foreach (var g in transform.Subtree())
			{
				bool now = g.activeInHierarchy;
				if (now == was.Contains(g))
					continue;
				foreach (var c in g.components.ToList())
				{
					if (now)
						c.Wake();
					else if (c is Behaviour b && b.enabled && c.awoken)
						Engine.Call(c, "OnDisable");
				}
			}
		}

		public void SendMessage(string method, object value = null)
		{
			// A message that no behaviour answers is skipped silently, whereas Unity's SendMessage
			// by default logs an error for the missing receiver.
			foreach (var c in components.OfType<MonoBehaviour>().ToList())
				Engine.Call(c, method, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		internal bool awoken;

		// Awake runs once, when the object is first active; OnEnable each time it becomes active.
		internal void Wake()
		{
			if (destroyed || Engine.building || !gameObject.activeInHierarchy)
				return;
			if (!awoken)
			{
				awoken = true;
				Engine.Call(this, "Awake");
			}
			if (!(this is Behaviour b) || b.enabled)
				Engine.Call(this, "OnEnable");
		}
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value)
					return;
				_enabled = value;
				if (awoken && gameObject.activeInHierarchy)
					Engine.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
		internal bool isActiveAndEnabled => !destroyed && enabled && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public AudioSource audio => GetComponent<AudioSource>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();

		public void Invoke(string method, float delay) => Engine.invokes.Add((this, method, Time.time + delay));
		public void CancelInvoke(string method) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == method);
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public Coroutine StartCoroutine(string method, object value) =>
			StartCoroutine((IEnumerator)Engine.Method(GetType(), method).Invoke(this, new[] { value }));
		public static void print(object message) => Debug.Log(message);
	}

	public class Coroutine { }

	public class Transform : Component
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		// The host builds its scenes with it: local values are kept, not the world ones.
		public Transform parent
		{
			get { return _parent; }
			set { _parent?.children.Remove(this); _parent = value; value?.children.Add(this); }
		}
		internal Transform Root => parent == null ? this : parent.Root;
		internal IEnumerable<GameObject> Subtree() => new[] { gameObject }.Concat(children.SelectMany(c => c.Subtree()));

		public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);
		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition); }
			set
			{
				if (parent == null) { localPosition = value; return; }
				Vector3 p = Quaternion.Inverse(parent.rotation) * (value - parent.position), s = parent.lossyScale;
				localPosition = new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
			}
		}
		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward => rotation * Vector3.forward;
	}
}

// Stand-in for UnityEngine's object model and player loop (Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform, RectTransform, coroutines): Unity itself cannot be had
// here. Player is the small frame driver that the console host (example/) runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;
		public virtual string name { get => objectName; set => objectName = value; }

		internal virtual bool Alive => !destroyed;
		public static bool operator ==(Object a, Object b) =>
			(a is null || !a.Alive) ? (b is null || !b.Alive) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !(o is null) && o.Alive;

		/// <summary>Copies the whole hierarchy into the scene; fields that point inside the copied tree point at the copies.</summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = source.CloneTree(null, map);
			foreach (Component c in map.Values.OfType<Component>())
				for (Type t = c.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = f.GetValue(c);
						if (value is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
						else if (value is Events.UnityEvent e) f.SetValue(c, e.Copy());
						else if (value is IList || value is IDictionary) f.SetValue(c, CopyCollection(value));
					}
			copy.name = source.name + "(Clone)";
			Player.Enter(copy);
			return (T)map[original];
		}

		/// <summary>Serialized lists and arrays are copied, not shared with the original.</summary>
		static object CopyCollection(object value)
		{
			if (value is Array a) return a.Clone();
			object copy = Activator.CreateInstance(value.GetType());
			if (value is IDictionary d) foreach (DictionaryEntry entry in d) ((IDictionary)copy)[entry.Key] = entry.Value;
			else foreach (object item in (IList)value) ((IList)copy).Add(item);
			return copy;
		}

		public static void Destroy(Object obj)
		{
			if (obj) Player.destroyQueue.Add(obj);
		}
		public static void DestroyObject(Object obj) => Destroy(obj);
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.kept = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public Transform transform;
		public int layer;
		public string tag = "Untagged";
		bool active = true;
		internal bool inScene, kept;

		public GameObject(string name = "GameObject", params Type[] components)
		{
			this.name = name;
			transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			transform.Attach(this);
			foreach (Type t in components.Where(t => t != typeof(RectTransform))) AddComponent(t);
			Player.Enter(this);
		}
		GameObject(GameObject source)
		{
			name = source.name; layer = source.layer; tag = source.tag; active = source.active;
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal override bool Alive => !destroyed;

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			// Unity sends OnEnable and OnDisable when an object is activated or deactivated. This
			// stub sends only Awake, and only to components not yet awoken.
			if (value && inScene && activeInHierarchy && !Player.building) Player.AwakeTree(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.Attach(this);
			if (inScene && activeInHierarchy && !Player.building) c.DoAwake();
			return c;
		}
		public T GetComponent<T>() where T : class => components.FirstOrDefault(c => c is T && c.Alive) as T;

		/// <summary>
		/// Matches the whole name only, while Unity's GameObject.Find also accepts a path with
		/// slashes, such as "Parent/Child".
		/// </summary>
		public static GameObject Find(string name) =>
			Player.objects.FirstOrDefault(g => g.name == name && !g.destroyed && g.activeInHierarchy);

		internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(this);
			map[this] = copy;
			foreach (Component c in components.Where(c => c.Alive))
			{
				Component cc = c.CloneFor(copy);
				map[c] = cc;
				if (c == transform) copy.transform = (Transform)cc;
			}
			copy.transform.parentTransform = parent;
			copy.transform.children.Clear();
			parent?.children.Add(copy.transform);
			foreach (Transform child in transform.children.ToList()) child.gameObject.CloneTree(copy.transform, map);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		internal override bool Alive => !destroyed && !gameObject.destroyed;

		internal void Attach(GameObject go)
		{
			gameObject = go;
			go.components.Add(this);
		}
		internal Component CloneFor(GameObject go)
		{
			// MemberwiseClone copies every field, private and non-serialized ones included.
			// Unity's Instantiate copies only serialized fields and leaves the others at their
			// defaults.
			var c = (Component)MemberwiseClone();
			c.awoken = false;
			if (c is MonoBehaviour mb) mb.started = false;
			if (c is Transform t) t.children = new List<Transform>();
			c.Attach(go);
			return c;
		}
		internal void DoAwake()
		{
			if (awoken) return;
			awoken = true;
			Player.Send(this, "Awake");
		}
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class YieldInstruction { }
	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double wakeTime;
		internal int frame;
	}
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { owner = this, routine = routine };
			if (Player.Step(co)) Player.coroutines.Add(co);
			return co;
		}
		public void StopCoroutine(IEnumerator routine) => Player.coroutines.RemoveAll(c => c.routine == routine);
	}

	public class Transform : Component
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		Vector3 localEuler;

		public Transform parent { get => parentTransform; set => SetParent(value); }
		public int childCount => children.Count(c => c.Alive);
		public Transform GetChild(int index) => children.Where(c => c.Alive).ElementAt(index);
		public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);
		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition);
			set => localPosition = parentTransform == null ? value : Divide(value - parentTransform.position, parentTransform.lossyScale);
		}
		public Vector3 eulerAngles
		{
			get => parentTransform == null ? localEuler : parentTransform.eulerAngles + localEuler;
			set => localEuler = parentTransform == null ? value : value - parentTransform.eulerAngles;
		}

		static Vector3 Divide(Vector3 a, Vector3 b) =>
			new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		static Vector3 Turn(Vector3 v, float degrees)
		{
			double r = degrees * Math.PI / 180, c = Math.Cos(r), s = Math.Sin(r);
			return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
		}

		public void SetParent(Transform newParent)
		{
			Vector3 world = position, scale = lossyScale, euler = eulerAngles;
			parentTransform?.children.Remove(this);
			parentTransform = newParent;
			newParent?.children.Add(this);
			position = world;
			eulerAngles = euler;
			localScale = newParent == null ? scale : Divide(scale, newParent.lossyScale);
			if (gameObject.inScene && gameObject.activeInHierarchy && !Player.building) Player.AwakeTree(gameObject);
		}

		public void Translate(Vector3 translation) => position = position + Turn(translation, eulerAngles.z);
		public void Rotate(Vector3 eulers) => localEuler = localEuler + eulers;
		public void Rotate(Vector3 axis, float angle) => Rotate(axis * angle);
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			// Only the z part of the axis is used, so this turns in the x-y plane, while Unity
			// rotates about any 3D axis.
			position = point + Turn(position - point, axis.z * angle);
			Rotate(axis, angle);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
	}

	/// <summary>The frame driver: scenes registered by the host, the player loop, coroutines and end-of-frame work.</summary>
	public static class Player
	{
		public const float FrameTime = 0.02f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		internal static bool building;
		static string pendingScene;
		static double fixedTime;
		static int frameCount;

		public static IEnumerable<GameObject> SceneObjects => objects.Where(g => !g.destroyed);

		/// <summary>Registers a scene under its name, in build order.</summary>
		public static void Register(string name, Action build) => scenes.Add((name, build));

		internal static void Enter(GameObject root)
		{
			if (!Resources.loading) InScene(root, true);
			if (!building && root.inScene && root.activeInHierarchy) AwakeTree(root);
		}
		static void InScene(GameObject go, bool value)
		{
			go.inScene = value;
			if (value) objects.Add(go); else objects.Remove(go);
			foreach (Transform child in go.transform.children) InScene(child.gameObject, value);
		}

		/// <summary>Takes a host-built object out of the scene, to serve as a prefab that only Instantiate copies.</summary>
		public static T Prefab<T>(T obj) where T : Object
		{
			InScene(obj as GameObject ?? ((Component)(Object)obj).gameObject, false);
			return obj;
		}

		internal static void AwakeTree(GameObject go)
		{
			if (!go.activeSelf) return;
			foreach (Component c in go.components.ToList()) if (c.Alive) c.DoAwake();
			foreach (Transform child in go.transform.children.ToList()) AwakeTree(child.gameObject);
		}

		internal static void Send(Component target, string message, params object[] args)
		{
			Type type = target.GetType();
			if (!messages.TryGetValue((type, message), out MethodInfo method))
			{
				for (Type t = type; method == null && t != null; t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
				messages[(type, message)] = method;
			}
			if (method == null) return;
			try { method.Invoke(target, args); }
			catch (TargetInvocationException e) { Console.WriteLine($"{e.InnerException.GetType().Name} in {type.Name}.{message}: {e.InnerException.Message}"); }
		}

		public static void LoadScene(int index) => Build(scenes[index].name, scenes[index].build);
		internal static void RequestScene(string name) => pendingScene = name;
		internal static void RequestScene(int index) => pendingScene = scenes[index].name;

		static void Build(string name, Action build)
		{
			foreach (GameObject go in objects.ToList())
				if (!IsKept(go)) Remove(go);
			Console.WriteLine("scene " + name);
			building = true;
			try { build(); }
			finally { building = false; }
			foreach (GameObject go in objects.ToList())
				if (go.inScene && !go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components.ToList()) c.DoAwake();
		}
		static bool IsKept(GameObject go) => go.kept || (go.transform.parent != null && IsKept(go.transform.parent.gameObject));

		static void Remove(GameObject go)
		{
			if (go.destroyed) return;
			go.destroyed = true;
			objects.Remove(go);
			go.transform.parent?.children.Remove(go.transform);
			foreach (Transform child in go.transform.children.ToList()) Remove(child.gameObject);
		}

		static List<MonoBehaviour> Running() => objects.Where(g => !g.destroyed && g.activeInHierarchy)
			.SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled && b.Alive).ToList();

		static void Call(string message)
		{
			List<MonoBehaviour> running = Running();
			foreach (MonoBehaviour b in running)
				if (!b.started && b.Alive) { b.started = true; Send(b, "Start"); }
			foreach (MonoBehaviour b in running)
				if (b.Alive && b.enabled && b.gameObject.activeInHierarchy) Send(b, message);
		}

		/// <summary>Runs one frame of FrameTime seconds: fixed steps with physics, Update, coroutines, LateUpdate, then the end of the frame.</summary>
		public static void Frame()
		{
			frameCount++;
			Time.realtimeSinceStartup += FrameTime;
			Time.unscaledDeltaTime = FrameTime;
			float delta = FrameTime * Time.timeScale;
			Time.now += delta;
			while (fixedTime + FrameTime <= Time.now + 1e-6)
			{
				fixedTime += FrameTime;
				Time.deltaTime = FrameTime;
				Call("FixedUpdate");
				Physics2D.Step(FrameTime);
			}
			Time.deltaTime = delta;
			Call("Update");
			foreach (Coroutine co in coroutines.ToList())
				if (co.frame < frameCount && co.wakeTime <= Time.now + 1e-6 && coroutines.Contains(co) && !Step(co)) coroutines.Remove(co);
			Call("LateUpdate");
			Input.EndFrame();
			// Unlike Unity, no OnDestroy message is sent when an object or component is destroyed
			// here or removed by a scene change.
			foreach (Object o in destroyQueue.ToList())
				if (o is GameObject go) Remove(go);
				else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
			destroyQueue.Clear();
			if (pendingScene != null)
			{
				var scene = scenes.First(s => s.name == pendingScene);
				pendingScene = null;
				Build(scene.name, scene.build);
			}
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Frame();
		}

		internal static bool Step(Coroutine co)
		{
			if (!co.owner.Alive || !co.owner.gameObject.activeInHierarchy) return false;
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Console.WriteLine($"{e.GetType().Name} in {co.owner.GetType().Name} coroutine: {e.Message}"); return false; }
			if (!more) return false;
			co.frame = frameCount;
			co.wakeTime = co.routine.Current is WaitForSeconds w ? Time.now + w.seconds : 0;
			return true;
		}

		/// <summary>Clears every object, coroutine and clock, for a fresh start that reads the saved game anew.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToList()) Remove(go);
			coroutines.Clear();
			destroyQueue.Clear();
			scenes.Clear();
			pendingScene = null;
			fixedTime = Time.now = 0;
			Time.realtimeSinceStartup = 0;
			Time.timeScale = 1;
			PlayerPrefs.Reload();
			Input.SetMouse(Vector3.zero, false);
			Input.EndFrame();
		}
	}
}

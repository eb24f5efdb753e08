// Plain stand-in for the Unity engine: the frame loop, object lists, Instantiate's copy, Destroy, coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>Runs the game: one Frame() per 0.02 s; start and tests drive it.</summary>
	public static class Engine
	{
		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float due, repeat;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<(Object obj, float time)> doomed = new List<(Object, float)>();
		internal static bool holding, loadingAsset;

		public static void Frame()
		{
			SceneManager.ProcessLoad();
			Time.frameCount++;
			// Each frame advances exactly 0.02 s times timeScale, unlike Unity, where deltaTime
			// follows the real time the frame took.
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.clock += 0.02 * Time.timeScale;
			for (bool any = true; any;)
			{
				any = false;
				foreach (Behaviour b in Sorted().Where(b => b.live && !b.started))
				{
					any = b.started = true;
					b.Send("Start");
				}
			}
			if (Time.timeScale > 0f)
			{
				// One FixedUpdate and one physics step run per frame whenever timeScale is above
				// zero, even when slowed; Unity instead runs as many fixed steps as scaled time
				// has covered, which can be none or several.
				Call("FixedUpdate");
				Physics.Simulate(Time.fixedDeltaTime);
				RunCoroutines(true);
			}
			Call("Update");
			RunCoroutines(false);
			foreach (Invocation i in invokes.Where(i => Time.Reached(i.due)).ToList())
			{
				if (i.repeat > 0f) i.due += i.repeat;
				else invokes.Remove(i);
				i.owner.Send(i.method);
			}
			Call("LateUpdate");
			foreach (var d in doomed.Where(d => Time.Reached(d.time)).ToList())
			{
				doomed.Remove(d);
				Remove(d.obj);
			}
			Input.EndFrame();
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / 0.02f); i > 0; i--) Frame();
		}

		public static void Reset()
		{
			holding = false;
			foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList()) Remove(g);
			objects.ForEach(g => g.destroyed = true);
			objects.Clear();
			behaviours.Clear();
			SceneManager.Clear();
			doomed.Clear();
			coroutines.Clear();
			invokes.Clear();
			Time.clock = 0;
			Time.deltaTime = 0f;
			Time.frameCount = 0;
			Time.timeScale = 1f;
			Input.Clear();
			EventSystem.current.currentSelectedGameObject = null;
		}

		/// <summary>Taps the button on go if it is active, enabled and interactable; the tapped object is the selected one while onClick runs.</summary>
		public static bool Tap(GameObject go)
		{
			UI.Button button = go ? go.GetComponent<UI.Button>() : null;
			if (button == null || !button.isActiveAndEnabled || !button.interactable) return false;
			EventSystem.current.currentSelectedGameObject = go;
			try
			{
				button.onClick.Invoke();
			}
			catch (Exception e)
			{
				LogException(e);
			}
			finally
			{
				EventSystem.current.currentSelectedGameObject = null;
			}
			return true;
		}

		internal static void LogException(Exception e) => Console.Error.WriteLine(e);

		static readonly Dictionary<Type, int> order = new Dictionary<Type, int>();

		static List<Behaviour> Sorted() => behaviours.OrderBy(b => order.TryGetValue(b.GetType(), out int o) ? o
			: order[b.GetType()] = b.GetType().GetCustomAttribute<DefaultExecutionOrder>()?.order ?? 0).ThenBy(b => b.id).ToList();

		static void Call(string message)
		{
			foreach (Behaviour b in Sorted().Where(b => b.live && b.started)) b.Send(message);
		}

		/// <summary>Runs Awake/OnEnable on everything built while messages were held back.</summary>
		internal static void Release()
		{
			foreach (Behaviour b in Sorted()) b.Refresh();
		}

		internal static IEnumerable<Object> Find(Type type, bool includeInactive)
		{
			IEnumerable<GameObject> found = objects.Where(g => includeInactive || g.activeInHierarchy);
			return type == typeof(GameObject) ? found : found.SelectMany(g => g.components).Where(type.IsInstanceOfType);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			c.stack.Push(routine);
			coroutines.Add(c);
			c.Step();
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner) => coroutines.ForEach(c => c.done |= c.owner == owner);

		static void RunCoroutines(bool fixedStep)
		{
			foreach (Coroutine c in coroutines.ToList())
				if (c.Ready(fixedStep)) c.Step();
			coroutines.RemoveAll(c => c.done);
		}

		internal static void Destroy(Object obj, float delay)
		{
			if (obj) doomed.Add((obj, Time.time + delay));
		}

		/// <summary>Removes an object (a GameObject with its children) now: OnDisable, then OnDestroy.</summary>
		internal static void Remove(Object obj)
		{
			if (!obj) return;
			if (obj is Component comp)
			{
				Die(comp);
				comp.gameObject.components.Remove(comp);
				return;
			}
			var go = (GameObject)obj;
			List<GameObject> tree = go.Tree().ToList();
			foreach (GameObject g in tree)
				foreach (Component c in g.components.ToList()) Die(c);
			foreach (GameObject g in tree)
			{
				g.destroyed = true;
				objects.Remove(g);
			}
			go.transform.parent?.children.Remove(go.transform);
		}

		static void Die(Component c)
		{
			if (c is Behaviour b)
			{
				if (b.live) b.Send("OnDisable");
				if (b.awoken) b.Send("OnDestroy");
				behaviours.Remove(b);
				if (b is MonoBehaviour m)
				{
					StopCoroutines(m);
					invokes.RemoveAll(i => i.owner == m);
				}
			}
			c.destroyed = true;
		}

		/// <summary>Instantiate: copies the tree, its components and their fields; references inside the tree point to the copies.</summary>
		internal static Object Clone(Object original, Action<Transform> place)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			bool held = holding;
			holding = true;
			GameObject copy = CopyTree(source, null, map);
			foreach (var pair in map.Where(p => p.Key is Component).ToList())
				foreach (FieldInfo f in Fields(pair.Key.GetType()))
					f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
			copy.name = source.name + "(Clone)";
			place?.Invoke(copy.transform);
			holding = held;
			if (!held) copy.Refresh();
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			var g = new GameObject(source.name) { layer = source.layer };
			map[source] = g;
			if (parent != null) g.transform.SetParent(parent, false);
			foreach (Component c in source.components) map[c] = g.AddRaw(c.GetType());
			if (!source.activeSelf) g.SetActive(false);
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, g.transform, map);
			return g;
		}

		static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();

		/// <summary>The fields Instantiate copies: all of the engine's own (except [NonSerialized]), and the game's public or [SerializeField] ones of a type Unity serializes.</summary>
		static FieldInfo[] Fields(Type type)
		{
			if (fields.TryGetValue(type, out FieldInfo[] found)) return found;
			var list = new List<FieldInfo>();
			for (Type t = type; t != typeof(Object); t = t.BaseType)
				list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(f => !f.IsDefined(typeof(NonSerializedAttribute)) && (t.Assembly == typeof(Engine).Assembly
						|| (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serialized(f.FieldType))));
			return fields[type] = list.ToArray();
		}

		static bool Serialized(Type t) => t.IsArray ? Serialized(t.GetElementType())
			: t.IsGenericType ? t.GetGenericTypeDefinition() == typeof(List<>) && Serialized(t.GetGenericArguments()[0])
			: t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t);

		static object Remap(object value, Dictionary<object, object> map)
		{
			switch (value)
			{
				case Object o when map.TryGetValue(o, out object copy): return copy;
				case Array a:
					Array array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) array.SetValue(Remap(a.GetValue(i), map), i);
					return array;
				case IList l when value.GetType().IsGenericType:
					var list = (IList)Activator.CreateInstance(value.GetType());
					foreach (object item in l) list.Add(Remap(item, map));
					return list;
				case UnityEventBase e: return e.Copy(g => g != null && map.TryGetValue(g, out object c) ? (GameObject)c : g);
				// Instances of the game's [Serializable] classes are handed on unchanged, so the
				// original and the copy share one object and its Object references are not
				// remapped; Unity's Instantiate gives the copy its own copy of such a field.
				default: return value;
			}
		}
	}
}

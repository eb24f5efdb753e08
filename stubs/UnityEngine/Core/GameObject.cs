// Plain stand-in for the Unity engine: UnityEngine.GameObject, a named list of components in the scene tree.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal readonly bool inScene = !Engine.loadingAsset;
		bool active = true;
		public int layer;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			AddRaw(typeof(Transform));
			if (inScene) Engine.objects.Add(this);
		}

		public Transform transform { get; internal set; }
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Refresh();
		}

		internal void Refresh()
		{
			foreach (Behaviour b in GetComponentsInChildren<Behaviour>(true)) b.Refresh();
		}

		internal Component AddRaw(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type) && transform != null)
			{
				if (type.IsInstanceOfType(transform)) return transform;
				Transform old = transform;
				transform = (Transform)Activator.CreateInstance(type, true);
				transform.TakeOver(old);
				components[components.IndexOf(old)] = transform;
				transform.gameObject = this;
				return transform;
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (c is Transform t) transform = t;
			if (inScene && c is Behaviour b) Engine.behaviours.Add(b);
			return c;
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes<RequireComponent>(true))
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			Component c = AddRaw(type);
			if (c is Behaviour b) b.Refresh();
			return c;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		internal T[] GetComponentsInChildren<T>(bool includeInactive) => Tree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

		internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));

		/// <summary>
		/// Only a whole object name is matched here. Unity also reads a name that contains '/' as a
		/// path down the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToList())
				received |= m.Send(methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}
}

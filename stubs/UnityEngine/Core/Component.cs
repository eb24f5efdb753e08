// Plain stand-in for the Unity engine: Component and Behaviour, with the Awake/OnEnable/OnDisable/OnDestroy bookkeeping.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized] GameObject owner;

		public GameObject gameObject { get => owner; internal set => owner = value; }
		public Transform transform => owner.transform;
		public override string name { get => owner.name; set => owner.name = value; }

		public Component GetComponent(Type type) => owner.GetComponent(type);
		public T GetComponent<T>() => owner.GetComponent<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => owner.GetComponentInChildren<T>(includeInactive);
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => owner.SendMessage(methodName, value, options);
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		[NonSerialized] internal bool awoken, live, started;
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		public bool enabled
		{
			get => isEnabled;
			set { isEnabled = value; Refresh(); }
		}
		public bool isActiveAndEnabled => live;

		/// <summary>Brings Awake/OnEnable/OnDisable up to date with the object's state; held back while a scene is built.</summary>
		internal void Refresh()
		{
			if (destroyed || !gameObject.inScene || Engine.holding) return;
			bool activeNow = gameObject.activeInHierarchy;
			if (activeNow && !awoken)
			{
				awoken = true;
				Send("Awake");
			}
			if (!activeNow && this is MonoBehaviour m) Engine.StopCoroutines(m);
			if (live != (activeNow && isEnabled))
			{
				live = !live;
				Send(live ? "OnEnable" : "OnDisable");
			}
		}

		static MethodInfo Method(Type type, string name, int args)
		{
			if (methods.TryGetValue((type, name, args), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length == args);
			return methods[(type, name, args)] = found;
		}

		/// <summary>Calls the method by name (private too) as Unity's messages do; an IEnumerator result runs as a coroutine. Errors are logged, not thrown.</summary>
		internal bool Send(string name, object arg = null)
		{
			int first = arg == null ? 0 : 1;
			MethodInfo mi = Method(GetType(), name, first) ?? Method(GetType(), name, 1 - first);
			if (mi == null) return false;
			object[] args = mi.GetParameters().Length == 0 ? null : new[] { arg };
			try
			{
				// Any message that returns an IEnumerator, Awake or Update included, starts a
				// coroutine here; in Unity only some messages, such as Start, can run as
				// coroutines.
				if (mi.Invoke(this, args) is System.Collections.IEnumerator e && this is MonoBehaviour m) m.StartCoroutine(e);
			}
			catch (TargetInvocationException ex)
			{
				Engine.LogException(ex.InnerException);
			}
			return true;
		}
	}
}

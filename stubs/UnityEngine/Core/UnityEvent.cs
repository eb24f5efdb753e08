// Plain stand-in for the Unity engine: UnityEvent with persistent calls (from the prefab views) and runtime listeners.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	/// <summary>A call set in a view: the method (public or private) on the component of that type on the target object, with an optional argument.</summary>
	internal class PersistentCall
	{
		public GameObject target;
		public Type type;
		public string method;
		public object arg;

		public void Invoke()
		{
			Component c = target ? target.GetComponent(type) : null;
			if (c == null) return;
			var named = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(m => m.Name == method);
			MethodInfo mi = arg != null ? named.First(m => m.GetParameters().Length == 1) : named.OrderBy(m => m.GetParameters().Length).First();
			try
			{
				mi.Invoke(c, mi.GetParameters().Select(p => Convert.ChangeType(arg, p.ParameterType)).ToArray());
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}

	[Serializable]
	public abstract class UnityEventBase
	{
		internal List<PersistentCall> calls = new List<PersistentCall>();
		protected List<Delegate> listeners = new List<Delegate>();

		/// <summary>Instantiate's copy: the persistent calls with their targets remapped, no runtime listeners.</summary>
		internal UnityEventBase Copy(Func<GameObject, GameObject> remap)
		{
			var copy = (UnityEventBase)MemberwiseClone();
			copy.calls = calls.Select(c => new PersistentCall { target = remap(c.target), type = c.type, method = c.method, arg = c.arg }).ToList();
			copy.listeners = new List<Delegate>();
			return copy;
		}

		/// <summary>Removes the runtime listeners; the persistent calls stay.</summary>
		public void RemoveAllListeners() => listeners.Clear();

		protected void Call(Action<Delegate> listener)
		{
			foreach (PersistentCall c in calls.ToList()) c.Invoke();
			listeners.ToList().ForEach(listener);
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) => listeners.Add(call);
		public void RemoveListener(UnityAction call) => listeners.Remove(call);
		public void Invoke() => Call(d => ((UnityAction)d)());
	}
}

// Plain stand-in for the Unity engine: MonoBehaviour with Invoke and coroutines, and the yield instructions.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
		/// <summary>
		/// If no method has this name, GetMethod gives null and the Invoke call throws here. Unity
		/// logs an error that the coroutine couldn't be started instead.
		/// </summary>
		public Coroutine StartCoroutine(string methodName)
		{
			var routine = (IEnumerator)GetType().GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
			return Engine.StartCoroutine(this, routine, methodName);
		}
		public void StopCoroutine(IEnumerator routine) => Engine.coroutines.ForEach(c => c.done |= c.owner == this && c.routine == routine);
		public void StopCoroutine(string methodName) => Engine.coroutines.ForEach(c => c.done |= c.owner == this && c.methodName == methodName);
		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null) routine.done = true;
		}
		public void StopAllCoroutines() => Engine.StopCoroutines(this);

		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0f);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });
		public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.owner == this);
		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	/// <summary>A running coroutine: a stack of enumerators (nested ones on top) and what it waits for.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float due;
		internal int frame;
		internal bool done;

		internal bool Ready(bool fixedStep) => !done && frame < Time.frameCount && (wait is WaitForFixedUpdate) == fixedStep
			&& (!(wait is WaitForSeconds) || Time.Reached(due)) && (!(wait is Coroutine c) || c.done);

		internal void Step()
		{
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (System.Exception e)
				{
					Engine.LogException(e);
					more = false;
					stack.Clear();
				}
				if (!more)
				{
					if (stack.Count > 0) stack.Pop();
					done |= stack.Count == 0;
					continue;
				}
				if (top.Current is IEnumerator nested)
				{
					stack.Push(nested);
					continue;
				}
				wait = top.Current;
				frame = Time.frameCount;
				if (wait is WaitForSeconds w) due = Time.time + w.seconds;
				return;
			}
		}
	}
}

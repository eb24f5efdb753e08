// Plain stand-in for the Unity engine: Input, fed by the control calls SetAxis, PressKey and the acceleration setter.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Escape = 27
	}

	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

		public static Vector3 acceleration { get; set; }
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
		public static bool GetKeyUp(KeyCode key) => pressed.Contains(key);

		public static void SetAxis(string axisName, float value) => axes[axisName] = value;
		/// <summary>The key counts as released (GetKeyUp) until the end of the next frame.</summary>
		public static void PressKey(KeyCode key) => pressed.Add(key);

		internal static void EndFrame() => pressed.Clear();
		internal static void Clear()
		{
			pressed.Clear();
			axes.Clear();
			acceleration = Vector3.zero;
		}
	}
}

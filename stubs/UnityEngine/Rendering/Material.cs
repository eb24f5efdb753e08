// Stand-in for UnityEngine.Material: keeps the values set on it by property name.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, Vector4> values = new Dictionary<string, Vector4>();

		/// <summary>"_Color", white until set.</summary>
		public Color color
		{
			get { Vector4 v; return values.TryGetValue("_Color", out v) ? (Color)v : Color.white; }
			set { values["_Color"] = value; }
		}

		public Vector4 GetVector(string name)
		{
			Vector4 v;
			return values.TryGetValue(name, out v) ? v : Vector4.zero;
		}

		public void SetVector(string name, Vector4 value) { values[name] = value; }
	}
}

// Stand-in for UnityEngine.Material: keeps the values set on it by property name.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, Vector4> values = new Dictionary<string, Vector4>();

		public Material() { }

		public Material(Material source)
		{
			name = source.name;
			values = new Dictionary<string, Vector4>(source.values);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		public Vector4 GetVector(string name)
		{
			Vector4 v;
			return values.TryGetValue(name, out v) ? v : Vector4.zero;
		}

		public void SetVector(string name, Vector4 value) { values[name] = value; }

		public Color GetColor(string name)
		{
			Vector4 v;
			return values.TryGetValue(name, out v) ? (Color)v : Color.white;
		}

		public void SetColor(string name, Color value) { values[name] = value; }
	}
}

// Plain stand-in for the Unity engine: reads a view in the plain prefab format (README, "Views") into a GameObject tree outside the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine.Events;

namespace UnityEngine
{
	internal static class PrefabLoader
	{
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		public static GameObject Load(string file)
		{
			var stack = new List<GameObject>();
			var named = new Dictionary<string, GameObject>();
			var claimed = new HashSet<Component>();
			var assignments = new List<(Component, string, string)>();
			Engine.loadingAsset = true;
			try
			{
				foreach (string raw in File.ReadAllLines(file))
				{
					string line = raw.Trim();
					if (line.Length == 0 || line[0] == '#') continue;
					int depth = (raw.Length - raw.TrimStart(' ').Length) / 2;
					List<string> tokens = Split(line);
					if (tokens[0] == ">")
					{
						var g = new GameObject(Unquote(tokens[1]));
						named.TryAdd(g.name, g);
						if (depth > 0) g.transform.SetParent(stack[depth - 1].transform, false);
						stack.RemoveRange(depth, stack.Count - depth);
						stack.Add(g);
						foreach (string flag in tokens.Skip(2))
							if (flag == "inactive") g.SetActive(false);
							else if (flag.StartsWith("layer=")) g.layer = int.Parse(flag.Substring(6));
						continue;
					}
					GameObject owner = stack[depth - 1];
					Type type = FindType(tokens[0]);
					Component c = owner.components.FirstOrDefault(x => x.GetType() == type && claimed.Add(x)) ?? owner.AddComponent(type);
					claimed.Add(c);
					foreach (string field in tokens.Skip(1))
					{
						int eq = field.IndexOf('=');
						assignments.Add((c, field.Substring(0, eq), field.Substring(eq + 1)));
					}
				}
				foreach (var (c, member, text) in assignments) Assign(c, member, text, named);
			}
			finally
			{
				Engine.loadingAsset = false;
			}
			return stack[0];
		}

		/// <summary>Splits at spaces outside double quotes.</summary>
		static List<string> Split(string line)
		{
			var tokens = new List<string>();
			var current = new StringBuilder();
			bool quoted = false;
			for (int i = 0; i < line.Length; i++)
			{
				char ch = line[i];
				if (ch == ' ' && !quoted)
				{
					if (current.Length > 0) tokens.Add(current.ToString());
					current.Clear();
					continue;
				}
				if (ch == '"') quoted = !quoted;
				else if (ch == '\\' && quoted && i + 1 < line.Length)
				{
					current.Append(ch);
					ch = line[++i];
				}
				current.Append(ch);
			}
			if (current.Length > 0) tokens.Add(current.ToString());
			return tokens;
		}

		static string Unquote(string s) => s.Length > 1 && s[0] == '"' && s[s.Length - 1] == '"'
			? Regex.Replace(s.Substring(1, s.Length - 2), @"\\(.)", m => m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value) : s;

		/// <summary>A full name, or a UnityEngine.* class by its bare name (Text, Button).</summary>
		internal static Type FindType(string name)
		{
			if (types.TryGetValue(name, out Type found)) return found;
			IEnumerable<Type> all = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes());
			found = all.FirstOrDefault(t => t.FullName == name) ?? all.FirstOrDefault(t => t.Name == name && (t.Namespace ?? "").StartsWith("UnityEngine"))
				?? throw new ArgumentException("Unknown type in a view: " + name);
			return types[name] = found;
		}

		static void Assign(Component c, string member, string text, Dictionary<string, GameObject> named)
		{
			FieldInfo field = null;
			for (Type t = c.GetType(); t != null && field == null; t = t.BaseType) field = t.GetField(member, All | BindingFlags.DeclaredOnly);
			PropertyInfo property = field == null ? c.GetType().GetProperty(member, All) : null;
			Type type = field?.FieldType ?? property?.PropertyType ?? throw new ArgumentException("No field " + member + " on " + c.GetType());
			object current = field != null ? field.GetValue(c) : property.GetValue(c);
			object value = typeof(UnityEventBase).IsAssignableFrom(type) ? Event((UnityEventBase)(current ?? Activator.CreateInstance(type)), text, named) : Value(type, text, named);
			if (field != null) field.SetValue(c, value);
			else property.SetValue(c, value);
		}

		static object Value(Type type, string text, Dictionary<string, GameObject> named)
		{
			if (type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				object[] items = text == "[]" ? new object[0] : text.Split('|').Select(s => Value(element, s, named)).ToArray();
				IList list = type.IsArray ? Array.CreateInstance(element, items.Length) : (IList)Activator.CreateInstance(type);
				for (int i = 0; i < items.Length; i++)
					if (type.IsArray) list[i] = items[i];
					else list.Add(items[i]);
				return list;
			}
			if (text.StartsWith("@"))
			{
				GameObject g = named[text.Substring(1)];
				return type == typeof(GameObject) ? g : g.GetComponent(type);
			}
			if (type == typeof(string)) return Unquote(text);
			if (type.IsEnum) return Enum.Parse(type, text);
			if (type.IsPrimitive) return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
			if (typeof(Object).IsAssignableFrom(type)) return Resources.Load(text, type);
			string[] parts = text.Split(',');
			ConstructorInfo ctor = type.GetConstructors().First(k => k.GetParameters().Length == parts.Length);
			return ctor.Invoke(ctor.GetParameters().Select((p, i) => Convert.ChangeType(parts[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
		}

		/// <summary>Persistent calls "@Target:Type.Method(arg)" joined by '|'.</summary>
		static UnityEventBase Event(UnityEventBase e, string text, Dictionary<string, GameObject> named)
		{
			foreach (string call in text.Split('|'))
			{
				int colon = call.IndexOf(':'), open = call.IndexOf('('), dot = call.LastIndexOf('.', open);
				string arg = call.Substring(open + 1, call.Length - open - 2);
				e.calls.Add(new PersistentCall
				{
					target = named[call.Substring(1, colon - 1)],
					type = FindType(call.Substring(colon + 1, dot - colon - 1)),
					method = call.Substring(dot + 1, open - dot - 1),
					arg = arg.Length == 0 ? null : arg[0] == '"' ? Unquote(arg) : arg == "true" || arg == "false" ? bool.Parse(arg)
						: arg.Contains('.') ? float.Parse(arg, CultureInfo.InvariantCulture) : (object)int.Parse(arg, CultureInfo.InvariantCulture)
				});
			}
			return e;
		}
	}
}

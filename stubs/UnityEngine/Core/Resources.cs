// Plain stand-in for the Unity engine: Resources (views from <path>.prefab, texts from <path>.txt, blank art placeholders) and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();

		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

		/// <summary>Loaded once and cached: a view is a tree outside the scene that gets no messages.</summary>
		public static Object Load(string path, Type type)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (type == typeof(TextAsset))
				return Cached(path, type, () => File.Exists(file + ".txt") ? new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ".txt") } : null);
			if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				var root = (GameObject)Cached(path, typeof(GameObject), () => File.Exists(file + ".prefab") ? PrefabLoader.Load(file + ".prefab") : null);
				return root == null || type == typeof(Object) || type == typeof(GameObject) ? root : root.GetComponent(type);
			}
			return Cached(path, type, () => Placeholder(type, path));
		}

		internal static Object Placeholder(Type type, string path)
		{
			var asset = (Object)Activator.CreateInstance(type, true);
			asset.name = Path.GetFileName(path);
			return asset;
		}

		static Object Cached(string path, Type type, Func<Object> load)
		{
			if (!cache.TryGetValue((path, type), out Object found)) cache[(path, type)] = found = load();
			return found;
		}

		/// <summary>Every object in the scene, active or not (not the loaded views).</summary>
		public static T[] FindObjectsOfTypeAll<T>() where T : Object => Engine.Find(typeof(T), true).Cast<T>().ToArray();
	}
}

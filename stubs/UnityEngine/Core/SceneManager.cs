// Plain stand-in for the Unity engine: SceneManagement, with scenes laid out by code registered under their names.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static string active = "", pending;

		/// <summary>Registers the code that lays out a scene; LoadScene runs it at the start of the next frame.</summary>
		public static void Register(string name, Action build) => builders[name] = build;
		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => pending = sceneName;
		public static bool UnloadScene(string sceneName) => true;
		public static Scene GetActiveScene() => new Scene { name = active };

		/// <summary>Destroys the old scene, runs the builder with messages held back, then Awake/OnEnable on what it built.</summary>
		internal static void ProcessLoad()
		{
			if (pending == null) return;
			string name = pending;
			pending = null;
			foreach (GameObject g in Engine.objects.FindAll(g => g.transform.parent == null)) Engine.Remove(g);
			active = name;
			Engine.holding = true;
			try
			{
				builders[name]();
			}
			finally
			{
				Engine.holding = false;
			}
			Engine.Release();
		}

		internal static void Clear()
		{
			pending = null;
			active = "";
		}
	}
}

// Plain stand-in for the Unity engine: Application, Screen and Debug (printing to standard output).
namespace UnityEngine
{
	public static class Application
	{
		public static bool isPlaying => true;
		/// <summary>Set by OpenURL.</summary>
		public static string lastOpenedURL { get; set; }
		/// <summary>Set by Quit.</summary>
		public static bool quitRequested { get; set; }
		public static void OpenURL(string url) => lastOpenedURL = url;
		public static void Quit() => quitRequested = true;
	}

	public static class Screen
	{
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static int width => 1920;
		public static int height => 1080;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Debug
	{
		/// <summary>Log and LogError print only while this is true.</summary>
		public static bool enabled = true;
		public static void Log(object message) => Print("", message);
		public static void LogError(object message) => Print("Error: ", message);
		static void Print(string kind, object message)
		{
			if (enabled) System.Console.WriteLine(kind + message);
		}
	}
}

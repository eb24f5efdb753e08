// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): not supported here, no video is ever ready.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public static bool isSupported { get { return false; } }

		public static bool IsReady() { return false; }

		public static void Show(ShowOptions showOptions) { }
	}
}

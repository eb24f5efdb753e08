// Stand-in for the maker's ad SDK (Dordevel plugin): no rewarded video is ever loaded unless a test sets IsRewardedVideoLoaded.
using System;
using UnityEngine;

namespace Dordevel
{
	public static class DordevelLocator
	{
		static readonly DordevelPlugin plugin = new DordevelPlugin();

		public static DordevelPlugin getPlugin() { return plugin; }
	}

	public class DordevelPlugin
	{
		public bool IsEnabled { get; private set; }

		/// <summary>Only a test's own call sets this; nothing loads a video here.</summary>
		public bool IsRewardedVideoLoaded { get; set; }

		public void Init(bool enabled, bool rewardedEnabled) { IsEnabled = enabled; }

		/// <summary>Answers true (watched to the end) only when a video is loaded.</summary>
		public void ShowRewardedVideoAd(Action<bool> onResult) { onResult(IsRewardedVideoLoaded); }
	}

	/// <summary>The plugin's scene object (Resources/DordevelSDK/UnityDordevelSDKPlugin).</summary>
	public class DordevelAds : MonoBehaviour
	{
	}
}

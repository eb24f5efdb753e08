/*
 * Handles rewarded video through the Dordevel plugin reached via DordevelLocator. SetEnabledAd
 * sets the flag and, the first time ads are turned on, calls reInit, which initializes the plugin
 * only where Unity Ads reports support. PlayVideoAd stores the item and callback, then shows a
 * rewarded video if the plugin is on and one is loaded. It passes the item to the callback only
 * when the plugin reports success, and when the plugin is off it calls the callback at once.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Dordevel;

namespace Dordevel.Advertisement
{
    public class UnityAdvertisments : MonoBehaviour
    {
        public bool testMode = false;
        public bool isEnabled = true;

        bool isInited = false;
        public string GameId;
        string item;
        System.Action<string> callback;

        public void SetEnabledAd(bool enabled)
        {
            isEnabled = enabled;
            // isInited makes the init run once; later calls only change isEnabled.
            if (!isInited && enabled)
            {
                isInited = true;
                reInit();
            }
        }

        public void reInit()
        {
            if (isEnabled)
            {
                if (UnityEngine.Advertisements.Advertisement.isSupported)
                {
                    DordevelLocator.getPlugin().Init(isEnabled, isEnabled);
                }
                else
                {
                    Debug.Log("Platform not supported");
                }
            }
        }

        public bool isReady()
        {
            return DordevelLocator.getPlugin().IsRewardedVideoLoaded;
        }
        

        public void PlayVideoAd(string item, System.Action<string> callback)
        {
            this.item = item;
            this.callback = callback;

            // This branches on the plugin's own IsEnabled, not on this component's isEnabled
            // field.
            if (DordevelLocator.getPlugin().IsEnabled)
            {
                // When no video is loaded, nothing is shown and the callback never runs.
                if (DordevelLocator.getPlugin().IsRewardedVideoLoaded)
                {
                    DordevelLocator.getPlugin().ShowRewardedVideoAd(result => {
                        if (result)
                        {
                            callback.Invoke(item);
                        }
                    });
                }
            }
            else
            {
                callback.Invoke(item);
            }
        }
    }
}

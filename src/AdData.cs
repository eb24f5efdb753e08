/*
 * Keeps the app-wide ad state in static fields: whether ads are on, the banner and the
 * interstitial. The on/off choice is stored in PlayerPrefs under "AdOff", where 0 means ads are
 * on. Init reads that flag once, initializes the Dordevel plugin with it and starts the Amplitude
 * client. AdReInit records a new choice and calls BannerInterstInit, which loads the banner and
 * interstitial when ads are on, or hides and destroys them when ads are off. ShowVideoAd plays a
 * Unity rewarded ad and passes the item to the callback only after a finished view; with ads off
 * it calls the callback at once.
 */
using GoogleMobileAds.Api;
using UnityEngine;

public static class AdData
{
    public static InterstitialAd InterstitialAd;
    static int AdFlag;

    static bool _loaded;

    public static bool IsEnabled = false;

    public static void Init()
    {
        // Makes Init run once per session, so PlayerPrefs, the plugin and analytics are set up a
        // single time even though AdReInit may call it again.
        if (_loaded) return;
        // A stored 0, or no key at all because the default is 0, turns ads on; any other value
        // turns them off.
        IsEnabled = PlayerPrefs.GetInt("AdOff", 0) == 0;
        AdInit();
        _loaded = true;
    }

    static void AdInit()
    {
        if (IsEnabled)
        {
            // Both plugin flags follow IsEnabled: (true, true) with ads on, (false, false) with
            // ads off.
            Dordevel.DordevelLocator.getPlugin().Init(true, true);
        }
        else
        {
            Dordevel.DordevelLocator.getPlugin().Init(false, false);
        }

        Amplitude amplitude = Amplitude.Instance;  //instantiate the client   
        amplitude.logging = true;                  //turn on debugging (useful if you don't see events in the dashboard)   
        amplitude.init("AMPLITUDE_API_KEY");
    }

    /// <summary>
    /// Для перезагрузки баннеров и фулла вызывать когда пользователь покупает их удаление или восстановление
    /// </summary>
    public static void AdReInit(bool adEnable = true)
    {
        // Sets up the plugin and analytics first, so AdReInit works even if Init was never called.
        if (!_loaded) Init();
        IsEnabled = adEnable;
        // Stores the inverse of adEnable, 0 for on and 1 for off, which is the meaning Init reads
        // back.
        PlayerPrefs.SetInt("AdOff", adEnable ? 0 : 1);
        BannerInterstInit();
    }


    public static BannerView BannerView = null;
    static void BannerInterstInit()
    {
        if (IsEnabled)
        {
            // The null checks mean enabling again keeps existing ad objects instead of creating
            // second ones.
            if (BannerView == null)
            {
                BannerView = new BannerView("ADMOB_BANNER_AD_UNIT_ID", AdSize.SmartBanner, AdPosition.Bottom);
                AdRequest request = new AdRequest.Builder().Build();
                BannerView.LoadAd(request);
                BannerView.OnAdLoaded += (sender, args) =>
                {
                    BannerView.Show();
                };
            }
            if (InterstitialAd == null)
            {
                InterstitialAd = new InterstitialAd("ADMOB_INTERSTITIAL_AD_UNIT_ID");
                AdRequest requestFS = new AdRequest.Builder()
                    .AddTestDevice("TEST_DEVICE_ID")
                    .Build();

                InterstitialAd.LoadAd(requestFS);

                // Loads the same request again each time the interstitial closes, so a new one is
                // ready for the next display.
                InterstitialAd.OnAdClosed += (sender, args) =>
                {
                    InterstitialAd.LoadAd(requestFS);
                };
            }
        }
        else
        {
            if (BannerView != null)
            {
                // Hidden, destroyed and dropped so re-enabling builds a new banner.
                BannerView.Hide();
                BannerView.Destroy();
                BannerView = null;
            }
            if (InterstitialAd != null)
            {
                InterstitialAd.Destroy();
                InterstitialAd = null;
            }
        }
    }

    public static void ShowAd()
    {
        if (!IsEnabled) return;
    }

    public static void ShowVideoAd(string item, System.Action<string> callback)
    {
        if (IsEnabled)
        {
            // When no Unity ad is ready, nothing is shown and the callback is never called.
            if (UnityEngine.Advertisements.Advertisement.IsReady())
            {
                UnityEngine.Advertisements.Advertisement.Show(new UnityEngine.Advertisements.ShowOptions()
                {
                    resultCallback = result =>
                {
                    switch (result)
                    {
                        // Only a finished view grants the item; Skipped and Failed end without a
                        // call.
                        case UnityEngine.Advertisements.ShowResult.Finished:
                            if (callback != null)
                            {
                                callback.Invoke(item);
                            }
                            break;
                        case UnityEngine.Advertisements.ShowResult.Skipped:
                            break;
                        case UnityEngine.Advertisements.ShowResult.Failed:
                            break;
                    }
                }
                });
            }
        }
        else
        {
            // With ads off the item is granted at once, without showing anything.
            callback(item);
        }
    }
}

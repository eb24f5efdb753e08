/*
 * Fronts one shared shop screen. The first Awake loads it from resources, initializes it and hides
 * it a frame later, and every instance then reads its buyer and purchaser from it. The static Show
 * methods store the close, success and fail callbacks, set the shop stage and open the screen.
 * Close, PackBuyed and PackFail later run those callbacks. PackBuyed reaches the buyer through the
 * static instance, so an instance must have woken first.
 */
using System;
using System.Collections.Generic;
using Dordevel;
using Dordevel.Purchasing;
using Dordevel.Advertisement;
using System.Collections;
using UnityEngine;

public class ShopWindow : MonoBehaviour {
    #region exit callbacks
    /// <summary>
    /// These callbacks are static and replaced by each Show call, so only the most recent opener is
    /// notified.
    /// </summary>
    static Action ShopClosed = null;
    static Action BuyFailed = null;
    static Action BuySuccess = null;
    #endregion

    static GameObject ShopScreen = null;
    public Purchaser purchaser;
    public BuyerManager buyer;

    public static string lastBuyedItem;
    public static ShopWindow instance = null;
    public UnityAdvertisments uads { get; private set; }

    void Awake() {
        instance = this;
        if (ShopScreen == null) {
            var ShopScreenPrefab = Resources.Load("UI/ShopScreen") as GameObject;
            ShopScreen = GameObject.Instantiate(ShopScreenPrefab, ShopScreenPrefab.transform.position, ShopScreenPrefab.transform.rotation);
            ShopScreen.name = "ShopScreen";
            ShopScreen.GetComponent<WindowShopController>().Init();
            // The hide runs a frame later from a coroutine on this component, so this object must
            // stay active for that frame.
            StartCoroutine(HideNextFrame());
        }        

        // An advertisement component found anywhere in the scene is reused. A new one is added to
        // this object only when none exists.
        uads = FindObjectOfType<UnityAdvertisments>();
        if (uads == null)
        {
            uads = transform.GetOrAddComponent<UnityAdvertisments>();
        }
        buyer = ShopScreen.GetComponent<BuyerManager>();
        purchaser = ShopScreen.GetComponent<Purchaser>();
        InitAds();
    }

    public void InitAds()
    {
        AdData.Init();
    }

    IEnumerator HideNextFrame()
    {
        yield return null;
        ShopScreen.GetComponent<WindowShopController>().Hide();
    }

    /// <summary>
    /// Each call overwrites all three callbacks, and a null argument clears the earlier one. If the
    /// screen was never created, nothing opens but the callbacks are still stored.
    /// </summary>
    static public void Show(Action onClosed = null, Action onBuySuccess = null, Action onBuyFail = null) {
        ShopClosed = onClosed;
        BuyFailed = onBuyFail;
        BuySuccess = onBuySuccess;

        if (ShopScreen != null) {
            ShopScreen.GetComponent<WindowShopController>().Show();
        }
    }

    static public void ShowMoney(Action onClosed = null, Action onBuySuccess = null, Action onBuyFail = null) {
        ShopClosed = onClosed;
        BuyFailed = onBuyFail;
        BuySuccess = onBuySuccess;

        if (ShopScreen != null) {
            // The stage is stored before the screen opens. If the screen is missing, the stage
            // keeps its old value and the event below logs that older stage.
            Constants.shopStage = Constants.ShopStages.Money;
            Show(onClosed, onBuySuccess, onBuyFail);
        }

        Analytics.LogEvent(
            "shop_open",
            new Dictionary<string, object> { { "shop_stage", Constants.shopStage.ToString() } }
        );
    }

    static public void ShowPremium(Action onClosed = null, Action onBuySuccess = null, Action onBuyFail = null)
    {
        ShopClosed = onClosed;
        BuyFailed = onBuyFail;
        BuySuccess = onBuySuccess;

        if (ShopScreen != null) {
            Constants.shopStage = Constants.ShopStages.Premium;
            Show(onClosed, onBuySuccess, onBuyFail);
        }

        Analytics.LogEvent(
            "shop_open",
            new Dictionary<string, object> { { "shop_stage", Constants.shopStage.ToString() } }
        );
    }

    static public void ShowFuel(Action onClosed = null, Action onBuySuccess = null, Action onBuyFail = null) {

        ShopClosed = onClosed;
        BuyFailed = onBuyFail;
        BuySuccess = onBuySuccess;

        if (ShopScreen != null) {
            Constants.shopStage = Constants.ShopStages.Fuel;
            Show(onClosed, onBuySuccess, onBuyFail);
        }

        Analytics.LogEvent(
            "shop_open",
            new Dictionary<string, object> { { "shop_stage", Constants.shopStage.ToString() } }
        );
    }

    static public void InvalidateViews()
    {
        ShopScreen.GetComponent<WindowShopController>().InvalidateViews();
    }

    /// <summary>
    /// The close callback runs after the screen is hidden, and the click sound and close event
    /// follow it.
    /// </summary>
    static public void Close() {
        ShopScreen.GetComponent<WindowShopController>().Hide();
        if (ShopClosed != null) {
            ShopClosed();
        }
        SoundManager.Play("click");
        Analytics.LogEvent("shop_close");
    }

    /// <summary>
    /// Adds the amount for BuyerManager.buyId to the given stat, so buyId must already point at the
    /// bought pack. The buyer's values are reset through the static instance before the success
    /// callback runs, and the same amount is logged.
    /// </summary>
    static public void PackBuyed(PlayerInfo.Param param)
    { 
        PlayerInfo.Add(param, MoneyList.GetAdd(BuyerManager.buyId));
        instance.buyer.SetValues(false);
        if (BuySuccess != null) {
            BuySuccess();
        }

        Analytics.LogEvent(
            "shop_buy",
            new Dictionary<string, object> { { param.ToString(), MoneyList.GetAdd(BuyerManager.buyId).ToString() } }
        );
    }

    /// <summary>
    /// Only the fail callback runs; no player value changes here.
    /// </summary>
    static public void PackFail()
    {
        if (BuyFailed != null) {
            BuyFailed();
        }

    }

}

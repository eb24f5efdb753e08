/*
 * Builds the hangar upgrade list. Init caches a cell prefab and the text, image, button and line
 * parts inside it. Each redraw writes one stat's values into that prefab and then instantiates a
 * copy under hangar_inner. Buttons on the copies call BuyPrefs, which asks the shop's buyer to
 * spend and redraws on success. AvaiableBuy reports whether any listed stat's price is covered by
 * its currency. Init must run before Show, since the redraw uses the cached parts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Dordevel;

public class StageHangarController : IWindow {
    GameObject PrefObject;
    GameObject HangarInner;
    Text PrefName;
    Text PrefProgress;
    Text PrefPrice;
    Text PrefMaxText;
    Text PrefBuyText;
    HungarInnerLine PrefLine;
    GameObject PrefBuy;
    Image PrefBuyIcon;

    /// <summary>
    /// The order sets each row's index: row i shows the name for index i and buys currentList[i].
    /// </summary>
    PlayerInfo.Param[] currentList = new PlayerInfo.Param[] {PlayerInfo.Param.Speed, PlayerInfo.Param.Health, PlayerInfo.Param.Reload, PlayerInfo.Param.Fuel};

    public override void Init()
    {
        // The null check makes the lookups run only once. The fields point into the loaded prefab
        // asset, not into a scene object.
        if (PrefObject == null)
        {
            PrefObject = Resources.Load("UI/HangarPrefCell") as GameObject;
            HangarInner = SFun.getChildGameObject(gameObject, "hangar_inner");
            PrefName = SFun.getChildGameObject(PrefObject, "hangar_inner_text").GetComponent<Text>();
            PrefProgress = SFun.getChildGameObject(PrefObject, "hangar_inner_progress").GetComponent<Text>();
            PrefBuyText = SFun.getChildGameObject(PrefObject, "hangar_inner_buy_text").GetComponent<Text>();
            PrefPrice = SFun.getChildGameObject(PrefObject, "hangar_inner_buy_price").GetComponent<Text>();
            PrefBuy = SFun.getChildGameObject(PrefObject, "hangar_inner_buy");
            PrefMaxText = SFun.getChildGameObject(PrefObject, "hangar_inner_buyed").GetComponent<Text>();
            PrefBuyIcon = SFun.getChildGameObject(PrefObject, "hangar_inner_buy_icon").GetComponent<Image>();
            PrefLine = SFun.getChildGameObject(PrefObject, "hangar_inner_line").GetComponent<HungarInnerLine>();
        }
    }

    public override void Show()
    {
        gameObject.SetActive(true);

        WindowMainController.instance.GeneralTextMission.SetActive(false);
        WindowMainController.instance.GeneralText.SetActive(true);

        WindowMainController.instance.TopHangar.color = WindowMainController.instance.TopColorActive;
        WindowMainController.instance.ButtonNextText.GetComponent<Text>().text = SFun.FirstLetterToUpper(Localizator.s("button_next"));
        WindowMainController.instance.ButtonNext.GetComponent<Image>().sprite = WindowMainController.instance.ButtonOrigImg;
        WindowMainController.instance.ButtonNextIcon.SetActive(false);
        WindowMainController.instance.ButtonNextPrice.SetActive(false);
        WindowMainController.instance.ButtonNext.SetActive(true);
        WindowMainController.instance.ButtonNextArrow.SetActive(true);

        // The music is started only when it is not already playing, so returning to the hangar
        // does not restart it.
        if (!SoundManager.IsPlaying("menu_music"))
        {
            SoundManager.Play("menu_music", true);
        }

        InvalidateViews();

        // Once the tutorial has finished nothing more happens here. Otherwise the tutorial panel
        // text is shown and the current tutorial step is closed.
        if (GameController.instance.tutor.currentTutor >= GameController.instance.tutor.maxTutor)
        {
        }
        else
        {
            WindowMainController.instance.GeneralWindow.SetActive(true);
            WindowMainController.instance.GeneralText.GetComponent<AutoText>().StartText(Localizator.s("tutor_ui_2"));
            GameController.instance.tutor.Close(false);
        }

        WindowMainController.instance.DebugText.text += "StageHangarController.Show - end" + '\n';
    }

    System.Collections.IEnumerator ShowRateOrGift(bool giftOnly)
    {
        yield return null;
        if (giftOnly)
        {
            GameController.instance.gifts.GetGift();
        }
        else if (PlayerPrefs.GetInt("ratenow") == 0 && MissionList.GetState(1) == MissionList.MissionState.Completed)
        {
            PlayerPrefs.SetInt("ratenow", 1);
            GameController.instance.ShowRate();
        }
        else if (PlayerPrefs.GetInt("ratenow") == 1 && MissionList.GetState(3) == MissionList.MissionState.Completed)
        {
            PlayerPrefs.SetInt("ratenow", 2);
            GameController.instance.ShowRate();
        }
        else if (GameController.instance != null)
        {
            GameController.instance.gifts.GetGift();
        }
    }

    void InvalidateViews()
    {
        // Old cells are removed first, so each redraw rebuilds the list rather than adding to it.
        SFun.DestroyChildren(HangarInner.transform);
        for (int i = 0; i < currentList.Length; i++)
        {
            // The prefab's own parts are filled in and then copied by Instantiate below, so every
            // change for a row must come before that call.
            PrefName.text = HangarPrefs.GetName(i);
            PrefProgress.text = HangarPrefs.GetProgress(currentList[i]) + "/" + HangarPrefs.GetMaxProgress(currentList[i]);
            Debug.Log(PrefPrice.transform.localPosition);
            PrefBuyIcon.sprite = HangarPrefs.GetMoneySprite(currentList[i]);
            PrefBuyText.text = HangarPrefs.GetBuyText(currentList[i]);
            // The progress count is passed as the number of lit points. For example, progress 2
            // lights the first two points and moves the buy button onto the third.
            PrefLine.SetComplete(HangarPrefs.GetProgress(currentList[i]), HangarPrefs.isPremium(currentList[i]));

            // Premium prices show the currency icon. Other prices get a dollar prefix and no icon.
            if (HangarPrefs.isPremium(currentList[i]))
            {
                PrefPrice.text = HangarPrefs.GetPriceText(currentList[i]);
                PrefBuyIcon.gameObject.SetActive(true);
            }
            else
            {
                PrefPrice.text = "$ " + HangarPrefs.GetPriceText(currentList[i]);
                PrefBuyIcon.gameObject.SetActive(false);
            }

            // At full progress the buy button is hidden, and no click handler is added below.
            if (HangarPrefs.GetProgress(currentList[i]) == HangarPrefs.GetMaxProgress(currentList[i]))
            {
                PrefBuy.SetActive(false);
            }
            else
            {
                PrefBuy.SetActive(true);
            }

            GameObject cell = GameObject.Instantiate(PrefObject, PrefObject.transform.position, PrefObject.transform.rotation);
            cell.transform.SetParent(HangarInner.transform);
            cell.name = "hangar_pref" + i;
            // Scale is reset after parenting because SetParent keeps world scale by default, which
            // could leave the copy scaled by its parent.
            cell.transform.localScale = Vector3.one;

            // The index is copied so that each handler captures its own row rather than the loop
            // variable shared by all iterations.
            int t = i;
            // PrefBuy is the prefab part whose state was just set for this row. The copy inherits
            // that state.
            if (PrefBuy.activeSelf)
                SFun.getChildGameObject(cell, "hangar_inner_buy").GetComponent<Button>().onClick.AddListener(() => BuyPrefs(currentList[t]));
        }
    }
    public void BuyPrefs(PlayerInfo.Param param)
    {
        // The buyer decides whether the purchase goes through. On success the list is rebuilt to
        // show the new progress and price, and the new stat value is logged.
        if (ShopWindow.instance.buyer.BuyPrefs(param))
        {
            InvalidateViews();
            SoundManager.Play("upgrade");

            Analytics.LogEvent(
                "drone_upgrade",
                new Dictionary<string, object> { { param.ToString(), PlayerInfo.Get(param).ToString() } }
            );
        }
        else
        {
            SoundManager.Play("click");
        }
    }

    public override void Hide()
    {
        WindowMainController.instance.TopHangar.color = WindowMainController.instance.TopColorNotActive;
        gameObject.SetActive(false);
    }
    public override void OnClose()
    {

    }

    public bool AvaiableBuy()
    {
        for (int i = 0; i < currentList.Length; i++)
        {
            // Returns true as soon as any row's price is covered: premium rows are checked against
            // premium money and the others against money.
            if (HangarPrefs.isPremium(currentList[i]) && PlayerInfo.Get(PlayerInfo.Param.PremiumMoney) >= HangarPrefs.GetPrice(currentList[i]))
            {
                return true;
            }
            if (!HangarPrefs.isPremium(currentList[i]) && PlayerInfo.Get(PlayerInfo.Param.Money) >= HangarPrefs.GetPrice(currentList[i]))
            {
                return true;
            }
        }
        return false;
    }
}

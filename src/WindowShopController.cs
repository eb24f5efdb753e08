/*
 * Builds the shop popup. Init caches child objects and wires the three tab buttons and two close
 * targets, and InvalidateViews rebuilds the scrolling list of cells for the current shop stage.
 * Each cell is made by filling in the ShopCell resource loaded in Init and then cloning it. Buy
 * clicks either start a rewarded video, which credits money or fuel through PlayerInfo and logs
 * mission states, or pass the pack id to the shop's buyer.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Dordevel;

public class WindowShopController : IWindow
{
    GameObject ShopObject;
    GameObject ShopInner;

    GameObject BMoney;
    GameObject BPremium;
    GameObject BFuel;

    Image ButtonMoney;
    Image ButtonPremium;
    Image ButtonFuel;

    public Sprite ButtonNotActive;
    public Sprite ButtonMoneyActive;
    public Sprite ButtonPremiumActive;
    public Sprite ButtonFuelActive;
    public Sprite TopButtonNormal;
    public Sprite TopButtonActive;

    Text ShopText;
    Text ShopPrice;
    Text ShopPriceText;
    Text ShopFreeText;
    Image ShopImg;
    Image ShopBestDeal;
    Image ShopAdIcon;
    GameObject CloseShop;
    GameObject BgClose;
    ScrollRect Scroll;

    public override void Init()
    {
        // ShopObject is the loaded prefab asset, not a scene object; the Shop* fields below point
        // into it, so later writes change the template every new cell is cloned from.
        ShopObject = Resources.Load("UI/ShopCell") as GameObject;

        Scroll = SFun.getChildGameObject(gameObject, "shop_popup_scroll").GetComponent<ScrollRect>();

        ShopInner = SFun.getChildGameObject(gameObject, "shop_popup_inner_scroll");

        ShopText = SFun.getChildGameObject(ShopObject, "shop_popup_money_cell_text").GetComponent<Text>();
        ShopImg = SFun.getChildGameObject(ShopObject, "shop_popup_money_cell_icon").GetComponent<Image>();
        ShopBestDeal = SFun.getChildGameObject(ShopObject, "shop_popup_money_cell_bestdeal").GetComponent<Image>();

        ShopPriceText = SFun.getChildGameObject(ShopObject, "shop_popup_money_cell_buy_text").GetComponent<Text>();
        ShopPrice = SFun.getChildGameObject(ShopObject, "shop_popup_money_cell_buy_price").GetComponent<Text>();
        ShopFreeText = SFun.getChildGameObject(ShopObject, "shop_popup_money_cell_free").GetComponent<Text>();
        ShopAdIcon = SFun.getChildGameObject(ShopObject, "shop_popup_money_cell_buy_adicon").GetComponent<Image>();

        BMoney = SFun.getChildGameObject(gameObject, "shop_popup_button_money");
        ButtonMoney = BMoney.GetComponent<Image>();
        // Each tab passes its stage to SelectStage, which updates MoneyList and redraws the whole
        // list.
        BMoney.GetComponent<Button>().onClick.AddListener(() =>
        {
            SelectStage(Constants.ShopStages.Money);
        });
        BPremium = SFun.getChildGameObject(gameObject, "shop_popup_button_premium");
        ButtonPremium = BPremium.GetComponent<Image>();
        BPremium.GetComponent<Button>().onClick.AddListener(() =>
        {
            SelectStage(Constants.ShopStages.Premium);
        });
        BFuel = SFun.getChildGameObject(gameObject, "shop_popup_button_fuel");
        ButtonFuel = BFuel.GetComponent<Image>();
        BFuel.GetComponent<Button>().onClick.AddListener(() =>
        {
            SelectStage(Constants.ShopStages.Fuel);
        });

        // Both the close button and the background route through ShopWindow.Close rather than
        // calling Hide directly.
        CloseShop = SFun.getChildGameObject(gameObject, "popup_close");
        CloseShop.GetComponent<Button>().onClick.AddListener(() =>
        {
            ShopWindow.Close();
        });
        BgClose = SFun.getChildGameObject(gameObject, "bg");
        BgClose.GetComponent<Button>().onClick.AddListener(() =>
        {
            ShopWindow.Close();
        });

        SFun.getChildGameObject(gameObject, "shop_popup_button_money_text").GetComponent<Text>().text = Localizator.s("shop_money").ToUpper();
        SFun.getChildGameObject(gameObject, "shop_popup_button_premium_text").GetComponent<Text>().text = Localizator.s("shop_premium").ToUpper(); 
        SFun.getChildGameObject(gameObject, "shop_popup_button_fuel_text").GetComponent<Text>().text = Localizator.s("shop_fuel").ToUpper();
    }

    void SelectStage(Constants.ShopStages stage)
    {
        // SetStage comes first because the rebuild reads the item range from MoneyList afterwards.
        MoneyList.SetStage(stage);
        InvalidateViews();
        
        Dordevel.SoundManager.Play("click");
    }

    public override void Show()
    {
        gameObject.SetActive(true);
        InvalidateViews();
    }
    
    
    public void InvalidateViews()
    {
        // Old cells are destroyed and the scroll reset to its left edge, so a rebuild never stacks
        // cells from the previous stage.
        SFun.DestroyChildren(ShopInner.transform);
        Scroll.horizontalNormalizedPosition = 0;

        // All tabs reset to normal, then only the one matching Constants.shopStage is marked
        // active; a stage with no case leaves all three normal.
        ButtonMoney.sprite = TopButtonNormal;
        ButtonPremium.sprite = TopButtonNormal;
        ButtonFuel.sprite = TopButtonNormal;

        switch (Constants.shopStage)
        {
            case Constants.ShopStages.Money:
                ButtonMoney.sprite = TopButtonActive;
                break;
            case Constants.ShopStages.Premium:
                ButtonPremium.sprite = TopButtonActive;
                break;
            case Constants.ShopStages.Fuel:
                ButtonFuel.sprite = TopButtonActive;
                break;
        }

        // Covers the half-open range MoneyList reports, start included and end excluded; with ads
        // disabled index 6 is skipped, and since cell names use the index the names then skip it
        // too.
        for (int i = MoneyList.GetCountStart(); i < MoneyList.GetCountEnd(); i++)
        {
            if (!AdData.IsEnabled && i == 6)
            {
                continue;
            }
            // These writes go to the template, so the clone made below carries this item's values;
            // the best-deal badge is always hidden and the free text always shown.
            ShopImg.sprite = MoneyList.GetSprite(i);
            ShopText.text = MoneyList.GetCountText(i);
            ShopBestDeal.enabled = false;
            ShopFreeText.enabled = true;
            ShopFreeText.text = MoneyList.GetCellText(i);

            ShopPrice.text = MoneyList.GetPriceText(i);
            ShopPriceText.text = MoneyList.GetPriceTextBuy(i);
            ShopAdIcon.gameObject.SetActive(MoneyList.isVideoShow(i));


            GameObject cell = GameObject.Instantiate(ShopObject, ShopObject.transform.position, ShopObject.transform.rotation);
            
            cell.transform.SetParent(ShopInner.transform);
            
            // SetParent keeps world scale by default, so the local scale is reset to one for the
            // inner panel.
            cell.transform.localScale = Vector3.one;

            cell.name = "shop_cell" + i;

            // A copy per iteration: the lambda would otherwise capture the shared loop variable
            // and every button would buy the index where the loop stopped.
            int btnNum = i;

            cell.transform.FindChild("shop_popup_money_cell_buy").GetComponent<Button>().onClick.AddListener(() =>
            {
                BuyPack(btnNum);
            });
        }
    }

    /// <summary>
    /// Video packs go to ShowVideo; others store the id in BuyerManager.buyId before the buyer is
    /// called.
    /// </summary>
    public void BuyPack(int pack)
    {
        Dordevel.SoundManager.Play("click");
        if (MoneyList.isVideoShow(pack))
        {
            ShowVideo(pack);
        } else
        {
            BuyerManager.buyId = pack;
            ShopWindow.instance.buyer.BuyMoney(pack);
        }

    }

    void ShowVideo(int pack)
    {
        if (ShopWindow.instance.uads.isReady())
        {
            // Only Money and Fuel have a video reward; on the Premium stage a ready ad starts
            // nothing here.
            switch (Constants.shopStage)
            {
                case Constants.ShopStages.Money:
                    ShopWindow.instance.uads.PlayVideoAd("add_money", (item) => {
                           // The amount is read from MoneyList when the callback fires, using the
                           // pack index captured at request time.
                           PlayerInfo.Add(PlayerInfo.Param.Money, MoneyList.GetAdd(pack));
                           ShopWindow.instance.buyer.SetValues(false);

                        Dictionary<string, object> values = new Dictionary<string, object>();
                        // current_level is added only when GameController.instance is null; each
                        // mission's state is then keyed by its scene name.
                        if (null == GameController.instance)
                        {
                            values.Add("current_level", Constants.missionScenes[Constants.currentScene]);
                        }

                        // fill all missions states
                        for (int m = 0; m < MissionList.GetCount(); m++)
                        {
                            values.Add(Constants.missionScenes[m], MissionList.GetState(m).ToString());
                        }
                        Analytics.LogEvent("shop_video_money", values);
                    });
                    break;
                case Constants.ShopStages.Fuel:
                    ShopWindow.instance.uads.PlayVideoAd("add_fuel", (item) => {

                        PlayerInfo.Add(PlayerInfo.Param.CurrentFuel, MoneyList.GetAdd(pack));
                        ShopWindow.instance.buyer.SetValues(false);

                        Dictionary<string, object> values = new Dictionary<string, object>();
                        if (null == GameController.instance)
                        {
                            values.Add("current_level", Constants.missionScenes[Constants.currentScene]);
                        }

                        // fill all missions states
                        for (int m = 0; m < MissionList.GetCount(); m++)
                        {
                            values.Add(Constants.missionScenes[m], MissionList.GetState(m).ToString());
                        }
                        Analytics.LogEvent("shop_video_fuel", values);
                    });
                    break;
            }
        } else
        {
            // With no ad ready the player sees VideoAdNotReady and nothing is credited.
            VideoAdNotReady.Show();
            Debug.Log("Not ready");
        }
    }

    public override void Hide()
    {
        // The refresh is skipped when no main window exists; the popup is deactivated either way.
        if (null != WindowMainController.instance)
        {
            WindowMainController.instance.RefreshMissionWarnings();
        }

        gameObject.SetActive(false);
    }

    public override void OnClose()
    {

    }
}

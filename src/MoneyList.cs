using UnityEngine;
using static Constants;
using Param = PlayerInfo.Param;

/// <summary>
/// The shop's packs, grouped by stage. A pack is paid by a video, for real money, or in a game currency.
/// </summary>
public static class MoneyList
{
    class Pack
    {
        public ShopStages stage;
        public int add;
        public float price;
        public Param currency;
        public bool realMoney;
        public bool video;

        public Pack(ShopStages stage, int add, float price = 0, Param currency = Param.Money, bool realMoney = false, bool video = false)
        {
            this.stage = stage;
            this.add = add;
            this.price = price;
            this.currency = currency;
            this.realMoney = realMoney;
            this.video = video;
        }
    }

    // The fuel video sits at index 6, which the shop hides when ads are off.
    static Pack[] packs = {
        new Pack(ShopStages.Money, 50, video: true),
        new Pack(ShopStages.Money, 500, 5, Param.PremiumMoney),
        new Pack(ShopStages.Money, 1200, 10, Param.PremiumMoney),
        new Pack(ShopStages.Premium, 10, 0.99f, realMoney: true),
        new Pack(ShopStages.Premium, 60, 4.99f, realMoney: true),
        new Pack(ShopStages.Premium, 150, 9.99f, realMoney: true),
        new Pack(ShopStages.Fuel, 10, video: true),
        new Pack(ShopStages.Fuel, 25, 100, Param.Money),
        new Pack(ShopStages.Fuel, 50, 180, Param.Money)
    };

    public static void SetStage(ShopStages stage)
    {
        shopStage = stage;
    }

    /// <summary>
    /// The first index of the current stage, Constants.shopStage.
    /// </summary>
    public static int GetCountStart()
    {
        return System.Array.FindIndex(packs, p => p.stage == shopStage);
    }

    /// <summary>
    /// One past the last index of the current stage.
    /// </summary>
    public static int GetCountEnd()
    {
        return System.Array.FindLastIndex(packs, p => p.stage == shopStage) + 1;
    }

    public static int GetAdd(int i)
    {
        return packs[i].add;
    }

    /// <summary>
    /// What the pack credits: money, premium money or fuel, after its stage.
    /// </summary>
    public static Param GetAddParam(int i)
    {
        return new[] { Param.Money, Param.PremiumMoney, Param.CurrentFuel }[(int)packs[i].stage];
    }

    public static float GetPrice(int i)
    {
        return packs[i].price;
    }

    /// <summary>
    /// The game currency a pack is paid in, when it is neither a video nor for real money.
    /// </summary>
    public static Param GetCurrency(int i)
    {
        return packs[i].currency;
    }

    public static bool isRealMoney(int i)
    {
        return packs[i].realMoney;
    }

    public static bool isVideoShow(int i)
    {
        return packs[i].video;
    }

    public static string GetCountText(int i)
    {
        return packs[i].add.ToString();
    }

    public static string GetCellText(int i)
    {
        return packs[i].video ? Localizator.s("shop_free") : "";
    }

    public static string GetPriceText(int i)
    {
        if (packs[i].video)
            return "";
        return (packs[i].realMoney ? "$" : "") + packs[i].price;
    }

    public static string GetPriceTextBuy(int i)
    {
        return Localizator.s(packs[i].video ? "shop_watch" : "shop_buy");
    }

    public static Sprite GetSprite(int i)
    {
        return Resources.Load<Sprite>("Shop/pack" + i);
    }
}

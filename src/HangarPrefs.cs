using UnityEngine;
using Param = PlayerInfo.Param;

/// <summary>
/// The drone upgrades in the hangar's order; a level is PlayerInfo's value of its param.
/// </summary>
public static class HangarPrefs
{
    class Upgrade
    {
        public Param param;
        public float baseValue;
        public float step;
        public int basePrice;
        public bool premium;

        public Upgrade(Param param, float baseValue, float step, int basePrice, bool premium)
        {
            this.param = param;
            this.baseValue = baseValue;
            this.step = step;
            this.basePrice = basePrice;
            this.premium = premium;
        }
    }

    // Speed 500 gives the camera speed 2; Reload is the machine gun's shot interval in seconds.
    static Upgrade[] upgrades = {
        new Upgrade(Param.Speed, 500f, 50f, 100, false),
        new Upgrade(Param.Health, 100f, 25f, 150, false),
        new Upgrade(Param.Reload, 0.3f, -0.03f, 5, true),
        new Upgrade(Param.Fuel, 50f, 10f, 100, false)
    };

    const int MAXLEVEL = 5;

    static Upgrade Find(Param param)
    {
        return System.Array.Find(upgrades, u => u.param == param);
    }

    public static string GetName(int index)
    {
        return Localizator.s("hangar_" + upgrades[index].param.ToString().ToLower());
    }

    public static int GetProgress(Param param)
    {
        return (int)PlayerInfo.Get(param, false);
    }

    public static int GetMaxProgress(Param param)
    {
        return MAXLEVEL;
    }

    /// <summary>
    /// The price of the next level: the base price times that level.
    /// </summary>
    public static int GetPrice(Param param)
    {
        return Find(param).basePrice * (GetProgress(param) + 1);
    }

    public static string GetPriceText(Param param)
    {
        return GetPrice(param).ToString();
    }

    public static string GetBuyText(Param param)
    {
        return Localizator.s("button_upgrade");
    }

    public static bool isPremium(Param param)
    {
        return Find(param).premium;
    }

    public static Sprite GetMoneySprite(Param param)
    {
        return Resources.Load<Sprite>(isPremium(param) ? "UI/icon_wings" : "UI/icon_money");
    }

    /// <summary>
    /// The stat at the current level.
    /// </summary>
    public static float GetValue(Param param)
    {
        Upgrade u = Find(param);
        return u.baseValue + u.step * GetProgress(param);
    }
}

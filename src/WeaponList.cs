using UnityEngine;
using static Constants;

/// <summary>
/// The weapon shop, one item per weapon.
/// A weapon the player holds is stored as "weapon" + its name = 1.
/// </summary>
public static class WeaponList
{
    public class Item
    {
        public Weapons currentWeapon;
        public int countInPack;
        public int price;
        public bool premium;
        public int menuCount;
        public int startAmmo;

        public Item(Weapons weapon, int countInPack, int price, bool premium, int menuCount, int startAmmo = 0)
        {
            currentWeapon = weapon;
            this.countInPack = countInPack;
            this.price = price;
            this.premium = premium;
            this.menuCount = menuCount;
            this.startAmmo = startAmmo;
        }
    }

    // None is the drone's own machine gun: no packs, always held, shown as bought. The simple rocket
    // is the fourth cell, "weapon_num3", which the tutorial has the player buy.
    public static Item[] items = {
        new Item(Weapons.None, 0, 0, false, 0),
        new Item(Weapons.Explosive, 50, 30, false, 500, 50),
        new Item(Weapons.Shotgun, 20, 30, false, 200),
        new Item(Weapons.RocketSimple, 10, 40, false, 100),
        new Item(Weapons.RocketAuto, 10, 60, false, 100),
        new Item(Weapons.Bomb, 5, 50, false, 50),
        new Item(Weapons.AirSupport, 1, 5, true, 10),
        new Item(Weapons.Electromagnet, 1, 5, true, 10)
    };

    static string Key(int i)
    {
        return items[i].currentWeapon.ToString().ToLower();
    }

    public static int GetCount()
    {
        return items.Length;
    }

    public static string GetName(int i)
    {
        return Localizator.s("weapon_" + Key(i));
    }

    public static string GetDescr(int i)
    {
        return Localizator.s("weapon_" + Key(i) + "_descr");
    }

    public static string GetCountText(int i)
    {
        return items[i].countInPack > 0 ? "x" + items[i].countInPack : "";
    }

    public static string GetBuyedText(int i)
    {
        return Localizator.s(items[i].countInPack > 0 ? "weapon_full" : "weapon_builtin");
    }

    public static Sprite GetSprite(int i)
    {
        return Resources.Load<Sprite>("Weapons/icon_" + Key(i));
    }

    public static Sprite GetMoneySprite(int i)
    {
        return Resources.Load<Sprite>(items[i].premium ? "UI/icon_wings" : "UI/icon_money");
    }

    public static bool isPremuim(int i)
    {
        return items[i].premium;
    }

    static Item Find(Weapons weapon)
    {
        return System.Array.Find(items, item => item.currentWeapon == weapon);
    }

    public static int GetPrice(Weapons weapon)
    {
        return Find(weapon).price;
    }

    public static string GetPriceText(int i)
    {
        return items[i].price.ToString();
    }

    public static int GetCountInPack(Weapons weapon)
    {
        return Find(weapon).countInPack;
    }

    /// <summary>
    /// The ammo at which the weapon is full and the shop shows it as bought.
    /// </summary>
    public static int GetMenuCount(int i)
    {
        return items[i].menuCount;
    }

    public static Weapons GeCurrentWeapon(int i)
    {
        return items[i].currentWeapon;
    }

    /// <summary>
    /// The machine gun and the weapons with starting ammo are held from the start.
    /// </summary>
    public static void SetDefaults()
    {
        foreach (Item item in items)
        {
            if (item.countInPack == 0 || item.startAmmo > 0)
                PlayerPrefs.SetInt("weapon" + item.currentWeapon, 1);
        }
    }

    /// <summary>
    /// A bought pack makes the drone carry the weapon from now on; the ammo is credited by the buyer.
    /// </summary>
    public static void Buy(int i)
    {
        PlayerPrefs.SetInt("weapon" + items[i].currentWeapon, 1);
    }

    public static Weapons[] GetHeld()
    {
        Item[] held = System.Array.FindAll(items, item => PlayerPrefs.GetInt("weapon" + item.currentWeapon) > 0);
        return System.Array.ConvertAll(held, item => item.currentWeapon);
    }
}

using UnityEngine;

/// <summary>
/// The player's state, kept in PlayerPrefs as floats under the Param names and "ammo" + weapon.
/// </summary>
public static class PlayerInfo
{
    /// <summary>
    /// Speed, Health, Reload and Fuel hold the hangar level of that upgrade: 0 at start, +1 per upgrade bought.
    /// </summary>
    public enum Param { Money, PremiumMoney, CurrentFuel, Fuel, Speed, Health, Reload, DestroyedTotal }

    /// <summary>
    /// With log set the value is also written to the console; the menu's displays pass false.
    /// </summary>
    public static float Get(Param param, bool log = true)
    {
        float value = Get(param.ToString());
        if (log)
            Debug.Log("PlayerInfo " + param + ": " + value);
        return value;
    }

    public static float Get(string key)
    {
        return PlayerPrefs.GetFloat(key);
    }

    /// <summary>
    /// A negative value spends.
    /// </summary>
    public static void Add(Param param, float value)
    {
        Add(param.ToString(), value);
    }

    private static void Add(string key, float value)
    {
        PlayerPrefs.SetFloat(key, Get(key) + value);
    }

    public static int GetWeaponAmmo(Constants.Weapons weapon, bool log = true)
    {
        int ammo = (int)Get("ammo" + weapon);
        if (log)
            Debug.Log("PlayerInfo ammo " + weapon + ": " + ammo);
        return ammo;
    }

    /// <summary>
    /// A negative count spends.
    /// </summary>
    public static void AddWeaponAmmo(Constants.Weapons weapon, int count)
    {
        Add("ammo" + weapon, count);
    }

    /// <summary>
    /// Every weapon back to its starting ammo.
    /// </summary>
    public static void ResetAmmo()
    {
        foreach (WeaponList.Item item in WeaponList.items)
            PlayerPrefs.SetFloat("ammo" + item.currentWeapon, item.startAmmo);
    }

    /// <summary>
    /// Starting money, fuel and ammo, only where nothing is stored yet.
    /// </summary>
    public static void SetDefaults()
    {
        SetDefault(Param.Money.ToString(), 300);
        SetDefault(Param.PremiumMoney.ToString(), 10);
        SetDefault(Param.CurrentFuel.ToString(), FuelTimer.MAXFUEL);
        foreach (WeaponList.Item item in WeaponList.items)
            SetDefault("ammo" + item.currentWeapon, item.startAmmo);
        WeaponList.SetDefaults();
    }

    private static void SetDefault(string key, float value)
    {
        if (!PlayerPrefs.HasKey(key))
            PlayerPrefs.SetFloat(key, value);
    }

    /// <summary>
    /// The drone at the hangar's levels; in the tutorial it carries every weapon, so the training flight can show each.
    /// </summary>
    public static DroneInfo GetDroneInfo(bool tutorial)
    {
        return new DroneInfo
        {
            weapons = tutorial ? (Constants.Weapons[])System.Enum.GetValues(typeof(Constants.Weapons)) : WeaponList.GetHeld(),
            speed = HangarPrefs.GetValue(Param.Speed),
            health = HangarPrefs.GetValue(Param.Health),
            fuel = HangarPrefs.GetValue(Param.Fuel),
            reload = HangarPrefs.GetValue(Param.Reload)
        };
    }
}

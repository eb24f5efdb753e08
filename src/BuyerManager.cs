using UnityEngine;
using UnityEngine.UI;
using Param = PlayerInfo.Param;

/// <summary>
/// Pays for hangar upgrades, weapon packs and shop packs, and shows the player's money, premium
/// money and fuel on the main window.
/// </summary>
public class BuyerManager : MonoBehaviour
{
	/// <summary>
	/// The shop pack being bought; ShopWindow.PackBuyed credits this pack.
	/// </summary>
	public static int buyId;

	/// <summary>
	/// With count set the figures count to their new values, otherwise they are set at once.
	/// </summary>
	public void SetValues(bool count = true)
	{
		WindowMainController main = WindowMainController.instance;
		SetNumber(main.AllMoney, PlayerInfo.Get(Param.Money, false), count);
		SetNumber(main.PremiumMoney, PlayerInfo.Get(Param.PremiumMoney, false), count);
		main.RefreshFuelText();
	}

	void SetNumber(Text text, float value, bool count)
	{
		Counter counter = text.GetOrAddComponent<Counter>();
		if (count)
			counter.number = (int)value;
		else
			counter.ForceSetNumber((int)value);
	}

	/// <summary>
	/// Buys the next level of an upgrade; false when it is not affordable.
	/// </summary>
	public bool BuyPrefs(Param param)
	{
		if (!Pay(HangarPrefs.isPremium(param) ? Param.PremiumMoney : Param.Money, HangarPrefs.GetPrice(param)))
			return false;
		PlayerInfo.Add(param, 1);
		SetValues();
		return true;
	}

	/// <summary>
	/// Buys one ammo pack of weapon wp; false when not affordable.
	/// </summary>
	public bool BuyWeapon(int wp)
	{
		Constants.Weapons weapon = WeaponList.GeCurrentWeapon(wp);
		if (!Pay(WeaponList.isPremuim(wp) ? Param.PremiumMoney : Param.Money, WeaponList.GetPrice(weapon)))
			return false;
		PlayerInfo.AddWeaponAmmo(weapon, WeaponList.GetCountInPack(weapon));
		SetValues();
		return true;
	}

	/// <summary>
	/// Buys shop pack id (the caller sets buyId to it first): in a game currency at once, for real
	/// money through the Purchaser.
	/// </summary>
	public void BuyMoney(int id)
	{
		if (MoneyList.isRealMoney(id))
			ShopWindow.instance.purchaser.BuyPack(id);
		else if (Pay(MoneyList.GetCurrency(id), MoneyList.GetPrice(id)))
			ShopWindow.PackBuyed(MoneyList.GetAddParam(id));
		else
			ShopWindow.PackFail();
	}

	bool Pay(Param currency, float price)
	{
		if (PlayerInfo.Get(currency) < price)
			return false;
		PlayerInfo.Add(currency, -price);
		return true;
	}
}

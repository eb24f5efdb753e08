/*
 * Collects a mission's money and premium rewards by bonus type. The calls go in order: AddBonus
 * and Calculate fill the per-type totals, AddBonuses sums them into result and resultPremium, and
 * SetUserBonuses credits those sums to PlayerInfo. Calculate and AddBonus only ever add, so
 * calling Calculate twice counts the ammo and health bonus twice.
 */
using UnityEngine;
using System.Collections.Generic;

public class BonusesManager
{
	public class BonusValue
	{
		public long money;
		public long premium;

		public BonusValue(long money, long premium = 0)
		{
			this.money   = money;
			this.premium = premium;
		}
	}

	public enum MissionBonus
	{
		TARGETDESTROYED,
		GOLDENWINGS,
		ENEMY,
		CIVILIANS
	}

	/// <summary>
	/// Starts with zeroed TARGETDESTROYED, GOLDENWINGS and ENEMY entries; CIVILIANS gets its entry
	/// on the first AddBonus for it.
	/// </summary>
	private Dictionary<MissionBonus, BonusValue> bonuses;

	public BonusesManager()
	{
		bonuses = new Dictionary<MissionBonus, BonusValue>();
		bonuses.Add(MissionBonus.TARGETDESTROYED, new BonusValue(0, 0));
		bonuses.Add(MissionBonus.GOLDENWINGS, new BonusValue(0, 0));
		bonuses.Add(MissionBonus.ENEMY, new BonusValue(0, 0));
	}


	public long result { get; private set; }
	public long resultPremium { get; private set; }

	public void AddBonus(MissionBonus type, BonusValue val)
	{
		if (!bonuses.ContainsKey(type))
		{
			 bonuses.Add(type, new BonusValue(0, 0));
		}
		bonuses[type].money += val.money;
		bonuses[type].premium += val.premium;
	}

	/// <summary>
	/// Adds money only; premium for the type is left unchanged.
	/// </summary>
	public void AddBonus(MissionBonus type, long val)
	{
		if (!bonuses.ContainsKey(type))
		{
			bonuses.Add(type, new BonusValue(0, 0));
		}
		bonuses[type].money += val;
	}


	/// <summary>
	/// Outside the tutorial the ammo left is paid back as golden wings money; the health left gives
	/// golden wings premium.
	/// </summary>
	public void Calculate()
	{
		// calculate ammo bonus
		if (!WorldManager.isTutorial)
		{
			long bonusSum = 0;
			int[] ammo = WorldManager.instance.fightUI.GetAmmo();
			
			for (int i = 0; i < ammo.Length; i++)
			{
				int countInPack = WeaponList.GetCountInPack((Constants.Weapons)i);
				int price   = WeaponList.GetPrice((Constants.Weapons)i);
				// The checks skip weapons with no pack size or price, which also keeps the
				// division from being by zero. Example: 25 rounds left, pack of 10, price 40 gives
				// 25 / 10 * 40 = 100, truncated to a long.
				if (countInPack > 0 && price > 0 && ammo[i] > 0)
					bonusSum += (long)((float)ammo[i] / countInPack * price);
			}
			AddBonus(MissionBonus.GOLDENWINGS, bonusSum);
		}

		if (WorldManager.instance.GetDrone() != null)
		{
			// The share of health left times healthBonus, truncated to a long, goes in as premium
			// with zero money.
			long health = (long)(WorldManager.instance.GetDrone().GetParam(DroneParam.Health)
				/ WorldManager.instance.GetDrone().GetParam(DroneParam.MaxHealth) * WorldManager.instance.healthBonus);
			AddBonus(MissionBonus.GOLDENWINGS, new BonusValue(0, health));
		}
	}

	public BonusValue GetBonus(MissionBonus type)
	{
		if (bonuses.ContainsKey(type))
			return bonuses[type];
		else
			return new BonusValue(0, 0);
	}

	public MissionBonus[] GetActiveBonuses()
	{
		List<MissionBonus> active = new List<MissionBonus>();
		foreach (KeyValuePair<MissionBonus, BonusValue> bonus in bonuses)
		{
			// A type counts as active if either its money or its premium is non-zero, so a type
			// that has only premium is listed too.
			if (bonus.Value.money != 0 || bonus.Value.premium != 0)
				active.Add(bonus.Key);
		}
		return active.ToArray();
	}

	public void AddBonuses()
	{
		result = 0;
		resultPremium = 0;
		foreach (KeyValuePair<MissionBonus, BonusValue> bonus in bonuses)
		{
			if (bonus.Value.money != 0)
				result += bonus.Value.money;
			if (bonus.Value.premium != 0)
				resultPremium += bonus.Value.premium;
		}

		// Negative totals are clamped to zero, so a penalty-heavy mission never takes money from
		// the player.
		if (result < 0)
			result = 0;
		if (resultPremium < 0)
			resultPremium = 0;
	}

	public void SetUserBonuses()
	{
		PlayerInfo.Add(PlayerInfo.Param.Money, result);
		Debug.Log("bonus add money: " +result + ", total: " + PlayerInfo.Get(PlayerInfo.Param.Money));

		PlayerInfo.Add(PlayerInfo.Param.PremiumMoney, resultPremium);
		Debug.Log("bonus add premium: " + resultPremium + ", total: " + PlayerInfo.Get(PlayerInfo.Param.PremiumMoney));
	}
}

/*
 * Exercises the saved player data without loading a scene: currencies, hangar upgrades, weapon
 * packs, mission progress, the daily gift streak, found cards and the GOStack pool. xUnit builds a
 * new DataTests for each test, so the constructor wipes a prefs file of its own and writes the
 * defaults before every case. The gift test then writes the raw giftday and giftstreak keys to act
 * out days passing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Param = PlayerInfo.Param;

[Collection("engine")]
public class DataTests
{
	public DataTests()
	{
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "data-tests-prefs.txt");
		PlayerPrefs.DeleteAll();
		PlayerInfo.SetDefaults();
	}

	[Fact]
	public void CurrenciesAreSpentAndCreditedAndDefaultsDoNotOverwrite()
	{
		PlayerInfo.Add(Param.Money, -100);
		PlayerInfo.Add(Param.PremiumMoney, MoneyList.GetAdd(3));
		// A second SetDefaults must leave stored values alone, so money stays at the default 300
		// less 100.
		PlayerInfo.SetDefaults();
		Assert.Equal(200, PlayerInfo.Get(Param.Money, false));
		Assert.Equal(20, PlayerInfo.Get(Param.PremiumMoney, false));
		Assert.Equal(FuelTimer.MAXFUEL, PlayerInfo.Get(Param.CurrentFuel, false));
	}

	[Fact]
	public void UpgradeRaisesPriceAndValueUpToTheLastLevel()
	{
		Assert.Equal(500, HangarPrefs.GetValue(Param.Speed));
		Assert.Equal(100, HangarPrefs.GetPrice(Param.Speed));
		// Each Add of 1 raises the speed level by one; at the maximum of 5 the value has gone from
		// 500 to 750, and the drone info reports it.
		while (HangarPrefs.GetProgress(Param.Speed) < HangarPrefs.GetMaxProgress(Param.Speed))
			PlayerInfo.Add(Param.Speed, 1);
		Assert.Equal(5, HangarPrefs.GetProgress(Param.Speed));
		Assert.Equal(750, HangarPrefs.GetValue(Param.Speed));
		Assert.Equal(750, PlayerInfo.GetDroneInfo(false).speed);
		Assert.Equal(0, HangarPrefs.GetProgress(Param.Health));
		Assert.True(HangarPrefs.isPremium(Param.Reload));
	}

	[Fact]
	public void BuyingAPackAddsAmmoAndTheWeaponToTheDrone()
	{
		int i = System.Array.FindIndex(WeaponList.items, item => item.currentWeapon == Constants.Weapons.RocketSimple);
		Assert.DoesNotContain(Constants.Weapons.RocketSimple, PlayerInfo.GetDroneInfo(false).weapons);
		PlayerInfo.AddWeaponAmmo(Constants.Weapons.RocketSimple, WeaponList.GetCountInPack(Constants.Weapons.RocketSimple));
		WeaponList.Buy(i);
		Assert.Equal(10, PlayerInfo.GetWeaponAmmo(Constants.Weapons.RocketSimple, false));
		Assert.Contains(Constants.Weapons.RocketSimple, PlayerInfo.GetDroneInfo(false).weapons);
		// Before the buy the held set is None and Explosive, so the pack adds exactly one weapon.
		Assert.Equal(new[] { Constants.Weapons.None, Constants.Weapons.Explosive, Constants.Weapons.RocketSimple },
			WeaponList.GetHeld().OrderBy(w => w));

		PlayerInfo.AddWeaponAmmo(Constants.Weapons.Explosive, -20);
		// ResetAmmo brings Explosive back from 30 to 50 and empties RocketSimple, though its pack
		// was bought.
		PlayerInfo.ResetAmmo();
		Assert.Equal(50, PlayerInfo.GetWeaponAmmo(Constants.Weapons.Explosive, false));
		Assert.Equal(0, PlayerInfo.GetWeaponAmmo(Constants.Weapons.RocketSimple, false));
	}

	[Fact]
	public void CompletingAMissionOpensTheNext()
	{
		MissionList.SetDefaults();
		Assert.Equal(MissionList.MissionState.Open, MissionList.GetState(0));
		Assert.Equal(MissionList.MissionState.Locked, MissionList.GetState(1));
		MissionList.SetComplete(0);
		Assert.Equal(MissionList.MissionState.Completed, MissionList.GetState(0));
		Assert.Equal(MissionList.MissionState.Open, MissionList.GetState(1));
		Assert.Equal(1, MissionList.FirstNotDone());
		MissionList.SetObjectiveComplete(1, 0);
		Assert.True(MissionList.GetObjectiveComplete(1, 0) > 0);
		Assert.Equal(0, MissionList.GetObjectiveComplete(1, 1));
		// With every mission done, FirstNotDone gives the last index, count - 1, not one past the
		// end.
		for (int m = 1; m < MissionList.GetCount(); m++)
			MissionList.SetComplete(m);
		Assert.Equal(MissionList.GetCount() - 1, MissionList.FirstNotDone());
	}

	[Fact]
	public void GiftStreakGrowsDayByDayAndResetsAfterAMissedDay()
	{
		// Whole days since DateTime's zero date, the unit the giftday key is written in here.
		int today = (int)(DateTime.Today.Ticks / TimeSpan.TicksPerDay);
		Assert.Equal(0, GiftList.GetGift());
		GiftList.items[0].SetGift();
		Assert.Equal(300 + GiftList.GetAdd(0), PlayerInfo.Get(Param.Money, false));
		// A negative GetGift means today's gift is already claimed.
		Assert.True(GiftList.GetGift() < 0);

		PlayerPrefs.SetInt("giftday", today - 1);
		// Claimed yesterday, so the streak moves on to gift 1.
		Assert.Equal(1, GiftList.GetGift());
		PlayerPrefs.SetInt("giftstreak", GiftList.items.Length - 1);
		// At the last gift the streak wraps to 0.
		Assert.Equal(0, GiftList.GetGift());
		PlayerPrefs.SetInt("giftstreak", 2);
		PlayerPrefs.SetInt("giftday", today - 2);
		// A missed day resets a streak of 2 to 0.
		Assert.Equal(0, GiftList.GetGift());
	}

	[Fact]
	public void AFoundCardAgainCountsAsADuplicate()
	{
		CardsWindow.SaveCard(new KeyValuePair<int, int>(2, 3));
		CardsWindow.SaveCard(new KeyValuePair<int, int>(2, 3));
		Assert.True(CardsList.GetCard(2, 3) > 0);
		Assert.Equal(0, CardsList.GetCard(3, 2));
		Assert.Equal(1, CardsList.GetFoundCards());
		Assert.Equal(1, CardsList.GetDuplicateCard());
		for (int set = 1; set <= CardsList.GetCount(); set++)
			for (int card = 1; card <= CardsList.GetCountCard(); card++)
				CardsWindow.SaveCard(new KeyValuePair<int, int>(set, card));
		Assert.True(CardsList.IsAllCardOpened());
		// The loop found the other cards for the first time, and only (2, 3) counted again.
		Assert.Equal(2, CardsList.GetDuplicateCard());
		// SetDuplicateCard adds its argument: 2 + -2 = 0.
		CardsList.SetDuplicateCard(-2);
		Assert.Equal(0, CardsList.GetDuplicateCard());
	}

	[Fact]
	public void GOStackHandsOutInactiveCopiesUntilAllAreInUse()
	{
		// Reset on both ends so the pool's objects are not left in the engine for other tests.
		Engine.Reset();
		var prefab = new GameObject("shell");
		var parent = new GameObject("pool");
		var pool = new GOStack(prefab, 2, parent);
		Assert.Equal(2, parent.transform.childCount);
		GameObject a = pool.Get();
		// Get hands out a copy still inactive; activating it marks it in use, so null comes back
		// once both are active and a deactivated one is handed out again.
		Assert.False(a.activeSelf);
		a.SetActive(true);
		GameObject b = pool.Get();
		Assert.NotSame(a, b);
		b.SetActive(true);
		Assert.Null(pool.Get());
		a.SetActive(false);
		Assert.Same(a, pool.Get());
		Engine.Reset();
	}
}

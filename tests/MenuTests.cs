/*
 * Drives the menu scene by tapping named objects, then checks prefs, money texts and windows:
 * tutorial, mission choice, hangar, weapon packs, shop, settings, cards, daily gift, fuel and
 * popups. Each test starts from a wiped prefs file with the tutorial step at 6, and OpenMenu loads
 * the scene and taps button_start. Tap lets 0.6 seconds run after each tap so what it opens is in
 * place before the next step. Static switches such as Store.answerPaid and CultureInfo go back in
 * finally blocks.
 */
using System.Globalization;
using System.IO;
using Dordevel;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Param = PlayerInfo.Param;

/// <summary>
/// The menu's jobs, tapped through the "UI" scene as the start lays it out, past the tutorial.
/// </summary>
[Collection("engine")]
public class MenuTests
{
	public MenuTests()
	{
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "menu-tests-prefs.txt");
		PlayerPrefs.DeleteAll();
		// Step 6 is where the tutorial ends, as the tutorial test checks.
		PlayerPrefs.SetInt("tutor", 6);
		Debug.enabled = false;
		Engine.Reset();
		Scenes.Register();
		OpenMenu();
	}

	static void OpenMenu()
	{
		SceneManager.LoadScene("UI");
		Engine.Run(0.2f);
		Tap("button_start");
	}

	/// <summary>Taps a button found by name, under the active object named under when given.</summary>
	static void Tap(string name, string under = null)
	{
		// getChildGameObject looks below the found object, so a name shared by several cells picks
		// the right one.
		GameObject go = under == null ? GameObject.Find(name) : GameObject.Find(under).getChildGameObject(name);
		Assert.True(Engine.Tap(go), name);
		Engine.Run(0.6f);
	}

	static float Get(Param param)
	{
		return PlayerInfo.Get(param, false);
	}

	static string Shown(string name)
	{
		return GameObject.Find(name).GetComponent<Text>().text;
	}

	[Fact]
	public void TutorialThroughTheMissionButtonEndsAtTheStartButton()
	{
		// Back to step 0 and a reopened menu so the tutorial runs from its start.
		PlayerPrefs.SetInt("tutor", 0);
		OpenMenu();
		Tap("button_angar");
		Tap("button_next");
		Tap("weapon_cell_buy", "Tutor");
		Tap("button_mission");
		Assert.Equal("Everything is ready. Start the mission!", Shown("general_text"));
		Tap("button_start", "Tutor");
		Assert.Equal(Constants.missionScenes[0], SceneManager.GetActiveScene().name);
		Assert.Equal(6, PlayerPrefs.GetInt("tutor"));
		OpenMenu();
		// The buy tapped during the tutorial credited a rocket pack of 10.
		Assert.Equal(10, PlayerInfo.GetWeaponAmmo(Constants.Weapons.RocketSimple, false));

		// Two objects lifted from one parent go back in their order.
		GameObject stage = GameObject.Find("StageMission");
		GameController.instance.tutor.Show(6, stage, "mission1", Vector2.one, Vector2.zero);
		GameController.instance.tutor.Show(6, stage, "mission2", Vector2.one, Vector2.zero);
		GameController.instance.tutor.Close(true);
		Assert.Equal("mission1", stage.transform.GetChild(0).name);
		Assert.Equal("mission2", stage.transform.GetChild(1).name);
	}

	[Fact]
	public void StartButtonFliesTheChosenMissionAndHidesForALockedOne()
	{
		// Missions 0 and 1 done opens index 2, button mission3, so mission5, index 4, stays
		// locked.
		MissionList.SetComplete(0);
		MissionList.SetComplete(1);
		OpenMenu();
		Tap("mission5");
		// GameObject.Find only sees active objects, so null means the start button is hidden.
		Assert.Null(GameObject.Find("button_start"));
		Tap("mission1");
		Tap("button_start");
		// Buttons count from 1 and scenes from 0: mission1 flies missionScenes[0].
		Assert.Equal(Constants.missionScenes[0], SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void HangarUpgradeIsBoughtWhenAffordableAndRefusedOtherwise()
	{
		Tap("button_hangar");
		Tap("hangar_inner_buy", "hangar_pref0");
		Assert.Equal(1, HangarPrefs.GetProgress(Param.Speed));
		// The first speed level costs 100: 300 - 100 = 200.
		Assert.Equal(200, Get(Param.Money));
		Assert.Equal("200", WindowMainController.instance.AllMoney.text);

		PlayerInfo.Add(Param.Money, -150);
		Tap("hangar_inner_buy", "hangar_pref1");
		// With 50 left the health upgrade is refused and nothing is charged.
		Assert.Equal(0, HangarPrefs.GetProgress(Param.Health));
		Assert.Equal(50, Get(Param.Money));
	}

	[Fact]
	public void WeaponPackIsPaidAndItsAmmoCredited()
	{
		Tap("button_weapon");
		Tap("weapon_cell_buy", "weapon_num3");
		Assert.Equal(10, PlayerInfo.GetWeaponAmmo(Constants.Weapons.RocketSimple, false));
		// The pack costs 40: 300 - 40 = 260.
		Assert.Equal(260, Get(Param.Money));
		Assert.Contains(Constants.Weapons.RocketSimple, WeaponList.GetHeld());

		// A second pack while the first one's count is about to close is shown and counted too.
		Engine.Run(1.4f);
		Tap("weapon_cell_buy", "weapon_num3");
		Engine.Run(2.5f);
		Assert.Equal("20", Shown("weapon_bought_count"));
	}

	[Fact]
	public void ShopPackInAGameCurrencyIsPaidFromIt()
	{
		Tap("button_shop_money");
		Tap("shop_popup_money_cell_buy", "shop_cell1");
		Assert.Equal(5, Get(Param.PremiumMoney));
		// Pack 1 trades 5 of the 10 premium for 500 money: 300 + 500 = 800.
		Assert.Equal(800, Get(Param.Money));
		Assert.Equal("800", WindowMainController.instance.AllMoney.text);
	}

	[Fact]
	public void RealMoneyPackIsNotCreditedWhenTheStoreRefuses()
	{
		Tap("button_shop_premium");
		Tap("shop_popup_money_cell_buy", "shop_cell3");
		// Store.answerPaid is false unless a test sets it, so premium stays at its start of 10.
		Assert.Equal(10, Get(Param.PremiumMoney));
	}

	[Fact]
	public void RealMoneyPackIsCreditedWhenTheStorePays()
	{
		Store.answerPaid = true;
		try
		{
			Tap("button_shop_premium");
			Tap("shop_popup_money_cell_buy", "shop_cell3");
		}
		finally
		{
			Store.answerPaid = false;
		}
		// BuyerManager.buyId holds the pack bought, whose amount is added to the 10.
		Assert.Equal(10 + MoneyList.GetAdd(BuyerManager.buyId), Get(Param.PremiumMoney));
		Assert.Equal(Get(Param.PremiumMoney).ToString(), WindowMainController.instance.PremiumMoney.text);
	}

	[Fact]
	public void MenuCameraOrbitsTheShowcase()
	{
		Transform camera = GameObject.Find("MenuCamera").transform;
		Vector3 before = camera.position;
		Engine.Run(1f);
		Assert.True(Vector3.Distance(before, camera.position) > 1f);
		// The distance from the origin holds to 2 decimals, so the camera circles the origin.
		Assert.Equal(before.magnitude, camera.position.magnitude, 2);
	}

	[Fact]
	public void VideoPackWithNoVideoReadyShowsTheNotice()
	{
		Tap("button_shop_money");
		Tap("shop_popup_money_cell_buy", "shop_cell0");
		// Money stays at 300 when no video can be shown.
		Assert.Equal(300, Get(Param.Money));
		Assert.Equal("Video is not ready", Shown("head_text"));
		Tap("close", "VideoAdNotReady(Clone)");
		Assert.Null(GameObject.Find("VideoAdNotReady(Clone)"));
	}

	[Fact]
	public void PauseTogglesAndLevelsAreSaved()
	{
		Tap("button_settings");
		Tap("toggle_inverse");
		Tap("toggle_accel");
		Tap("button_music");
		Tap("button_sound");
		Tap("button_continue");
		Assert.Null(GameObject.Find("PauseScreen(Clone)"));
		// Each toggle saves 0, read with 1 as the fallback so a missing key would fail.
		Assert.Equal(0, PlayerPrefs.GetInt("inverse", 1));
		Assert.Equal(0, PlayerPrefs.GetInt("accel", 1));
		Assert.Equal(0, SoundManager.GetMusicLevel());
		Assert.Equal(0, SoundManager.GetSoundLevel());

		Tap("button_settings");
		Assert.False(GameObject.Find("toggle_inverse").GetComponent<Toggle>().isOn);
		Tap("button_music");
		// The music button turns a level of 0 back to 1.
		Assert.Equal(1, SoundManager.GetMusicLevel());
	}

	[Fact]
	public void FiveDuplicatesAreTradedForANewCard()
	{
		CardsList.SetDuplicateCard(5);
		Tap("button_cards");
		Assert.Equal("Duplicates 5/5", Shown("cards_popup_inner_left_bottom_top_2"));
		Tap("cards_popup_inner_left_bottom_bottom");
		Assert.Equal(0, CardsList.GetDuplicateCard());
		Assert.Equal(1, CardsList.GetFoundCards());
		Assert.Equal("New card", Shown("title"));
		Assert.Null(GameObject.Find("cards_popup_inner_left_bottom_bottom"));
		Assert.Equal("8%", Shown("cards_popup_inner_left_top_2"));
	}

	[Fact]
	public void DailyGiftIsClaimedOnce()
	{
		Assert.NotNull(GameObject.Find("GiftWindow"));
		Tap("button_gift_get");
		Assert.Null(GameObject.Find("GiftWindow"));
		Assert.Equal(300 + GiftList.GetAdd(0), Get(Param.Money));
		// The money text follows the new balance right away.
		Assert.Equal((300 + GiftList.GetAdd(0)).ToString(), WindowMainController.instance.AllMoney.text);
		Assert.True(GiftList.GetGift() < 0);
	}

	[Fact]
	public void FuelRefillGoesOnAfterTheLocaleChanges()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		try
		{
			// Fuel is spent under a German locale and the reset ends the session; the menu then
			// reads the saved refill time under en-US and must still show the 59s countdown.
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			PlayerInfo.Add(Param.CurrentFuel, -10);
			// The session ends, and the next one starts in another locale.
			Engine.Reset();
			CultureInfo.CurrentCulture = new CultureInfo("en-US");
			Scenes.Register();
			OpenMenu();
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}
		Assert.Equal("59s", Shown("fuel_time"));
	}

	[Fact]
	public void NotEnoughFuelOpensTheEndOfFuelWindowAndItsShop()
	{
		// Adding the difference sets fuel to exactly 5.
		PlayerInfo.Add(Param.CurrentFuel, 5 - Get(Param.CurrentFuel));
		Tap("button_next");
		// Too little fuel keeps the menu scene and spends none.
		Assert.Equal("UI", SceneManager.GetActiveScene().name);
		Assert.Equal(5, Get(Param.CurrentFuel));
		Assert.Equal("Out of fuel", Shown("title"));
		Tap("button1", "Popup(Clone)");
		Assert.False(Popup.IsVisible());
		// The popup's first button opens the shop at its fuel stage, where shop_cell7 is found.
		Assert.Equal(Constants.ShopStages.Fuel, Constants.shopStage);
		Assert.NotNull(GameObject.Find("shop_cell7"));
	}

	[Fact]
	public void PopupButtonsRunTheirCallbacksAndClose()
	{
		int first = 0, second = 0, closed = 0;
		PopupBuilder.Create().SetTitle("Two").SetFirstButton("A", () => first++, null, "5")
			.SetSecondButton("B", () => second++).Show();
		Assert.Equal("5", Shown("button1_value"));
		// A button given no value shows no value text.
		Assert.Null(GameObject.Find("button2_value"));
		Tap("bg", "Popup(Clone)");
		// Tapping the background of a two-button popup runs nothing and leaves it open, so button1
		// can still be tapped.
		Tap("button1", "Popup(Clone)");
		Assert.Equal(1, first);
		Assert.False(Popup.IsVisible());

		PopupBuilder.Create().SetFirstButton("A", () => first++).SetSecondButton("B", () => second++).Show();
		// Without SetCloseButton there is no close button.
		Assert.Null(GameObject.Find("close"));
		Tap("button2", "Popup(Clone)");
		Assert.Equal(1, second);
		PopupBuilder.Create().SetFirstButton("A").SetSecondButton("B").SetCloseButton(true, () => closed++).Show();
		Tap("close", "Popup(Clone)");
		Assert.Equal(1, closed);

		PopupBuilder.Create().SetText("One").SetCloseButton(true, () => closed++).Show();
		Tap("close", "Popup(Clone)");
		Assert.Equal(2, closed);
		Assert.False(Popup.IsVisible());
		PopupBuilder.Create().SetText("One").SetCloseButton(true, () => closed++).Show();
		Tap("bg", "Popup(Clone)");
		// With a single text and a close button, tapping the background counts as closing; the
		// first callback never ran again.
		Assert.Equal(3, closed);
		Assert.Equal(1, first);
	}
}

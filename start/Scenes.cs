/*
 * Builds the game's scenes in code. Register gives SceneManager a builder for each scene name, and
 * a builder runs when its scene loads. The UI builder creates the menu: a GameController root with
 * the shop, gifts, fuel timer and window manager, then the start and main windows, three stages,
 * the tutor and the popups. It hooks buttons to GameController methods and stores each created
 * object in the controller field that reads it. LoadScene holds only a SceneLoader, and each
 * mission scene is built by BuildMission from its index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, laid out in code with the objects, fields and button calls their inspectors would hold.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		SceneManager.Register("UI", BuildUI);
		SceneManager.Register("LoadScene", () => new GameObject("SceneLoader").AddComponent<SceneLoader>());
		for (int i = 0; i < Constants.missionScenes.Length; i++)
		{
			// i is copied because every lambda would share the loop variable. Without the copy
			// they would all see its final value, Length, and BuildMission would then match no
			// case.
			int level = i;
			SceneManager.Register(Constants.missionScenes[i], () => BuildMission(level));
		}
	}

	static GameObject Ui(string name, GameObject parent, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<RectTransform>();
		// Parenting with worldPositionStays false keeps the new element's local values instead of
		// recomputing them against the parent.
		if (parent != null)
			go.transform.SetParent(parent.transform, false);
		// An object created inactive stays hidden, and the console printer skips it until it is
		// activated.
		go.SetActive(active);
		return go;
	}

	static Text Label(string name, GameObject parent, string text = "", bool active = true)
	{
		Text t = Ui(name, parent, active).AddComponent<Text>();
		t.text = text;
		return t;
	}

	static AutoText Typed(string name, GameObject parent)
	{
		return Label(name, parent).gameObject.AddComponent<AutoText>();
	}

	static Image Img(string name, GameObject parent)
	{
		return Ui(name, parent).AddComponent<Image>();
	}

	static GameObject Btn(string name, GameObject parent, UnityAction click)
	{
		GameObject go = Img(name, parent).gameObject;
		Button b = go.AddComponent<Button>();
		// A null click leaves the button with no listener, as with the mission point buttons.
		if (click != null)
			b.onClick.AddListener(click);
		return go;
	}

	static void BuildUI()
	{
		GameObject root = new GameObject("GameController");
		GameController gc = root.AddComponent<GameController>();
		root.AddComponent<ShopWindow>();
		GiftManager gifts = root.AddComponent<GiftManager>();
		FuelTimer fuelTimer = root.AddComponent<FuelTimer>();
		WindowsManager windows = root.AddComponent<WindowsManager>();

		GameObject start = Ui("WindowStart", null);
		WindowStartController startWindow = start.AddComponent<WindowStartController>();
		// Two buttons are named button_start, here and in StageMission. When both are active, the
		// printer names them "WindowStart/button_start" and "StageMission/button_start".
		Label("button_start_text", Btn("button_start", start, gc.StartGame));
		Label("button_more_text", Btn("button_more", start, gc.MoreGames));

		GameObject main = Ui("WindowMain", null);
		WindowMainController m = main.AddComponent<WindowMainController>();
		// The chained assignment gives both fields white, and the next line gives both fields
		// gray.
		m.TopColorActive = m.ButtonOrigColor = Color.white;
		m.TopColorNotActive = m.MissionLockColor = Color.gray;
		m.TopSizeActive = 40;
		m.TopSizeNotActive = 32;
		m.MissionOpenColor = new Color(0f, 1f, 0f);
		m.MissionCompletedColor = Color.yellow;
		m.FuelTimer = fuelTimer;

		GameObject top = Ui("main_top", main);
		m.HangarButton = Btn("button_hangar", top, () => gc.ShowStage(0));
		// The main window and GameController hold the same Text, so either one can change the
		// hangar heading.
		m.TopHangar = gc.HungarHead = Label("top_hangar", m.HangarButton);
		m.HungarWarning = Img("hangar_warning", m.HangarButton);
		m.TopWeapon = gc.WeaponHead = Label("top_weapon", Btn("button_weapon", top, () => gc.ShowStage(1)));
		m.TopMission = Label("top_mission", Btn("button_mission", top, () => gc.ShowStage(2)));
		m.AllMoney = Label("money", top);
		Btn("button_shop_money", top, gc.ShowShopMoney);
		m.PremiumMoney = Label("premium", top);
		Btn("button_shop_premium", top, gc.ShowShopPremium);
		m.Fuel = Label("fuel", top);
		// The fuel timer writes its countdown into the label the main window shows as FuelTime.
		m.FuelTime = fuelTimer.TimerText = Label("fuel_time", top);
		Btn("button_shop_fuel", top, gc.ShowShopFuel);
		Btn("button_settings", top, gc.ShowSettings);
		m.CardWarning = Img("card_warning", Btn("button_cards", top, gc.ShowCards));

		GameObject left = Ui("main_left", main);
		m.GeneralWindow = Ui("main_left_inner", left);
		m.GeneralText = Typed("general_text", m.GeneralWindow).gameObject;
		// The mission details start hidden, while the general text beside them starts visible.
		m.GeneralTextMission = Ui("general_text_mission", m.GeneralWindow, false);
		m.GeneralMissionHead = Label("mission_head", m.GeneralTextMission);
		m.GeneralMissionText = Typed("mission_name", m.GeneralTextMission);
		m.GeneralStateHead = Label("state_head", m.GeneralTextMission);
		m.GeneralStateText = Typed("state_text", m.GeneralTextMission);
		m.GeneraTaskHead = Label("task_head", m.GeneralTextMission);
		m.GeneraTaskText = Typed("task_text", m.GeneralTextMission);
		// ButtonBack and BackButton are one button, and it calls gc.Back.
		m.ButtonBack = m.BackButton = Btn("button_back", Ui("main_left_bottom", left), gc.Back);

		m.ButtonNext = Btn("button_next", main, gc.Next);
		// Texts read through Localizator are fixed when the scene is built. The price label shows
		// the fuel a start costs, Constants.fuelToStart.
		m.ButtonNextText = Label("button_next_text", m.ButtonNext, Localizator.s("button_next")).gameObject;
		m.ButtonNextIcon = Img("button_next_icon", m.ButtonNext).gameObject;
		m.ButtonNextPrice = Label("button_next_price", m.ButtonNext, Constants.fuelToStart.ToString()).gameObject;
		m.ButtonNextArrow = Img("button_next_arrow", m.ButtonNext).gameObject;
		// The floating window and the debug text are created hidden.
		m.FloatWindow = Ui("float_window", main, false);
		m.FloatWindowTime = Label("float_window_time", m.FloatWindow);
		m.DebugText = Label("debug_text", main, "", false);

		GameObject highlight = Ui("tutorial_highlight", main, false);
		// The highlight starts inactive, and GameController keeps its TutorialHighlight in
		// gc.tutorial.
		gc.tutorial = highlight.AddComponent<TutorialHighlight>();
		gc.tutorial.bg = Img("highlight_bg", highlight);
		gc.tutorial.hint = Label("highlight_hint", highlight);

		GameObject hangar = Ui("StageHangar", main);
		m.StageHangarController = hangar.AddComponent<StageHangarController>();
		// hangar_inner is left empty, with a vertical layout for whatever rows are placed in it.
		Ui("hangar_inner", hangar).AddComponent<VerticalLayoutGroup>();
		GameObject inventory = Ui("hangar_inventory", hangar);
		HungarInventoryPanel panel = inventory.AddComponent<HungarInventoryPanel>();
		panel.FieldsParent = inventory.transform;
		panel.NormalColor = Color.white;
		panel.WarningColor = Color.red;
		panel.WeaponIcons = new Sprite[WeaponList.GetCount()];
		// There is one inventory cell per WeaponList item, named inventory_field0 upward, so the
		// current list of eight weapons gives eight cells.
		for (int i = 0; i < panel.WeaponIcons.Length; i++)
		{
			GameObject cell = Ui("inventory_field" + i, inventory);
			HungarInventoryField field = cell.AddComponent<HungarInventoryField>();
			field.Icon = Img("inventory_icon", cell);
			field.AmmoCount = Label("inventory_ammo", cell);
		}

		GameObject weapon = Ui("StageWeapon", main);
		StageWeaponController weapons = weapon.AddComponent<StageWeaponController>();
		GameObject scroll = Ui("weapon_scroll", weapon);
		scroll.AddComponent<ScrollRect>();
		Ui("weapon_inner", scroll).AddComponent<VerticalLayoutGroup>();
		GameObject bought = Ui("weapon_bought", weapon);
		// The bought-weapon counter gets a fixed 300 by 120 size.
		bought.GetComponent<RectTransform>().sizeDelta = new Vector2(300f, 120f);
		weapons.WeaponShopBuyedCounter = bought.AddComponent<WeaponShopBuyedCounter>();
		// The counter is given the hangar's inventory panel built above.
		weapons.WeaponShopBuyedCounter.HungarInventoryPanel = panel;
		weapons.WeaponShopBuyedCounter.Icon = Img("weapon_bought_icon", bought);
		weapons.WeaponShopBuyedCounter.Counter = Label("weapon_bought_count", bought);

		GameObject mission = Ui("StageMission", main);
		StageMissionController missions = mission.AddComponent<StageMissionController>();
		// Mission buttons are named from mission1 upward, one-based like the localization keys,
		// and have no listener.
		for (int i = 1; i <= Constants.missionScenes.Length; i++)
			Btn("mission" + i, mission, null);
		Label("button_angar_text", Btn("button_angar", mission, () => gc.ShowStage(0)), Localizator.s("head_hangar"));
		m.StartButton = Btn("button_start", mission, () => gc.ShowStage(3));
		m.StartButtonText = Label("button_start_text", m.StartButton, Localizator.s("button_start"));

		GameObject tutor = Ui("Tutor", null);
		gc.tutor = tutor.AddComponent<TutorController>();
		// The saved step is read in Start; until then the menu opened from a mission is not held in the tutorial.
		gc.tutor.currentTutor = gc.tutor.maxTutor;
		Img("bg", tutor);
		Img("tutor_frame", tutor);

		gifts.giftWindow = Ui("GiftWindow", null, false);
		Img("gift_popup_frame_inner_img", gifts.giftWindow);
		Label("gift_popup_frame_inner_text", gifts.giftWindow);
		// Each GiftList item gets a day label and an arrow, numbered from 1, and a matching empty
		// slot in giftSprites.
		int days = GiftList.items.Length;
		gifts.giftSprites = new Sprite[days];
		gifts.days = new Text[days];
		gifts.arrows = new Image[days];
		for (int i = 0; i < days; i++)
		{
			gifts.days[i] = Label("gift_day" + (i + 1), gifts.giftWindow);
			gifts.arrows[i] = Img("gift_arrow" + (i + 1), gifts.giftWindow);
		}
		Btn("button_gift_get", gifts.giftWindow, gifts.GetGiftButton);
		Btn("button_gift_close", gifts.giftWindow, gifts.CloseGiftWindow);

		gc.rateWindow = Ui("RateWindow", null, false);
		// This text is set literally rather than through Localizator.
		Label("rate_text", gc.rateWindow, "Like the game? Rate it and get 200 coins!");
		Btn("button_rate_now", gc.rateWindow, gc.RateNow);
		Btn("button_rate_close", gc.rateWindow, gc.CloseRate);

		// The menu's camera orbits a plain object where the drone on show would stand.
		GameObject showcase = new GameObject("drone_showcase");
		GameObject menuCamera = new GameObject("MenuCamera");
		menuCamera.AddComponent<Camera>();
		menuCamera.transform.position = new Vector3(0f, 3f, -10f);
		// CameraRot is aimed at the empty showcase object.
		menuCamera.AddComponent<CameraRot>().selectTargetObject = showcase.transform;

		// These lists are filled last, after every window and stage exists. The stage order,
		// hangar, weapon and mission, matches the ShowStage indexes 0, 1 and 2 used by the top
		// buttons.
		windows.windows = new IWindow[] { startWindow, m };
		windows.stages = new IWindow[] { m.StageHangarController, weapons, missions };
	}

	static GameObject Solid(string name, Vector3 pos, Vector3 size)
	{
		GameObject go = new GameObject(name);
		go.transform.position = pos;
		// The collider is solid here. VechicleController.Start later turns a vehicle's collider
		// into a trigger.
		go.AddComponent<BoxCollider>().size = size;
		return go;
	}

	static GameObject Building(string name, Vector3 pos, Vector3 size, bool enemy, long price)
	{
		GameObject go = Solid(name, pos, size);
		BuildingController b = go.AddComponent<BuildingController>();
		b.isEnemy = enemy;
		b.price = price;
		return go;
	}

	static GameObject Tower(string name, Vector3 pos)
	{
		// A tower is an enemy building worth 50, 6 by 12 by 6 in size. Its gun point sits 7 above
		// the centre and its targets list is empty.
		GameObject go = Building(name, pos, new Vector3(6f, 12f, 6f), true, 50);
		GameObject gun = new GameObject("gunPosition");
		gun.transform.SetParent(go.transform, false);
		gun.transform.localPosition = new Vector3(0f, 7f, 0f);
		MachineGunTower tower = go.AddComponent<MachineGunTower>();
		tower.gunPosition = gun.transform;
		tower.targets = new GameObject[0];
		return go;
	}

	static GameObject Vehicle(string name, Vector3 pos, Vector3 size, float speed, long price)
	{
		GameObject go = Solid(name, pos, size);
		// Because the BoxCollider is added here, VechicleController.Start reuses it and only sets
		// isTrigger.
		VechicleController v = go.AddComponent<VechicleController>();
		v.isEnemy = true;
		v.speed = speed;
		v.price = price;
		return go;
	}

	/// <summary>
	/// A mission: the drone starts at (0, 20, 0) heading +z; its targets lie ahead, 100-250 units away, low enough to fly over
	/// and high enough for the auto target (20 units around the flight line).
	/// </summary>
	static void BuildMission(int level)
	{
		MeshCollider terrain = new GameObject("Terrain").AddComponent<MeshCollider>();
		GameObject area = new GameObject("GameArea");
		BoxCollider bounds = area.AddComponent<BoxCollider>();
		bounds.isTrigger = true;
		// The area is centred on the origin, so from the start point it reaches 1000 units each
		// way across and 300 up and down.
		bounds.size = new Vector3(2000f, 600f, 2000f);
		GameObject start = new GameObject("StartPosition");
		start.transform.position = new Vector3(0f, 20f, 0f);

		GameObject world = new GameObject("WorldManager");
		WorldManager wm = world.AddComponent<WorldManager>();
		wm.startPosition = start.transform;
		wm.terrainCollider = terrain;
		wm.gameAreaColliderController = area.AddComponent<GameAreaColliderController>();
		wm.mission = Mission.Destroy;
		// The lists start empty so that each case only adds to them, and a level with no towers
		// ends up with no objectives.
		wm.targets = new List<GameObject>();
		wm.friends = new List<GameObject>();
		wm.cards = new List<GameObject>();
		wm.objectives = new List<string>();
		wm.objectivesCount = new List<int>();
		wm.objectivesCompletedCount = new List<int>();
		// Water whose waves drift with the wind (w of _WaveAndDistance).
		Renderer water = new GameObject("Water").AddComponent<Renderer>();
		water.material.SetVector("_WaveAndDistance", new Vector4(0f, 0f, 1f, 1f));
		water.gameObject.AddComponent<WaveAnimator>();

		// Houses are 16 high and placed at y 8, so their base sits at y 0.
		Vector3 house = new Vector3(10f, 16f, 10f);
		// A level outside 0 to 5 builds only the shared objects, with no targets and no
		// objectives.
		switch (level)
		{
			case 0:
				wm.targets.Add(Building("training_target1", new Vector3(0f, 8f, 100f), house, true, 100));
				wm.targets.Add(Building("training_target2", new Vector3(0f, 8f, 150f), house, true, 100));
				// The arrow list is a copy of the targets, so later changes to wm.targets leave it
				// as it is.
				world.AddComponent<Tutorial01Contoller>().tutorialList = new List<GameObject>(wm.targets);
				break;
			case 1:
				wm.targets.Add(Building("city_target", new Vector3(0f, 8f, 120f), new Vector3(20f, 16f, 20f), true, 300));
				wm.friends.Add(Building("city_hall", new Vector3(-60f, 8f, 140f), house, false, 0));
				Tower("tower1", new Vector3(30f, 6f, 200f));
				break;
			case 2:
				for (int i = -1; i <= 1; i++)
					wm.targets.Add(Building("oil_tank" + (i + 2), new Vector3(25f * i, 5f, 150f), new Vector3(15f, 10f, 15f), true, 150));
				Tower("tower1", new Vector3(0f, 6f, 240f));
				break;
			case 3:
				// The car has no rotation, so it drives along +z, away from the drone, at 4 units
				// a second, which is 120 units in 30 seconds.
				wm.targets.Add(Vehicle("general_car", new Vector3(0f, 2f, 150f), new Vector3(4f, 3f, 8f), 4f, 400));
				Tower("tower1", new Vector3(-30f, 6f, 180f));
				break;
			case 4:
				// The helicopters hover at y 40, twice the drone's starting height, and drift
				// forward at 2 units a second.
				wm.targets.Add(Vehicle("helicopter1", new Vector3(-20f, 40f, 150f), new Vector3(8f, 4f, 8f), 2f, 250));
				wm.targets.Add(Vehicle("helicopter2", new Vector3(20f, 40f, 200f), new Vector3(8f, 4f, 8f), 2f, 250));
				Tower("tower1", new Vector3(0f, 6f, 250f));
				break;
			case 5:
				wm.mission = Mission.DestroyBeforeArea;
				GameObject zone = new GameObject("mission_zone");
				// The zone spans z 680 to 720. At 5 units a second, truck2's front at z 235
				// reaches it after 89 seconds, and truck1's front at z 205 after 95 seconds.
				zone.transform.position = new Vector3(0f, 5f, 700f);
				BoxCollider zoneBox = zone.AddComponent<BoxCollider>();
				zoneBox.isTrigger = true;
				zoneBox.size = new Vector3(200f, 40f, 40f);
				wm.missionZoneCollider = zone.AddComponent<MissionAreaCollider>();
				wm.targets.Add(Vehicle("truck1", new Vector3(0f, 2f, 200f), new Vector3(4f, 4f, 10f), 5f, 200));
				wm.targets.Add(Vehicle("truck2", new Vector3(0f, 2f, 230f), new Vector3(4f, 4f, 10f), 5f, 200));
				break;
		}

		// The towers, never targets, are the mission's objective, counted by the name they share.
		int towers = Object.FindObjectsOfType<MachineGunTower>().Length;
		// In level 1 this adds one objective, "tower", with a count of 1 and 0 done. Levels 0 and
		// 5 have no towers, so they add none.
		if (towers > 0)
		{
			wm.objectives.Add("tower");
			wm.objectivesCount.Add(towers);
			wm.objectivesCompletedCount.Add(0);
		}
	}
}

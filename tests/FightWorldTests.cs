/*
 * Loads mission scenes and acts on their objects directly: hits buildings, fires bullets through
 * BulletsManager, drops bombs, EMPs and air-strike markers, and moves trucks and the drone. It
 * then steps the engine and checks health, bonuses, mission results and saved progress. The
 * constructor resets the engine and a prefs file of its own before each test, and a test may call
 * Mission twice to see what the first run saved.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Projectiles, effects, mission zone and pickups in mission scenes as the start lays them out.
/// </summary>
[Collection("engine")]
public class FightWorldTests
{
	public FightWorldTests()
	{
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "fight-world-tests-prefs.txt");
		PlayerPrefs.DeleteAll();
		Debug.enabled = false;
		Engine.Reset();
		Scenes.Register();
	}

	static WorldManager Mission(int level)
	{
		Constants.currentScene = level;
		SceneManager.LoadScene(Constants.missionScenes[level]);
		Engine.Run(0.1f);
		// A tenth of a second must be enough for WorldManager to report ready.
		Assert.True(WorldManager.IsReady());
		return WorldManager.instance;
	}

	static BuildingController Building(string name)
	{
		return GameObject.Find(name).GetComponent<BuildingController>();
	}

	static BulletController Shot(WorldManager wm, Vector3 from, float damage)
	{
		wm.GetComponent<BulletsManager>().Shot(from, Vector3.forward, damage, 9);
		// Layer 9 marks this shot; Single fails if no bullet or more than one is on it.
		return Object.FindObjectsOfType<BulletController>().Single(b => b.gameObject.layer == 9);
	}

	[Fact]
	public void TowerObjectiveGivesItsGoldenWingsOnceAndIsSaved()
	{
		WorldManager wm = Mission(1);
		FightUIController ui = (FightUIController)wm.fightUI;
		Assert.Equal("Towers 0/1\n", ui.objectivesText.text);
		Building("tower1").Hit(100f);
		Engine.Frame();
		Assert.Equal("Towers 1/1\n", ui.objectivesText.text);
		// The first completion shows this message and pays 50 in golden wings.
		Assert.Equal("Objective complete", ui.messageText.text);
		Assert.Equal(50, wm.bonuses.GetBonus(BonusesManager.MissionBonus.GOLDENWINGS).money);
		Building("city_target").Hit(100f);
		Engine.Run(2.5f);
		Assert.True(ui.winPanel.activeSelf);
		// Saved as 1 for mission 1, objective 0.
		Assert.Equal(1, MissionList.GetObjectiveComplete(1, 0));

		wm = Mission(1);
		Building("tower1").Hit(100f);
		Engine.Frame();
		// Already saved, the objective shows its count and pays nothing.
		Assert.Equal("Towers 1/1", ((FightUIController)wm.fightUI).messageText.text);
		Assert.Equal(0, wm.bonuses.GetBonus(BonusesManager.MissionBonus.GOLDENWINGS).money);
	}

	[Fact]
	public void WaterWavesDriftWithTheWind()
	{
		Mission(0);
		Material water = GameObject.Find("Water").GetComponent<Renderer>().material;
		Engine.Run(1f);
		Vector4 wave = water.GetVector("_WaveAndDistance");
		Assert.True(wave.x > 0f && wave.y < 0f, "wave " + wave);
	}

	[Fact]
	public void BulletsLowerHealthAndTheLastOneDestroysTheTargetForItsBonus()
	{
		WorldManager wm = Mission(1);
		BuildingController target = Building("city_target");

		BulletController flying = Shot(wm, new Vector3(0, 8, 60), 4);
		Engine.Run(0.5f);
		// One hit of 4 left 1 health, and the bullet went inactive on impact.
		Assert.Equal(1, target.health);
		Assert.False(flying.gameObject.activeSelf);

		BulletController bullet = Shot(wm, new Vector3(0, 8, 100), 4);
		// The trigger message is sent by hand so the hit does not hang on flight time.
		target.SendMessage("OnTriggerEnter", bullet.GetComponent<Collider>());
		Engine.Frame();
		// Compared with == null, as Unity objects report null once destroyed.
		Assert.True(target == null);
		Assert.Equal(300, wm.bonuses.GetBonus(BonusesManager.MissionBonus.TARGETDESTROYED).money);
		Assert.Equal(1, PlayerInfo.Get(PlayerInfo.Param.DestroyedTotal));
	}

	[Fact]
	public void BombAndAirStrikeDamageOnlyWhatIsInTheirRadius()
	{
		WorldManager wm = Mission(2);
		BuildingController[] tanks = { Building("oil_tank1"), Building("oil_tank2"), Building("oil_tank3") };
		foreach (BuildingController tank in tanks)
			tank.health = 1000;

		wm.MakeBomb(new Vector3(-25, 30, 150));
		Engine.Run(3);
		// Damage differs by tank: the first loses 50 to 100, the second 1 to 50, the third
		// nothing.
		Assert.InRange(tanks[0].health, 900, 950);
		Assert.InRange(tanks[1].health, 950, 999);
		Assert.Equal(1000, tanks[2].health);

		tanks[0].health = tanks[1].health = 1000;
		// The marker, fired down, calls in an air strike that hits only the first tank; marker and
		// strike are gone afterwards.
		wm.ShotMarker(new Vector3(-100, 5, 100), Vector3.down);
		Engine.Run(0.5f);
		MarkerController marker = Object.FindObjectOfType<MarkerController>();
		Assert.NotNull(Object.FindObjectOfType<AirStrikeController>());
		Engine.Run(2.5f);
		Assert.InRange(tanks[0].health, 900, 999);
		Assert.Equal(1000, tanks[1].health);
		Assert.Equal(1000, tanks[2].health);
		Assert.False(marker.gameObject.activeSelf);
		Assert.Null(Object.FindObjectOfType<AirStrikeController>());
	}

	[Fact]
	public void EmpSilencesATower()
	{
		WorldManager wm = Mission(1);
		wm.GetDrone().SetPosition(new Vector3(30, 20, 150));
		wm.GetDrone().OnMissionAreaLeaved();
		Engine.Run(1);
		// Layer 10 carries the tower's shots here, so a bullet on it means the tower is firing.
		Assert.Contains(Object.FindObjectsOfType<BulletController>(), b => b.gameObject.layer == 10);

		wm.MakeEMP(new Vector3(30, 5, 200));
		Engine.Run(4);
		Assert.True(Building("tower1").isDisabled);
		Assert.DoesNotContain(Object.FindObjectsOfType<BulletController>(), b => b.gameObject.layer == 10);
	}

	[Fact]
	public void DestroyBeforeAreaFailsWhenATargetEntersTheZone()
	{
		WorldManager wm = Mission(5);
		Assert.Equal(MissionResult.NotComplete, wm.missionController.CheckMission());
		// z 690 lies inside the zone the targets must not reach.
		GameObject.Find("truck1").transform.position = new Vector3(0, 2, 690);
		Engine.Frame();
		Assert.Equal(MissionResult.Fail, wm.missionController.CheckMission());
	}

	[Fact]
	public void APickedCardIsStored()
	{
		WorldManager wm = Mission(2);
		Building("oil_tank1").Hit(100);
		Engine.Frame();
		AddCard card = Object.FindObjectOfType<AddCard>();
		// Cleared so only the pickup can set it.
		CardsList.NewCard = false;

		// Putting the drone on the dropped card picks it up within a tenth of a second.
		wm.GetDrone().SetPosition(card.transform.position);
		Engine.Run(0.1f);
		Assert.True(card == null);
		Assert.True(CardsList.NewCard);
		Assert.Equal(1, CardsList.GetFoundCards());
	}
}

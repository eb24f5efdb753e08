/*
 * Loads a mission scene through Fly, then drives the drone and the fight UI by setting Input axes
 * and acceleration, tapping named buttons and stepping the engine. Fly resets the engine and a
 * prefs file of its own each time and caches WorldManager.instance and its fight UI, so a test
 * that calls Fly again works with the new scene's objects.
 */
using System.IO;
using System.Linq;
using CnControls;
using Dordevel;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Constants;

/// <summary>
/// The drone, its controls and the fight UI in mission scenes as the start lays them out.
/// </summary>
[Collection("engine")]
public class DroneUiTests
{
	/// <summary>
	/// Set by Fly; a scene reload leaves it on the old WorldManager, which the restart test
	/// compares against.
	/// </summary>
	WorldManager world;
	FightUIController ui;

	void Fly(int level, bool joystick = false)
	{
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "drone-ui-tests-prefs.txt");
		PlayerPrefs.DeleteAll();
		// accel 1 selects tilt steering, 0 the joystick.
		PlayerPrefs.SetInt("accel", joystick ? 0 : 1);
		Debug.enabled = false;
		Engine.Reset();
		Scenes.Register();
		Constants.currentScene = level;
		// As the menu's start button does.
		WindowsManager.currentWindow = Window.Game;
		SceneManager.LoadScene(missionScenes[level]);
		// A tenth of a second lets the scene's start code build the drone, camera and UI.
		Engine.Run(0.1f);
		world = WorldManager.instance;
		ui = (FightUIController)world.fightUI;
	}

	static void Tap(string name)
	{
		// The name labels the failure when Engine.Tap returns false.
		Assert.True(Engine.Tap(GameObject.Find(name)), name);
	}

	[Fact]
	public void StartCreatesDroneCameraAndUiAndLabelsTargets()
	{
		Fly(1);
		Assert.IsType<DroneController>(world.GetDrone());
		Assert.IsType<DroneCameraController>(world.droneCamera);
		Assert.True(Vector3.Distance(new Vector3(0f, 20f, 0f), world.drone.GetPosition()) < 2f);
		Assert.Equal(100f, world.drone.GetParam(DroneParam.Health));
		Assert.Equal(2f, world.droneCamera.GetCamera().depth);
		foreach (GameObject target in world.targets.Concat(world.friends))
			Assert.NotNull(target.transform.FindChild("TargetLabel(Clone)"));
		Assert.Equal("100%", ui.healthText.text);
	}

	[Fact]
	public void JoystickTurnsAndMovesTheDrone()
	{
		Fly(1, true);
		// With joystick steering the tilt control's object is hidden.
		Assert.False(ui.GetAccel().gameObject.activeSelf);
		Input.SetAxis("Horizontal", 1f);
		Input.SetAxis("Vertical", 1f);
		Engine.Run(1f);
		// The joystick feeds the virtual axes, vertical inverted by default.
		Assert.Equal(1f, CnInputManager.GetAxis("Horizontal"));
		Assert.Equal(-1f, CnInputManager.GetAxis("Vertical"));
		Vector3 forward = world.drone.GetForward();
		Assert.True(forward.x > 0.1f || forward.x < -0.1f, "turned " + forward);
		Assert.True(world.drone.GetDistance() > 5f);
		Assert.True((world.drone.GetPosition() - new Vector3(0f, 20f, 0f)).magnitude > 5f);
		// Input axes are static, so they are zeroed for the tests that follow.
		Input.SetAxis("Horizontal", 0f);
		Input.SetAxis("Vertical", 0f);
	}

	[Fact]
	public void TiltTurnsTheDrone()
	{
		Fly(1);
		Input.acceleration = new Vector3(0.5f, 0f, 0f);
		Engine.Run(1f);
		// A tilt of 0.5 on x already gives the full axis value of 1.
		Assert.Equal(1f, CnInputManager.GetAxis("Horizontal"));
		Assert.True(world.drone.GetForward().x > 0.1f, "turned " + world.drone.GetForward());
	}

	[Fact]
	public void CameraButtonCyclesTheDroneCameras()
	{
		Fly(1);
		Assert.Equal(DroneCameraController.CamType.Main, world.droneCamera.GetCurrentCam());
		Tap("camera");
		// Taps go Main, Front, a view where every camera has depth 1, then Main again: three views
		// in turn.
		Assert.Equal(DroneCameraController.CamType.Front, world.droneCamera.GetCurrentCam());
		Assert.Equal(0f, world.droneCamera.GetCamera().depth);
		Tap("camera");
		Assert.Equal(1f, world.droneCamera.GetCamera().depth);
		Assert.All(Object.FindObjectsOfType<Camera>(), c => Assert.Equal(1f, c.depth));
		Tap("camera");
		Assert.Equal(DroneCameraController.CamType.Main, world.droneCamera.GetCurrentCam());
	}

	[Fact]
	public void RestartWithARewardedVideoReloadsTheMission()
	{
		Fly(1);
		// The plugin flag is shared, so finally clears it even when a tap fails.
		DordevelLocator.getPlugin().IsRewardedVideoLoaded = true;
		try
		{
			Tap("pause");
			Tap("button_restart");
			Engine.Run(0.2f);
		}
		finally
		{
			DordevelLocator.getPlugin().IsRewardedVideoLoaded = false;
		}
		Assert.Equal(missionScenes[1], SceneManager.GetActiveScene().name);
		Assert.NotSame(world, WorldManager.instance);
		Assert.True(WorldManager.IsReady());
		Assert.True(WorldManager.restartHealthBonus);
		// Restarting from the pause window leaves game time running again.
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void FireSpendsExplosiveAmmoUntilNoneIsLeftAndStops()
	{
		Fly(2);
		// Adding the difference leaves exactly 3 rounds; ReadAmmo makes the UI take the new count.
		PlayerInfo.AddWeaponAmmo(Weapons.Explosive, 3 - PlayerInfo.GetWeaponAmmo(Weapons.Explosive, false));
		ui.ReadAmmo();
		ui.SetWeapon(Weapons.Explosive);
		world.drone.SetRotation(new Vector3(0f, 180f, 0f));
		Tap("fire_spec");
		Engine.Run(2f);
		Assert.Equal(0, ui.GetAmmo()[(int)Weapons.Explosive]);
		Assert.Equal(0, PlayerInfo.GetWeaponAmmo(Weapons.Explosive, false));
		// Three more seconds let the explosive rounds already fired end.
		Engine.Run(3f);
		Assert.DoesNotContain(Object.FindObjectsOfType<BulletController>(), b => b.isExplosive);
	}

	[Fact]
	public void TowerBulletsLowerHealthAndCrashTheDroneAtZero()
	{
		Fly(1);
		MachineGunTower tower = Object.FindObjectOfType<MachineGunTower>();
		// Equal min and max pin each hit at 30.
		tower.minDamage = tower.maxDamage = 30f;
		IDrone drone = world.drone;
		drone.OnMissionAreaLeaved();
		// 20 units above the tower and 60 behind it on z.
		drone.SetPosition(tower.transform.position + new Vector3(0f, 20f, -60f));
		Engine.Run(0.5f);
		Assert.InRange(drone.GetParam(DroneParam.Health), 1f, 99f);
		Engine.Run(2f);
		Assert.Equal(0f, drone.GetParam(DroneParam.Health));
		// GetDrone gives null once the drone is down, while the reference kept from before still
		// reads its inactive object.
		Assert.Null(world.GetDrone());
		Assert.False(drone.gameObject.activeSelf);
		Assert.Equal("0%", ui.healthText.text);
	}

	[Fact]
	public void DestroyingTheLastTargetCompletesTheMissionAndCreditsTheBonuses()
	{
		Fly(1);
		float money = PlayerInfo.Get(PlayerInfo.Param.Money, false);
		Tap("fire");
		Engine.Run(6f);
		Assert.True(ui.winPanel.activeSelf);
		Assert.Equal(MissionList.MissionState.Completed, MissionList.GetState(1));
		// The 50 explosive rounds left, a full $30 pack, are paid back.
		Assert.Equal(330, world.bonuses.result);
		Assert.Equal(money + world.bonuses.result, PlayerInfo.Get(PlayerInfo.Param.Money, false));
		Assert.Equal("+" + world.bonuses.result, ui.winMoney.text);
		// Each bonus line reads money / premium; targets +300 and golden wings +30 already add up
		// to the 330.
		Assert.StartsWith("Targets destroyed: +300 / +0\nGolden wings: +30 / +" + world.bonuses.resultPremium + "\n", ui.winBonuses.text);
		Tap("win_hangar");
		// One frame is enough for the hangar button to load the UI scene.
		Engine.Frame();
		Assert.Equal("UI", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void PausingStopsGameTime()
	{
		Fly(1);
		Tap("pause");
		float time = Time.time;
		Vector3 pos = world.drone.GetPosition();
		Engine.Run(1f);
		Assert.Equal(0f, Time.timeScale);
		// Engine.Run still steps frames, but with timeScale 0 neither Time.time nor the drone
		// moves.
		Assert.Equal(time, Time.time);
		Assert.Equal(pos, world.drone.GetPosition());
		// Hiding the pause window sets timeScale back to 1.
		WindowPauseController.HideInstance();
		Engine.Run(1f);
		Assert.Equal(1f, Time.timeScale);
		Assert.NotEqual(pos, world.drone.GetPosition());

		// The next fight's pause window is made anew, and the game still stops.
		Fly(2);
		Tap("pause");
		Assert.Equal(0f, Time.timeScale);
	}
}

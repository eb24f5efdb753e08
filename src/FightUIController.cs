/*
 * Runs the fight HUD: it binds the drone to the joystick and fire buttons, keeps the ammo count of
 * every weapon, and shows health, the current weapon's ammo and the mission objectives. SetDrone
 * must come first, because it stores the drone and fills the ammo array that the other methods
 * read. Spending ammo lowers both this array and the stored ammo in PlayerInfo. The win and fail
 * panels both disable the controls first, which also stops any fire still running.
 */
using UnityEngine;
using UnityEngine.UI;
using CnControls;
using static Constants;

/// <summary>
/// The fight HUD. Fire buttons are taps: "fire" toggles the machine gun; "fire_spec" fires the
/// current weapon once, or for Explosive toggles its continuous fire.
/// </summary>
public class FightUIController : IFightUI
{
    public RadarController radar;
    public SimpleJoystick joystick;
    public AccelerometerControl accel;
    public GameObject controls;
    public GameObject fire;
    public Text healthText;
    public Text weaponText;
    public Text objectivesText;
    public Text messageText;
    public TutorialHighlight tutorial;
    public GameObject winPanel;
    public Text winBonuses;
    public Text winMoney;
    public Text winPremium;
    public GameObject failPanel;

    /// <summary>
    /// Static so that a restart without resetAmmo keeps the ammo of the run before.
    /// </summary>
    static int[] ammo;

    IDrone drone;
    /// <summary>
    /// Starts at None, which SetDrone's SwitchWeapon moves to the first weapon that has ammo.
    /// </summary>
    Weapons currentWeapon = Weapons.None;
    bool firing;
    bool firingSpec;

    public override void SetDrone(IDrone drone)
    {
        this.drone = drone;
        drone.SetJoystick(this);
        ReadAmmo();
        SwitchWeapon(false);
        UpdateUI();
    }

    public override void SetControlEnabled(bool isEnabled)
    {
        controls.SetActive(isEnabled);
        if (!isEnabled)
        {
            // Hidden buttons cannot be tapped again, so any fire they started stops here.
            drone.GetMachineGun().OnFireUp();
            // Only Explosive fires continuously, so it is the only special weapon that needs
            // releasing.
            drone.GetMachineGun().OnFireUpSpec(Weapons.Explosive);
            firing = firingSpec = false;
        }
    }

    public override SimpleJoystick GetJoystick()
    {
        return joystick;
    }

    public override AccelerometerControl GetAccel()
    {
        return accel;
    }

    public override GameObject GetFire()
    {
        return fire;
    }

    public override void UpdateUI()
    {
        // Health as a rounded percentage: 45 of 60 shows "75%".
        healthText.text = Mathf.RoundToInt(drone.GetParam(DroneParam.Health) / drone.GetParam(DroneParam.MaxHealth) * 100) + "%";
        int item = System.Array.FindIndex(WeaponList.items, i => i.currentWeapon == currentWeapon);
        weaponText.text = WeaponList.GetName(item) + " " + ammo[(int)currentWeapon];

        WorldManager world = WorldManager.instance;
        string objectives = "";
        for (int i = 0; i < world.objectives.Count; i++)
        {
            // One line per objective, as its text, then done/total, e.g. "2/5".
            objectives += MissionList.GetObjective(Constants.currentScene, i) + " " + world.objectivesCompletedCount[i] + "/" + world.objectivesCount[i] + "\n";
        }
        objectivesText.text = objectives;
    }

    public override bool SpendAmmo(Weapons ofType, int cnt = 1)
    {
        // With too little ammo nothing is spent and false comes back, so the caller must not fire.
        if (ammo[(int)ofType] < cnt)
        {
            return false;
        }
        ammo[(int)ofType] -= cnt;
        // The stored ammo drops along with the local count, so ammo spent stays spent outside the
        // fight.
        PlayerInfo.AddWeaponAmmo(ofType, -cnt);
        UpdateUI();
        return true;
    }

    public override int[] GetAmmo()
    {
        return ammo;
    }

    public override void ReadAmmo()
    {
        // Reloaded from PlayerInfo on the first fight or when resetAmmo is set; otherwise the
        // counts left from the run before stay.
        if (WorldManager.resetAmmo || ammo == null)
        {
            ammo = new int[System.Enum.GetNames(typeof(Weapons)).Length];
            for (int i = 0; i < ammo.Length; i++)
            {
                ammo[i] = PlayerInfo.GetWeaponAmmo((Weapons)i, false);
            }
        }
    }

    public override Vector2 GetScreenPosition(Vector3 pos)
    {
        // The Vector3 from the camera is cut to x and y, dropping its depth.
        return WorldManager.instance.droneCamera.GetCamera().WorldToScreenPoint(pos);
    }

    public override void AddLabel(GameObject target, bool isEnemy = true, bool isCard = false, bool autotarget = false)
    {
        GameObject label = Instantiate(Resources.Load("UI/TargetLabel")) as GameObject;
        // Passing false keeps the label's local layout, so it sits relative to the target and
        // moves with it.
        label.transform.SetParent(target.transform, false);
        radar.AddTarget(target.transform, isEnemy, isCard, autotarget);
    }

    public override void ShowMissionComplete()
    {
        BonusesManager bonuses = WorldManager.instance.bonuses;
        bonuses.AddBonuses();
        bonuses.SetUserBonuses();
        string list = "";
        foreach (BonusesManager.MissionBonus type in bonuses.GetActiveBonuses())
        {
            BonusesManager.BonusValue bonus = bonuses.GetBonus(type);
            list += Localizator.s("bonus_" + type.ToString().ToLower()) + ": +" + bonus.money + " / +" + bonus.premium + "\n";
        }
        winBonuses.text = list;
        winMoney.text = "+" + bonuses.result;
        winPremium.text = "+" + bonuses.resultPremium;
        // Controls are disabled before the panel appears, so firing stops under the win screen.
        SetControlEnabled(false);
        winPanel.SetActive(true);
    }

    public override void ShowMissionFail()
    {
        SetControlEnabled(false);
        failPanel.SetActive(true);
    }

    public override TutorialHighlight GetTutorial()
    {
        return tutorial;
    }

    /// <summary>
    /// Steps to the next (or, back, the previous) weapon that has ammo; None is never chosen.
    /// </summary>
    public override void SwitchWeapon(bool back)
    {
        int count = ammo.Length;
        for (int i = 1; i < count; i++)
        {
            // Adding count - i steps backward without going negative: with count 5 and current 3,
            // back with i = 1 gives (3 + 4) % 5 = 2, forward gives 4. Since i stops below count,
            // the current weapon itself is never checked, so it is kept when no other weapon has
            // ammo.
            int w = ((int)currentWeapon + (back ? count - i : i)) % count;
            if (w != (int)Weapons.None && ammo[w] > 0)
            {
                SetWeapon((Weapons)w);
                return;
            }
        }
    }

    public override void SetWeapon(Weapons w)
    {
        if (firingSpec)
        {
            // Must run while currentWeapon still names the old weapon, so the release goes to the
            // weapon that is firing.
            FireSpec();
        }
        currentWeapon = w;
        UpdateUI();
    }

    public override void SetMessage(string msg)
    {
        messageText.gameObject.SetActive(msg != null);
        messageText.text = msg;
    }

    /// <summary>
    /// Time stops once the window is up: a window made anew runs the close callback of the fight before.
    /// </summary>
    public override void PauseGame()
    {
        WindowPauseController.Show(ResumeGame);
        Time.timeScale = 0;
    }

    public override void ResumeGame()
    {
        Time.timeScale = 1;
    }

    public void Fire()
    {
        // The button toggles: the first tap starts the machine gun and the next tap stops it.
        firing = !firing;
        if (firing)
        {
            drone.GetMachineGun().OnFireDown();
        }
        else
        {
            drone.GetMachineGun().OnFireUp();
        }
    }

    public void FireSpec()
    {
        WeaponController gun = drone.GetMachineGun();
        if (firingSpec)
        {
            gun.OnFireUpSpec(currentWeapon);
            firingSpec = false;
        }
        else if (ammo[(int)currentWeapon] > 0)
        {
            GameObject target = WorldManager.instance.droneCamera.GetAutoTarget();
            // Without an auto-target null is passed, so the shot flies without a target to follow.
            gun.OnFireDownSpec(currentWeapon, target != null ? target.transform : null);
            // Only Explosive keeps firing until released (WeaponController.OnFireUpSpec).
            firingSpec = currentWeapon == Weapons.Explosive;
        }
    }

    public void GoHangar()
    {
        WorldManager.instance.GoHangar();
    }

    public void RestoreRestart()
    {
        WorldManager.instance.RestoreRestart();
    }

    public void ToggleCam()
    {
        WorldManager.instance.droneCamera.ToggleCam();
    }
}

/*
 * Abstract MonoBehaviour contract for the in-flight HUD. It binds to the drone and gives access to
 * the joystick, accelerometer and fire controls. It also tracks ammo per weapon, turns world
 * points into screen positions, attaches target labels, shows mission results, messages and the
 * tutorial, and pauses or resumes play.
 */
using UnityEngine;
using static Constants;

public abstract class IFightUI : MonoBehaviour
{
    public abstract void SetDrone(IDrone drone);

    public abstract void SetControlEnabled(bool isEnabled);

    public abstract CnControls.SimpleJoystick GetJoystick();

    public abstract CnControls.AccelerometerControl GetAccel();

    public abstract GameObject GetFire();

    public abstract void UpdateUI();

    /// <summary>
    /// WeaponController relies on the bool result: for explosive rounds, false stops continuous
    /// fire. cnt defaults to one round.
    /// </summary>
    public abstract bool SpendAmmo(Weapons ofType, int cnt = 1);

    public abstract int[] GetAmmo();

    public abstract Vector2 GetScreenPosition(Vector3 pos);

    public abstract void AddLabel(GameObject target, bool isEnemy = true, bool isCard = false, bool autotarget = false);

    public abstract void ShowMissionComplete();

    public abstract void ShowMissionFail();

    public abstract TutorialHighlight GetTutorial();

    public abstract void ReadAmmo();

    public abstract void SwitchWeapon(bool back);

    public abstract void SetWeapon(Weapons w);

    public abstract void SetMessage(string msg);

    public abstract void PauseGame();

    public abstract void ResumeGame();
}

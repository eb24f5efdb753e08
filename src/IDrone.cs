/*
 * Abstract MonoBehaviour contract for a drone: setup from a DroneInfo, position and rotation
 * access, joystick binding through the fight UI, the machine gun, damage and stat queries.
 * MachineGunTower and WeaponController reach the current drone through
 * WorldManager.instance.GetDrone() and call it through this type.
 */
using UnityEngine;

public abstract class IDrone : MonoBehaviour
{
    public abstract void InitDrone(DroneInfo droneInfo);

    public abstract void OnMissionAreaLeaved();

    public abstract void SetPosition(Vector3 position);

    public abstract Vector3 GetPosition();

    public abstract void SetRotation(Vector3 rotation);

    public abstract Vector3 GetRotation();

    public abstract Vector3 GetForward();

    public abstract void SetJoystick(IFightUI ui);

    public abstract void SetBullet();

    public abstract WeaponController GetMachineGun();

    public abstract float GetParam(DroneParam param);

    public abstract float MakeDamage(float damage);

    public abstract float GetDistance();

    public abstract float GetVelocity();

    public abstract float GetShotSpeed();
}

/*
 * Applies a DroneInfo's speed, health and reload to the drone, sums the distance it travels over
 * the physics steps, and answers the IDrone queries about its position, health, velocity and
 * machine gun. DronePhysics, WeaponController and Rigidbody are fetched from the same object in
 * Awake, so the methods that use them need Awake to have run first.
 */
using UnityEngine;

/// <summary>
/// The player's drone: takes the hangar upgrades and keeps health and the distance flown.
/// </summary>
public class DroneController : IDrone
{
    public Material DroneMaterial;
    public Color NormalColor = Color.white;
    public Color RedColor = Color.red;
    public Color GoldColor = Color.yellow;

    /// <summary>
    /// Stays between 0 and maxHealth once InitDrone has set both to the same value.
    /// </summary>
    float health;
    float maxHealth;
    float shotSpeed;
    float distance;
    Vector3 lastPosition;

    DronePhysics physics;
    WeaponController machineGun;
    Rigidbody rigidBody;

    void Awake()
    {
        physics = GetComponent<DronePhysics>();
        machineGun = GetComponent<WeaponController>();
        rigidBody = GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {
        // Adds the straight step between two physics updates, so distance is the length of the
        // path flown, not the gap from the start.
        distance += Vector3.Distance(lastPosition, transform.position);
        lastPosition = transform.position;
    }

    public override void InitDrone(DroneInfo droneInfo)
    {
        physics.Speed = droneInfo.speed;
        maxHealth = health = droneInfo.health;
        // The reload value is stored unchanged and handed out by GetShotSpeed.
        shotSpeed = droneInfo.reload;
    }

    public override void OnMissionAreaLeaved()
    {
        physics.SetMoving(false);
    }

    public override void SetPosition(Vector3 position)
    {
        transform.position = position;
        // lastPosition moves with the drone so the jump to the new position is not added to
        // distance.
        lastPosition = position;
    }

    public override Vector3 GetPosition()
    {
        return transform.position;
    }

    public override void SetRotation(Vector3 rotation)
    {
        transform.eulerAngles = rotation;
    }

    public override Vector3 GetRotation()
    {
        return transform.eulerAngles;
    }

    public override Vector3 GetForward()
    {
        return transform.forward;
    }

    public override void SetJoystick(IFightUI ui)
    {
        physics.joystick = ui.GetJoystick();
        machineGun.SetUI(ui);
    }

    /// <summary>
    /// Nothing in the game calls it; the machine gun needs no bullet setup.
    /// </summary>
    public override void SetBullet()
    {
    }

    public override WeaponController GetMachineGun()
    {
        return machineGun;
    }

    public override float GetParam(DroneParam param)
    {
        switch (param)
        {
            case DroneParam.Health:
                return health;
            case DroneParam.MaxHealth:
                return maxHealth;
        }
        // Only Health and MaxHealth have values; any other param reads as 0.
        return 0;
    }

    public override float MakeDamage(float damage)
    {
        // Clamped at 0: health 30 hit for 50 ends at 0, not -20, and the returned health lets the
        // caller check for 0.
        health = Mathf.Max(0, health - damage);
        return health;
    }

    public override float GetDistance()
    {
        return distance;
    }

    public override float GetVelocity()
    {
        // Speed in units per second, without its direction.
        return rigidBody.velocity.magnitude;
    }

    public override float GetShotSpeed()
    {
        return shotSpeed;
    }
}

/*
 * Fires the drone's weapons through WorldManager. While fire is held, FixedUpdate fires a
 * machine-gun bullet whenever more than the drone's GetShotSpeed() seconds have passed since
 * lastShot. The explosive-round loop works the same way and stops when SpendAmmo reports none
 * left. Other special weapons fire once per OnFireDownSpec call and spend one ammo unit.
 * startPoint cycles through the gun positions.
 */
using UnityEngine;
using static Constants;

public class WeaponController : MonoBehaviour {

    bool startFire = false;
    bool startFireExpl = false;
    float lastShot = 0;
    Transform target;
    float pressedAt;

    [Tooltip("Места пулеметов")]
    public Transform[] gunTransform;
    [Tooltip("Разброс пулемета")]
    public float scatter = 0.1f;

    int gunFireIndex = 0;

    private IFightUI ui;

    public void SetUI(IFightUI ui)
    {
        this.ui = ui;
    }

    public Transform startPoint
    {
        get
        {
            // The index is raised before reading, so with two guns the order is 1, 0, 1, and so
            // on; with one gun it wraps to 0 every time.
            gunFireIndex++;
            if (gunFireIndex == gunTransform.Length)
            {
                gunFireIndex = 0;
            }
            return gunTransform[gunFireIndex];
        }
    }

    void FixedUpdate()
    {           
        // Both loops share lastShot, so with a non-negative interval only one bullet fires per
        // step, and the standard gun goes first.
        if (startFire && lastShot <
            Time.time - WorldManager.instance.GetDrone().GetShotSpeed())
        {
            lastShot = Time.time;
            // The offset is scatter along forward turned -90 degrees about world Y, a sideways
            // shift; flipping the sign after each shot alternates the sides.
            WorldManager.instance.ShotBullet(startPoint.position +
                Quaternion.Euler(0, -90, 0) * (transform.forward.normalized * scatter), transform.forward, MACHINEGUN_DAMAGE, BULLET_LAYER, false, false, false);
            scatter = -scatter;
        }

        if (startFireExpl && lastShot <
            Time.time - WorldManager.instance.GetDrone().GetShotSpeed())
        {
            lastShot = Time.time;
            WorldManager.instance.ShotBullet(startPoint.position +
                Quaternion.Euler(0, -90, 0) * (transform.forward.normalized * scatter),  transform.forward, EX_MACHINEGUN_DAMAGE, BULLET_LAYER, true, false, false);
            scatter = -scatter;
            // A false return ends the explosive burst even while the button is still held.
            if (!WorldManager.instance.fightUI.SpendAmmo(Weapons.Explosive))
                startFireExpl = false;
        }
    }

    public void OnFireDown()
    {        
        startFire = true;
    }

    public void OnFireUp()
    {
        startFire = false;
    }

	public void OnFireDownSpec(Weapons weapon, Transform target = null) {
        switch (weapon)
        {
            case Weapons.RocketSimple:
                WorldManager.instance.ShotRocket(startPoint.position, transform.forward, ROCKET_DAMAGE, BULLET_LAYER);
                WorldManager.instance.fightUI.SpendAmmo(weapon);
                break;
            case Weapons.RocketAuto:
                WorldManager.instance.ShotRocket(startPoint.position, target, transform.forward, AUTO_ROCKET_DAMAGE, BULLET_LAYER);
                WorldManager.instance.fightUI.SpendAmmo(weapon);
                break;
            case Weapons.Shotgun:
                Dordevel.SoundManager.Play("shotgun", false, true);
                // Five pellets, each direction component jittered by up to 0.03, with one sound
                // and one ammo unit for all five.
                for (int i = 0; i < 5; i++)
                    WorldManager.instance.ShotBullet(startPoint.position, transform.forward +
                        new Vector3(Random.Range(-0.03f, 0.03f), Random.Range(-0.03f, 0.03f), Random.Range(-0.03f, 0.03f)),
                        SHOTGUN_DAMAGE, BULLET_LAYER, false, false, true);
                WorldManager.instance.fightUI.SpendAmmo(weapon);
                break;
            case Weapons.Explosive:
                // Nothing is spent here; FixedUpdate takes explosive ammo one round at a time.
                startFireExpl = true;
                break;
            case Weapons.AirSupport:
                WorldManager.instance.ShotMarker(startPoint.position, transform.forward);
                WorldManager.instance.fightUI.SpendAmmo(weapon);
                break;
            case Weapons.Bomb:
                WorldManager.instance.MakeBomb(startPoint.position);
                WorldManager.instance.fightUI.SpendAmmo(weapon);
                break;
            case Weapons.Electromagnet:
                WorldManager.instance.MakeEMP(startPoint.position);
                WorldManager.instance.fightUI.SpendAmmo(weapon);
                break;
        };
    }

    public void OnFireUpSpec(Weapons weapon) {
        switch (weapon)
        {
            case Weapons.Explosive:
                startFireExpl = false;
                break;
        };
    }
}

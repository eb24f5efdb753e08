/*
 * A turret that shoots at whatever is in range. Each Update is skipped while timeScale is 0 or
 * while its BuildingController is disabled. Otherwise it picks the nearest non-null entry of
 * targets within attackRadius, falls back to the drone when none qualifies, and fires through
 * WorldManager.ShotBullet once the reload time has passed. Distances are compared squared, so no
 * square roots are taken.
 */
using UnityEngine;

public class MachineGunTower : MonoBehaviour {

    [Tooltip("Позиция пулемета")]
    public Transform gunPosition;
    [Tooltip("Цели (если не указано - только дрон)")]
    public GameObject[] targets;
    [Tooltip("Радиус, при попадании дрона в который юнит начинает стрелять")]
    public float attackRadius = 100;

    [Tooltip("Время перезарядки")]
    public float reloadTime = 0.2f;
    [Tooltip("Минимальный урон")]
    public float minDamage = 0.2f;
    [Tooltip("Максимальный урон")]
    public float maxDamage = 0.2f;

    float attackRadiusSqr;

    float nextShot;

    BuildingController building;

	// Use this for initialization
	void Start () {
        // The squared radius is cached once, so changing attackRadius after Start has no effect.
        attackRadiusSqr = attackRadius * attackRadius;
        building = GetComponent<BuildingController>();

	}
	
	// Update is called once per frame
	void Update () {
        if (Time.timeScale == 0) return;
        if (building != null && building.isDisabled) return;

        GameObject target = GetActiveNearestTarget();
        // nextShot starts at 0, so the first shot goes off as soon as a target appears, then at
        // most one per reloadTime seconds.
        if (target != null && nextShot < Time.time)
        {
            Shot(target);
            nextShot = Time.time + reloadTime;
        }
	}

    GameObject GetActiveNearestTarget()
    {
        // Starting at the squared radius folds the range check into the search: an entry wins only
        // if it is in range and closer than earlier ones. Example: radius 100 gives 10000, so
        // targets at 50 and 80 units (2500 and 6400) both qualify and 50 wins.
        float minDist = attackRadiusSqr;
        GameObject nearest = null;

        foreach (var item in targets)
        {
            if (item != null)
            {
                float d = (item.transform.position - this.transform.position).sqrMagnitude;
                if (d <= minDist)
                {
                    minDist = d;
                    nearest = item;
                }
            }
        }

        if (nearest == null)
        {
            // The drone is a fallback only when no listed target is in range, even if the drone is
            // closer; minDist is still the squared radius here.
            if (WorldManager.instance.GetDrone() != null)
            {
                // distance from drone (doesnt work on surface)
                float d = (WorldManager.instance.droneObject.transform.position - this.transform.position).sqrMagnitude;
                if (d <= minDist)
                {
                    return WorldManager.instance.droneObject;
                }
                else
                {
                    return null;
                }
            } else
            {
                return null;
            }
            
        } else
        {
            return nearest;
        }
    }

    void Shot(GameObject target)
    {
        if (target != null)
        {
            // When the bounds are equal, Random.Range is skipped and minDamage is used directly.
            float damage = minDamage != maxDamage ? Random.Range(minDamage, maxDamage) : minDamage;

            // The direction is the unnormalized vector from the gun to the target.
            WorldManager.instance.ShotBullet(gunPosition.position, target.transform.position - gunPosition.position, damage, Constants.ENEMY_BULLET_LAYER, false, true, false);
        }
    }
}

/*
 * Gives a building hit points and turns incoming drones, bullets and rockets into damage,
 * explosion effects, and crash or death reports to WorldManager. Start picks the collider kind,
 * and that decides whether hits arrive through OnTriggerEnter (an added box trigger) or
 * OnCollisionEnter (an existing mesh collider). Drone and projectile hits subtract from health. At
 * zero or below, the building spawns a big explosion, reports itself through OnDied, then
 * deactivates and destroys itself. A one-second repeating tick counts down the time set by Disable
 * and keeps isDisabled in step with it.
 */
using UnityEngine;
using Dordevel;

public class BuildingController : MonoBehaviour, IDestroyableEnemy
{
    /// <summary>
    /// Является ли врагом
    /// </summary>
    [Tooltip("Является ли врагом")]
    public bool isEnemy;

    /// <summary>
    /// Здоровье
    /// </summary>
    [Tooltip("Здоровье")]
    public float health = 5;

    /// <summary>
    /// Цена за уничтожение
    /// </summary>
    [Tooltip("Цена за уничтожение")]
    public long price = 100000;

    /// <summary>
    /// Взрывать здание, если в него влетел дрон или он расстрелян пулями
    /// </summary>
    [Tooltip("Взрывать здание, если в него влетел дрон или он расстрелян пулями")]
    public bool isExplosive = true;

    /// <summary>
    /// Health captured once in Start; it is the base for GetHealthProc.
    /// </summary>
    public float startHealth { get; private set; }

    public bool isDisabled { get; private set; }

    /// <summary>
    /// Remaining disable ticks; UpdateDisable lowers it by one each second.
    /// </summary>
    private float disableTime;

    private Collider collider;

    void Start()
    {
        gameObject.layer = Constants.ENEMY_LAYER;
        // Without a MeshCollider the building gets a box trigger, so projectiles and drones are
        // handled in OnTriggerEnter. A MeshCollider stays solid, and its contacts go to
        // OnCollisionEnter instead.
        if (gameObject.GetComponent<MeshCollider>() == null)
        {
            collider = gameObject.transform.GetOrAddComponent<BoxCollider>();
            ((BoxCollider) collider).isTrigger = true;
        }
        else
        {
            collider = gameObject.transform.GetOrAddComponent<MeshCollider>();
        }

        startHealth = health;

        // Clears pending invokes on this component, then starts the one-second tick, whose first
        // run is one second after Start.
        CancelInvoke();
        InvokeRepeating("UpdateDisable", 1, 1);
    }

    public long GetPrice()
    {
        return price;
    }

    public bool IsEnemy()
    {
        return isEnemy;
    }

    public float GetHealthProc()
    {
        // Fraction of starting health left: health 2.5 with startHealth 5 gives 0.5. It goes
        // negative once health drops below zero.
        return health/startHealth;
    }

    public GameObject GetGameObject()
    {
        return gameObject;
    }

    private void UpdateDisable()
    {
        // Trace for Disable(3): the ticks leave 2, 1, 0 with isDisabled true each time, and the
        // fourth tick sets it false. A fractional time such as 2.5 also gives three disabled ticks
        // (1.5, 0.5, -0.5).
        if (disableTime <= 0)
        {
            isDisabled = false;
        }
        else
        {
            isDisabled = true;
            disableTime--;
        }
    }

    public void Disable(float time)
    {
        // Overwrites any remaining time rather than adding to it; takes effect on the next tick.
        disableTime = time;
    }

    void OnTriggerEnter(Collider collider)
    {
        if (WorldManager.IsReady() && this.gameObject != null && this.gameObject.activeSelf)
        {
            // The drone always triggers a crash. Only explosive buildings also take its damage.
            if (collider.gameObject.layer == Constants.DRONE_LAYER)
            {
                if (isExplosive)
                {
                    Hit(Constants.DRONE_DAMAGE);
                }
                WorldManager.instance.DroneCrashed(collider.gameObject.transform.position);
            }

            if (collider.gameObject.layer == Constants.BULLET_LAYER
                && collider.gameObject.activeSelf)
            {
                // The projectile is deactivated first so it cannot hit again; a destroyed
                // building is deactivated too, so a second projectile in the same frame finds it
                // inactive.
                collider.gameObject.SetActive(false);
                BulletController bullet = collider.GetComponent<BulletController>();
                if (bullet != null)
                {
                    // Example: health 5 and bullet damage 2 leave 3, then 1, then -1 on the third
                    // hit. A non-explosive building falls through to the effect branches, so
                    // bullets and rockets only lower its health and never destroy it.
                    health -= bullet.damage;
                    if (health <= 0 && isExplosive)
                    {
                        WorldManager.instance.MakeExplosion(ExplosionManager.Explosion.Big,
                            collider.gameObject.transform.position, Vector3.one);
                        OnDied();
                        gameObject.SetActive(false);
                        GameObject.Destroy(gameObject);
                    }
                    else if (bullet.isExplosive)
                    {
                        WorldManager.instance.MakeExplosion(ExplosionManager.Explosion.Small,
                            collider.gameObject.transform.position, Vector3.one);
                    }
                    else
                    {
                        WorldManager.instance.MakeExplosion(ExplosionManager.Explosion.Shot,
                            collider.gameObject.transform.position, Vector3.one);
                    }
                }

                // A rocket hit works like a bullet hit, but it always shows the small effect
                // unless the building dies.
                RocketController rocket = collider.GetComponent<RocketController>();
                if (rocket != null)
                {
                    health -= rocket.damage;
                    if (health <= 0 && isExplosive)
                    {
                        WorldManager.instance.MakeExplosion(ExplosionManager.Explosion.Big,
                            collider.gameObject.transform.position, Vector3.one);
                        OnDied();
                        gameObject.SetActive(false);
                        GameObject.Destroy(gameObject);
                    }
                    else
                    {
                        WorldManager.instance.MakeExplosion(ExplosionManager.Explosion.Small,
                            collider.gameObject.transform.position, Vector3.one);
                    }
                }
            }
        }
    }

    public void Hit(float damage)
    {
        // Unlike the projectile path, dying here ignores isExplosive. The explosion appears at
        // this building's own collider, which Start assigns, so Hit relies on Start having run.
        health -= damage;
        if (health <= 0)
        {
            WorldManager.instance.MakeExplosion(ExplosionManager.Explosion.Big,
                this.collider.gameObject.transform.position, Vector3.one);
            OnDied();
            gameObject.SetActive(false);
            GameObject.Destroy(gameObject);
        }
    }

    /// <summary>
    /// Drone contacts get the same damage and crash report as in OnTriggerEnter; bullet contacts
    /// are only deactivated and cause no damage.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if (WorldManager.IsReady())
        {
            if (collision.gameObject.layer == Constants.DRONE_LAYER)
            {
                if (isExplosive)
                {
                    Hit(Constants.DRONE_DAMAGE);
                }
                WorldManager.instance.DroneCrashed(collision.gameObject.transform.position);
            }
            else if (collision.gameObject.layer == Constants.BULLET_LAYER)
            {
                Debug.Log("test");
                collision.gameObject.SetActive(false);
            }
        }
    }

    void OnDied()
    {
        // Reports the death while the building is still active, before the caller deactivates and
        // destroys it.
        WorldManager.instance.ObjectDied(this);
    }
}

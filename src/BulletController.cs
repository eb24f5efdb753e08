using UnityEngine;

/// <summary>
/// Pooled bullet: flies toward a point or follows a target, and goes back to its pool on a hit,
/// at the ground or after its life time.
/// </summary>
public class BulletController : MonoBehaviour
{
    public float damage;
    public bool isExplosive;

    // Units per second; the collider is as wide as one physics step so no hit is skipped.
    const float SPEED = 300;
    const float LIFETIME = 2;
    const float SHOTGUN_SPREAD = 2;

    Transform target;
    Vector3 spread;
    float endTime;

    public void Launch(Vector3 from, Vector3 to, float damage, bool isExplosive)
    {
        target = null;
        Fire(from, to, damage, isExplosive);
    }

    public void Launch(Vector3 from, Transform target, float damage, bool isExplosive, bool shotGun)
    {
        this.target = target;
        // Shotgun pellets follow scattered points around the target.
        spread = shotGun ? new Vector3(Random.Range(-SHOTGUN_SPREAD, SHOTGUN_SPREAD), Random.Range(-SHOTGUN_SPREAD, SHOTGUN_SPREAD),
            Random.Range(-SHOTGUN_SPREAD, SHOTGUN_SPREAD)) : Vector3.zero;
        Fire(from, target.position + spread, damage, isExplosive);
    }

    void Fire(Vector3 from, Vector3 to, float damage, bool isExplosive)
    {
        this.damage = damage;
        this.isExplosive = isExplosive;
        endTime = Time.time + LIFETIME;
        transform.position = from;
        transform.LookAt(to);
        gameObject.SetActive(true);
    }

    void FixedUpdate()
    {
        if (Time.time > endTime || transform.position.y <= 0)
        {
            gameObject.SetActive(false);
            return;
        }
        if (target != null)
        {
            transform.LookAt(target.position + spread);
        }
        transform.position += transform.forward * SPEED * Time.fixedDeltaTime;
    }

    void OnTriggerEnter(Collider other)
    {
        if (gameObject.layer == Constants.ENEMY_BULLET_LAYER && other.gameObject.layer == Constants.DRONE_LAYER && gameObject.activeSelf)
        {
            gameObject.SetActive(false);
            WorldManager.instance.DroneHit(damage);
        }
    }
}

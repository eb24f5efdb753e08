using UnityEngine;

/// <summary>
/// Pooled rocket: flies straight, or with a target flies straight for the lock time and then homes
/// on it; goes back to its pool on a hit, at the ground or after its life time.
/// </summary>
public class RocketController : MonoBehaviour
{
    public float damage;

    const float LIFETIME = 6;

    Transform target;
    float speed;
    float launchTime;

    public void Launch(Vector3 from, Transform target, Vector3 direction, float damage)
    {
        this.target = target;
        this.damage = damage;
        speed = target == null ? Constants.ROCKET_SPEED : Constants.AUTO_ROCKET_SPEED;
        launchTime = Time.time;
        transform.position = from;
        transform.rotation = Quaternion.LookRotation(direction);
        gameObject.SetActive(true);
    }

    // Constants' speeds are units per physics step (0.02 s): ROCKET_SPEED 2 is 100 units a second.
    void FixedUpdate()
    {
        if (Time.time - launchTime > LIFETIME || transform.position.y <= 0)
        {
            gameObject.SetActive(false);
            return;
        }
        if (target != null && Time.time - launchTime > Constants.AUTO_ROCKET_LOCK_TIME)
        {
            transform.LookAt(target);
        }
        transform.position += transform.forward * speed;
    }
}

/*
 * Drives a vehicle along its forward at speed units per second and takes hits through trigger
 * contacts. A live shot on the bullet layer is switched off and its damage is subtracted. When
 * health reaches zero, a big explosion is made, WorldManager.ObjectDied gets the vehicle through
 * IDestroyableEnemy, and the object is destroyed.
 */
using UnityEngine;

/// <summary>
/// Vehicle that drives along its forward and is destroyed by bullets and rockets, reporting its
/// death to WorldManager.
/// </summary>
public class VechicleController : MonoBehaviour, IDestroyableEnemy
{
    public bool isEnemy;

    public float health = 100;

    public long price = 100000;

    [Tooltip("Units per second")]
    public float speed = 10;

    void Start()
    {
        // A kinematic body lets the trigger meet the mission zone and the shots.
        transform.GetOrAddComponent<BoxCollider>().isTrigger = true;
        transform.GetOrAddComponent<Rigidbody>().isKinematic = true;
    }

    void Update()
    {
        transform.position += transform.forward * speed * Time.deltaTime;
    }

    public long GetPrice()
    {
        return price;
    }

    public bool IsEnemy()
    {
        return isEnemy;
    }

    public GameObject GetGameObject()
    {
        return gameObject;
    }

    void OnTriggerEnter(Collider collider)
    {
        // health > 0 ignores further hits after the killing shot, because Destroy only takes
        // effect at the end of the frame. activeSelf skips a shot that has already been switched
        // off by an earlier contact.
        if (WorldManager.IsReady() && health > 0 && collider.gameObject.layer == Constants.BULLET_LAYER && collider.gameObject.activeSelf)
        {
            // Switching the shot off sends it back to its pool before its damage is read. The
            // damage and the position are still readable on the inactive object.
            collider.gameObject.SetActive(false);
            BulletController bullet = collider.GetComponent<BulletController>();
            Vector3 pos = collider.transform.position;
            // A shot with no BulletController is taken to be a rocket. Example: two rockets of 60
            // damage take health from 100 to 40, which gives a small explosion, and then to -20,
            // which kills.
            health -= bullet != null ? bullet.damage : collider.GetComponent<RocketController>().damage;
            if (health <= 0)
            {
                WorldManager.instance.MakeExplosion(ExplosionManager.Explosion.Big, pos, Vector3.one);
                WorldManager.instance.ObjectDied(this);
                Destroy(gameObject);
            }
            else
            {
                // A plain bullet makes a Shot puff, while explosive bullets and rockets make a
                // Small explosion.
                WorldManager.instance.MakeExplosion(bullet != null && !bullet.isExplosive ?
                    ExplosionManager.Explosion.Shot : ExplosionManager.Explosion.Small, pos, Vector3.one);
            }
        }
    }
}

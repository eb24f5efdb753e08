using UnityEngine;

/// <summary>
/// Pooled bomb: falls from where it was dropped and explodes at the ground, damaging the buildings
/// around.
/// </summary>
public class BombController : MonoBehaviour
{
    // Units per second squared.
    public const float GRAVITY = 9.81f;

    float fallSpeed;

    public void Launch(Vector3 from)
    {
        transform.position = from;
        fallSpeed = 0;
        gameObject.SetActive(true);
    }

    protected void FixedUpdate()
    {
        fallSpeed += GRAVITY * Time.fixedDeltaTime;
        transform.position += Vector3.down * fallSpeed * Time.fixedDeltaTime;
        if (transform.position.y <= 0)
        {
            Explode();
            gameObject.SetActive(false);
        }
    }

    protected virtual void Explode()
    {
        WorldManager.instance.MakeExplosion(ExplosionManager.Explosion.Big, transform.position, Vector3.one);
        HitBuildings(transform.position, Constants.BOMB_RADIUS, Constants.MAX_BOMB_DAMAGE);
    }

    /// <summary>
    /// Damage falls off with distance: maxDamage at the center, none at the radius.
    /// </summary>
    public static void HitBuildings(Vector3 center, float radius, float maxDamage)
    {
        foreach (BuildingController building in WorldManager.instance.GetBuildings())
        {
            if (building != null)
            {
                float distance = Vector3.Distance(building.transform.position, center);
                if (distance < radius)
                {
                    building.Hit(maxDamage * (1 - distance / radius));
                }
            }
        }
    }
}

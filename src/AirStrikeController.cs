using UnityEngine;

/// <summary>
/// Pooled plane: flies in over the marked point, strikes the buildings around it, then sends the
/// marker and itself back to their pools.
/// </summary>
public class AirStrikeController : MonoBehaviour
{
    const float HEIGHT = 100;
    const float DISTANCE = 500;

    Vector3 target;
    GameObject marker;

    public void Launch(Vector3 to, GameObject markerGo)
    {
        target = to;
        marker = markerGo;
        transform.position = to + new Vector3(0, HEIGHT, -DISTANCE);
        transform.LookAt(to + Vector3.up * HEIGHT);
        gameObject.SetActive(true);
    }

    // AIRSTRIKE_SPEED is in units per physics step, as RocketController's speeds: 250 units a second.
    void FixedUpdate()
    {
        Vector3 way = target + Vector3.up * HEIGHT - transform.position;
        if (way.magnitude > Constants.AIRSTRIKE_SPEED)
        {
            transform.position += way.normalized * Constants.AIRSTRIKE_SPEED;
            return;
        }
        WorldManager.instance.MakeExplosion(ExplosionManager.Explosion.Big, target, Vector3.one);
        BombController.HitBuildings(target, Constants.AIRSTRIKE_RADIUS, Constants.MAX_AIRSTRIKE_DAMAGE);
        marker.SetActive(false);
        gameObject.SetActive(false);
    }
}

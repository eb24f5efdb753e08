using UnityEngine;

/// <summary>
/// Pooled air-strike marker: thrown along the shot direction, it falls to the ground and calls in
/// the plane there; the plane sends it back to its pool, or its life time does.
/// </summary>
public class MarkerController : MonoBehaviour
{
    // Units per second.
    const float SPEED = 50;
    const float LIFETIME = 15;

    Vector3 velocity;
    float endTime;
    bool landed;

    public void Launch(Vector3 from, Vector3 to)
    {
        transform.position = from;
        velocity = (to - from).normalized * SPEED;
        endTime = Time.time + LIFETIME;
        landed = false;
        gameObject.SetActive(true);
    }

    void FixedUpdate()
    {
        if (Time.time > endTime)
        {
            gameObject.SetActive(false);
            return;
        }
        if (!landed)
        {
            velocity += Vector3.down * BombController.GRAVITY * Time.fixedDeltaTime;
            transform.position += velocity * Time.fixedDeltaTime;
            if (transform.position.y <= 0)
            {
                landed = true;
                WorldManager.instance.StartPlane(transform.position, gameObject);
            }
        }
    }
}

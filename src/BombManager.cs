/*
 * Start loads the Weapons/Bomb prefab into a GOStack built with the count 10 and this object. Shot
 * takes an object from it and launches its BombController from the given point, and skips the shot
 * when it gets null.
 */
using UnityEngine;

public class BombManager : MonoBehaviour
{
    GOStack bombs;

    // Use this for initialization
    void Start()
    {
        bombs = new GOStack(Resources.Load("Weapons/Bomb") as GameObject, 10, gameObject);
    }

    public void Shot(Vector3 from)
    {
        GameObject o = bombs.Get();
        if (o != null)
            o.GetComponent<BombController>().Launch(from);
    }
}

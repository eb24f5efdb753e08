using UnityEngine;

/// <summary>
/// Marks an enemy; WorldManager counts those still alive.
/// </summary>
public class EnemyController : MonoBehaviour
{
}

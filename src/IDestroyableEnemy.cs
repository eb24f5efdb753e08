using UnityEngine;

/// <summary>
/// What WorldManager.ObjectDied reads from a destroyed building or vehicle.
/// </summary>
public interface IDestroyableEnemy
{
    GameObject GetGameObject();
    long GetPrice();
    bool IsEnemy();
}

using System;
using UnityEngine;

/// <summary>
/// Trigger zone of a DestroyBeforeArea mission; reports every object that enters it.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class MissionAreaCollider : MonoBehaviour
{
    public Action<GameObject> callbackOnEnter;

    void OnTriggerEnter(Collider other)
    {
        if (callbackOnEnter != null)
        {
            callbackOnEnter(other.gameObject);
        }
    }
}

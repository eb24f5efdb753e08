/*
 * Marks a scene object as a Money or Health collectable and holds two fixed float constants.
 */
using System;
using UnityEngine;

public class CollectableItem : MonoBehaviour
{
    public CollectableItemType Type;

    public const float HEALTHVALUE = 0.5f;
    public const float MONEYVALUE = 250f;

    public enum CollectableItemType
    {
        Money,
        Health,
    }

}

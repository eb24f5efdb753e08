/*
 * Plain data holder for one shot: the weapon, the target point and the drone's orientation.
 */
using static Constants;
using UnityEngine;

public class DroneShotInfo
{
    public Weapons weapon;
    public Vector3 target;
    public Vector3 droneOrientation;
}

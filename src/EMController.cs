using UnityEngine;

/// <summary>
/// Pooled EMP: falls as a bomb does and at the ground disables the buildings around for a while.
/// </summary>
public class EMController : BombController
{
    protected override void Explode()
    {
        foreach (BuildingController building in WorldManager.instance.GetBuildings())
        {
            if (building != null && Vector3.Distance(building.transform.position, transform.position) < Constants.EMP_RADIUS)
            {
                building.Disable(Constants.EMP_TIME);
            }
        }
    }
}

using UnityEngine;

/// <summary>
/// Pools rockets as BulletsManager pools bullets; a rocket given a target homes on it.
/// </summary>
public class RocketManager : MonoBehaviour
{
	private GOStack rockets;

	void Start ()
	{
		rockets = new GOStack(Resources.Load("Weapons/Rocket") as GameObject, 10, gameObject);
	}

	public void Shot(Vector3 from, Vector3 direction, float damage, int layer)
	{
		Shot(from, null, direction, damage, layer);
	}

	public void Shot(Vector3 from, Transform target, Vector3 direction, float damage, int layer)
	{
		GameObject go = rockets != null ? rockets.Get() : null;
		if (go != null)
		{
			go.layer = layer;
			go.GetComponent<RocketController>().Launch(from, target, direction, damage);
		}
	}
}

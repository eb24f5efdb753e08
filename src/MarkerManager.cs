/*
 * Pools airstrike pieces: 2 markers and 1 plane, made on Start. Shot throws a marker toward a
 * point; StartPlane sends a plane to a point along with the marker object it answers.
 */
using UnityEngine;

public class MarkerManager : MonoBehaviour
{
	private GOStack markers;
	private GOStack planes;

	// Use this for initialization
	void Start ()
	{
		markers   = new GOStack(Resources.Load("Weapons/Marker") as GameObject, 2, gameObject);
		planes   = new GOStack(Resources.Load("Weapons/AirStrike") as GameObject, 1, gameObject);
	}

	public void Shot(Vector3 from, Vector3 direction)
	{
		GameObject go = markers.Get();
		if (go != null)
		{
			// MarkerController.Launch takes an end point, so the direction is added to the start.
			Vector3 to = from + direction;
			go.GetComponent<MarkerController>().Launch(from, to);
		}
	}

	/// <summary>
	/// Starts the plane.
	/// </summary>
	/// <param name="to">To.</param>
	public void StartPlane(Vector3 to, GameObject markerGo)
	{
		GameObject plane = planes.Get();
		if (plane != null)
		{
			plane.GetComponent<AirStrikeController>().Launch(to, markerGo);
		}
	}
}

/*
 * Pools three EMP bombs on Start; Shot launches one from the given point.
 */
using UnityEngine;

public class EMPManager : MonoBehaviour
{
	private GOStack bombs;

	// Use this for initialization
	void Start ()
	{
		bombs = new GOStack(Resources.Load("Weapons/EMP") as GameObject, 3, gameObject);
	}

	public void Shot(Vector3 from)
	{
		GameObject go = bombs.Get();
		if (go != null)
		{
			go.GetComponent<EMController>().Launch(from);
		}
	}
}

/*
 * Plays pooled explosion effects with their sounds. Start makes pools of 2 big, 10 small and 5
 * cloud explosions. Explode takes an object from the matching pool, places and scales it, then
 * activates it.
 */
using UnityEngine;

public class ExplosionManager : MonoBehaviour
{
	public enum Explosion {Small, Big, Cloud, Shot};

	private GOStack bigExplosion;
	private GOStack smallExplosion;
	private GOStack cloudExplosion;

	// Use this for initialization
	void Start ()
	{
		bigExplosion    = new GOStack(Resources.Load("Explosions/BigExplosion") as GameObject, 2, gameObject);
		smallExplosion    = new GOStack(Resources.Load("Explosions/SmallExplosion") as GameObject, 10, gameObject);
		cloudExplosion    = new GOStack(Resources.Load("Explosions/CloudExplosion") as GameObject, 5, gameObject);
	}

	public void Explode(Explosion explosion, Vector3 pos, Vector3 scale)
	{
		GameObject go = null;
		switch (explosion)
		{
		case Explosion.Big:
			go = bigExplosion.Get();
			// The sound plays before the null check, so it is heard even when the pool returns
			// nothing.
			Dordevel.SoundManager.Play("explosion_building", false, true);
			break;
		case Explosion.Small:
			go = smallExplosion.Get();
			Dordevel.SoundManager.Play("explosion2", false, true);
			break;
		case Explosion.Cloud:
			go = cloudExplosion.Get();
			Dordevel.SoundManager.Play("explosion1", false, true);
			break;
		// Shot has no pool of its own and reuses the cloud explosion and its sound.
		case Explosion.Shot:
			go = cloudExplosion.Get();
			Dordevel.SoundManager.Play("explosion1", false, true);
			break;
		default:
			break;
		}

		if (go != null)
		{
			go.transform.position = pos;
			go.transform.localScale = scale;
			go.SetActive(true);
		}
	}
}

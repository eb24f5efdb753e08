/*
 * Pools bullets for all shooters. Start fills three pools of 50: player bullets, explosive bullets
 * and enemy bullets. Each Shot overload picks a pool from the layer and the explosive flag, takes
 * a bullet from it, sets the bullet's layer and hands it to its BulletController to fly.
 */
using UnityEngine;

public class BulletsManager : MonoBehaviour
{
	private GOStack bullets;
	private GOStack enemyBullets;
	private GOStack bulletsExplosive;

	// Use this for initialization
	void Start ()
	{
		bullets   = new GOStack(Resources.Load("Weapons/Bullet") as GameObject, 50, gameObject);
		bulletsExplosive   = new GOStack(Resources.Load("Weapons/BulletExplosive") as GameObject, 50, gameObject);
		enemyBullets = new GOStack(Resources.Load("Weapons/BulletEnemy") as GameObject, 50, gameObject);
	}

	/// <summary>
	/// The enemy bullet layer always draws from the enemy pool and ignores isExplosive; pools are
	/// null before Start, so a shot then does nothing.
	/// </summary>
	public void Shot(Vector3 from, Vector3 direction, float damage, int layer, bool isExplosive = false)
	{
		GameObject go = null;

		if (layer == Constants.ENEMY_BULLET_LAYER)
			go = enemyBullets != null ? enemyBullets.Get() : null;
		else
		if (!isExplosive)
			go = bullets != null ? bullets.Get() : null;
		else
			go = bulletsExplosive != null ? bulletsExplosive.Get() : null;

		if (go != null)
		{
			// Launch takes an end point, so the direction is turned into a point relative to the
			// start.
			Vector3 to = from + direction;
			go.gameObject.layer = layer;
			go.GetComponent<BulletController>().Launch(from, to, damage, isExplosive);
		}
	}

	/// <summary>
	/// Homing variant: the same pool choice, but the bullet gets the target Transform and the
	/// shotGun flag, and pools are null-checked as in the other overload.
	/// </summary>
	public void Shot(Vector3 from, Transform target, float damage, int layer, bool isExplosive = false, bool shotGun = false)
	{
		GameObject go = null;

		if (layer == Constants.ENEMY_BULLET_LAYER)
			go = enemyBullets != null ? enemyBullets.Get() : null;
		else
		if (!isExplosive)
			go = bullets != null ? bullets.Get() : null;
		else
			go = bulletsExplosive != null ? bulletsExplosive.Get() : null;

		if (go != null)
		{
			go.gameObject.layer = layer;
			go.GetComponent<BulletController>().Launch(from, target, damage, isExplosive, shotGun);
		}
	}
}

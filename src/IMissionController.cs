/*
 * Base for mission rules. createInstance builds the controller for a MissionInfo's type and binds
 * the mission to it. The game then calls LevelStarted, polls CheckMission, and calls LevelComplete
 * or LevelFail. The shared helpers judge enemies and friends from the mission lists and
 * WorldManager.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class IMissionController
{
	protected MissionInfo mission;
	protected bool forceMissionComplete;


	public static IMissionController createInstance(MissionInfo mission)
	{
		IMissionController controller = null;
		switch (mission.type) {
			case Mission.Destroy:
				controller = new DestroyMissionController();
				break;
			case Mission.DestroyBeforeArea:
                //set null if no object mission.MissionZoneCollider attached
                if(mission.missionZoneCollider == null)
                {
                    controller = null;
                }
                else
                {
                    controller = new DestroyBeforeAreaMissionController();
                }
				break;
		}

		// A DestroyBeforeArea mission without a zone collider, or any other type, gives null.
		if(controller != null){
			controller.mission = mission;
			return controller;
		}
		return null;
	}

	public abstract void LevelStarted();
	public abstract MissionResult CheckMission();
	public abstract void LevelComplete();
	public abstract void LevelFail();


	protected bool IsEnemiesDead()
	{
		List<EnemyController> currentEnemies = WorldManager.instance.GetEnemies();
		// With no enemies in the world the mission is never counted as won here, even if the
		// target list is empty.
		if(currentEnemies.Count > 0)
		{
			// With targets listed, only they count: all must be destroyed or inactive. Without
			// targets, every live enemy must be gone.
			if(mission.targets.Count > 0){
				foreach(GameObject target in mission.targets){
					if(target != null && target.activeSelf){
						return false;
					}
				}
				return true;
			}else{
				if(WorldManager.instance.GetLiveEnemiesCount() == 0){
					return true;
				}
				return false;
			
			}
		}
		return false;
	}

	protected bool IsFriendDead()
	{
		foreach( GameObject friend in mission.friends){
			// A destroyed friend shows up as null, and a disabled one counts as dead too.
			if(friend == null){
				return true;
			}

			if(!friend.activeSelf){
				return true;
			}
		}

		return false;
	}
}

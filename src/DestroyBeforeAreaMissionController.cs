/*
 * A destroy mission that fails if a target reaches the mission zone. LevelStarted hooks the zone's
 * enter callback to set isFailed, and CheckMission reads it on each check.
 */
using UnityEngine;

public class DestroyBeforeAreaMissionController : IMissionController
{
	private bool isFailed;

	public DestroyBeforeAreaMissionController ()
	{
	}

	public override void LevelStarted()
	{
		Debug.Log("Mission Started");
		this.mission.missionZoneCollider.callbackOnEnter = (GameObject go) => {
			// With no targets listed, any object entering the zone fails the mission.
			if(this.mission.targets.Count == 0){
				this.isFailed = true;
				return;
			}

			foreach(GameObject target in this.mission.targets){
				if(target != null && target.activeSelf && go == target){
					this.isFailed = true;
				}
			}
		};
	}

	public override MissionResult CheckMission()
	{
		if(forceMissionComplete){
			return MissionResult.Complete;
		}

		// A forced completion is checked first and wins over a target that has already reached the
		// zone.
		if(this.isFailed){
			return MissionResult.Fail;
		}

		if(IsFriendDead()){
			return MissionResult.Fail;
		}

		if(IsEnemiesDead()){
			return MissionResult.Complete;
		}

		return MissionResult.NotComplete;
	}


	public override void LevelComplete()
	{
		this.forceMissionComplete = true;
		Debug.Log ("Mission Completed!");


	}
	public override void LevelFail()
	{
		Debug.Log ("Mission failed!");

	}
}

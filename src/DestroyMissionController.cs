/*
 * A plain destroy mission. A forced completion comes first, then a dead friend fails it, then all
 * enemies or targets being dead completes it.
 */
using UnityEngine;

public class DestroyMissionController : IMissionController
{
	public DestroyMissionController ()
	{
	}

	public override void LevelStarted()
	{
		Debug.Log("Mission Started");
	}

	public override MissionResult CheckMission()
	{
		if(forceMissionComplete){
			return MissionResult.Complete;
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
	}
	public override void LevelFail()
	{
	}
}

/*
 * Fixed description of a mission: its type, targets, friends, objective texts and optional zone
 * collider. Only Create can build one, and every property has a private setter. It keeps the given
 * lists themselves, so changes made through them elsewhere are seen by the mission controllers.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionInfo
{
	public Mission type { get; private set; }
	public List<GameObject> targets { get; private set; }
	public List<GameObject> friends { get; private set; }
	public List<string> objectives { get; private set; }

	public MissionAreaCollider missionZoneCollider {get; private set;}
	
	private MissionInfo()
	{
	}
	
	public static MissionInfo Create(Mission type, List<GameObject> targets, List<GameObject> friends, List<string> objectives,
                                     MissionAreaCollider missionZoneCollider)
	{
		return new MissionInfo() { type = type, targets = targets, friends = friends, objectives = objectives, missionZoneCollider = missionZoneCollider};
	}
}

/*
 * A Unity camera rig that chases a drone transform, switches between three cameras, turns a guide
 * arrow toward the current objective and picks an auto-target in front of the drone. FixedUpdate
 * moves and turns the rig through FollowTarget and eases MoveSpeed toward zero or back toward its
 * start value, depending on the following flag. Update runs the arrow and auto-target checks only
 * once Target is set, either in the inspector or through SetDrone. Both rely on
 * WorldManager.instance, and the auto-target found here is handed out through GetAutoTarget.
 */
using System.Collections.Generic;
using UnityEngine;

public class DroneCameraController : IDroneCamera {

	public enum CamType { Main, Front, Bottom };

	/// <summary>
	/// Only a default: Start replaces it from the drone's speed when Target is already assigned at
	/// that point.
	/// </summary>
	[SerializeField] private float MoveSpeed = 3;
	[SerializeField] private float TurnSpeed = 1;
	[SerializeField] private float RollSpeed = 0.2f;
	[SerializeField] private bool FollowVelocity = false;
	[SerializeField] private bool FollowTilt = true;
	/// <summary>
	/// Turn-rate threshold in degrees per second. With 90, a yaw of 90°/s or faster stops the
	/// camera turning, 67.5°/s or slower leaves it fully free, and 78.75°/s halves it. 0 disables
	/// the limit.
	/// </summary>
	[SerializeField] private float SpinTurnLimit = 90;
	[SerializeField] private float TargetVelocityLowerLimit = 4f;
	[SerializeField] private float SmoothTurnTime = 0.2f;

	// The target we are following
	[SerializeField] private Transform Target;

	/// <summary>
	/// Up vector passed to LookRotation, slerped toward the target's up at RollSpeed so that roll
	/// follows the drone gradually.
	/// </summary>
	private Vector3 RollUp = Vector3.up;
	private Camera activeCamera;
	
	[SerializeField] private bool followingTarget = true;
	[SerializeField] private float followingEndTime = 1f;
	/// <summary>
	/// Yaw from the previous FollowTarget call, used to measure how fast the drone is turning.
	/// </summary>
	private float LastFlatAngle;
	/// <summary>
	/// Factor from 0 to 1 that scales the rotation lerp, with TurnSpeedVelocityChange holding the
	/// SmoothDamp velocity for it between calls.
	/// </summary>
	private float CurrentTurnAmount;
	private float TurnSpeedVelocityChange;
	private Rigidbody targetRigidbody;
	private float origMoveSpeed;
	
	/// <summary>
	/// Index into camList, which also has to match the depth of the camera to show. 0 means Front.
	/// </summary>
	private int currentCamId = 0;
	
	private CamType[] camList = new CamType[] { CamType.Front, CamType.Bottom, CamType.Main };
	private CamType currentCam = CamType.Front;
	
	private Camera[] cameras;
	
	private GameObject autoTarget;
	private GameObject autoTargetLabel;


	// Use this for initialization
	void Start()
	{	
		// Without a Target the rigidbody and move speed are left unset, and Start does not run
		// again when SetDrone assigns a Target later.
		if (Target == null)
		{
			return;
		}
		
		targetRigidbody = Target.GetComponent<Rigidbody>();
		
		
		float travelSpeed = PlayerInfo.GetDroneInfo(false).speed;
		// For example, speed 500 gives 500/100 − 3 = 2. Speed 300 gives 0 and the rig stays in
		// place, because Vector3.Lerp clamps its factor and so treats a negative value as 0.
		MoveSpeed = travelSpeed/100f - 3f;
		origMoveSpeed = MoveSpeed;
	}
	
	public override GameObject GetAutoTarget(){
		return autoTarget;
	}

	void FixedUpdate()
	{
		// Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so each call moves the
		// rig by one physics step.
		FollowTarget(Time.deltaTime);
		
		if(!followingTarget){
			// Eases a share of deltaTime*followingEndTime of the gap per step; with a 0.02 s step
			// and a rate of 1 that is 2%, so the rig glides to a stop instead of halting.
			MoveSpeed = Mathf.Lerp(MoveSpeed, 0f, Time.deltaTime * followingEndTime);
		}else{
			MoveSpeed = Mathf.Lerp(MoveSpeed, origMoveSpeed, Time.deltaTime * followingEndTime);
		}
	}
	
	void Update(){
		// Nothing to point from until SetDrone gives the camera its target.
		if(Target == null)
			return;
		CheckArrow();
		checkAutoTarget();
	}
	
	public void CheckArrow(){
		// Picks the first non-null entry in list order and ignores distance: tutorial objects
		// first, then world targets, then scene 5 enemies as a last resort.
		GameObject closest = null;
		
		// check for tutorial
		if(WorldManager.instance.GetComponent<Tutorial01Contoller>()){
			List<GameObject> tList = WorldManager.instance.GetComponent<Tutorial01Contoller>().tutorialList;
			for (int i = 0; i < tList.Count; i++)
			{
				if(tList[i] != null){
					closest = tList[i];
					break;
				}
			}
		}
		
		if(closest == null){ // if not tutorial
			List<GameObject> tList = WorldManager.instance.targets;
			for (int i = 0; i < tList.Count; i++)
			{
				if(tList[i] != null){
					closest = tList[i];
					break;
				}
			}
		}
		
		if(Constants.currentScene == 5 && closest == null){ // enemies - scene 5
			List<GameObject> eList = WorldManager.instance.GetEnemiesGO();
			for (int i = 0; i < eList.Count; i++)
			{
				if(eList[i] != null){
					closest = eList[i];
					break;
				}
			}
		}

		if(closest != null){
			Quaternion rot = Quaternion.LookRotation(closest.transform.position - Target.transform.position);
			Vector3 euler = rot.eulerAngles;
			euler.x += 90;
			// The child is looked up by the name "arrow" on every call, and a hidden arrow is
			// still found by name.
			SFun.getChildGameObject(gameObject, "arrow").SetActive(true);
			SFun.getChildGameObject(gameObject, "arrow").transform.rotation = Quaternion.Euler(euler.x, euler.y, euler.z);
		}else{
			SFun.getChildGameObject(gameObject, "arrow").SetActive(false);
		}
	}
	
	void checkAutoTarget(){
		// Sweeps a 20-unit-radius sphere 500 units along the drone's forward direction.
		RaycastHit[] tHits = Physics.SphereCastAll(Target.position, 20f, Target.forward, 500);
		if(tHits.Length > 0){
			bool found = false;
			float distance = 0;
			for(int i = 0; i < tHits.Length; i++){
				if(WorldManager.instance.IsTarget(tHits[i].collider.gameObject) || WorldManager.instance.IsEnemy(tHits[i].collider.gameObject)){
					// A strictly larger distance replaces the pick, so the farthest matching hit
					// wins. Colliders already overlapping at the start of the sweep report
					// distance 0 and are never picked.
					if(distance < tHits[i].distance){
						distance = tHits[i].distance;
						autoTarget = tHits[i].collider.gameObject;

						// Reuses a label child found by name, creating one through fightUI when it
						// is missing, and hides the label of the previous pick.
						Transform labelTr = autoTarget.transform.FindChild("TargetLabel(Clone)");
						if(null == labelTr){
							WorldManager.instance.fightUI.AddLabel(autoTarget, true, false, true);
							labelTr = autoTarget.transform.FindChild("TargetLabel(Clone)");
						}
						if(null != autoTargetLabel && autoTargetLabel != labelTr){
							autoTargetLabel.SetActive(false);
						}
						autoTargetLabel = labelTr.gameObject;

						found = true;
					}
				}
			}
			
			if(Constants.currentScene == 5){ // enemies - scene 5
				distance = 0;
				// This fallback runs only when no target or enemy was found above, and it does not
				// touch any label.
				if (!found) {
					List<GameObject> eList = WorldManager.instance.GetEnemiesGO();
					for (int i = 0; i < tHits.Length; i++) {
						if (eList.Contains (tHits [i].collider.gameObject)) {
							if (distance < tHits [i].distance) {
								distance = tHits [i].distance;
								autoTarget = tHits [i].collider.gameObject;
								found = true;
							}
						}
					}
				}
			}

			// autoTarget may still hold the previous frame's pick here; it is dropped when nothing
			// was found this frame.
			if(autoTarget != null){
				Vector3 localPos = Target.transform.InverseTransformPoint(autoTarget.transform.position);

				if(null != autoTargetLabel){
					autoTargetLabel.SetActive(true);
				}

				// A pick less than 50 units ahead in the drone's local space is dropped: local z
				// 40 gives 40 − 50 < 0, so it is cleared.
				if(!found || localPos.z - 50 < 0){
					if(null != autoTargetLabel){
						autoTargetLabel.SetActive(false);
					}
					autoTarget = null;
				}
				
			}else{
				if(null != autoTargetLabel){
					autoTargetLabel.SetActive(false);
				}
			}
			
		}else{
			if(null != autoTargetLabel){
				autoTargetLabel.SetActive(false);
			}
			autoTarget = null;
			autoTargetLabel = null;
		}
	}
	
	public override void SetDrone(IDrone drone){
		if(drone != null){
			// Jumps the rig to the drone first, so the position lerp does not sweep across from
			// the rig's old spot.
			SetPosition(drone.transform.position);
			Target = drone.transform;
		}else{
			drone = null;
		}

		SetMainCam();
	}
	
	/// <summary>
	/// Starting from Front (index 0), this takes two toggles, through Bottom to Main.
	/// </summary>
	public override void SetMainCam(){
		// Steps through camList until it reaches Main; ToggleCam advances only while WorldManager
		// reports a drone, so without one the current camera stays.
		while(currentCam != CamType.Main && WorldManager.instance.GetDrone() != null){
			ToggleCam();
		}
	}
	
	public override void ToggleCam(){
		if(WorldManager.instance.GetDrone() != null){
			// Cached on the first call because FindObjectsOfType returns only active objects, so
			// cameras that ToggleCam deactivates would be missing from a later search.
			if(cameras == null){
				cameras = GameObject.FindObjectsOfType<Camera>();
			}

			currentCamId ++;
			if(currentCamId == camList.Length){
				currentCamId = 0;
			}
			
			for(int i = 0; i < cameras.Length; i ++){
				// Camera depths must match camList indices (Front 0, Bottom 1, Main 2). Every
				// camera whose depth does not match is deactivated.
				if(currentCamId == cameras[i].depth){
					cameras[i].gameObject.SetActive(true);
					activeCamera = cameras[i];
				}else{
					cameras[i].gameObject.SetActive(false);
				}
			}
			
			currentCam = camList[currentCamId];
		}
	}
	
	public override CamType GetCurrentCam(){
		return currentCam;
	}
	
	/// <summary>
	/// Sets the rig's transform directly; the next FollowTarget call resumes lerping from there.
	/// </summary>
	public override void SetPosition(Vector3 position){
		transform.position = position;
	}
	
	public override void SetRotation(Vector3 rotation){
		transform.eulerAngles = rotation;
	}
	
	/**
	 *	following
	 */
	public override void SetFollowing(bool following){
		followingTarget = following;
	}
	public override bool GetFollowing(){
		return followingTarget;
	}
	
	protected override void FollowTarget(float deltaTime)
	{
		// The !(x > 0) form also rejects a NaN deltaTime.
		if(!(deltaTime > 0) || Target == null)
			return;
		
		Vector3 targetForward = Target.forward;
		Vector3 targetUp = Target.up;

		if(FollowVelocity && Application.isPlaying){
			// Requires targetRigidbody, which Start sets only when Target existed at startup.
			if(targetRigidbody.velocity.magnitude > TargetVelocityLowerLimit)
			{
				targetForward = targetRigidbody.velocity.normalized;
				targetUp = Vector3.up;
			}else{
				targetUp = Vector3.up;
			}
			CurrentTurnAmount = Mathf.SmoothDamp(CurrentTurnAmount, 1, ref TurnSpeedVelocityChange, SmoothTurnTime);
		}else{

			// Yaw in degrees from the forward x and z components: forward (1,0,0) gives 90 and
			// (0,0,1) gives 0.
			float turnAngle = Mathf.Atan2(targetForward.x, targetForward.z)*Mathf.Rad2Deg;
			if(SpinTurnLimit > 0)
			{
				float turnSpeed = Mathf.Abs(Mathf.DeltaAngle(LastFlatAngle, turnAngle))/deltaTime;
				float turnReduction = Mathf.InverseLerp(SpinTurnLimit, SpinTurnLimit*0.75f, turnSpeed);
                // When the turn amount is above the allowed level it drops quickly (0.1 s);
                // recovery toward 1 is slower (1 s).
                float turnResponce = (CurrentTurnAmount > turnReduction ? 0.1f : 1.0f);
                if (Application.isPlaying) { CurrentTurnAmount = Mathf.SmoothDamp(CurrentTurnAmount, turnReduction, ref TurnSpeedVelocityChange, turnResponce); }
                else                        { CurrentTurnAmount = turnReduction; }
            }else{

				CurrentTurnAmount = 1;
			}
			LastFlatAngle = turnAngle;
		}

		// Closes a share of deltaTime*MoveSpeed of the gap each step: 0.02 × 2 = 4%.
		transform.position = Vector3.Lerp(transform.position, Target.position, deltaTime*MoveSpeed);
		
		if(!FollowTilt)
		{
			targetForward.y = 0;
			// A drone pointing straight up or down flattens to a zero vector, so the rig's own
			// forward is used instead of passing zero to LookRotation.
			if(targetForward.sqrMagnitude < float.Epsilon)
			{
				targetForward = transform.forward;
			}
		}
		
		// Built with the RollUp from the previous step, before the slerp below updates it.
		var rollRotation = Quaternion.LookRotation(targetForward, RollUp);
		
		RollUp = RollSpeed > 0 ? Vector3.Slerp(RollUp, targetUp, RollSpeed*deltaTime) : Vector3.up;
		// A CurrentTurnAmount of 0 freezes rotation entirely during fast spins.
		transform.rotation = Quaternion.Lerp(transform.rotation, rollRotation, TurnSpeed*CurrentTurnAmount*deltaTime);
	}
	
	/// <summary>
	/// Null until ToggleCam has activated a camera.
	/// </summary>
	public override Camera GetCamera(){
		return activeCamera;
	}
}

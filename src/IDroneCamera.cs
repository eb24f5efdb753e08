/*
 * Abstract MonoBehaviour contract for a camera that follows a drone: binding the drone, placing
 * and rotating it, turning following on and off, switching camera types and giving an auto-target
 * object. FollowTarget is protected, so only subclasses run the per-step follow.
 */
using UnityEngine;

public abstract class IDroneCamera: MonoBehaviour
{	
	public abstract void SetDrone(IDrone drone);

    public abstract void SetPosition(Vector3 position);

    public abstract void SetRotation(Vector3 rotation);

    protected abstract void FollowTarget(float deltaTime);

    public abstract void SetFollowing(bool following);

    public abstract bool GetFollowing();

    public abstract Camera GetCamera();

    public abstract DroneCameraController.CamType GetCurrentCam();

    public abstract void ToggleCam();

    public abstract void SetMainCam();

    public abstract GameObject GetAutoTarget();
}

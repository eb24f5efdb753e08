/*
 * Each frame, faces this object toward the target and orbits it around the target.
 */
using System;
using UnityEngine;

[Serializable]
public partial class CameraRot : MonoBehaviour 
{
	public Transform selectTargetObject;

	public CameraRot()
	{
	}

	public virtual void Update()
	{
	        transform.LookAt(selectTargetObject);
			// Orbits about world up at 30 degrees per second, independent of frame rate.
			transform.RotateAround(selectTargetObject.position,Vector3.up,30*Time.deltaTime);
	}
}

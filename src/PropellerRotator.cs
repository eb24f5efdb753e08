/*
 * Turns each listed propeller about its local z axis by speed degrees every frame while rotation
 * is on. Start switches rotation on, and SetRotate(false) stops it.
 */
using UnityEngine;

public class PropellerRotator : MonoBehaviour
{
    public Transform[] propelllers;
    public float speed;

    Vector3 axis = new Vector3(0, 0, 1);
    bool isRotate;

	// Use this for initialization
	void Start ()
	{
	    SetRotate();
	}
	
	// Update is called once per frame
	void Update ()
	{
	    if (isRotate)
	    {
	        for (int i = 0; i < propelllers.Length; i++)
	        {
	            propelllers[i].Rotate(axis, speed);
            }
	    }
	}

    public void SetRotate(bool rot = true)
    {
        isRotate = rot;
    }
}

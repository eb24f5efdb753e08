/*
 * Sets two dial needles by turning their local z rotation in proportion to a value.
 */
using UnityEngine;

public class TrainCabine : MonoBehaviour
{
    public GameObject SpeedmeterPointer;
    public GameObject TahometrPointer;

    /// <summary>
    /// Degrees per unit of speed; for example, a speed of 64 gives -102 degrees.
    /// </summary>
    private const float _SPEEDTOANG = -1.59375f;
    /// <summary>
    /// Degrees per unit of distance; for example, a distance of 1000 gives -148 degrees.
    /// </summary>
    private const float _DISTTOANG = -0.148f;

    public void SetSpeed(float speed)
    {
        SpeedmeterPointer.transform.localEulerAngles =
            new Vector3(0.0f, 0.0f, speed * _SPEEDTOANG);
    }

    public void SetDistance(float distance)
    {
        TahometrPointer.transform.localEulerAngles =
            new Vector3(0.0f, 0.0f, distance * _DISTTOANG);
    }
}

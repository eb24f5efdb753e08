/*
 * Turns device tilt into the Horizontal and Vertical virtual axes of CnInputManager. Start
 * calibrates by storing the inverse of the rotation from (0,0,-1) to the current acceleration, so
 * the pose held at start reads as neutral. Each Update rotates the raw acceleration by that
 * quaternion, scales x and y by the sensitivities, clamps both to [-1, 1] and writes them to the
 * axes. The axes are registered while enabled and unregistered on disable, and the stored
 * "inverse" setting can flip the vertical axis.
 */
using UnityEngine;

namespace CnControls
{
    public class AccelerometerControl : MonoBehaviour
    {
        public string HorizontalAxisName = "Horizontal";
        public string VerticalAxisName = "Vertical";
        public float VerticalSensivity;
        public float HorizontalSensivity;

        protected VirtualAxis HorizintalAxis;
        protected VirtualAxis VerticalAxis;

        private Quaternion calibrationQuaternion;

        public void Calibrate()
        {
            // Held flat and face up, acceleration is about (0,0,-1), so the rotation is identity
            // and the readings are used unchanged.
            Quaternion rotate = Quaternion.FromToRotation(new Vector3(0, 0, -1), Input.acceleration);
            calibrationQuaternion = Quaternion.Inverse(rotate);
        }

        private Vector3 initialOrientation;

        private Vector3 getAccelerometer(Vector3 accelerator)
        {
            return calibrationQuaternion * accelerator;
        }

        private void OnEnable()
        {
            // Reuses axis objects made on an earlier enable, so each cycle registers the same
            // instances again.
            HorizintalAxis = HorizintalAxis ?? new VirtualAxis(HorizontalAxisName);
            VerticalAxis = VerticalAxis ?? new VirtualAxis(VerticalAxisName);

            CnInputManager.RegisterVirtualAxis(HorizintalAxis);
            CnInputManager.RegisterVirtualAxis(VerticalAxis);
        }

        private void OnDisable()
        {
            CnInputManager.UnregisterVirtualAxis(HorizintalAxis);
            CnInputManager.UnregisterVirtualAxis(VerticalAxis);
        }

        private Vector3 wantedDeadZone = Vector3.zero;

        private Vector3 _InputDir;

        public int inverse = -1;

        void Awake()
        {
            // A missing key defaults to 1, so vertical input stays unflipped unless "inverse" is
            // stored as 0.
            inverse = PlayerPrefs.GetInt("inverse", 1) != 0 ? 1 : -1;
        }

        // Use this for initialization
        void Start()
        {
            Calibrate();
        }

        // Update is called once per frame
        void Update()
        {
            _InputDir = getAccelerometer(Input.acceleration);
            // Example: with sensitivity 2, a calibrated x of 0.3 gives 0.6, and an x of 0.7 gives
            // 1.4, which is clamped to 1.
            float hAxis = Mathf.Clamp(_InputDir.x * HorizontalSensivity, -1.0f, 1.0f);
            float vAxis = Mathf.Clamp(_InputDir.y * VerticalSensivity, -1.0f, 1.0f);

            HorizintalAxis.Value = hAxis;
            VerticalAxis.Value = vAxis * inverse;
        }
    }
}

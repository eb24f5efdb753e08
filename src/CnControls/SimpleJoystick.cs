namespace CnControls
{
    /// <summary>
    /// The on-screen VirtualJoystick, feeding its stick into the Horizontal and Vertical virtual
    /// axes as AccelerometerControl does with tilt.
    /// </summary>
    public class SimpleJoystick : VirtualJoystick
    {
        VirtualAxis horizontalAxis;
        VirtualAxis verticalAxis;

        void OnEnable()
        {
            horizontalAxis = horizontalAxis ?? new VirtualAxis("Horizontal");
            verticalAxis = verticalAxis ?? new VirtualAxis("Vertical");

            CnInputManager.RegisterVirtualAxis(horizontalAxis);
            CnInputManager.RegisterVirtualAxis(verticalAxis);
        }

        void OnDisable()
        {
            CnInputManager.UnregisterVirtualAxis(horizontalAxis);
            CnInputManager.UnregisterVirtualAxis(verticalAxis);
        }

        void Update()
        {
            horizontalAxis.Value = Horizontal();
            verticalAxis.Value = Vertical();
        }
    }
}

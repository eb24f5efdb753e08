using UnityEngine;
using CnControls;

/// <summary>
/// Flies the drone by setting rigidbody rotation and velocity directly each physics step.
/// </summary>
public class DronePhysics : MonoBehaviour
{
    public SimpleJoystick joystick;

    /// <summary>
    /// Максимальный угол крена дрона (в грудусах)
    /// </summary>
    public float maxRollAngle = 80f;
    /// <summary>
    /// Максимальный угол тангажа дрона (в грудусах)
    /// </summary>
    public float maxPitchAngle = 80f;
    /// <summary>
    /// Скорость вращения "Roll"
    /// </summary>
    public float RotationSpeedRoll = 100f;
    /// <summary>
    /// Скорость вращения "Pitch"
    /// </summary>
    public float RotationSpeedPitch = 100f;
    /// <summary>
    /// Скорость вращения "Yaw"
    /// </summary>
    public float RotationSpeedYaw = 100f;
    /// <summary>
    /// Регулируем скорость дрона
    /// </summary>
    public float Speed = 100f;
    /// <summary>
    /// Уровень автоматического крена -
    /// чем меньше, тем быстрее дрон будет пытаться выровниться
    /// </summary>
    public float AutoRollLevel = 0.2f;
    /// <summary>
    /// Уровень автоматического тангажа
    /// </summary>
    public float AutoPitchLevel = 0.2f;
    /// <summary>
    /// Текущая высота дрона
    /// </summary>
    public float Altitude { get; private set; }
    /// <summary>
    /// Роль дрона
    /// </summary>
    public float RollAngle { get; private set; }
    /// <summary>
    /// Тангаж дрона
    /// </summary>
    public float PitchAngle { get; private set; }
    /// <summary>
    /// Ввод от Роля
    /// </summary>
    public float RollInput { get; private set; }
    /// <summary>
    /// Ввод от Тангажа
    /// </summary>
    public float PitchInput { get; private set; }
    /// <summary>
    /// Корректировка поворота, без учета крена (для следования за дроном)
    /// </summary>
    public float YawInput { get; private set; }

    float BankedTurnAmount;

    /// <summary>
    /// Поворот без учета крена множетель
    /// </summary>
    public float AutoTurnPitch = 0.5f;

    Rigidbody rigidBody;

    public float RollConst = 0.5f;
    public float PitchConst = 0.5f;
    public float YawConst = 0.5f;

    bool isKinematic;

    // Use this for initialization
    void Awake()
    {
        rigidBody = GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {
        // Flight runs only while a joystick is assigned.
        if (joystick != null)
        {
            // копирую значения из джойстика
            RollInput = CnInputManager.GetAxis("Horizontal");
            PitchInput = CnInputManager.GetAxis("Vertical");
            // Yaw term taken from the rotation quaternion components, feeding the turn step below.
            YawInput = Mathf.Asin(2f * transform.rotation.x * transform.rotation.y +
                                    2f * transform.rotation.z * transform.rotation.w);

            // Order matters: angles are computed before auto-level uses them, and MoveDrone scales
            // the final inputs.
            CalculateRollAndPitchAngles();

            AutoLevel();

            CalculateAltitude();

            MoveDrone();
        }
    }

    void MoveDrone()
    {
        // While kinematic the rigidbody is left alone.
        if (!isKinematic)
        {
            // Регулируем уровень дрона
            RollInput = RollInput * (Time.fixedDeltaTime * RotationSpeedRoll);
            PitchInput = PitchInput * (Time.fixedDeltaTime * RotationSpeedPitch);
            YawInput = YawInput * (Time.fixedDeltaTime * RotationSpeedYaw);

            Quaternion targetStep = Quaternion.identity;
            // A non-zero joystick target overrides stick input and points the drone at the target.
            if (joystick.target != Vector3.zero)
            {
                // Blends a far point ahead (forward × 9999) with the target offset, then divides
                // by 10000; only the direction matters to LookRotation.
                Vector3 vectorEnemy = WorldManager.instance.GetDrone().GetForward() * 9999 + joystick.target
                                        - WorldManager.instance.GetDrone().GetPosition();
                vectorEnemy /= 10000;
                rigidBody.rotation = Quaternion.LookRotation(vectorEnemy);
            }
            else
            {
                targetStep.eulerAngles = new Vector3(
                                                PitchInput * PitchConst,
                                                -YawInput * YawConst,
                                                -RollInput * RollConst);
                // Applied in local space, so the step turns relative to the current heading.
                rigidBody.rotation *= (targetStep);
            }

            // Двигаем дрона
            Vector3 vector = rigidBody.rotation * Vector3.forward;
            // Speed is scaled by fixedDeltaTime: with 100 and a 0.02 s step the drone moves at 2
            // units/s, constant regardless of input.
            rigidBody.velocity = vector * (Time.fixedDeltaTime * Speed);
        }
    }

    /// <summary>
    /// Keeps the rigidbody flag and the local flag in step so MoveDrone skips a frozen drone.
    /// </summary>
    public void SetMoving(bool moving)
    {
        GetComponent<Rigidbody>().isKinematic = !moving;
        isKinematic = !moving;
    }

    void CalculateRollAndPitchAngles()
    {
        // Рассчитываем, насколько повернулся дрон (на основе 
        // ввода Рола, НЕ угола Транформа)
        float targetAngle = RollInput * maxRollAngle * Mathf.Deg2Rad;

        // корректируем ввод Рола в соответствии с реальным углом
        RollInput = Mathf.Clamp(targetAngle - RollAngle, -1f, 1f);

        // Корректируем вектор дрона, без учета Y
        Vector3 flatForward = transform.forward;
        flatForward.y = 0;

        // Если дрон еще не горизонтален
        if (flatForward.sqrMagnitude > 0)
        {
            flatForward.Normalize();

            // вектор по корректировке крена
            Vector3 localFlatForward = Vector3.Cross(Vector3.up, flatForward);
            Vector3 finalLocalFlatForward = transform.InverseTransformDirection(localFlatForward);

            RollAngle = Mathf.Atan2(finalLocalFlatForward.y, finalLocalFlatForward.x);
        }
    }

    void AutoLevel()
    {
        // вычисляем, насколько дрон поворачивает в соответствии с 
        // углом крена дрона
        BankedTurnAmount = Mathf.Sin(RollAngle);

        // Выравниваем дрон, когда пользователь не вводит сигнал
        if (RollInput == 0f)
        {
            RollInput = -RollAngle * AutoRollLevel;
        }
    }

    void CalculateAltitude()
    {
        // Определяем расстояние до земли
        Ray ray = new Ray(transform.position - Vector3.up * 10f, -Vector3.up);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit))
            Altitude = hit.distance + 10f;
        else
            Altitude = transform.position.y;
    }
}

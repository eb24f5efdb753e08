/// <summary>
/// Drone values other code reads through IDrone.GetParam.
/// </summary>
public enum DroneParam { Health, MaxHealth }

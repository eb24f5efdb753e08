/*
 * Plain data holder for a drone's weapons and its speed, health, fuel and reload values.
 */
using static Constants;

public class DroneInfo
{
    public Weapons[] weapons;
    public float speed = 1.5f;
    public float health = 1.0f;
    public float fuel = 1.0f;
    public float reload = 1.0f;
}

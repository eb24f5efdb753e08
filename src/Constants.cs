/*
 * Shared game-wide values: service keys, layer numbers, weapon speeds, radii and damages, UI
 * colors, and enums for windows, hangar stages, weapons and shop tabs. The public static fields
 * are mutable, unlike the consts, so they also carry state such as the current scene, the chosen
 * shop tab and the start flag for as long as the application runs.
 */
using UnityEngine;

public class Constants {

	// authorisations
	public const string UNITY_ADS = "YOUR_UNITY_ADS_GAME_ID";
	public const string ADMOB_BANNER_ID = "YOUR_ADMOB_BANNER_ID";
	public const string ADMOB_INTERSTITIAL_ID = "YOUR_ADMOB_INTERSTITIAL_ID";
	public const string AMPLITUDE_KEY = "YOUR_AMPLITUDE_KEY";
	public const string FLURRY_ANDROID_KEY = "YOUR_FLURRY_ANDROID_KEY";
	
	// game constants
	public const int DRONE_LAYER        = 8;
	public const int BULLET_LAYER       = 9;
	public const int ENEMY_BULLET_LAYER = 10;
	public const int ENEMY_LAYER        = 11;
	public const int BOMB_LAYER         = 12;
	public const int MARKER_LAYER       = 13;
	public const int MISSION_LAYER      = 14;

	public const float ROCKET_SPEED        = 2f;
	public const float AUTO_ROCKET_SPEED   = 1f;
	public const float AUTO_ROCKET_LOCK_TIME = 2f;
	public const float AIRSTRIKE_SPEED     = 5f;
	public const float BOMB_RADIUS         = 40f;
	public const float AIRSTRIKE_RADIUS    = 100f;
	public const float EMP_RADIUS          = 175f;
	public const float EMP_TIME            = 15f;

	public const float DRONE_DAMAGE        = 50f;
	public const float MACHINEGUN_DAMAGE   = 10f;
	public const float EX_MACHINEGUN_DAMAGE= 25f;
	public const float ROCKET_DAMAGE       = 75f;
	public const float AUTO_ROCKET_DAMAGE  = 90f;
	public const float SHOTGUN_DAMAGE      = 10f;
	public const float MAX_BOMB_DAMAGE     = 100f;
	public const float MAX_AIRSTRIKE_DAMAGE= 600f;
	
	public const float MAX_LABELS_DISTANCE  = 250f;
	
	/// <summary>
	/// Starts true and can be changed by any code, since it is a public static field rather than a
	/// const.
	/// </summary>
	public static bool fistStart = true;
	/// <summary>
	/// Each channel is 33/100f, or 0.33, so this is a dark grey, and the three-argument constructor
	/// gives alpha 1.
	/// </summary>
	public static Color DISABLED_COLOR = new Color(33/100f, 33/100f, 33/100f);
	
	public enum Window { Start, Main, Shop, Pause, Game };
	public static Window defaultWindow = Window.Start;
	
	public enum Stage { Hangar, Weapon, Mission };
	public static Stage defaultStage = Stage.Hangar;

	/// <summary>
	/// None is the first member, so a default-initialised Weapons value is None.
	/// </summary>
	public enum Weapons { None, Explosive, RocketSimple, RocketAuto, Shotgun, Bomb, AirSupport, Electromagnet };
	
	public enum ShopStages { Money, Premium, Fuel };
	public static ShopStages shopStage = ShopStages.Money;
	
	// static data
	public static int currentScene = 0;
	public static int fuelToStart = 10;
	
	/// <summary>
	/// Six scene names, reachable by indices 0 to 5.
	/// </summary>
	public static string[] missionScenes = new string[] { 
		"level1_training_flight",
		"level2_city_target",
		"level3_oil_tanks",
		"level4_general_escape",
		"level5_helicopters",
		"level6_convoy" };

	/// <summary>
	/// Components are written as 0–255 values divided by 255 because Color takes floats in the 0–1
	/// range; for example 62f/255 is about 0.243.
	/// </summary>
	public static Color PRICE_MONEY_COLOR = new Color(13f/255, 62f/255, 49f/255);
	public static Color PRICE_FUEL_COLOR = new Color(83f/255, 52f/255, 38f/255); 
	public static Color PRICE_WINGS_COLOR = new Color(97f/255, 58f/255, 18f/255);
}

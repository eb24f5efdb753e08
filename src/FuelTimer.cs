using System;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Refills fuel by one unit per 60 seconds up to 50, including time passed while the scene was not
/// running.
/// </summary>
public class FuelTimer : MonoBehaviour
{
	public const float MAXFUEL = 50f;
	private const float _FUELPERINTERVAL = 1f;
	private const int _FUELINTERVALSECONDS = 60;

	public System.Action OnValueChange;

	public Text TimerText;

	private int seconds;

	private static FuelTimer _instance;


	private void Start()
	{
		_instance = this; //for TimeToFull() function

		// The elapsed gap is converted to whole intervals; e.g. 150 s away gives 2 units.
		if (PlayerPrefs.HasKey("LastFuelTimer") 
			&& PlayerInfo.Get(PlayerInfo.Param.CurrentFuel) < MAXFUEL)
		{
			// Saved in the round-trip form, which reads the same in every locale; a time saved
			// before in the locale's own form is still read in that form.
			string lastFuelTimer = PlayerPrefs.GetString("LastFuelTimer");
			System.DateTime oldDate;
			if (!System.DateTime.TryParseExact(lastFuelTimer, "o", null, System.Globalization.DateTimeStyles.RoundtripKind, out oldDate))
				oldDate = System.Convert.ToDateTime(lastFuelTimer);
			int passed = (int)((System.DateTime.Now - oldDate).TotalSeconds / _FUELINTERVALSECONDS);

			if(PlayerInfo.Get(PlayerInfo.Param.CurrentFuel) + passed * _FUELPERINTERVAL < MAXFUEL)
			{
				PlayerInfo.Add(PlayerInfo.Param.CurrentFuel, passed * _FUELPERINTERVAL);
			}
			else
			{
				// Tops up to exactly MAXFUEL rather than overshooting.
				PlayerInfo.Add(PlayerInfo.Param.CurrentFuel, MAXFUEL - PlayerInfo.Get(PlayerInfo.Param.CurrentFuel));
			}

			if(OnValueChange != null)
				OnValueChange();

		}

		// The timestamp is saved whether or not fuel was added, so the next launch counts from
		// now.
		PlayerPrefs.SetString("LastFuelTimer", System.DateTime.Now.ToString("o"));

		seconds = _FUELINTERVALSECONDS; 
		Check();
	}

	private void OnDestroy()
	{
	   _instance = null;
		CancelInvoke();
		PlayerPrefs.SetString("LastFuelTimer", System.DateTime.Now.ToString("o"));
	}


	private void Check()
	{
		if (PlayerInfo.Get(PlayerInfo.Param.CurrentFuel) < MAXFUEL)
		{
			seconds--;

			if (seconds == 0)
			{
				PlayerInfo.Add(PlayerInfo.Param.CurrentFuel, _FUELPERINTERVAL);
				// Saved with the fuel, so a start after a quit without OnDestroy counts from here.
				PlayerPrefs.SetString("LastFuelTimer", System.DateTime.Now.ToString("o"));
				seconds = _FUELINTERVALSECONDS;
				if(OnValueChange != null)
					OnValueChange();
			}

			TimerText.text = seconds + Localizator.s("sec");

			if (!TimerText.gameObject.activeSelf)
				TimerText.gameObject.SetActive(true);
		}
		else
		{
			if (TimerText.gameObject.activeSelf)
			{
				TimerText.gameObject.SetActive(false);
				if(OnValueChange != null)
					OnValueChange();
			}
		}

		// Re-schedules itself every second, even when fuel is full, so refilling after spending
		// fuel resumes automatically.
		Invoke("Check", 1f);
	}

	/// <summary>
	/// Время до полной заправки истребителя в секундах
	/// </summary>
	/// <returns>Seconds</returns>
	public static int TimeToFull()
	{
		int time = 0;
		if(_instance != null)
		{
			time += _instance.seconds;
		}
		else
		{
			time += _FUELINTERVALSECONDS;
		}
		
		// Current countdown plus full intervals for the rest; e.g. 45 fuel, 20 s left: 20 + 4*60 =
		// 260.
		time += (int) ( Mathf.Floor( (MAXFUEL - PlayerInfo.Get(PlayerInfo.Param.CurrentFuel))/_FUELPERINTERVAL - 1) * _FUELINTERVALSECONDS );
		return time;
	}

}

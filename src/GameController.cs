/*
 * Menu scene controller, reachable through the static instance. Awake sets up player defaults, the
 * ads plugin object and analytics. Button handlers play a click, log analytics and move
 * WindowsManager through its stages, ending the tutorial at step 5. After each change the shop
 * values are refreshed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GameController : MonoBehaviour {

	public static GameController instance = null;

	public WindowsManager windows;
	public TutorialHighlight tutorial;
	public TutorController tutor;
	public GiftManager gifts;
	public GameObject rateWindow;

	public Text HungarHead;
	public Text WeaponHead;

	public Dordevel.DordevelAds wazzapsAds { get; private set; }
	private GameObject wazzapsPrefab;

	public IEnumerator WazzStartAdCor;

	private int countAd = 0;
	//dordevel
	private System.DateTime _lastShowAd;

	void Awake()
	{

		// instance is set in Awake, so other scripts can use it from their own Start on.
		instance = this;
		PlayerInfo.SetDefaults();
		wazzapsPrefab = GameObject.Find("UnityDordevelSDKPlugin");
		// The plugin object is looked up by name and only made from Resources when missing, so
		// reloading the menu reuses the existing one.
		if (wazzapsPrefab == null)
		{
			wazzapsPrefab = (GameObject)Instantiate(Resources.Load("DordevelSDK/UnityDordevelSDKPlugin"));
			// Renamed so that the Find above matches it next time instead of the "(Clone)" name.
			wazzapsPrefab.name = "UnityDordevelSDKPlugin";
		}
		wazzapsAds = wazzapsPrefab.GetComponent<Dordevel.DordevelAds>();

		Analytics.Init();

		gifts = GetComponent<GiftManager>();

		_lastShowAd = System.DateTime.Now;
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

	}


	/// <summary>
	/// After the delay it saves the current time under "wazzad_showtime" as the string of
	/// DateTime.ToBinary, then stops its own coroutine through WazzStartAdCor.
	/// </summary>
	public IEnumerator WazzStartAd(float time)
	{
		yield return new WaitForSeconds(time);

		System.DateTime currentDate = System.DateTime.Now;
		PlayerPrefs.SetString("wazzad_showtime", currentDate.ToBinary().ToString());


		if(this.WazzStartAdCor != null)
		{
			StopCoroutine(this.WazzStartAdCor);
		}
	}

	void Start () {

		windows = GetComponent<WindowsManager>();

		Dordevel.SoundManager.Play("menu_music", true, true);

		//start splash
		if (Constants.fistStart)
		{
			Constants.fistStart = false;
			WazzStartAdCor = WazzStartAd(1F);
			StartCoroutine(WazzStartAdCor);
		}

	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			// On the Main window Escape quits the app; anywhere else it acts like the Back button.
			if (WindowsManager.currentWindow == Constants.Window.Main)
				Application.Quit();
			else
				Back();
		}
	}

	public void StartGame()
	{
		if(this.WazzStartAdCor != null)
		{
			StopCoroutine(this.WazzStartAdCor);
		}
		Dordevel.SoundManager.Play("click");
		windows.ShowWindow(Constants.Window.Main);
		windows.ShowStage(2);

	}

	public void MoreGames()
	{
		if(this.WazzStartAdCor != null)
		{
			StopCoroutine(this.WazzStartAdCor);
		}

		Dordevel.SoundManager.Play("click");

		Application.OpenURL("market://search?q=pub:Train+Depo");
	}


	public void Next()
	{
		Dordevel.SoundManager.Play("click");


		//Analytics
		switch (WindowsManager.currentStage)
		{
			case Constants.Stage.Hangar:
				Analytics.LogEvent("drone_next", null);
				break;
			case Constants.Stage.Weapon:
				Analytics.LogEvent("weapon_next", null);
				break;
			case Constants.Stage.Mission:
				Analytics.LogEvent("mission_next", null);
				break;
		}
	

		// Both branches advance the stage; the tutorial branch also ends the tutorial at step 5.
		if (instance.tutor.currentTutor >= instance.tutor.maxTutor)
		{
			windows.ShowStage(true);
		
		}
		else
		{
			windows.ShowStage(true);

			switch (instance.tutor.currentTutor)
			{
				case 5:
					tutor.Close();
					// Storing maxTutor in PlayerPrefs keeps the tutorial finished after a restart.
					PlayerPrefs.SetInt("tutor", (instance.tutor.maxTutor));
					instance.tutor.currentTutor = instance.tutor.maxTutor;
					Analytics.LogEvent("tutorial_5", null);
					break;
			}

		}

		ShopWindow.instance.buyer.SetValues();
	}

	public void ShowStage(int num)
	{
		Dordevel.SoundManager.Play("click");

		if (instance.tutor.currentTutor >= instance.tutor.maxTutor)
		{
			windows.ShowStage(num);
			
		}
		else
		{
			windows.ShowStage(num);

			switch (instance.tutor.currentTutor)
			{
				case 5:
					// At tutorial step 5, going to stage 2 keeps the tutorial running; any other
					// stage ends it.
					if (num != 2)
					{
						tutor.Close();
						PlayerPrefs.SetInt("tutor", (instance.tutor.maxTutor));
						instance.tutor.currentTutor = instance.tutor.maxTutor;
						Analytics.LogEvent("tutorial_5", null);					
					}
					break;
			}
			
		}
		// The header of the current stage is white and the other is gray.
		if (windows.GetCurrentStage() == Constants.Stage.Hangar)
		{
			HungarHead.color = Color.white;
			WeaponHead.color = Color.gray;

		}
		else
		{
			HungarHead.color = Color.gray;
			WeaponHead.color = Color.white;

		}
		ShopWindow.instance.buyer.SetValues();
	}

	public void Back()
	{
		Dordevel.SoundManager.Play("click");

		// Leaving while the tutorial is showing resets it fully: ammo is reset, the saved step is
		// 0 and the current step is 1.
		if (tutor.gameObject.activeSelf)
		{
			tutor.Close(true);
			PlayerInfo.ResetAmmo();
			PlayerPrefs.SetInt("tutor", 0);
			instance.tutor.currentTutor = 1;
		}
		

		switch (WindowsManager.currentStage)
		{
			case Constants.Stage.Hangar:
				Analytics.LogEvent("drone_back", null);
				break;
			case Constants.Stage.Weapon:
				Analytics.LogEvent("weapon_back", null);
				break;
			case Constants.Stage.Mission:
				Analytics.LogEvent("mission_back", null);
				break;
		}

		windows.ShowStage(false);
	}

	/// <summary>
	/// Move to Money shop
	/// </summary>
	public void ShowShopMoney()
	{
		Dordevel.SoundManager.Play("click");

		ShopWindow.ShowMoney();
	}

	/// <summary>
	/// Move to Premium shop
	/// </summary>
	public void ShowShopPremium()
	{
		Dordevel.SoundManager.Play("click");

		ShopWindow.ShowPremium();
	}

	public void ShowShopFuel()
	{
		Dordevel.SoundManager.Play("click");
		
		ShopWindow.ShowFuel();
	}

	/// <summary>
	/// Shows the Pause Window.
	/// </summary>
	public void ShowSettings()
	{
		WindowPauseController.Show();
	}

	public void ShowAd()
	{
        // No ad is shown while the tutorial is active.
        if(!TutorController.Active)
            AdData.ShowAd();


    }

	public void CloseRate()
	{
		rateWindow.SetActive(false);
	}

	public void RateNow()
	{
		CloseRate();
		// 200 money is given before the store page opens, so the reward does not depend on the
		// player actually rating.
		PlayerInfo.Add(PlayerInfo.Param.Money, 200);

		ShopWindow.instance.buyer.SetValues();

		Application.OpenURL("market://details?id=com.welvenex.top.plane");
	}

	public void ShowRate()
	{
		rateWindow.SetActive(true);
	}


	public void ShowCards()
	{
		Dordevel.SoundManager.Play("click");

		CardsWindow.Show();
	}



}

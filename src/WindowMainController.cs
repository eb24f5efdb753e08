/*
 * Holds the main-menu widgets that other tabs change through the static instance: the weapon tab
 * restyles TopWeapon and the next button, and the cards window calls RefreshMissionWarnings when
 * it closes. Init must run before any tab touches instance, and it ties the fuel text to the fuel
 * timer. Show and RefreshMissionWarnings both end by refreshing the shop buyer's values, and Hide
 * also closes the float window.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main menu frame: headers, next button, currency and fuel texts shared by all tabs through the
/// static instance.
/// </summary>
public class WindowMainController : IWindow {
	/// <summary>
	/// Assigned in Init and null until then, which is why the cards window checks it before use.
	/// </summary>
	public static WindowMainController instance = null;

	public GameObject GeneralText;
	public GameObject GeneralTextMission;
	public Text TopHangar;
	public Text TopWeapon;
	public Text TopMission;

	public Color TopColorActive;
	public Color TopColorNotActive;
	public int TopSizeActive;
	public int TopSizeNotActive;
	public Font TopFontActive;
	public Font TopFontNotActive;

	public Sprite ButtonOrigImg;
	public Sprite ButtonNextImg;
	public Color ButtonOrigColor;
	public Color ButtonNextColor;

	public Color MissionLockColor;
	public Color MissionOpenColor;
	public Color MissionCompletedColor;

	public GameObject ButtonBack;
	public GameObject ButtonNext;

	public Text AllMoney;
	public Text PremiumMoney;

	public Text Fuel;
	public Text FuelTime;

	public Text FloatWindowTime;

	public GameObject ButtonNextText;
	public GameObject ButtonNextIcon;
	public GameObject ButtonNextPrice;
	public GameObject ButtonNextArrow;

	public GameObject FloatWindow;

	//GeneralWindow
	public Text GeneralMissionHead;
	public Text GeneralStateHead;
	public Text GeneraTaskHead;

	public AutoText GeneralMissionText;
	public AutoText GeneralStateText;
	public AutoText GeneraTaskText;

	public GameObject GeneralWindow;

	public GameObject BackButton;
	public GameObject StartButton;

	public Image CardWarning;
	public Image HungarWarning;

	public StageHangarController StageHangarController;
	public Text StartButtonText;

    public FuelTimer FuelTimer;
    public Text DebugText;
    public GameObject HangarButton;

    float timer;
    int timerSec=300;

	public override void Init() {
		instance = this;
	    
	    // FuelTimer must be assigned before Init, since this call and the line below both use it.
	    RefreshFuelText();
	    // Fuel text is refreshed immediately and then whenever the timer reports a change.
	    FuelTimer.OnValueChange = RefreshFuelText;

	    // Section headers get a trailing colon; the tab titles below do not.
	    GeneralMissionHead.text = Localizator.s("head_mission") + ":";
		GeneralStateHead.text = Localizator.s("mission_state") + ":";
		GeneraTaskHead.text = Localizator.s("mission_task") + ":";
		
		TopHangar.text = Localizator.s("head_hangar");
		TopWeapon.text = Localizator.s("head_weapon");
		TopMission.text = Localizator.s("head_mission");

        DebugText.text += "WindowMainController.Init - end" + '\n';
    }

	public void RefreshFuelText()
	{
		// Shown as current value over the timer's fixed cap.
		Fuel.text = PlayerInfo.Get(PlayerInfo.Param.CurrentFuel, false) + "/" + FuelTimer.MAXFUEL;
	}

	public override void Show() {
		this.gameObject.SetActive(true);
		// The same refresh that RefreshMissionWarnings ends with, so reopening the menu shows
		// current buyer values.
		ShopWindow.instance.buyer.SetValues(false);
	}

	public override void Hide() {
		this.gameObject.SetActive(false);
		// Deactivating the object stops its coroutines, including a pending auto-close, so the
		// float window is closed here directly.
		CloseFloatWindow();
	}

	public override void OnClose() {
		
	}

    public void ShowFloatWindow()
    {
        FloatWindow.SetActive(true);
        // The float window closes itself after 2 seconds; Hide closes it at once.
        StartCoroutine(CloseFloatWindowAfter(2f));
    }

    public void CloseFloatWindow()
    {
        FloatWindow.SetActive(false);
    }

	private IEnumerator CloseFloatWindowAfter(float time) {
		yield return new WaitForSeconds(time);
		CloseFloatWindow();
	}

    public void RefreshMissionWarnings()
    {
        // Either warning image may be unassigned; a null one is skipped.
        if (CardWarning != null)
        {
            CardWarning.gameObject.SetActive(CardsList.NewCard);
        }

        if (HungarWarning != null)
        {
            // The hangar warning is shown whenever something in the hangar can be bought.
            HungarWarning.gameObject.SetActive(StageHangarController.AvaiableBuy());
        }

        ShopWindow.instance.buyer.SetValues(false);
    }
}

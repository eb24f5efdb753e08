/*
 * Drives the mission map. Each show applies mission defaults, finds the buttons named mission1 to
 * missionN, hooks them to ClickMission and selects the first mission not done. ClickMission
 * highlights one mission, resets the sprites of the others and stores the chosen index in
 * Constants.currentScene. After the tutorial it shows that mission's name, task and state and
 * whether it can start. While the tutorial is unfinished it runs tutorial steps instead.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Text.RegularExpressions;
using Dordevel;

public class StageMissionController : IWindow {
    /// <summary>
    /// Index i holds the button for mission i, found by the name mission(i+1).
    /// </summary>
    GameObject[] missionList;

    public override void Init()
    {
        InitViews();
    }

    void InitViews()
    {
        // The array is sized from the current mission count on each call, so a changed count is
        // picked up the next time the views are built.
        missionList = new GameObject[MissionList.GetCount()];
        for (int i = 0; i < MissionList.GetCount(); i++)
        {
            missionList[i] = SFun.getChildGameObject(gameObject, "mission" + (i + 1));
            // j copies the loop index so each listener keeps its own value.
            int j = i;

            // Replaces the handler of an earlier call, so each button keeps one.
            missionList[i].GetComponent<Button>().onClick.RemoveAllListeners();
            missionList[i].GetComponent<Button>().onClick.AddListener(() => ClickMission(j));
        }
    }

    /// <summary>
    /// reset sets every unselected sprite and selects nothing. sound plays a click on selection.
    /// startClick uses missionNum as given instead of reading it from the clicked object. A
    /// negative missionNum leaves currentScene unchanged and, without reset, only resets every
    /// view.
    /// </summary>
    void ClickMission( int missionNum, bool reset = false, bool sound = true, bool startClick = false)
    {
        if (missionNum >= 0)
        {
            if (!startClick)
            {
                // On a real click the number comes from the selected object's name with every
                // non-digit removed, so mission3 gives 3 and index 2. This replaces the index the
                // listener passed. A name with no digits makes int.Parse throw.
                int num = int.Parse(Regex.Replace(EventSystem.current.currentSelectedGameObject.name, "[^0-9]", ""));
                missionNum = num - 1;
            }
            Constants.currentScene = missionNum;
        }

        for (int i = 0; i < MissionList.GetCount(); i++)
        {
            if (reset)
            {
                ResetViews(i);
            }
            else if (missionNum == i)
            {
                if (sound)
                {
                    SoundManager.Play("click");
                }

                // The full mission info is shown only after the tutorial has ended. Before that,
                // tutorial steps are shown instead.
                if (GameController.instance.tutor.currentTutor >= GameController.instance.tutor.maxTutor && GameController.instance.tutor != null)
                {
                    WindowMainController.instance.GeneralTextMission.SetActive(true);
                    WindowMainController.instance.GeneralText.SetActive(false);
                    WindowMainController.instance.GeneralMissionText.StartText(MissionList.GetName(i));
                    WindowMainController.instance.GeneraTaskText.StartText(MissionList.GetDescr(i));

                    switch (MissionList.GetState(i))
                    {
                        case MissionList.MissionState.Open:
                            WindowMainController.instance.GeneralStateText.StartText(Localizator.s("mission_fight"));
                            WindowMainController.instance.GeneralStateText.GetComponent<Text>().color = WindowMainController.instance.MissionOpenColor;
                            break;
                        case MissionList.MissionState.Completed:
                            WindowMainController.instance.GeneralStateText.StartText(Localizator.s("mission_completed"));
                            WindowMainController.instance.GeneralStateText.GetComponent<Text>().color = WindowMainController.instance.MissionCompletedColor;
                            break;
                        case MissionList.MissionState.Locked:
                            WindowMainController.instance.GeneralStateText.StartText(Localizator.s("mission_lock"));
                            WindowMainController.instance.GeneralStateText.GetComponent<Text>().color = WindowMainController.instance.MissionLockColor;
                            break;
                    }
                }
                else if (GameController.instance.tutor != null)
                {
                    WindowMainController.instance.GeneralTextMission.SetActive(false);
                    WindowMainController.instance.GeneralText.SetActive(true);
                    WindowMainController.instance.GeneralWindow.SetActive(true);
                    // At tutorial step 4 that step closes and step 5 highlights the map panels and
                    // the start button. Any other unfinished step highlights the hangar button
                    // area and hides the real hangar button.
                    if (GameController.instance.tutor.currentTutor == 4)
                    {
                        GameController.instance.tutor.Close(false);
                        GameController.instance.tutor.Show(5, WindowMainController.instance.gameObject, "main_left_bottom", new Vector2(1f, 1f), new Vector2(-100f, 0f));
                        GameController.instance.tutor.Show(5, WindowMainController.instance.gameObject, "main_left_inner", new Vector2(1f, 1f), new Vector2(-100f, 0f));
                        GameController.instance.tutor.Show(5, gameObject, "button_start", new Vector2(1.05f, 1.05f), new Vector2(1186f, -516f));
                        WindowMainController.instance.GeneralText.GetComponent<AutoText>().StartText(Localizator.s("tutor_ui_5"));
                    }
                    else
                    {
                        GameController.instance.tutor.Show(1, WindowMainController.instance.gameObject, "main_left_bottom", new Vector2(1f, 1f), new Vector2(-100f, 0f));
                        GameController.instance.tutor.Show(1, WindowMainController.instance.gameObject, "main_left_inner", new Vector2(1f, 1f), new Vector2(-100f, 0f));
                        GameController.instance.tutor.Show(1, WindowMainController.instance.gameObject, "button_angar", new Vector2(0.8f, 0.8f), new Vector2(997f, -544f));
                        WindowMainController.instance.HangarButton.SetActive(false);
                        WindowMainController.instance.GeneralText.GetComponent<AutoText>().StartText(Localizator.s("tutor_ui_1"));
                    }
                }

                // This runs both during and after the tutorial. Open and completed missions get
                // their active sprite and enable the start button. A locked mission keeps its
                // current sprite and hides the start button.
                switch (MissionList.GetState(i))
                {
                    case MissionList.MissionState.Open:
                        missionList[i].GetComponent<Image>().sprite = MissionList.GetPointActive(i);
                        WindowMainController.instance.StartButton.SetActive(true);
                        break;
                    case MissionList.MissionState.Completed:
                        missionList[i].GetComponent<Image>().sprite = MissionList.GetPointCompleteActive(i);
                        WindowMainController.instance.StartButton.SetActive(true);
                        break;
                    case MissionList.MissionState.Locked:
                        WindowMainController.instance.StartButton.SetActive(false);
                        break;
                }
            }
            else
            {
                ResetViews(i);
            }
        }
    }

    /// <summary>
    /// Sets the unselected sprite that matches the mission's state. A state other than these three
    /// leaves the sprite unchanged.
    /// </summary>
    void ResetViews(int i)
    {
        if (MissionList.GetState(i) == MissionList.MissionState.Open)
        {
            missionList[i].GetComponent<Image>().sprite = MissionList.GetPointReady(i);
        }
        else if (MissionList.GetState(i) == MissionList.MissionState.Locked)
        {
            missionList[i].GetComponent<Image>().sprite = MissionList.GetPointLock(i);
        }
        else if (MissionList.GetState(i) == MissionList.MissionState.Completed)
        {
            missionList[i].GetComponent<Image>().sprite = MissionList.GetPointComplete(i);
        }
    }

    public override void Show()
    {
        gameObject.SetActive(true);
        WindowMainController.instance.GeneralTextMission.SetActive(false);
        WindowMainController.instance.GeneralText.SetActive(true);

        WindowMainController.instance.TopMission.color = WindowMainController.instance.TopColorActive;
        WindowMainController.instance.TopMission.fontSize = WindowMainController.instance.TopSizeActive;
        WindowMainController.instance.TopMission.font = WindowMainController.instance.TopFontActive;
        WindowMainController.instance.ButtonNextPrice.SetActive(true);

        // Defaults are applied and the buttons looked up again on every show, so the click
        // handlers are set anew each time.
        MissionList.SetDefaults();
        InitViews();

        // The warning markers show when there is a new card and when any hangar upgrade is
        // affordable.
        WindowMainController.instance.CardWarning.gameObject.SetActive(CardsList.NewCard);
        WindowMainController.instance.HungarWarning.gameObject.SetActive(WindowMainController.instance.StageHangarController.AvaiableBuy());

        // The first mission not done is selected without a click sound. startClick makes the given
        // index be used directly, since no button was clicked.
        ClickMission(MissionList.FirstNotDone(), false, false, startClick: true);

        // Rate and gift prompts start only after the tutorial has ended, and they run a frame
        // later through the coroutine.
        if (GameController.instance.tutor.currentTutor >= GameController.instance.tutor.maxTutor)
        {
            StartCoroutine(ShowRateOrGift(false));
        }
    }

    System.Collections.IEnumerator ShowRateOrGift(bool giftOnly)
    {
        yield return null;
        // ratenow is a stored counter. At 0, a completed mission at index 1 shows the rating and
        // sets it to 1. At 1, a completed mission at index 3 does the same and sets it to 2. Every
        // other case offers a gift. Example: with ratenow 0 and mission index 1 not completed, a
        // gift is given and ratenow stays 0.
        if (giftOnly)
        {
            GameController.instance.gifts.GetGift();
        }
        else if (PlayerPrefs.GetInt("ratenow") == 0 && MissionList.GetState(1) == MissionList.MissionState.Completed)
        {
            PlayerPrefs.SetInt("ratenow", 1);
            GameController.instance.ShowRate();
        }
        else if (PlayerPrefs.GetInt("ratenow") == 1 && MissionList.GetState(3) == MissionList.MissionState.Completed)
        {
            PlayerPrefs.SetInt("ratenow", 2);
            GameController.instance.ShowRate();
        }
        else if (GameController.instance != null)
        {
            GameController.instance.gifts.GetGift();
        }
    }

    /// <summary>
    /// Restores the inactive title color, size and font that Show replaced, then hides the map.
    /// </summary>
    public override void Hide()
    {
        WindowMainController.instance.TopMission.color = WindowMainController.instance.TopColorNotActive;
        WindowMainController.instance.TopMission.fontSize = WindowMainController.instance.TopSizeNotActive;
        WindowMainController.instance.TopMission.font = WindowMainController.instance.TopFontNotActive;
        gameObject.SetActive(false);
    }

    public override void OnClose()
    {
        
    }
}

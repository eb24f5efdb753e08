/*
 * Switches the menu between top-level windows and a three-step stage sequence, Hangar, Weapon and
 * Mission, tracked by currentStageId. ShowWindow and ShowStage pick the matching IWindow by
 * checking, case-insensitively, whether its ToString text contains the enum name. Advancing past
 * the last stage starts a fight: fuel is checked and deducted and the scene load requested, or the
 * out-of-fuel window is shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class WindowsManager : BaseManager
{
    public static Constants.Window currentWindow = Constants.Window.Start;

    public IWindow[] windows;
    public IWindow[] stages;

    public static Constants.Stage currentStage;

    /// <summary>
    /// -1 means no stage is shown; ShowStage(true) from there moves to index 0, Hangar.
    /// </summary>
    int currentStageId = -1;

    Constants.Stage[] stagesList = {Constants.Stage.Hangar, Constants.Stage.Weapon, Constants.Stage.Mission};

    void Awake()
    {
        foreach (var w in stages)
        {
            w.Init();
        }
        foreach (var w in windows)
        {
            w.Init();
        }

        // Init runs for stages, then windows, before any Show or Hide from GoDefaultScreen.
        GoDefaultScreen();
        
        if(Constants.defaultWindow != Constants.Window.Start)
        {
             ShowWindow(Constants.defaultWindow);
             // Index 2 is the last entry of stagesList, Mission.
             ShowStage(2);
             GameController.instance.ShowAd();
        }
    }

    public void GoDefaultScreen()
    {
        ShowStage(false,true);
        ShowWindow(Constants.Window.Start);
    }


    public void ShowWindow(Constants.Window window, bool popup = false)
    {

        currentWindow = window;

        for (int i = 0; i < windows.Length; i++)
        {
            if(popup)
            {
                // Unity's Object.ToString gives the object name with its type; popup mode shows
                // only the first match and leaves other windows as they were, though currentWindow
                // still changes.
                if(windows[i].ToString().ToLower().Contains(window.ToString().ToLower()))
                {
                    windows[i].Show();
                    break;
                }
            }else
            {
                if(windows[i].ToString().ToLower().Contains(window.ToString().ToLower()))
                {
                    windows[i].Show();
                }else
                {
                    windows[i].Hide();   
                }
            }
        }
    }

    public void ShowStage(bool nextStage = true, bool reset = false)
    {
        if (!reset)
        {
            bool start = false;
            if (nextStage)
            {
                // Example: at id 2, the last index, another advance sets start and keeps
                // currentStage at Mission.
                if (currentStageId < stagesList.Length - 1)
                {
                    currentStageId++;
                }
                else
                {
                    start = true;
                }
                currentStage = stagesList[currentStageId];
            }
            else
            {
                // Going back from id 0 leaves the stages and resets to the start screen.
                if (currentStageId > 0)
                {
                    currentStageId--;
                    currentStage = stagesList[currentStageId];
                } else
                {
                    GoDefaultScreen();
                    return;
                }

            }
            if (start)
            {
                // Example: with 8 fuel and a cost of 5 the fight starts and 3 remains; with 4
                // fuel, 4-5 is negative, so fuel_end is logged and the out-of-fuel window shown.
                if (PlayerInfo.Get(PlayerInfo.Param.CurrentFuel) - Constants.fuelToStart >= 0)
                {

                    PlayerInfo.Add(PlayerInfo.Param.CurrentFuel, -Constants.fuelToStart);
                    currentWindow = Constants.Window.Game;

                    // After a successful start this overload still falls through to the loop below
                    // and shows the last stage.
                    GoFight("LoadScene");
                } else
                {
                    Dictionary<string, object> values = new Dictionary<string, object>();
                    
                    // fill all missions states
                    for (int m = 0; m < MissionList.GetCount(); m++)
                    {
                        values.Add(Constants.missionScenes[m], MissionList.GetState(m).ToString());
                    }
                    Analytics.LogEvent("fuel_end", values);
                    EndFuelWindow.Show();
                    return;
                }

            }
        }
        else
        {
            // Reset hides every stage and returns before the loop below.
            currentStageId = -1;
            for (int i = 0; i < stages.Length; i++)
            {
                stages[i].Hide();
            }
            return;
        }
        for (int i = 0; i < stages.Length; i++)
        {
            if(stages[i].ToString().ToLower().Contains(currentStage.ToString().ToLower()))
            {
                stages[i].Show();
            }else
            {
                stages[i].Hide();   
            }
        }

    }

    /// <summary>
    /// Jumps straight to a stage index; any index of three or more starts a fight and leaves
    /// currentStageId unchanged.
    /// </summary>
    public void ShowStage(int stage)
    {
        bool start = false;


        if (stage < stagesList.Length)
        {
            currentStageId = stage;
            currentStage = stagesList[currentStageId];
        }
        else
        {
            start = true;
        }
        if (start)
        {
            // Same fuel rule as the other overload; on success this one skips the stage show loop.
            if (PlayerInfo.Get(PlayerInfo.Param.CurrentFuel) >= Constants.fuelToStart)
            {
                
                PlayerInfo.Add(PlayerInfo.Param.CurrentFuel, -Constants.fuelToStart);
                currentWindow = Constants.Window.Game;
                GoFight("LoadScene");
            } else
            {
                Dictionary<string, object> values = new Dictionary<string, object>();

                // fill all missions states
                for (int m = 0; m < MissionList.GetCount(); m++)
                {
                    values.Add(Constants.missionScenes[m], MissionList.GetState(m).ToString());
                }

                Analytics.LogEvent("fuel_end",values);
                EndFuelWindow.Show();
                return;
            }

        }
        else
        {

            for (int i = 0; i < stages.Length; i++)
            {
                if (stages[i].ToString().ToLower().Contains(currentStage.ToString().ToLower()))
                {
                    stages[i].Show();
                }
                else
                {
                    stages[i].Hide();
                }
            }


        }
    }

    public Constants.Window GetCurrentWindow()
    {
        return currentWindow;
    }

    public Constants.Stage GetCurrentStage()
    {
        return currentStage;
    }

}

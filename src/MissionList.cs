/*
 * Keeps mission progress in PlayerPrefs and builds each mission's texts and map-point sprites. A
 * state is one int per zero-based mission index, and a missing key reads as Locked, so SetDefaults
 * has to open mission 0 before anything is playable. SetComplete then unlocks missions one at a
 * time. Localization keys count missions from one, while the prefs keys count from zero.
 */
using UnityEngine;

/// <summary>
/// The missions of Constants.missionScenes; states are kept as "mission" + index, objectives done as
/// "objective" + mission + "_" + index.
/// </summary>
public static class MissionList
{
    public enum MissionState { Open, Completed, Locked }

    public static int GetCount()
    {
        return Constants.missionScenes.Length;
    }

    public static MissionState GetState(int i)
    {
        // With no key stored this returns Locked, which is how every mission starts on a fresh
        // install.
        return (MissionState)PlayerPrefs.GetInt("mission" + i, (int)MissionState.Locked);
    }

    static void SetState(int i, MissionState state)
    {
        PlayerPrefs.SetInt("mission" + i, (int)state);
    }

    public static string GetName(int i)
    {
        return Localizator.s("mission" + (i + 1) + "_name");
    }

    public static string GetDescr(int i)
    {
        return Localizator.s("mission" + (i + 1) + "_descr");
    }

    /// <summary>
    /// Completing a mission opens the next one.
    /// </summary>
    public static void SetComplete(int i)
    {
        SetState(i, MissionState.Completed);
        // Only a Locked successor is opened, so replaying an earlier mission leaves a Completed
        // next mission Completed. The bound check keeps the last mission from writing a key past
        // the list.
        if (i + 1 < GetCount() && GetState(i + 1) == MissionState.Locked)
            SetState(i + 1, MissionState.Open);
    }

    public static void SetDefaults()
    {
        // Mission 0 is touched only while Locked, so calling this on every start keeps any
        // progress.
        if (GetState(0) == MissionState.Locked)
            SetState(0, MissionState.Open);
    }

    /// <summary>
    /// The first mission not completed, or the last one when all are.
    /// </summary>
    public static int FirstNotDone()
    {
        // With states Completed, Open, Locked this returns 1. With all three Completed it returns
        // 2, from GetCount() - 1, and with no missions at all it returns -1.
        for (int i = 0; i < GetCount(); i++)
        {
            if (GetState(i) != MissionState.Completed)
                return i;
        }
        return GetCount() - 1;
    }

    public static string GetObjective(int mission, int index)
    {
        // Both numbers are shifted to one-based, so mission 0 and index 2 read the key
        // "mission1_objective3".
        return Localizator.s("mission" + (mission + 1) + "_objective" + (index + 1));
    }

    public static int GetObjectiveComplete(int mission, int index)
    {
        // This is 0 for an objective never marked and 1 after SetObjectiveComplete.
        return PlayerPrefs.GetInt("objective" + mission + "_" + index);
    }

    public static void SetObjectiveComplete(int mission, int index)
    {
        PlayerPrefs.SetInt("objective" + mission + "_" + index, 1);
    }

    static Sprite Point(string state)
    {
        // The path is "UI/point_" plus the state, for example "UI/point_complete_active".
        return Resources.Load<Sprite>("UI/point_" + state);
    }

    public static Sprite GetPointReady(int i)
    {
        return Point("ready");
    }

    public static Sprite GetPointActive(int i)
    {
        return Point("active");
    }

    public static Sprite GetPointComplete(int i)
    {
        return Point("complete");
    }

    public static Sprite GetPointCompleteActive(int i)
    {
        return Point("complete_active");
    }

    public static Sprite GetPointLock(int i)
    {
        return Point("lock");
    }
}

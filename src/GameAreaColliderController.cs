using System;
using UnityEngine;

/// <summary>
/// The trigger volume is the mission area; the player counts as outside from Start until its first
/// OnTriggerEnter, and the countdown runs from Start.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class GameAreaColliderController : MonoBehaviour
{
    float leaveAreaTime;
    bool isPlayerInMissionArea = true;
    System.Action onMissionAreaLeaved;

    void Start()
    {
        isPlayerInMissionArea = false;
        leaveAreaTime = Time.time;
        // Polls twice a second rather than every frame, so the countdown text refreshes at 0.5 s
        // steps.
        InvokeRepeating("UpdateUI", 0.5f, 0.5f);
    }

	void OnTriggerExit(Collider other)
    {
        // Only objects on the drone layer count as the player; anything else crossing the boundary
        // is ignored.
        if (other.gameObject.layer == Constants.DRONE_LAYER)
        {
            isPlayerInMissionArea = false;
            leaveAreaTime = Time.time;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == Constants.DRONE_LAYER)
        {
            isPlayerInMissionArea = true;
            if (WorldManager.instance != null)
            {
                WorldManager.instance.fightUI.SetMessage(null);
            }
        }
    }

    void UpdateUI()
    {
        if (!isPlayerInMissionArea)
        {
            // Ten seconds outside ends the mission; the countdown shows 10 - elapsed, e.g. 3.4 s
            // out displays 7.
            if (Time.time - leaveAreaTime > 10)
            {
                // выключаем зону и отменяем миссию
                gameObject.SetActive(false);
                // Stops the polling so the callback fires once, since SetActive(false) alone does
                // not cancel InvokeRepeating.
                CancelInvoke();
                if (onMissionAreaLeaved != null)
                {
                    onMissionAreaLeaved();
                }
            }
            // Add to FightUI
            if (WorldManager.instance != null)
            {
                WorldManager.instance.fightUI.SetMessage(Localizator.s("leave_area") +
                                                               "\n" + Mathf.RoundToInt(10 - (Time.time - leaveAreaTime)));
            }
        }
    }

    /// <summary>
    /// Replaces any earlier callback; only one listener is kept.
    /// </summary>
    public void SetOnMissionAreaLeaved(Action callback)
    {
        onMissionAreaLeaved = callback;
    }
}

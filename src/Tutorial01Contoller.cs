using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tutorial of the first mission: the camera's arrow walks through tutorialList, and a hint is
/// shown for a few seconds at start.
/// </summary>
public class Tutorial01Contoller : ITutorialContoller
{
    [Tooltip("Objects the arrow points at, in order")]
    public List<GameObject> tutorialList;

    public override void Init()
    {
        IFightUI ui = WorldManager.instance.fightUI;
        ui.GetTutorial().Show(ui.GetComponent<FightUIController>().radar.gameObject, Vector2.one * 1.5f,
            Localizator.s("tutorial_targets"), TutorialHighlight.Direction.FromRight);
        Invoke("Hide", 5);
    }
}

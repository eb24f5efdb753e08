/*
 * Highlights UI elements for the tutorial by moving them out of their parents into this overlay
 * and later putting them back. Each Show call lifts one element and records its parent and sibling
 * index in parallel lists. Close restores all of them and clears the lists, so one step can lift
 * several elements. The step number is kept in currentTutor, saved to PlayerPrefs under "tutor" on
 * a normal Close, and Active holds whether it is still below maxTutor.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Dordevel;

public class TutorController : MonoBehaviour {
    public int currentTutor = 1;
	public int maxTutor = 6;

    private RectTransform viewForAction;
    private int siblingIdx; //Last Idx of object, need for close tutor
    private Transform parent; //Last Parent of object, need for close tutor
    private GameObject bg;
    private GameObject circle_frame; //Frame for object plus action
    public static bool Active;

    private readonly List<int> indexes = new List<int>(); 
    private readonly List<Transform> parents = new List<Transform>();
    private readonly List<RectTransform> rectObjects = new List<RectTransform>();
    public static List<string> tutorText = new List<string>();
	
    private void Start() {
        gameObject.SetActive(false);
        bg = SFun.getChildGameObject(gameObject, "bg");
        circle_frame = SFun.getChildGameObject(gameObject, "tutor_frame");
       
	   
		// GetInt returns 0 when the key is missing, and 0 counts as no saved step, so the tutorial
		// starts at step 1.
		bool noProgressSaved = PlayerPrefs.GetInt("tutor") == 0;
		if (noProgressSaved) {
			currentTutor = 1;
		} else {
			currentTutor = PlayerPrefs.GetInt("tutor");
		}

		Active = currentTutor < maxTutor;

		if (currentTutor < maxTutor) {
			PlayerInfo.ResetAmmo();
		}

		WindowMainController.instance.DebugText.text += "TutorController.Start - end"+'\n';
	}

	/// <summary>
	/// Sets the step number, makes the overlay visible and lifts one element, while the frame
	/// object stays hidden.
	/// </summary>
	public void Show(int currentTutor, GameObject targetParent, string targetName, Vector2 scale, Vector2 pos) {
        this.currentTutor = currentTutor;

		gameObject.SetActive(true);
		
		pos = ObjectToTutor(targetParent, targetName);

		circle_frame.gameObject.SetActive(false);
    }

    private Vector2 ObjectToTutor(GameObject targetParent, string targetName) {
		GameObject target = SFun.getChildGameObject(targetParent, targetName);

        if (target != null)  {
            viewForAction = target.GetComponent<RectTransform>();
            rectObjects.Add(viewForAction);
            siblingIdx = viewForAction.GetSiblingIndex();
            indexes.Add(siblingIdx);
            parent = viewForAction.parent;
            parents.Add(parent);

            // SetParent keeps the world position by default, so the element stays where it was on
            // screen. As last sibling it is drawn above the overlay's bg.
            viewForAction.transform.SetParent(gameObject.transform);
            viewForAction.SetAsLastSibling();

            // Moves from the pivot to the rect's centre: with pivot (0, 1), size 200x100 and scale
            // 1, the result moves 100 right and 50 down.
            Vector2 result = viewForAction.position;
            result.x += (0.5f - viewForAction.pivot.x) * viewForAction.sizeDelta.x * viewForAction.lossyScale.x;
            result.y += (0.5f - viewForAction.pivot.y) * viewForAction.sizeDelta.y * viewForAction.lossyScale.y;

            return result;
        }
        // An element that is not found is not recorded, so Close has nothing to restore for it.
        return Vector2.zero;
    }

	public void Close(bool skip = false) {
		// Objects go back in the reverse of the order they were lifted, each to its recorded parent
		// and sibling index, so each index is taken as it was recorded.
		for (int i = rectObjects.Count - 1; i >= 0; i--) {
		    rectObjects[i].transform.SetParent(parents[i]);
		    rectObjects[i].SetSiblingIndex(indexes[i]);

		    Debug.Log(rectObjects[i].name);
		}

        rectObjects.Clear();
        indexes.Clear();
        parents.Clear();

      	// A normal close saves the step but leaves the overlay active; a skip hides the overlay
      	// without saving.
      	if (!skip) {
            PlayerPrefs.SetInt("tutor", currentTutor);
        } else {
			gameObject.SetActive(false);
		}
		
		Active = currentTutor < maxTutor;
    }

    public int GetCurrentTutor() {
        return currentTutor;
    }
}

/*
 * Runs a tutorial overlay that highlights a spot, places hint text beside it and can lock every UI
 * button except one. Show stores the callback and releases any earlier lock. It can then disable
 * all other buttons while remembering their enabled states, and it positions the highlight and
 * hint from the scale and direction. The GameObject overload highlights the center of a given
 * RectTransform. Clicking the allowed button, Hide, or destroying the overlay restores the saved
 * states and removes the added listener; the callback runs only on that click.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TutorialHighlight : MonoBehaviour
{
    public enum Direction
    {
        FromLeft,
        FromRight,
        FromTop,
        FromBottom

    }

    /// <summary>
    /// allButtons and allButtonsState are parallel arrays: index i holds a button and its enabled
    /// state at the time of the last lock.
    /// </summary>
    private Button[] allButtons;
    private bool[] allButtonsState;

    private UnityEngine.Events.UnityAction callback;
    private UnityEngine.Events.UnityAction allowedButtonClick;

    public Image bg;
    public Text hint;

    private void UpdateButtonsList()
    {
        // Resources.FindObjectsOfTypeAll also returns inactive buttons, so hidden UI is locked
        // too.
        allButtons = Resources.FindObjectsOfTypeAll<UnityEngine.UI.Button>();
        allButtonsState = new bool[allButtons.Length];
        for (int i = 0; i < allButtons.Length; i++)
        {
            allButtonsState[i] = allButtons[i].enabled;
        }
    }

    private void DisableAllButtonsExcept(GameObject button)
    {
        UpdateButtonsList();
        if (allButtons != null)
        {
            bool findCurrentButton = false;
            int counter = 0;
            foreach (Button b in allButtons)
            {
                // Only the first button matching the target stays enabled and gets the listener;
                // its own enabled state is left unchanged.
                if (!findCurrentButton && b.gameObject.Equals(button))
                {
                    allButtonsState[counter] = b.enabled;
                    // Clicking the allowed button restores all buttons, then runs the tutorial
                    // callback; EnableAllButtons removes this listener again.
                    allowedButtonClick = () =>
                    {
                        EnableAllButtons();
                        if (callback != null)
                        {
                            callback();
                        }
                    };
                    b.onClick.AddListener(allowedButtonClick);
                    findCurrentButton = true;
                }
                else
                {
                    allButtonsState[counter] = b.enabled;
                    b.enabled = false;
                }
                counter++;
            }
        }
    }
      
    /// <summary>
    /// Restores each saved state and removes the listener from every button. Buttons destroyed
    /// since the snapshot are skipped.
    /// </summary>
    public void EnableAllButtons()
    {
        if (allButtons != null)
        {
            for (int i = 0; i < allButtons.Length; i++)
            {
                if (allButtons[i] != null)
                {
                    allButtons[i].enabled = allButtonsState[i];
                    if (allowedButtonClick != null)
                    {
                        allButtons[i].onClick.RemoveListener(allowedButtonClick);
                    }
                }
            }
        }
    }
    void OnDestroy()
    {
        // Restores the buttons if the overlay is destroyed while a lock is active.
        EnableAllButtons();
    }

    public void Show(GameObject targetObject, Vector2 scale, string text, Direction direction, GameObject allowedButton = null, UnityEngine.Events.UnityAction callback = null)
    {
        // Runs the full setup first, then moves the highlight and recomputes the hint, because the
        // hint position depends on the highlight's final position.
        Show(Vector2.zero, scale, text, direction, allowedButton, callback);
        RectTransform rt = targetObject.GetComponent<RectTransform>();
        Vector2 position = rt.position;
        // Shifts from the pivot to the rectangle's center: pivot (0,0), size 100 by 40 and scale 1
        // add (50,20).
        position.x += (0.5f - rt.pivot.x) * rt.sizeDelta.x * rt.lossyScale.x;
        position.y += (0.5f - rt.pivot.y) * rt.sizeDelta.y * rt.lossyScale.y;
        bg.transform.position = position;
        switch (direction)
        {
            case Direction.FromTop:
                // The hint sits 125 times the scale away on the named side, with its pivot on the
                // edge facing the highlight so the text grows away from it. FromTop with scale.y 2
                // puts it 250 above.
                hint.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0f);
                hint.GetComponent<RectTransform>().anchoredPosition = bg.GetComponent<RectTransform>().anchoredPosition + new Vector2(0f, 125f * scale.y);
                hint.alignment = TextAnchor.LowerCenter;
                break;
            case Direction.FromBottom:
                hint.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 1f);
                hint.GetComponent<RectTransform>().anchoredPosition = bg.GetComponent<RectTransform>().anchoredPosition - new Vector2(0f, 125f * scale.y);
                hint.alignment = TextAnchor.UpperCenter;
                break;
            case Direction.FromRight:
                hint.GetComponent<RectTransform>().pivot = new Vector2(0f, 0.5f);
                hint.GetComponent<RectTransform>().anchoredPosition = bg.GetComponent<RectTransform>().anchoredPosition + new Vector2(125f * scale.x, 0f);
                hint.alignment = TextAnchor.MiddleLeft;
                break;
            case Direction.FromLeft:
                hint.GetComponent<RectTransform>().pivot = new Vector2(1f, 0.5f);
                hint.GetComponent<RectTransform>().anchoredPosition = bg.GetComponent<RectTransform>().anchoredPosition - new Vector2(125f * scale.x, 0f);
                hint.alignment = TextAnchor.MiddleRight;
                break;
        }
    }

    public void Show(Vector2 pos, Vector2 scale, string text, Direction direction, GameObject allowedButton = null, UnityEngine.Events.UnityAction callback = null)
    {
        gameObject.SetActive(true);

        // Releases any earlier lock before the new snapshot, so buttons disabled by that lock are
        // not recorded as originally disabled.
        EnableAllButtons();
        this.callback = callback;
        if (allowedButton != null)
        {
            DisableAllButtonsExcept(allowedButton);
        }

        hint.text = text;
        bg.GetComponent<RectTransform>().localScale = scale;
        // pos is shifted by half the parent's size: pos (100,50) in an 800 by 600 parent gives
        // anchoredPosition (-300,-250).
        bg.GetComponent<RectTransform>().anchoredPosition = new Vector2(pos.x - transform.parent.GetComponent<RectTransform>().sizeDelta.x / 2f, pos.y - transform.parent.GetComponent<RectTransform>().sizeDelta.y / 2f);
        switch (direction)
        {
            case Direction.FromTop:
                hint.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0f);
                hint.GetComponent<RectTransform>().anchoredPosition = bg.GetComponent<RectTransform>().anchoredPosition + new Vector2(0f, 125f * scale.y);
                hint.alignment = TextAnchor.LowerCenter;
                break;
            case Direction.FromBottom:
                hint.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 1f);
                hint.GetComponent<RectTransform>().anchoredPosition = bg.GetComponent<RectTransform>().anchoredPosition - new Vector2(0f, 125f * scale.y);
                hint.alignment = TextAnchor.UpperCenter;
                break;
            case Direction.FromRight:
                hint.GetComponent<RectTransform>().pivot = new Vector2(0f, 0.5f);
                hint.GetComponent<RectTransform>().anchoredPosition = bg.GetComponent<RectTransform>().anchoredPosition + new Vector2(125f * scale.x, 0f);
                hint.alignment = TextAnchor.MiddleLeft;
                break;
            case Direction.FromLeft:
                hint.GetComponent<RectTransform>().pivot = new Vector2(1f, 0.5f);
                hint.GetComponent<RectTransform>().anchoredPosition = bg.GetComponent<RectTransform>().anchoredPosition - new Vector2(125f * scale.x, 0f);
                hint.alignment = TextAnchor.MiddleRight;
                break;
        }

    }

    public void Hide()
    {
        // Restores the buttons before hiding; the callback does not run here.
        EnableAllButtons();
        gameObject.SetActive(false);
    }


}

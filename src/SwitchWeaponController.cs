/*
 * Turns a press followed by a release or exit on a UI element into weapon switching on FightUi.
 * OnPointerDown stores the start point. Whichever of pointer-up or pointer-exit comes first calls
 * CheckDrag, then clears the flag so the other event does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SwitchWeaponController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    public FightUIController FightUi;

    private Vector2 _beginPoint;
    private bool _beginDrag;

    public void Next()
    {
        FightUi.SwitchWeapon(false);
    }

    public void Prev()
    {
        FightUi.SwitchWeapon(true);
    }

    #region IPointerDownHandler implementation

    public void OnPointerDown(PointerEventData eventData)
    {
        _beginPoint = eventData.position;
        _beginDrag = true;
    }

    #endregion

    #region IPointerUpHandler implementation

    public void OnPointerUp(PointerEventData eventData)
    {
        CheckDrag(eventData.position);
    }

    #endregion

    #region IPointerExitHandler implementation

    public void OnPointerExit(PointerEventData eventData)
    {
        CheckDrag(eventData.position);
    }

    #endregion

    private void CheckDrag(Vector2 position)
    {
        if (!_beginDrag) return;
        // A leftward move of more than 5 pixels means previous; anything else, including a tap,
        // means next. Example: down at x=200, up at x=190 gives 10, so Prev; up at x=198 gives
        // Next.
        if (_beginPoint.x - position.x > 5)
        {
            Prev();
        }
        else
        {
            Next();
        }
        _beginDrag = false;
    }
}

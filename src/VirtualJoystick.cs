/*
 * An on-screen joystick. Drags over its background image become an input vector of length at most
 * 1, the knob image (first child) moves and tilts to match, and both snap back on release.
 * Horizontal and Vertical return the touch vector when it is non-zero and otherwise fall back to
 * the Input axes, with vertical always multiplied by inverse. While target is non-zero, presses
 * and drags are ignored. The optional callback runs on each accepted drag and when a fallback axis
 * is non-zero.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class VirtualJoystick : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
{
    Vector3 inputVector;

    Image bgImg;
    Image joystickImg;

    Vector2 size;

    public int inverse = 1;

    public Vector3 target = Vector3.zero;

    System.Action callback;

    void Start()
    {
        bgImg = GetComponent<Image>();
        joystickImg = transform.GetChild(0).GetComponent<Image>();

        size = GetComponent<RectTransform>().rect.size;
        // Any stored non-zero "inverse" gives 1, while a missing key or 0 gives -1, so by default
        // vertical input is flipped.
        inverse = PlayerPrefs.GetInt("inverse", 0) != 0 ? 1 : -1;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (target != Vector3.zero)
        {
            return;
        }
        OnDrag(eventData);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        inputVector = Vector3.zero;
        joystickImg.rectTransform.anchoredPosition = Vector3.zero;
        joystickImg.transform.rotation = Quaternion.Euler(0, 0, 0);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (target != Vector3.zero)
        {
            return;
        }

        Vector2 localPoint;

        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(bgImg.rectTransform, eventData.position, eventData.pressEventCamera, out localPoint))
        {
            // The local point is divided by the background size and then doubled. Example: size
            // 200 with local (80, 80) gives (0.8, 0.8), whose length of about 1.13 is normalized
            // to about (0.71, 0.71).
            localPoint.x = (localPoint.x / size.x);
            localPoint.y = (localPoint.y / size.y);

            inputVector = new Vector3(localPoint.x * 2, localPoint.y * 2, 0);
            inputVector = (inputVector.magnitude > 1.0f) ? inputVector.normalized : inputVector;

            // The knob moves at most a third of the background size and tilts up to 30 degrees
            // against the x direction.
            joystickImg.rectTransform.anchoredPosition =
                new Vector3(inputVector.x * (size.x / 3), inputVector.y * (size.y / 3));
            joystickImg.transform.rotation = Quaternion.Euler(0, 0, -inputVector.x * 30);

            if (callback != null)
            {
                callback();
            }
        }
    }

    public void SetTarget(Vector3 target)
    {
        this.target = target;
    }

    public void ResetTarget()
    {
        target = Vector3.zero;
    }

    public float Horizontal()
    {
        // Only an exact zero falls through to the Input axis, so any touch offset overrides
        // keyboard or gamepad input.
        if (inputVector.x != 0)
        {
            return inputVector.x;
        }
        else if (callback != null && Input.GetAxis("Horizontal") != 0)
        {
            callback();
        }
        return Input.GetAxis("Horizontal");
    }

    public float Vertical()
    {
        if (inputVector.y != 0)
        {
            return inputVector.y * inverse;
        }
        else if (callback != null && Input.GetAxis("Vertical") != 0)
        {
            callback();
        }
        return Input.GetAxis("Vertical") * inverse;
    }

    public void SetOnChanged(System.Action callback)
    {
        this.callback = callback;
    }
}

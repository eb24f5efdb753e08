/*
 * Abstract contract for UI windows: set up once, then shown, hidden and closed.
 */
using UnityEngine;

public abstract class IWindow : MonoBehaviour
{
    public abstract void Init();
    public abstract void Show();
    public abstract void Hide();
    public abstract void OnClose();
}

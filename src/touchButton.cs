/*
 * A button that tells apart a press, a hold and a release: PressedDown on the frame it is pressed,
 * Held while it stays down, Released on the frame after it is let go, then Idle again.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class touchButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public enum ButtonState
    {
        Idle,
        PressedDown,
        Held,
        Released
    }

    public ButtonState CurrentState = ButtonState.Idle;

    bool isDown;
    bool wasDown;

    public void OnPointerDown(PointerEventData eventData)
    {
        isDown = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isDown = false;
    }

    private void LateUpdate()
    {
        if (isDown)
        {
            CurrentState = wasDown ? ButtonState.Held : ButtonState.PressedDown;
        }
        else
        {
            CurrentState = wasDown ? ButtonState.Released : ButtonState.Idle;
        }
        wasDown = isDown;
    }
}

/*
 * One-shot button: Init moves trsi onto the given transform's position and stores a callback, and
 * a click hides the button before running that callback.
 */
using UnityEngine;

public class ButtonTur : MonoBehaviour
{

    System.Action pointerClick;
    public Transform trsi;
    public void Init(Transform trs,System.Action onClick)
    {
        pointerClick = onClick;
        trsi.position = trs.position;
        gameObject.SetActive(true);
    }

    public void ClickButton()
    {
        gameObject.SetActive(false);
        pointerClick();
    }
}

/*
 * Pooled box effect: Init takes it out of GameManager.boxFlyList and places it, and Finish shrinks
 * it while tweening it onto the box button, then hides it and returns it to the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoxFly : MonoBehaviour
{
    public void Init(Vector3 trs)
    {
        gameObject.SetActive(true);
        // Finish leaves the scale at 0.3, so a pooled box must be reset to full size here.
        transform.localScale = Vector3.one;
        if (GameManager.Instance.boxFlyList.Contains(this))
        {
            GameManager.Instance.boxFlyList.Remove(this);
        }
        transform.position = trs;
    }

    public void Finish()
    {
        LeanTween.scale(gameObject, new Vector3(0.3f, 0.3f, 0.3f), 0.8f);
        LeanTween.move(gameObject, GameManager.Instance.uIControl.btnBox.transform.position, 1).setEase(LeanTweenType.easeInQuad).setOnComplete(() =>
        {
            gameObject.SetActive(false);
            GameManager.Instance.boxFlyList.Add(this);
        });
    }
}

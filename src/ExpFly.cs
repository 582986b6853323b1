/*
 * Pooled exp effect: Init removes it from GameManager.expFlyList, places it and tweens it over one
 * second to expAnim. On arrival it hides, rejoins the list and plays expAnim's scalenhe state.
 */
using System.Collections.Generic;
using UnityEngine;

public class ExpFly : MonoBehaviour
{
    public void Init(Vector3 trs)
    {
        gameObject.SetActive(true);
        if (GameManager.Instance.expFlyList.Contains(this))
        {
            GameManager.Instance.expFlyList.Remove(this);
        }
        transform.position = trs;
        LeanTween.move(gameObject, GameManager.Instance.uIControl.expAnim.transform.position, 1).setEase(LeanTweenType.easeInQuad).setOnComplete(() =>
        {
            gameObject.SetActive(false);
            GameManager.Instance.expFlyList.Add(this);
            GameManager.Instance.uIControl.expAnim.Play("scalenhe");
        });
    }
}

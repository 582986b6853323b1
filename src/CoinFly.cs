/*
 * Pooled coin effect: Init removes it from GameManager.coinFlyList, places it and tweens it over
 * one second to coinAnim. On arrival it hides, rejoins the list and plays coinAnim's scalenhe
 * state.
 */
using UnityEngine;

public class CoinFly : MonoBehaviour
{

    public void Init(Vector3 trs)
    {
        gameObject.SetActive(true);
        if (GameManager.Instance.coinFlyList.Contains(this))
        {
            GameManager.Instance.coinFlyList.Remove(this);
        }
        transform.position = trs;
        LeanTween.move(gameObject, GameManager.Instance.uIControl.coinAnim.transform.position, 1).setEase(LeanTweenType.easeInQuad).setOnComplete(() =>
        {
            gameObject.SetActive(false);
            GameManager.Instance.coinFlyList.Add(this);
            GameManager.Instance.uIControl.coinAnim.Play("scalenhe");
        });
    }
}

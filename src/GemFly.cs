/*
 * Pooled flying gem: Init removes it from gemFlyList and tweens it to the gem icon over one
 * second, then hides it, returns it to the pool and pulses the icon.
 */
using UnityEngine;

public class GemFly : MonoBehaviour
{

    public void Init(Vector3 trs)
    {
        gameObject.SetActive(true);
        if (GameManager.Instance.gemFlyList.Contains(this))
        {
            GameManager.Instance.gemFlyList.Remove(this);
        }
        transform.position = trs;
        LeanTween.move(gameObject, GameManager.Instance.uIControl.gemAnim.transform.position, 1).setEase(LeanTweenType.easeInQuad).setOnComplete(() =>
        {
            gameObject.SetActive(false);
            GameManager.Instance.gemFlyList.Add(this);
            GameManager.Instance.uIControl.gemAnim.Play("scalenhe");
        });
    }
}

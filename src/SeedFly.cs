using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Flies a seed from a world position to the seed counter over one second with LeanTween.
/// seedFlyList holds the seed only while it is idle, so it is removed when a flight starts and
/// added back when the flight ends.
/// </summary>
public class SeedFly : MonoBehaviour
{
    public void Init(Vector3 trs)
    {
        gameObject.SetActive(true);
        // Taking the seed out while it flies stops another caller from picking it up in
        // mid-flight. The Contains check makes the call harmless when the seed was not in the
        // list.
        if (GameManager.Instance.seedFlyList.Contains(this))
        {
            GameManager.Instance.seedFlyList.Remove(this);
        }
        transform.position = trs;
        // The target position is read once here, so the seed will not follow the counter if it
        // moves during the flight.
        LeanTween.move(gameObject, GameManager.Instance.uIControl.seedAnim.transform.position, 1.0f).setEase(LeanTweenType.easeInQuad).setOnComplete(() =>
        {
            gameObject.SetActive(false);
            GameManager.Instance.seedFlyList.Add(this);
            GameManager.Instance.uIControl.coinAnim.Play("scalenhe");
        });
    }
}

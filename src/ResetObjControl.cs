/*
 * The icon of a harvested crop: flies from its plot to the harvest car, tells GameManager that it
 * arrived (ThungCallBack), and goes back into resetObjControls for the next one.
 */
using UnityEngine;

public class ResetObjControl : MonoBehaviour
{
    public SpriteRenderer render;

    public void Init(Sprite spr, Vector3 pos, bool c)
    {
        gameObject.SetActive(true);
        if (GameManager.Instance.resetObjControls.Contains(this))
        {
            GameManager.Instance.resetObjControls.Remove(this);
        }
        render.sprite = spr;
        transform.position = pos;
        LeanTween.move(gameObject, GameManager.Instance.animXe.transform.position, 1).setEase(LeanTweenType.easeInQuad).setOnComplete(() =>
        {
            gameObject.SetActive(false);
            GameManager.Instance.resetObjControls.Add(this);
            GameManager.Instance.ThungCallBack();
        });
    }
}

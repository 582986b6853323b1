/*
 * The plot under a crop (on the prefab GameManager.ground): its sprite by the crop's tier and kind,
 * a locked plot's look when it can or cannot be bought, and the crop's animations. animator is the
 * crop's Animator handed in by Init (none on a locked plot); render is the plot's SpriteRenderer.
 */
using UnityEngine;

public class SpriteGround : MonoBehaviour
{
    public Animator animator;
    public SpriteRenderer render;

    // 0: cannot be bought yet, 1: can be bought.
    public Sprite[] lockSpr;
    // One sprite a tier for each kind of crop.
    public Sprite[] normalSpr;
    public Sprite[] goldSpr;
    public Sprite[] vipSpr;

    public void Init(GameObject product)
    {
        if (product != null)
        {
            animator = product.GetComponentInChildren<Animator>();
        }
        else
        {
            animator = null;
        }
        render.color = Color.white;
    }

    public void ChangeImageGround(int index, string type)
    {
        switch (type)
        {
            case "vip":
                render.sprite = vipSpr[index];
                break;
            case "gold":
                render.sprite = goldSpr[index];
                break;
            default:
                render.sprite = normalSpr[index];
                break;
        }
        render.color = Color.white;
    }

    public void ChangeImageLock(int index)
    {
        render.sprite = lockSpr[index];
        render.color = Color.white;
    }

    public void ChangeAnimation()
    {
        if (animator != null)
        {
            animator.Play("Collect", 0, 0);
        }
    }

    public void ChangeToHigh()
    {
        render.sprite = lockSpr[0];
        render.color = GameManager.Instance.gray;
    }
}

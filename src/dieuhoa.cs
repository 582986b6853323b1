/*
 * Drives an Animator from the static active flag, which Start sets from whether
 * GameManager.timeCountAir has time left. EndAppear sets type to 0 when active, else 1. maybomChay
 * restarts Hoat dong only when active, and changeAnim cycles idle as denTran does.
 */
using UnityEngine;

public class dieuhoa : MonoBehaviour
{
    public static bool active;
    public Animator anim;

    void maybomChay()
    {
        if (active)
            anim.Play("Hoat dong", 0, 0);
    }

    private void Start()
    {
        if (name == "DieuHoaShop")
        {
            anim.SetInteger("type", 1);
        }
        // The flag is static, so all instances share it and the last Start to run decides its
        // value.
        if(GameManager.Instance.timeCountAir.TotalSeconds > 0)
        {
            active = true;
        }
        else
        {
            active = false;
        }
    }

    private void EndAppear()
    {
        if(active == true)
        {
            anim.SetInteger("type", 0);
        }
        else
        {
            anim.SetInteger("type", 1);
        }
    }

    void changeAnim()
    {
        anim.SetInteger("idle", anim.GetInteger("idle") + 1);

        if (anim.GetInteger("idle") >= 8)
        {
            // rdm lies in 0 to 99, so values 50 to 99 reset idle to 0 and values 0 to 49 reset it
            // to 1.
            int rdm = Random.Range(0, 100);
            if (rdm >= 50)
            {
                anim.SetInteger("idle", 0);
            }
            else
            {
                anim.SetInteger("idle", 1);
            }
        }
    }
}

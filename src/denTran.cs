/*
 * Drives a light's Animator. The object named LightOn starts in Click with type 1. ActiveLight
 * sets type to 0 when the shared static active flag is true, else 1. changeAnim raises idle by one
 * and, once it reaches 8, resets it to 0 or 1 with even odds.
 */
using UnityEngine;

public class denTran : MonoBehaviour
{
    public static bool active;
    public Animator anim;

    private void Start()
    {
        if (gameObject.name == "LightOn")
        {
            anim.Play("Click");
            anim.SetInteger("type", 1);
        }
    }

    private void ActiveLight()
    {
        if (active == true)
        {
            anim.SetInteger("type", 0);
        }
        else
        {
            anim.SetInteger("type", 1);
        }
    }

    private void changeAnim()
    {
        anim.SetInteger("idle", anim.GetInteger("idle") + 1);

        if (anim.GetInteger("idle") >= 8)
        {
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

/*
 * Controls an animated object. The one named carShop starts in Run. OnClick sets click to 0 and
 * plays audi when it is present, as long as the animator's object is active, and EndClick sets
 * click back to 1. changeAnim cycles change, and EatMeo sometimes plays Eat.
 */
using UnityEngine;

public class dogController : MonoBehaviour
{
    public Animator anim;
    public AudioSource audi;

    void Start()
    {
        if (name == "carShop")
        {
            anim.Play("Run", 0, 0);
        }
    }

    void EndClick()
    {
        anim.SetInteger("click", 1);
    }


    public void OnClick()
    {
        if (anim.gameObject.activeInHierarchy)
        {
            anim.SetInteger("click", 0);

            if (audi != null)
            {
                audi.Play();
            }
        }

    }

    void changeAnim()
    {
        anim.SetInteger("change", anim.GetInteger("change") + 1);

        if (anim.GetInteger("change") >= 8)
        {
            int rdm = Random.Range(0, 100);
            if (rdm >= 50)
            {
                anim.SetInteger("change", 0);
            }
            else
            {
                anim.SetInteger("change", 1);
            }
        }
    }

    void EatMeo()
    {
        int rdm = Random.Range(0, 100);

        // Random.Range(0, 100) yields 0 to 99, so 30 of the 100 values restart Eat.
        if (rdm < 30)
        {
            anim.Play("Eat", 0, 0);
        }
    }
}

/*
 * Sets the Animator's "change" parameter to 1 when OnIdle runs.
 */
using UnityEngine;

public class AnimControl : MonoBehaviour
{
    public Animator anim;

    void OnIdle()
    {
        anim.SetInteger("change", 1);
    }
}

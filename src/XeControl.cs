using UnityEngine;

/// <summary>
/// Plays the delivery vehicle's idle or run animation on whichever car PlayerPrefs marks with 2. A
/// separate animator is switched to match, and GameManager is reset when the move ends.
/// </summary>
public class XeControl : MonoBehaviour
{
    public Animator[] anim;
    public Animator animCua;

    public void EndMove()
    {
        GameManager.Instance.Reset();
    }

    public void PlayIdle()
    {
        // Keys are checked in order, so if several cars are marked 2 only the first one plays. If
        // none is marked, only animCua changes.
        if (PlayerPrefs.GetInt("car1")==2)
        {
            anim[0].Play("Idle");
        }
        else  if (PlayerPrefs.GetInt("car2")==2)
        {
            anim[1].Play("Idle");
        }
        else  if (PlayerPrefs.GetInt("car3")==2)
        {
            anim[2].Play("Idle");
        }
        // Type 1 goes with idle, and PlayRun sets 2.
        animCua.SetInteger("type", 1);
    }
    public void PlayRun()
    {
        if (PlayerPrefs.GetInt("car1")==2)
        {
            anim[0].Play("Run");
        }
        else  if (PlayerPrefs.GetInt("car2")==2)
        {
            anim[1].Play("Run");
        }
        else if (PlayerPrefs.GetInt("car3")==2)
        {
            anim[2].Play("Run");
        }
        animCua.SetInteger("type", 2);
    }
}

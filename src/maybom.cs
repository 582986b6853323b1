/*
 * Drives an Animator for a pump object. The static active flag is shared by every instance, and
 * each Start overwrites it with whether GameManager.timeCountCloud still has time left. The other
 * methods read that flag or the animator's integers to choose clips.
 */
using UnityEngine;

public class maybom : MonoBehaviour
{
    /// <summary>
    /// Static, so the last instance to run Start sets the value for all of them.
    /// </summary>
    public static bool active = false;
    public Animator anim;

    void maybomChay()
    {
        if (active)
        {
            anim.Play("Click", 0, 0);
        }
    }

    private void Start()
    {
        // An object named "maybomSale" starts with the type set to 1.
        if (gameObject.name == "maybomSale")
            anim.SetInteger("type", 1);
        if (GameManager.Instance.timeCountCloud.TotalSeconds > 0)
        {
            active = true;
        }
        else
            active = false;
    }

    private void EndAppear()
    {
        if (active)
        {
            // The type is 0 while the flag is set and 1 otherwise.
            anim.SetInteger("type", 0);
        }
        else
        {
            anim.SetInteger("type", 1);
        }
    }

    private void changeAnim()
    {
        // Counts idle cycles. At 8 it restarts at 0 or 1 with even odds, because Random.Range(0,
        // 100) returns 0–99 and 50 of those values are 50 or above.
        anim.SetInteger("idle", anim.GetInteger("idle") + 1);
        if (anim.GetInteger("idle") >= 8)
        {
            var r = Random.Range(0, 100);

            if (r >= 50)
            {
                anim.SetInteger("idle", 0);
            }
            else
                anim.SetInteger("idle", 1);
        }
    }
}

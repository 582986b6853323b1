/*
 * Drives a clickable scene object's Animator: OnClickUI plays a sound picked by index, sets the
 * click parameter to 0 and, for certain GameObject names, reports mission progress and plays audi,
 * while OnIdle sets click back to 1.
 */
using UnityEngine;

public class NgoaiCanh : MonoBehaviour {
    public Animator anim;
    public AudioSource audi;
    /// <summary>
    /// With the default 6, no switch case in OnClickUI matches, so only the name checks can play a
    /// sound.
    /// </summary>
    public int index = 6;

    public void OnIdle () {
        anim.SetInteger ("click", 1);
    }
    public void OnClickUI () {
        switch(index){
            case 0:
                GameManager.Instance.audioControl.houseSource.Play();
            break;
            case 1:
                GameManager.Instance.audioControl.Tree();
            break;
            case 2:
                GameManager.Instance.audioControl.Bunhin();
            break;
        }
        anim.SetInteger ("click", 0);
        if (gameObject.name == "sofa1" || gameObject.name == "sofa2" || gameObject.name == "sofa3") {
            GameManager.Instance.CheckMission (9, 1);
            audi.Play ();
        } else if (gameObject.name == "vanTruot") {
            GameManager.Instance.CheckMission (7, 1);
            audi.Play ();
        } else if (gameObject.name == "ban") {
            audi.Play ();
        }
    }
    private void dontAnyThink () { }

    void Start () {
        if (gameObject.name == "LightOn") {
            anim.Play ("Click");
            anim.SetInteger ("type", 1);
        }
    }
    void onrun () {
        // Cycles run through 0 to 6: at 5 it becomes 6, and at 6 it wraps back to 0.
        if (anim.GetInteger ("run") <= 5) {
            anim.SetInteger ("run", anim.GetInteger ("run") + 1);
        } else {
            anim.SetInteger ("run", 0);
        }
    }
}

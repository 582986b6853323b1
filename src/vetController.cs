/*
 * Starts one of four idle animations at random whenever the object is enabled; Onclick restarts
 * the Click animation and plays audi when it is set.
 */
using UnityEngine;

public class vetController : MonoBehaviour {
    public Animator anim;
    public AudioSource audi;
    private int randomIndex;

    private void OnEnable () {
        RandomAnim ();
    }
    private void RandomAnim () {
        // Range(0, 100) yields 0 to 99, and modulo 4 spreads these evenly over 0 to 3, so 57 gives
        // 1 and "Idle 2".
        randomIndex = UnityEngine.Random.Range (0, 100) % 4;
        switch (randomIndex) {
            case 0:
                anim.Play ("Idle", 0, 0);
                break;
            case 1:
                anim.Play ("Idle 2", 0, 0);
                break;
            case 2:
                anim.Play ("Idle 3", 0, 0);
                break;
            case 3:
                anim.Play ("Idle 4", 0, 0);
                break;
        }
    }
    public void Onclick () {
        if (this.gameObject.activeInHierarchy) {
            anim.Play ("Click", 0, 0);
        }
        if (audi != null) {
            audi.Play ();
        }
    }
}

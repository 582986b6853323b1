/*
 * Plays the idle animation once at start, then after a random 0.8 to 2 seconds switches once to
 * the rung animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class itemMoreGame : MonoBehaviour
{
    public Animator _ani;

    // Start is called before the first frame update
    void Start()
    {
        rung();
    }

    private void rung()
    {
        _ani.Play("idle", 0, 0f);
        Invoke("callrung", Random.Range(0.8f, 2f));
    }
    private void callrung()
    {
        _ani.Play("rung", 0, 0f);
    }

}

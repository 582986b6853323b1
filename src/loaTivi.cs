/*
 * The speaker's television: plays while the speaker boost runs (loaBat).
 */
using UnityEngine;

public class loaTivi : MonoBehaviour
{
    /// <summary>
    /// The field is static, so every loaTivi shares one flag, and any code can change it after
    /// Start.
    /// </summary>
    public static bool loaBat = false;
    public Animator anim;

    private void Start()
    {
        // Start reads timeCountLoa only once. Update then applies the shared flag to the
        // animator's type every frame.
        if (GameManager.Instance.timeCountLoa.TotalSeconds > 0)
        {
            loaBat = true;
        }
        else
        {
            loaBat = false;
        }
    }

    private void Update()
    {
        if (loaBat)
        {
            anim.SetInteger("type", 0);
        }
        else
        {
            anim.SetInteger("type", 1);
        }
    }
}

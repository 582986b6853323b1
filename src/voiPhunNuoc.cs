/*
 * The pump's sprinklers: spray while the pump boost runs (active).
 */
using UnityEngine;

public class voiPhunNuoc : MonoBehaviour
{
    /// <summary>
    /// The field is static, so every voiPhunNuoc shares one flag.
    /// </summary>
    public static bool active = false;
    public Animator anim;

    private void Start()
    {
        // The flag is derived once from timeCountCloud. Update then sets the animator's type to 0
        // while the flag is true and to 1 otherwise, every frame.
        if (GameManager.Instance.timeCountCloud.TotalSeconds > 0)
        {
            active = true;
        }
        else
        {
            active = false;
        }
    }

    private void Update()
    {
        if (active)
        {
            anim.SetInteger("type", 0);
        }
        else
        {
            anim.SetInteger("type", 1);
        }
    }
}

/*
 * Passes OnLoad and OutLoad calls on to the linked ReloadControl.
 */
using UnityEngine;

public class AnimLoadControl : MonoBehaviour
{
    public ReloadControl rl;

    void OutLoad()
    {
        rl.OutLoad();
        
    }
    void OnLoad()
    {
        rl.OnLoad();
      
    }
}

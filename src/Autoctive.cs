/*
 * Hides its GameObject delaytime seconds after Start. A delay of zero leaves it shown.
 */
using UnityEngine;

public class Autoctive : MonoBehaviour
{
    public float delaytime;
    public void Start()
    {
        if (delaytime != 0)
        {
            Invoke("des", delaytime);
        }
    }

    public void des()
    {
        gameObject.SetActive(false);
    }
  
}

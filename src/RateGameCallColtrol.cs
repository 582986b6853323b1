/*
 * Keeps one object alive across scene loads and exposes it as Instance; CallRate spawns the hc
 * prefab for index 1 and the vc prefab for any other value.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateGameCallColtrol : MonoBehaviour
{
    public GameObject hc;
    public GameObject vc;

    public static RateGameCallColtrol Instance;

    private void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
        Instance = this;
    }

    public void CallRate(int index)
    {
        if (index == 1)
        {
            Instantiate(hc);
        }
        else
        {
            Instantiate(vc);
        }
    }
}

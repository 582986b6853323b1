/*
 * Holds the version number of this build; GameManager shows the update popup when it is newer than
 * the saved "GameVersion".
 */
using UnityEngine;

public class takeData : MonoBehaviour
{
    public static takeData Instance;
    public int indexUpdate;

    private void Awake()
    {
        Instance = this;
    }
}

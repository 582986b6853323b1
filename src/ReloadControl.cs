/*
 * The loading overlay between two harvest seasons. Load, the last step of GameManager.Reset, shows
 * it; its animation calls OnLoad (through AnimLoadControl) once the screen is covered, which loads
 * the scene again so the game starts on the save that Reset wrote, and OutLoad once it is revealed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ReloadControl : MonoBehaviour
{
    public static ReloadControl Instance;
    public GameObject loadObj;

    private void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void Load()
    {
        loadObj.SetActive(true);
    }

    public void OnLoad()
    {
        SceneManager.LoadScene(0);
    }

    public void OutLoad()
    {
        loadObj.SetActive(false);
    }
}

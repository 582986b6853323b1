/*
 * On Start, asks Firebase to check and fix its dependencies. When they are available, it reads the
 * default app; otherwise, it logs the reported status as an error.
 */
using Firebase;
using UnityEngine;

public class CrashlyticsInit : MonoBehaviour
{
    private void Start()
    {
        FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task =>
        {
            var dependencyStatus = task.Result;
            if (dependencyStatus == DependencyStatus.Available)
            {
                FirebaseApp app = FirebaseApp.DefaultInstance;
            }
            else
            {
                Debug.LogError(System.String.Format(
                  "Could not resolve all Firebase dependencies: {0}", dependencyStatus));
            }
        });
    }

    void Update()
    {

    }
}

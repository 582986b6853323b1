/*
 * Wraps the Facebook SDK and stores itself in the static Instance. Awake initializes or activates
 * the SDK. FbLogin requests read permissions, and AuthCallback then stores the user id, requests
 * the display name and calls GameManager.GetDataTopNormal and GetDataTopIAP. GetFacebookData
 * stores the name and signals ControlPanelRank when the rank panel is active. A failed login opens
 * that panel with a network error.
 */
using Facebook.Unity;
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;
using UnityEngine.UI;

public class Fbcontrol : MonoBehaviour
{
    public static Fbcontrol Instance;
    public string newIS;
    public List<string> newUserName;
    private int index;

    private string userId;
    public string DisplayUserName;
    /// <summary>
    /// On first read, takes the id from the current access token and caches it; AuthCallback also
    /// fills the cache after login.
    /// </summary>
    public string UserId
    {
        get
        {
            if(userId == null)
            {
                userId = AccessToken.CurrentAccessToken.UserId;
                return userId;
            }
            else
            {
                return userId;
            }
        }
    }

    void Awake()
    {
        Instance = this;

        if (!FB.IsInitialized)
        {
            FB.Init(() =>
            {
                if (FB.IsInitialized)
                {
                    FB.ActivateApp();
                }
                else
                {
                    Debug.LogError("Couldn't initialize");
                }
            },
            isGameShown =>
            {
                // While the SDK reports the game as hidden, game time is paused with timeScale 0,
                // and it is set back to 1 once shown.
                if (!isGameShown)
                {
                    Time.timeScale = 0;
                }
                else
                {
                    Time.timeScale = 1;
                }
            });
        }
        else
        {
            FB.ActivateApp();
        }
    }


    /// <summary>
    /// Returns the UTF-8 text of a Base64-encoded constant, decoding it again on every read.
    /// </summary>
    public string GetId
    {          
        get {
            string tmp = "aHR0cDovL3ZwczQuaWthbWUudm4vc2VydmljZS90dWFuZHEvYnVkZmFybWlkbGUvaW5kZXgucGhwP2luZGV4PXVzZXImYWN0aW9uPQ==";
            byte[] data = System.Convert.FromBase64String(tmp);
            tmp = System.Text.Encoding.UTF8.GetString(data);
            return tmp;
        }
    }

    public void FbLogin()
    {     
        var perms = new List<string>() { "public_profile", "email", "user_friends" };
        FB.LogInWithReadPermissions(perms, AuthCallback);
    }
    /// <summary>
    /// Returns the login state; when logged in, it also starts an async name request, so
    /// DisplayUserName changes later through GetFacebookData.
    /// </summary>
    public bool CheckLogin()
    {
        if (FB.IsLoggedIn)
        {
            FB.API("/me?fields=name", HttpMethod.GET, GetFacebookData);
        }
        return FB.IsLoggedIn;
    }
    void AuthCallback(ILoginResult result)
    {
        // The check uses FB.IsLoggedIn rather than the result, so a cancelled or failed login
        // takes the else branch.
        if (FB.IsLoggedIn)
        {
            // AccessToken class will have session details
            var aToken = AccessToken.CurrentAccessToken;
            userId = AccessToken.CurrentAccessToken.UserId;

            FB.API("/me?fields=name", HttpMethod.GET, GetFacebookData);

            // Print current access token's granted permissions
            foreach (string perm in aToken.Permissions)
            {
                Debug.Log(perm);
            }
            // Both data requests start at once and do not wait for the name request.
            GameManager.Instance.GetDataTopNormal();
            GameManager.Instance.GetDataTopIAP();
        }
        else
        {
            GameManager.Instance.panelRank.SetActive(true);
            ControlPanelRank.Instance.networkError();
        }
    }
    void GetFacebookData(IGraphResult result)
    {
        // If the response has no name field, the previous DisplayUserName is kept.
        if (result.ResultDictionary != null && result.ResultDictionary.ContainsKey("name"))
            DisplayUserName = result.ResultDictionary["name"].ToString();

        if(GameManager.Instance.panelRank.activeInHierarchy)
            ControlPanelRank.Instance.LoadingDone();
    }

    public void FbLogout()
    {
        FB.LogOut();
    }

    public void ShareFb()
    {
        // Shares a fixed store page with a title, description and image; callbackShare only logs
        // the result.
        FB.ShareLink(
           contentURL: new System.Uri("https://play.google.com/store/apps/details?id=com.example.greenfarm.idle"),
           contentTitle: "Get High with me!",
           contentDescription: "Good Farm game Idle Bud Farm!",
           photoURL: new System.Uri("https://lh3.googleusercontent.com/Ts1YSl2EcJ2uRI_A_RYoGuN7wKWlSRcWteATDcNS27WfiTXDWJWgXI5GieyFdgeuNsM=w1024-h500"),
           callback: callbackShare
       );
    }

    private void callbackShare(IShareResult result)
    {
        Debug.Log(result.ToString());
    }
}

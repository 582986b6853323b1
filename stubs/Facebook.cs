// Stand-in for the Facebook SDK (Facebook.Unity), a sign-in service: not the SDK. Logging in makes the local
// player whose id and name come from the settings FARM_PLAYER_ID and FARM_PLAYER_NAME the signed-in user;
// "/me?fields=name" answers that name half a second later, as the SDK answers over the network; sharing only
// prints what it would share.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;
    public enum HttpMethod { GET, POST, DELETE }

    public interface IResult { string Error { get; } IDictionary<string, object> ResultDictionary { get; } bool Cancelled { get; } }
    public interface ILoginResult : IResult { AccessToken AccessToken { get; } }
    public interface IGraphResult : IResult { }
    public interface IShareResult : IResult { string PostId { get; } }

    class Result : ILoginResult, IGraphResult, IShareResult
    {
        public string Error { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; } = new Dictionary<string, object>();
        public bool Cancelled { get; set; }
        public AccessToken AccessToken { get; set; }
        public string PostId { get; set; }
        public override string ToString() => Error ?? "ok";
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }
        public string UserId { get; internal set; }
        public IEnumerable<string> Permissions { get; internal set; }
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;
        public static string PlayerId => Environment.GetEnvironmentVariable("FARM_PLAYER_ID") ?? "local-player";
        public static string PlayerName => Environment.GetEnvironmentVariable("FARM_PLAYER_NAME") ?? "Player";

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        /// <summary>
        /// The SDK logs an app activation event here; this stub's empty body records nothing.
        /// </summary>
        public static void ActivateApp() { }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            AccessToken.CurrentAccessToken = new AccessToken { UserId = PlayerId, Permissions = permissions ?? new string[0] };
            callback?.Invoke(new Result { AccessToken = AccessToken.CurrentAccessToken });
        }

        public static void LogOut() => AccessToken.CurrentAccessToken = null;

        /// <summary>
        /// Only queries that start with /me get data, and the method and formData arguments are
        /// ignored. The SDK sends any Graph API request with them.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            var r = new Result();
            if (!IsLoggedIn) r.Error = "not logged in";
            else if (query.StartsWith("/me")) { r.ResultDictionary["id"] = PlayerId; r.ResultDictionary["name"] = PlayerName; }
            else r.Error = "unknown query " + query;
            Engine.Later(0.5f, () => callback?.Invoke(r));
        }

        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            Debug.Log("[share] " + contentTitle + " " + contentURL);
            callback?.Invoke(new Result { PostId = "local" });
        }
    }
}

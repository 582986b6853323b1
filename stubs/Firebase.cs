// Stand-ins for Firebase (Firebase, Firebase.Analytics): not the SDK. Analytics events and user properties are
// kept in memory and printed to the engine's log; nothing leaves this machine.
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
    public enum DependencyStatus { Available, UnavailableOther }

    public class FirebaseApp
    {
        public static FirebaseApp DefaultInstance { get; } = new FirebaseApp();
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync() => Task.FromResult(DependencyStatus.Available);
    }
}

namespace Firebase.Analytics
{
    public class Parameter
    {
        public readonly string Name, Value;
        public Parameter(string name, string value) { Name = name; Value = value; }
        public override string ToString() => Name + "=" + Value;
    }

    public static class FirebaseAnalytics
    {
        /// <summary>The events logged so far, newest last.</summary>
        public static readonly List<string> Events = new List<string>();
        public static readonly Dictionary<string, string> UserProperties = new Dictionary<string, string>();
        public static void LogEvent(string name, params Parameter[] parameters)
        {
            var line = name + "(" + string.Join(", ", (IEnumerable<Parameter>)parameters) + ")";
            Events.Add(line);
            Debug.Log("[analytics] " + line);
        }
        public static void SetUserProperty(string name, string value)
        {
            UserProperties[name] = value;
            Debug.Log("[analytics] user property " + name + "=" + value);
        }
    }
}

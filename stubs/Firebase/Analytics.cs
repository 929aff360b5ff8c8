// Stand-in for Firebase Analytics (Firebase.Analytics). There is no analytics backend: events and
// user properties are written to the log.
using System.Linq;
using UnityEngine;

namespace Firebase.Analytics
{
    /// <summary>One named value attached to an event.</summary>
    public class Parameter
    {
        private readonly string name;
        private readonly object value;

        public Parameter(string parameterName, string parameterValue)
        {
            name = parameterName;
            value = parameterValue;
        }

        public Parameter(string parameterName, long parameterValue)
        {
            name = parameterName;
            value = parameterValue;
        }

        public override string ToString()
        {
            return name + "=" + value;
        }
    }

    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name, params Parameter[] parameters)
        {
            string values = parameters == null ? string.Empty : string.Join(", ", parameters.Select(p => p.ToString()));
            Debug.Log("Analytics event " + name + " {" + values + "}");
        }

        public static void SetUserProperty(string name, string property)
        {
            Debug.Log("Analytics user property " + name + " = " + property);
        }
    }
}

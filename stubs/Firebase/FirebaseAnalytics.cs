// Stand-in for Firebase Analytics (an analytics service, outside code): each event is printed
// with Debug.Log instead of being sent, e.g. "[Firebase] LogEvent post_score level=recipe score=R001".
using System.Text;
using UnityEngine;

namespace Firebase.Analytics
{
    public class Parameter
    {
        internal readonly string name;
        internal readonly string value;

        public Parameter(string parameterName, string parameterValue)
        {
            name = parameterName;
            value = parameterValue;
        }
    }

    public static class FirebaseAnalytics
    {
        public const string EventScreenView = "screen_view";
        public const string ParameterScreenName = "screen_name";

        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            LogEvent(name, new Parameter(parameterName, parameterValue));
        }

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            // Any event or parameter name is printed as given, unlike Firebase Analytics, which
            // checks names against its naming rules and rejects invalid ones.
            StringBuilder text = new StringBuilder("[Firebase] LogEvent ").Append(name);
            if (parameters != null)
            {
                foreach (Parameter p in parameters)
                {
                    if (p != null) text.Append(' ').Append(p.name).Append('=').Append(p.value);
                }
            }
            Debug.Log(text.ToString());
        }
    }
}

// Stand-in for the Firebase analytics service (Firebase.Analytics): each event is printed.
using System;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name) => Console.WriteLine("[analytics] " + name);

        public static void LogEvent(string name, string parameterName, int parameterValue) =>
            Console.WriteLine("[analytics] " + name + " " + parameterName + "=" + parameterValue);
    }
}

// Stand-in of the Flurry analytics plug-in (not the plug-in's code): no network; once a session is
// started each event prints "flurry: <event> [<param>=<value>]".
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31
{
	public static class FlurryAnalytics
	{
		static bool sessionStarted;

		public static void startSession(string iApiKey, bool iEnableCrashReporting) { sessionStarted = iApiKey.Length > 0; }

		public static void logEvent(string iEventName) { logEvent(iEventName, new Dictionary<string, string>()); }

		public static void logEvent(string iEventName, Dictionary<string, string> iParameters)
		{
			if (sessionStarted) Host.Print(string.Join(" ", new[] { "flurry: " + iEventName }.Concat(iParameters.Select(p => p.Key + "=" + p.Value))));
		}
	}
}

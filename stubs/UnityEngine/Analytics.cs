// Stand-in for UnityEngine.Analytics: custom events are printed instead of sent.
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok = 0, NotInitialized = 1, AnalyticsDisabled = 2, TooManyItems = 3, SizeLimitReached = 4, TooManyRequests = 5, InvalidData = 6, UnsupportedPlatform = 7 }

    public static class Analytics
    {

        public static AnalyticsResult CustomEvent(string customEventName) { return CustomEvent(customEventName, null); }

        /// <summary>Prints "Analytics: name {k=v,...}".</summary>
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData) {
            var sb = new StringBuilder("Analytics: ").Append(customEventName).Append(" {");
            bool first = true;
            if (eventData != null)
                foreach (var kv in eventData) {
                    if (!first) sb.Append(',');
                    first = false;
                    sb.Append(kv.Key).Append('=').Append(kv.Value is System.IFormattable ? ((System.IFormattable)kv.Value).ToString(null, CultureInfo.InvariantCulture) : kv.Value);
                }
            sb.Append('}');
            System.Console.Out.WriteLine(sb.ToString());
            return AnalyticsResult.Ok;
        }
    }
}

// Stand-in for UnityEngine.Analytics: custom events are printed instead of sent.
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UnityEngine.Analytics
{
    /// <summary>
    /// CustomEvent prints the event to the console and returns Ok instead of sending it, unlike
    /// Unity.
    /// </summary>
    public enum AnalyticsResult { Ok = 0 }

    public static class Analytics
    {

        /// <summary>Prints "Analytics: name {k=v,...}".</summary>
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            var sb = new StringBuilder("Analytics: ").Append(customEventName).Append(" {");
            bool first = true;
            if (eventData != null)
                foreach (var kv in eventData)
                {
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

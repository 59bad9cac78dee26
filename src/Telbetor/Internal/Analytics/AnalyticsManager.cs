using com.adjust.sdk;
using System.Globalization;

namespace Telbetor.Internal.Analytics
{
    /// <summary>
    /// Tracks a named event in Adjust, with its value as the "value" callback parameter.
    /// </summary>
    public static class AnalyticsManager
    {
        public static void CustomEvent(string eventName)
        {
            Adjust.trackEvent(new AdjustEvent(eventName));
        }

        public static void CustomEvent(string eventName, float eventValue)
        {
            AdjustEvent e = new AdjustEvent(eventName);
            e.addCallbackParameter("value", eventValue.ToString(CultureInfo.InvariantCulture));
            Adjust.trackEvent(e);
        }
    }
}

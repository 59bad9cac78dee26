// Stand-in for the Adjust SDK for Unity (com.adjust.sdk): once started, it keeps what the game
// tracked as lines of text (Adjust.Tracked: "start <app token>", "session", "event <token>
// [<revenue> <currency>] [key=value]", "revenue <source> <revenue> <currency> <network> <unit>
// <placement>"); before its start it tracks nothing. A reset forgets it all.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace com.adjust.sdk
{
    public enum AdjustEnvironment
    {
        Sandbox,
        Production
    }

    public enum AdjustLogLevel
    {
        Verbose,
        Suppress
    }

    public class AdjustConfig
    {
        public const string AdjustAdRevenueSourceMopub = "mopub";
        internal readonly string appToken;

        /// <summary>
        /// The environment argument is dropped in this stub, while the Adjust SDK keeps it on the
        /// config to choose sandbox or production.
        /// </summary>
        public AdjustConfig(string appToken, AdjustEnvironment environment) => this.appToken = appToken;
        /// <summary>
        /// Both setters have empty bodies here; the Adjust SDK stores the log level and the
        /// send-in-background flag on the config.
        /// </summary>
        public void setLogLevel(AdjustLogLevel level) { }
        public void setSendInBackground(bool send) { }
    }

    public class AdjustEvent
    {
        internal string text;
        public AdjustEvent(string eventToken) => text = eventToken;
        public void setRevenue(double amount, string currency) => text += " " + Adjust.Amount(amount) + " " + currency;
        public void addCallbackParameter(string key, string value) => text += " " + key + "=" + value;
    }

    public class AdjustAdRevenue
    {
        internal string text;
        public AdjustAdRevenue(string source) => text = source;
        public void setRevenue(double amount, string currency) => text += " " + Adjust.Amount(amount) + " " + currency;
        public void setAdRevenueNetwork(string network) => text += " " + network;
        public void setAdRevenueUnit(string unit) => text += " " + unit;
        public void setAdRevenuePlacement(string placement) => text += " " + placement;
    }

    public static class Adjust
    {
        public static readonly List<string> Tracked = new List<string>();
        private static bool started;

        static Adjust() => PlayerLoop.AddHook(LoopPhase.Reset, () => { Tracked.Clear(); started = false; });

        internal static string Amount(double amount) => amount.ToString("G6", CultureInfo.InvariantCulture);

        public static void start(AdjustConfig config)
        {
            started = true;
            Track("start " + config.appToken);
        }

        public static void onResume() => Track("session");
        public static void trackEvent(AdjustEvent adjustEvent) => Track("event " + adjustEvent.text);
        public static void trackAdRevenue(AdjustAdRevenue adRevenue) => Track("revenue " + adRevenue.text);

        private static void Track(string line)
        {
            if (started) Tracked.Add(line);
        }
    }
}

using System.Text.Json;

namespace Telbetor.Internal.Analytics
{
    /// <summary>
    /// An ad impression, read from its JSON ({"Revenue": 0.01, "AdNetwork": "...", "AdUnitId": "...",
    /// "Placement": "..."}). A payload that is not such JSON throws.
    /// </summary>
    public class ImpressionData
    {
        public double Revenue { get; }
        public string AdNetwork { get; }
        public string AdUnitId { get; }
        public string Placement { get; }

        public ImpressionData(string json)
        {
            JsonElement root = JsonDocument.Parse(json).RootElement;
            Revenue = root.GetProperty("Revenue").GetDouble();
            AdNetwork = root.GetProperty("AdNetwork").GetString();
            AdUnitId = root.GetProperty("AdUnitId").GetString();
            Placement = root.GetProperty("Placement").GetString();
        }
    }
}

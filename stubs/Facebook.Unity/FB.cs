// Stand-in for the Facebook SDK for Unity (Facebook.Unity): Graph API requests answered from a
// small test profile of its own (its fields, a blank picture, the photos posted to it), and canvas
// payments, which answer cancelled (unpaid).
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST, DELETE }

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
    }

    public interface IGraphResult : IResult
    {
        Texture2D Texture { get; }
    }

    public interface IPayResult : IResult { }

    internal class Result : IGraphResult, IPayResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public string RawResult { get; set; }
        public Texture2D Texture { get; set; }
    }

    public static class FB
    {
        private static readonly Dictionary<string, string> profile = new Dictionary<string, string> { ["id"] = "1", ["name"] = "Test User" };
        private static readonly List<byte[]> photos = new List<byte[]>();

        static FB() => PlayerLoop.AddHook(LoopPhase.Reset, photos.Clear);

        /// <summary>Answers "me" (with ?fields=a,b), GET me/picture and POST me/photos (an "image" in the form).</summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, WWWForm formData = null)
        {
            string[] parts = (query ?? "").Trim('/').Split('?');
            // Names missing from the profile are dropped silently, whereas the Graph API answers
            // an unknown field with an error.
            string fields = parts.Length > 1 ? parts[1].Split('&').FirstOrDefault(p => p.StartsWith("fields=")) : null;
            var result = new Result();
            if (parts[0] == "me" && method == HttpMethod.GET)
                result.RawResult = JsonSerializer.Serialize((fields == null ? profile.Keys : fields.Substring(7).Split(',').Where(profile.ContainsKey)).ToDictionary(k => k, k => profile[k]));
            else if (parts[0] == "me/picture" && method == HttpMethod.GET)
                result.Texture = new Texture2D(50, 50);
            else if (parts[0] == "me/photos" && method == HttpMethod.POST && formData != null && formData.files.TryGetValue("image", out var image))
            {
                photos.Add(image.data);
                result.RawResult = $"{{\"id\":\"{photos.Count}\"}}";
            }
            else
                result.Error = $"Unsupported request: {method} {query}";
            // The callback runs before API returns, while the real SDK calls it back once the
            // Graph request completes.
            callback?.Invoke(result);
        }

        public static class Canvas
        {
            public static void Pay(string product, FacebookDelegate<IPayResult> callback) =>
                callback?.Invoke(new Result { Cancelled = true, RawResult = $"{{\"product\":\"{product}\",\"status\":\"cancelled\"}}" });
        }
    }
}

// Stand-in for the Unity engine (UnityEngine): screenshots (a blank image of the screen's size,
// since nothing is drawn), PNG encoding of a texture, and WWWForm, the fields of a web request.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public static partial class ScreenCapture
    {
        public static Texture2D CaptureScreenshotAsTexture() => new Texture2D(Screen.width, Screen.height);
    }

    public partial class Texture2D
    {
        /// <summary>An 8-bit RGBA PNG, rows top first.</summary>
        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    Color c = GetPixel(x, y);
                    foreach (float v in new[] { c.r, c.g, c.b, c.a }) raw.WriteByte((byte)(Mathf.Clamp01(v) * 255f + 0.5f));
                }
            }
            var deflated = new MemoryStream();
            using (var z = new ZLibStream(deflated, CompressionLevel.Fastest, true)) raw.WriteTo(z);
            var png = new MemoryStream();
            png.Write([137, 80, 78, 71, 13, 10, 26, 10]);
            void Chunk(string type, byte[] data)
            {
                byte[] body = [.. Encoding.ASCII.GetBytes(type), .. data];
                uint crc = ~0u;
                foreach (byte b in body)
                {
                    crc ^= b;
                    for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320u & (0u - (crc & 1)));
                }
                png.Write(BigEndian((uint)data.Length));
                png.Write(body);
                png.Write(BigEndian(~crc));
            }
            Chunk("IHDR", [.. BigEndian((uint)width), .. BigEndian((uint)height), 8, 6, 0, 0, 0]);
            Chunk("IDAT", deflated.ToArray());
            Chunk("IEND", []);
            return png.ToArray();
        }

        private static byte[] BigEndian(uint v) => [(byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v];
    }

    public partial class WWWForm
    {
        internal readonly Dictionary<string, (byte[] data, string fileName)> files = new Dictionary<string, (byte[], string)>();

        /// <summary>
        /// Reusing a field name replaces the earlier file here, unlike Unity's WWWForm, which keeps
        /// every added entry and sends them all.
        /// </summary>
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) => files[fieldName] = (contents, fileName);
    }
}

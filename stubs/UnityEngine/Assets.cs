// Stand-in for the Unity engine (UnityEngine): art assets as blank placeholders, and the camera.
using System.Linq;

namespace UnityEngine
{
    public partial class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    /// <summary>A pixel buffer; nothing is uploaded or drawn.</summary>
    public partial class Texture2D : Texture
    {
        private readonly Color[] m_Pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            m_Pixels = Enumerable.Repeat(Color.white, width * height).ToArray();
        }

        public void SetPixel(int x, int y, Color color) => m_Pixels[y * width + x] = color;
        public Color GetPixel(int x, int y) => m_Pixels[y * width + x];
        public void Apply() { }
    }

    /// <summary>A blank placeholder for art.</summary>
    public partial class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
    }

    public partial class Material : Object { }

    public partial class Camera : Behaviour
    {
        public int cullingMask = -1;
    }
}

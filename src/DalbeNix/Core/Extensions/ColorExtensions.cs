using UnityEngine;

namespace DalbeNix.Core.Extensions
{
    public static class ColorExtensions
    {
        //Converts hexadecimals to Color
        public static Color HexToColor(this string s)
        {
            Color color = Color.white;
            // A missing '#' is added so bare hex such as FF8800 parses too.
            if(!s.StartsWith("#"))
            {
                s = s.Insert(0, "#");
            }

            // Unparseable input falls back to white instead of failing.
            if (ColorUtility.TryParseHtmlString(s, out Color col))
                color = col;

            return color;
        }

        // Returns the current color alpha custom to the _colorB
        public static Color WithColor(this Color _colorA, Color _colorB)
        {
            // RGB comes from _colorB; alpha is kept from _colorA.
            return new Color(_colorB.r, _colorB.g, _colorB.b, _colorA.a);
        }

        // Returns the current color with a modified alpha value
        public static Color WithAlpha(this Color _colorA, float _alpha)
        {
            return new Color(_colorA.r, _colorA.g, _colorA.b, _alpha);
        }

        // Converts a color to a Texture2D using the default width and height
        public static Texture2D ToTexture2D(
            this Color _color,
            int _width = 1,
            int _height = 1
        )
        {
            // A new texture every call; the caller owns it and must destroy it.
            Texture2D texture = new Texture2D(_width, _height);
            for(var y = 0; y < texture.height; y++)
            {
                for(var x = 0; x < texture.width; x++)
                {
                    texture.SetPixel(x, y, _color);
                }
            }
            // Uploads the pixels; without Apply the fill would not show.
            texture.Apply();
            return texture;
        }
    }

}

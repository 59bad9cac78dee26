using System.Globalization;

namespace Telbetor.Mayo.Dto
{
    /// <summary>
    /// Reads numbers written with a dot, whatever the device's culture; text that is not a number gives 0.
    /// </summary>
    public static class MayoParser
    {
        public static float ToFloat(string value)
        {
            float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float result);
            return result;
        }

        public static int ToInt(string value)
        {
            int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int result);
            return result;
        }
    }
}

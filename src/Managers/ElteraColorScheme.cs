/*
 * Extends the MaterialSkin colour scheme with a display name. It also keeps the primary swatch as
 * a raw uint so the swatch can be returned as a System.Drawing.Color.
 */
using MaterialSkin;
using System.Drawing;

namespace GitElteraLibrary.Managers
{
    public class ElteraColorScheme : ColorScheme
    {
        uint primaryColor;
        string colorSchemeName = string.Empty;

        public ElteraColorScheme(string colorSchemeName, Primary primary, Primary darkPrimary, Primary lightPrimary, Accent accent, TextShade textShade) : base(primary, darkPrimary, lightPrimary, accent, textShade)
        {
            this.colorSchemeName = colorSchemeName;
            // The Primary enum value is stored as its packed RGB number.
            primaryColor = (uint)primary;
        }

        public string ColorSchemeName
        {
            get
            {
                return colorSchemeName;
            }
        }

        public Color Primary
        {
            get
            {
                return UIntToColor(primaryColor);
            }
        }

        /// <summary>
        /// Unpacks the low three bytes as red, green and blue and always uses full alpha. For
        /// example, 0x123456 gives R=0x12, G=0x34 and B=0x56, and any top byte is ignored.
        /// </summary>
        private Color UIntToColor(uint color)
        {
            int alpha = 0xFF;
            var red = (byte)(color >> 16);
            var green = (byte)(color >> 8);
            var blue = (byte)color;
            return Color.FromArgb(alpha, red, green, blue);
        }
    }
}

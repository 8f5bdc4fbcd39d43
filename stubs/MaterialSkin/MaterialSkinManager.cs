// Stand-in for the MaterialSkin UI package (no registry here serves it): the manager, colour scheme
// and palette types that GitDevelopmentCreator calls. The manager applies the theme and the colour
// scheme to the forms it manages whenever either changes.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MaterialSkin.Controls;

namespace MaterialSkin
{
    public enum MouseState
    {
        HOVER,
        DOWN,
        OUT
    }

    public enum TextShade : uint
    {
        WHITE = 0xFFFFFF,
        BLACK = 0x212121
    }

    /// <summary>Material palette shades as 0xRRGGBB.</summary>
    public enum Primary : uint
    {
        /// <summary>
        /// Only the 500, 800 and 900 shades of each colour are listed here; the MaterialSkin
        /// package's Primary enum also has the lighter shades.
        /// </summary>
        Red500 = 0xF44336, Red800 = 0xC62828, Red900 = 0xB71C1C,
        Pink500 = 0xE91E63, Pink800 = 0xAD1457, Pink900 = 0x880E4F,
        Purple500 = 0x9C27B0, Purple800 = 0x6A1B9A, Purple900 = 0x4A148C,
        DeepPurple500 = 0x673AB7, DeepPurple800 = 0x4527A0, DeepPurple900 = 0x311B92,
        Indigo500 = 0x3F51B5, Indigo800 = 0x283593, Indigo900 = 0x1A237E,
        Blue500 = 0x2196F3, Blue800 = 0x1565C0, Blue900 = 0x0D47A1,
        LightBlue500 = 0x03A9F4, LightBlue800 = 0x0277BD, LightBlue900 = 0x01579B,
        Cyan500 = 0x00BCD4, Cyan800 = 0x00838F, Cyan900 = 0x006064,
        Teal500 = 0x009688, Teal800 = 0x00695C, Teal900 = 0x004D40,
        Green500 = 0x4CAF50, Green800 = 0x2E7D32, Green900 = 0x1B5E20,
        LightGreen500 = 0x8BC34A, LightGreen800 = 0x558B2F, LightGreen900 = 0x33691E,
        Lime500 = 0xCDDC39, Lime800 = 0x9E9D24, Lime900 = 0x827717,
        Yellow500 = 0xFFEB3B, Yellow800 = 0xF9A825, Yellow900 = 0xF57F17,
        Amber500 = 0xFFC107, Amber800 = 0xFF8F00, Amber900 = 0xFF6F00,
        Orange500 = 0xFF9800, Orange800 = 0xEF6C00, Orange900 = 0xE65100,
        DeepOrange500 = 0xFF5722, DeepOrange800 = 0xD84315, DeepOrange900 = 0xBF360C,
        Brown500 = 0x795548, Brown800 = 0x4E342E, Brown900 = 0x3E2723,
        Grey500 = 0x9E9E9E, Grey800 = 0x424242, Grey900 = 0x212121,
        BlueGrey500 = 0x607D8B, BlueGrey800 = 0x37474F, BlueGrey900 = 0x263238
    }

    /// <summary>Material accent shades (A200, A700) as 0xRRGGBB.</summary>
    public enum Accent : uint
    {
        Red200 = 0xFF5252, Pink200 = 0xFF4081, Purple200 = 0xE040FB, DeepPurple200 = 0x7C4DFF,
        Indigo200 = 0x536DFE, Blue200 = 0x448AFF, LightBlue200 = 0x40C4FF, Cyan200 = 0x18FFFF,
        Teal200 = 0x64FFDA, Green200 = 0x69F0AE, Green700 = 0x00C853, LightGreen200 = 0xB2FF59,
        Lime200 = 0xEEFF41, Yellow200 = 0xFFFF00, Amber200 = 0xFFD740, Orange200 = 0xFFAB40,
        DeepOrange200 = 0xFF6E40
    }

    public class ColorScheme
    {
        public readonly Color PrimaryColor, DarkPrimaryColor, LightPrimaryColor, AccentColor, TextColor;

        public ColorScheme(Primary primary, Primary darkPrimary, Primary lightPrimary, Accent accent, TextShade textShade)
        {
            PrimaryColor = ToColor((uint)primary);
            DarkPrimaryColor = ToColor((uint)darkPrimary);
            LightPrimaryColor = ToColor((uint)lightPrimary);
            AccentColor = ToColor((uint)accent);
            TextColor = ToColor((uint)textShade);
        }

        static Color ToColor(uint rgb)
        {
            return Color.FromArgb(0xFF, (int)(rgb >> 16) & 0xFF, (int)(rgb >> 8) & 0xFF, (int)rgb & 0xFF);
        }
    }

    public class MaterialSkinManager
    {
        public enum Themes
        {
            LIGHT,
            DARK
        }

        public static MaterialSkinManager Instance { get; } = new MaterialSkinManager();

        readonly List<MaterialForm> forms = new List<MaterialForm>();
        Themes theme = Themes.LIGHT;
        ColorScheme colorScheme = new ColorScheme(Primary.Indigo500, Primary.Indigo800, Primary.Indigo500, Accent.Pink200, TextShade.WHITE);

        /// <summary>
        /// Built here from an installed Roboto family by name; the MaterialSkin package loads its
        /// Roboto fonts from font data it carries.
        /// </summary>
        public Font ROBOTO_MEDIUM_10 = new Font("Roboto", 10f);
        public Font ROBOTO_MEDIUM_11 = new Font("Roboto", 11f);
        public Font ROBOTO_MEDIUM_12 = new Font("Roboto", 12f);
        public Font ROBOTO_REGULAR_11 = new Font("Roboto", 11f);

        public Themes Theme
        {
            get { return theme; }
            set { theme = value; UpdateForms(); }
        }

        public ColorScheme ColorScheme
        {
            get { return colorScheme; }
            set { colorScheme = value; UpdateForms(); }
        }

        public Color BackgroundColor => theme == Themes.DARK ? Color.FromArgb(0x33, 0x33, 0x33) : Color.FromArgb(0xFA, 0xFA, 0xFA);

        public Color TextColor => theme == Themes.DARK ? Color.White : Color.FromArgb(0x21, 0x21, 0x21);

        public void AddFormToManage(MaterialForm form)
        {
            if (!forms.Contains(form))
                forms.Add(form);
            ApplyTo(form);
        }

        public void RemoveFormToManage(MaterialForm form)
        {
            forms.Remove(form);
        }

        void UpdateForms()
        {
            foreach (MaterialForm form in forms.ToArray())
                ApplyTo(form);
        }

        void ApplyTo(Control control)
        {
            if (control is MaterialRaisedButton button && button.Primary)
            {
                button.BackColor = colorScheme.PrimaryColor;
                button.ForeColor = colorScheme.TextColor;
            }
            else if (!(control is TextBoxBase) && !(control is ListControl))
            {
                control.BackColor = BackgroundColor;
                control.ForeColor = TextColor;
            }
            foreach (Control child in control.Controls)
                ApplyTo(child);
            control.Invalidate();
        }
    }
}

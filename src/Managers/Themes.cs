/*
 * Holds the named colour schemes offered for selection; ThemeManager looks them up by
 * ColorSchemeName. The list is built on the first read of AllThemes and the same list object is
 * returned afterwards, so any changes a caller makes to it stay for the rest of the process.
 */
using MaterialSkin;
using System.Collections.Generic;

namespace GitElteraLibrary.Managers
{
    public static class Themes
    {
        /// <summary>
        /// Null until AllThemes is first read.
        /// </summary>
        static List<ElteraColorScheme> allThemes;
        public static List<ElteraColorScheme> AllThemes
        {
            get
            {
                // Later reads return the cached list without rebuilding the schemes.
                if (allThemes != null)
                    return allThemes;

                allThemes = new List<ElteraColorScheme>();

                // Most entries follow the same pattern: shade 800 as primary, 900 as dark, 500 as
                // light, the matching 200 accent and white text.
                allThemes.Add(new ElteraColorScheme("Indigo", Primary.Indigo800, Primary.Indigo900, Primary.Indigo500, Accent.Indigo200, TextShade.WHITE));
                allThemes.Add(new ElteraColorScheme("Blue", Primary.Blue800, Primary.Blue900, Primary.Blue500, Accent.Blue200, TextShade.WHITE));
                allThemes.Add(new ElteraColorScheme("LightBlue", Primary.LightBlue800, Primary.LightBlue900, Primary.LightBlue500, Accent.LightBlue200, TextShade.WHITE));
                allThemes.Add(new ElteraColorScheme("DeepPurple", Primary.DeepPurple800, Primary.DeepPurple900, Primary.DeepPurple500, Accent.DeepPurple200, TextShade.WHITE));
                allThemes.Add(new ElteraColorScheme("Purple", Primary.Purple800, Primary.Purple900, Primary.Purple500, Accent.Purple200, TextShade.WHITE));
                allThemes.Add(new ElteraColorScheme("Pink", Primary.Pink800, Primary.Pink900, Primary.Pink500, Accent.Pink200, TextShade.WHITE));

                // BlueGrey breaks the pattern with a LightBlue200 accent. ThemeManager uses it as
                // the default and fallback, so it must stay in this list.
                allThemes.Add(new ElteraColorScheme("BlueGrey", Primary.BlueGrey800, Primary.BlueGrey900, Primary.BlueGrey500, Accent.LightBlue200, TextShade.WHITE));
                // Grey uses a Green700 accent instead of a grey one.
                allThemes.Add(new ElteraColorScheme("Grey", Primary.Grey800, Primary.Grey900, Primary.Grey500, Accent.Green700, TextShade.WHITE));

                // Brown uses an Orange200 accent instead of a brown one.
                allThemes.Add(new ElteraColorScheme("Brown", Primary.Brown800, Primary.Brown900, Primary.Brown500, Accent.Orange200, TextShade.WHITE));

                allThemes.Add(new ElteraColorScheme("Cyan", Primary.Cyan800, Primary.Cyan900, Primary.Cyan500, Accent.Cyan200, TextShade.WHITE));
                allThemes.Add(new ElteraColorScheme("Teal", Primary.Teal800, Primary.Teal900, Primary.Teal500, Accent.Teal200, TextShade.WHITE));
                allThemes.Add(new ElteraColorScheme("Green", Primary.Green800, Primary.Green900, Primary.Green500, Accent.Green200, TextShade.WHITE));

                allThemes.Add(new ElteraColorScheme("LightGreen", Primary.LightGreen800, Primary.LightGreen900, Primary.LightGreen500, Accent.LightGreen200, TextShade.WHITE));
                allThemes.Add(new ElteraColorScheme("Lime", Primary.Lime800, Primary.Lime900, Primary.Lime500, Accent.Lime200, TextShade.WHITE));

                allThemes.Add(new ElteraColorScheme("Red", Primary.Red800, Primary.Red900, Primary.Red500, Accent.Red200, TextShade.WHITE));
                allThemes.Add(new ElteraColorScheme("DeepOrange", Primary.DeepOrange800, Primary.DeepOrange900, Primary.DeepOrange500, Accent.DeepOrange200, TextShade.WHITE));
                allThemes.Add(new ElteraColorScheme("Orange", Primary.Orange800, Primary.Orange900, Primary.Orange500, Accent.Orange200, TextShade.WHITE));
                allThemes.Add(new ElteraColorScheme("Amber", Primary.Amber800, Primary.Amber900, Primary.Amber500, Accent.Amber200, TextShade.WHITE));
                allThemes.Add(new ElteraColorScheme("Yellow", Primary.Yellow800, Primary.Yellow900, Primary.Yellow500, Accent.Yellow200, TextShade.WHITE));
           
                // The order of entries here is the order callers see when they enumerate the list.
                return allThemes;
            }
        }
    }
}

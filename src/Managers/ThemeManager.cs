/*
 * Restores and saves the MaterialSkin theme and colour scheme by name through GenericSettings.
 * CreateAndInitThemeManager applies the stored theme, then the stored colour scheme. When nothing
 * is stored, it uses Dark and BlueGrey and saves those names. ToggleTheme flips between dark and
 * light and saves the new name right away.
 */
using System;
using MaterialSkin;

namespace GitElteraLibrary.Managers
{
    public class ThemeManager
    {
        public ThemeManager()
        {
           
        }

        public static ThemeManager CreateAndInitThemeManager()
        {
            ThemeManager themeManager = new ThemeManager();
            themeManager.ApplyTheme();
            themeManager.ApplyColorScheme();

            return themeManager;
        }

        internal string GetThemeName(MaterialSkinManager.Themes theme)
        {
            return theme == MaterialSkinManager.Themes.DARK ? "Dark" : "Light";
        }

        internal MaterialSkinManager.Themes GetTheme(string themeName)
        {
            // Any name other than "Dark" (case-insensitive), including an unknown one, maps to
            // LIGHT.
            return string.Compare(themeName, "Dark", StringComparison.InvariantCultureIgnoreCase) == 0 ? MaterialSkinManager.Themes.DARK : MaterialSkinManager.Themes.LIGHT;
        }

        /// <summary>
        /// Matches the scheme name exactly and case-sensitively. An unknown name falls back to
        /// BlueGrey through the recursive call, which ends because BlueGrey is in Themes.AllThemes.
        /// </summary>
        internal ElteraColorScheme GetColorSchemeName(string colorSchemeName)
        {
            var elteraColorScheme = Themes.AllThemes.Find(current => current.ColorSchemeName == colorSchemeName);
            if (elteraColorScheme == null)
                elteraColorScheme = GetColorSchemeName("BlueGrey");

            return elteraColorScheme;
        }

        internal void ApplyTheme()
        {
            if (string.IsNullOrWhiteSpace(GenericSettings.SettingsManager.LastThemeName))
            {
                MaterialSkinManager.Instance.Theme = MaterialSkinManager.Themes.DARK;
                GenericSettings.SettingsManager.LastThemeName = MaterialSkinManager.Instance.Theme == MaterialSkinManager.Themes.DARK ? "Dark" : "Light";
            }
            else
            {
                // The stored name is not rewritten, so an unrecognised value is shown as light but
                // stays in the settings as it was.
                MaterialSkinManager.Instance.Theme = GetTheme(GenericSettings.SettingsManager.LastThemeName);
            }
        }

        internal void ToggleTheme()
        {
            MaterialSkinManager.Instance.Theme = (MaterialSkinManager.Instance.Theme == MaterialSkinManager.Themes.DARK) ? MaterialSkinManager.Themes.LIGHT : MaterialSkinManager.Themes.DARK;

            // The name saved here is what ApplyTheme reads back on the next start.
            GenericSettings.SettingsManager.LastThemeName = GetThemeName(MaterialSkinManager.Instance.Theme);
        }

        internal void ApplyColorScheme()
        {
            if (string.IsNullOrWhiteSpace(GenericSettings.SettingsManager.LastColorSchemeName))
            {
                MaterialSkinManager.Instance.ColorScheme = GetColorSchemeName("BlueGrey");
                // The cast succeeds because the scheme was just set from the ElteraColorScheme
                // list.
                GenericSettings.SettingsManager.LastColorSchemeName = (MaterialSkinManager.Instance.ColorScheme as ElteraColorScheme).ColorSchemeName;
            }
            else
            {
                // An unknown stored name shows BlueGrey but is left unchanged in the settings.
                MaterialSkinManager.Instance.ColorScheme = GetColorSchemeName(GenericSettings.SettingsManager.LastColorSchemeName);
            }
        }
    }
}

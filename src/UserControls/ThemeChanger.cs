/*
 * Offers a light/dark theme toggle and a drop-down of color schemes. LoadColorSchemes must run
 * before either button is used. It stores the ThemeManager that the toggle button calls and builds
 * one menu entry per scheme, each with a color swatch. Picking an entry applies the scheme to the
 * shared MaterialSkinManager, saves its name in GenericSettings, and moves the check mark to that
 * entry.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GitElteraLibrary.Managers;

namespace GitElteraLibrary.UserControls
{
    public partial class ThemeChanger : UserControl
    {
        private ThemeManager themeManager;

        public ThemeChanger()
        {
            InitializeComponent();
        }

        public void LoadColorSchemes(ThemeManager themeManager)
        {
            this.themeManager = themeManager;

            this.btnChangeColorScheme.Menu = Utility.CreateDefaultContextMenuStrip();
            this.btnChangeColorScheme.Menu.ShowCheckMargin = true;
            this.btnChangeColorScheme.Menu.ShowImageMargin = true;
            // The entry whose name matches the saved LastColorSchemeName starts checked. If no
            // name matches, nothing is checked.
            foreach (ElteraColorScheme colorScheme in Themes.AllThemes)
            {
                ToolStripMenuItem item = new ToolStripMenuItem(colorScheme.ColorSchemeName)
                {
                    Checked = false
                };
                //creo un'immagine per visualizzare il colore della color scheme vicino al nome
                var image = new Bitmap(16, 16);
                using (Graphics g = Graphics.FromImage(image))
                {
                    // Fills the whole 16x16 bitmap with the scheme's Primary color to make the
                    // swatch.
                    g.Clear(colorScheme.Primary);
                }
                item.Image = image;
                // The Tag carries the scheme object, so the click handler does not have to look it
                // up by name.
                item.Tag = colorScheme;
                item.Click += Item_Click;
                if (colorScheme.ColorSchemeName == GenericSettings.SettingsManager.LastColorSchemeName)
                {
                    item.Checked = true;
                }
                this.btnChangeColorScheme.Menu.Items.Add(item);
            }
        }

        private void Item_Click(object sender, EventArgs e)
        {
            if (!(sender is ToolStripMenuItem item))
            {
                return;
            }
            ElteraColorScheme colorScheme = item.Tag as ElteraColorScheme;

            // Setting the scheme on the MaterialSkinManager singleton restyles every control that
            // manager skins, not just this one.
            MaterialSkin.MaterialSkinManager.Instance.ColorScheme = colorScheme;
            GenericSettings.SettingsManager.LastColorSchemeName = colorScheme.ColorSchemeName;
            this.ResetCheckedColorSchemeAndCheckTheNewOne(sender);
        }

        private void ResetCheckedColorSchemeAndCheckTheNewOne(object sender)
        {
            if (sender == null)
            {
                return;
            }
            // Unchecks every entry first, so that exactly one scheme is checked afterwards.
            foreach (ToolStripItem menuItem in this.btnChangeColorScheme.Menu.Items)
            {
                if (menuItem is ToolStripMenuItem item)
                {
                    item.Checked = false;
                }
            }
            if (sender is ToolStripMenuItem senderItem)
            {
                senderItem.Checked = true;
            }
        }

        private void btnToggleTheme_Click(object sender, EventArgs e)
        {
            this.themeManager.ToggleTheme();
        }
    }
}

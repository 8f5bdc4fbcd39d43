using MaterialSkin.Controls;
using MaterialSkin;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace GitElteraLibrary.UserControls
{
    /// <summary>
    /// Tab selector that skips painting while its tab control has no selected tab.
    /// </summary>
    public class ExtendedMaterialTabSelector : MaterialSkin.Controls.MaterialTabSelector
    {
        private IContainer components;

        protected override void OnPaint(PaintEventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, such as when the control has no pages;
            // there is nothing to paint either while no tab control is assigned.
            if (BaseTabControl == null || BaseTabControl.SelectedIndex < 0 || BaseTabControl.TabPages.Count < 0) return;
            base.OnPaint(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}

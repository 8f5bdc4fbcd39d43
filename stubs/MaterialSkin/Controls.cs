// Stand-in for the MaterialSkin UI package's controls (no registry here serves it): plain
// Windows Forms controls with the members GitDevelopmentCreator's designers set.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MaterialSkin.Controls
{
    public class MaterialForm : Form
    {
    }

    public class MaterialRaisedButton : Button
    {
        [Browsable(false)] public int Depth { get; set; }
        [Browsable(false)] public MouseState MouseState { get; set; }
        public bool Primary { get; set; }

        public Image Icon
        {
            get { return Image; }
            set { Image = value; ImageAlign = ContentAlignment.MiddleLeft; }
        }
    }

    public class MaterialCheckBox : CheckBox
    {
        [Browsable(false)] public int Depth { get; set; }
        [Browsable(false)] public MouseState MouseState { get; set; }
        [Browsable(false)] public Point MouseLocation { get; set; }
        public bool Ripple { get; set; }
    }

    public class MaterialLabel : Label
    {
        [Browsable(false)] public int Depth { get; set; }
        [Browsable(false)] public MouseState MouseState { get; set; }
    }

    public class MaterialSingleLineTextField : TextBox
    {
        [Browsable(false)] public int Depth { get; set; }
        [Browsable(false)] public MouseState MouseState { get; set; }
        public string Hint { get; set; }
    }

    /// <summary>A tab control whose own tab strip is hidden: a MaterialTabSelector shows the tabs.</summary>
    public class MaterialTabControl : TabControl
    {
        [Browsable(false)] public int Depth { get; set; }
        [Browsable(false)] public MouseState MouseState { get; set; }

        public MaterialTabControl()
        {
            Appearance = TabAppearance.FlatButtons;
            ItemSize = new Size(0, 1);
            SizeMode = TabSizeMode.Fixed;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Under Mono a selection made before the handle exists raises no SelectedIndexChanged,
            // as it does on Windows; it is announced here.
            if (SelectedIndex >= 0)
                OnSelectedIndexChanged(EventArgs.Empty);
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // Under Mono the page selected before SelectedIndex = -1 stays visible over the next one.
            foreach (TabPage page in TabPages)
                if (page != SelectedTab)
                    page.Hide();
            base.OnSelectedIndexChanged(e);
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            // Under Mono, when the selected (shown) page is removed, the page that takes its index stays
            // hidden and no selection change is raised; Windows raises one.
            if (e.Control.Visible && SelectedIndex >= 0 && SelectedIndex < TabCount)
            {
                SelectedTab.Show();
                OnSelectedIndexChanged(EventArgs.Empty);
            }
        }
    }

    /// <summary>Draws the titles of its tab control's pages and selects the one clicked.</summary>
    public class MaterialTabSelector : Control
    {
        TabControl baseTabControl;

        [Browsable(false)] public int Depth { get; set; }
        [Browsable(false)] public MouseState MouseState { get; set; }

        public MaterialTabSelector()
        {
            SetStyle(ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
            Height = 48;
        }

        public TabControl BaseTabControl
        {
            get { return baseTabControl; }
            set
            {
                baseTabControl = value;
                if (baseTabControl == null)
                    return;
                baseTabControl.SelectedIndexChanged += (sender, args) => Invalidate();
                baseTabControl.ControlAdded += (sender, args) => Invalidate();
                baseTabControl.ControlRemoved += (sender, args) => Invalidate();
            }
        }

        Rectangle TabRectangle(Graphics g, int index)
        {
            int x = 0;
            for (int i = 0; i < index; i++)
                x += TabWidth(g, i);
            return new Rectangle(x, 0, TabWidth(g, index), Height);
        }

        int TabWidth(Graphics g, int index)
        {
            return (int)g.MeasureString(baseTabControl.TabPages[index].Text, Font).Width + 24;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            var scheme = MaterialSkinManager.Instance.ColorScheme;
            g.Clear(scheme.PrimaryColor);
            if (baseTabControl == null)
                return;
            using (var text = new SolidBrush(scheme.TextColor))
            using (var accent = new SolidBrush(scheme.AccentColor))
            using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                for (int i = 0; i < baseTabControl.TabPages.Count; i++)
                {
                    Rectangle r = TabRectangle(g, i);
                    g.DrawString(baseTabControl.TabPages[i].Text, Font, text, r, format);
                    if (i == baseTabControl.SelectedIndex)
                        g.FillRectangle(accent, r.X, r.Bottom - 2, r.Width, 2);
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (baseTabControl == null)
                return;
            using (Graphics g = CreateGraphics())
            {
                for (int i = 0; i < baseTabControl.TabPages.Count; i++)
                {
                    if (TabRectangle(g, i).Contains(e.Location))
                        baseTabControl.SelectedIndex = i;
                }
            }
        }
    }
}

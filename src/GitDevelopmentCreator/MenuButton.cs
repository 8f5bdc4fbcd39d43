/*
 * A raised button that doubles as a drop-down: once a context menu is assigned, a left mouse press
 * opens it, and painting adds a small downward triangle near the right edge. With no menu assigned
 * it behaves and paints as the plain base button.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GitDevelopmentCreator
{
    public class MenuButton : MaterialSkin.Controls.MaterialRaisedButton
    {
        [DefaultValue(null)]
        public ContextMenuStrip Menu
        {
            get; set;
        }
        [DefaultValue(false)]
        public bool ShowMenuUnderCursor
        {
            get; set;
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            base.OnMouseDown(mevent);
            if (Menu == null)
                return;
            if (mevent.Button != MouseButtons.Left)
                return;
            Point arrowTip;
            if (ShowMenuUnderCursor)
                arrowTip = mevent.Location;
            else
                arrowTip = new Point(0, Height);
            // The point is in this button's coordinates: either the spot that was clicked or the
            // bottom-left corner, which puts the menu just below the button.
            Menu.Show(this, arrowTip);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            if (Menu == null)
                return;
            var r = ClientRectangle;
            var x = r.Width - 14;
            // For a 39×21 client area, x is 25 and y is 9, so the triangle's corners are (25,9),
            // (32,9) and (28,13).
            var y = r.Height / 2 - 1;
            var foreBrush = Enabled ? SystemBrushes.ControlText : SystemBrushes.ButtonShadow;
            Point[] arrow = { new Point(x, y), new Point(x + 7, y), new Point(x + 3, y + 4) };
            pevent.Graphics.FillPolygon(foreBrush, arrow);
        }
    }
}

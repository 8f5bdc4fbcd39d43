using System.Drawing;
using System.Windows.Forms;

namespace GitElteraLibrary
{
    public static class RichTextBoxExtensions
    {
        /// <summary>
        /// Appends the text at the end in the given colour and font; later text keeps the box's colour.
        /// </summary>
        public static void AppendText(this RichTextBox box, string text, Color color, Font font)
        {
            box.SelectionStart = box.TextLength;
            box.SelectionLength = 0;
            box.SelectionColor = color;
            box.SelectionFont = font;
            box.AppendText(text);
            box.SelectionColor = box.ForeColor;
        }
    }
}

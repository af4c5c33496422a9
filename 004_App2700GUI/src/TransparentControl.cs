using System.Windows.Forms;

namespace App2700.GUI
{
    // This control is used to create transparent panel over parent's BackgoroundImage
    internal class TransparentControl : Control
    {
        /// <summary>
        /// Painting no background lets the parent's BackgroundImage show through, so overlays stay
        /// invisible.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
        }
    }
}

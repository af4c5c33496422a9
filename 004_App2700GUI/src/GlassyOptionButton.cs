/*
 * Adds a checked state to GlassyPushButton. Checking one button unchecks every other
 * GlassyOptionButton sharing its parent, and each one repaints. A click sets Checked before the
 * Click handlers run. OnPaint draws the selected style while checked and otherwise falls back to
 * the base drawing.
 */
using System;
using System.Windows.Forms;

namespace App2700.GUI
{
    /// <summary>
    /// The option-button form of GlassyPushButton: a click checks it and unchecks the option
    /// buttons beside it, and it is drawn selected while checked.
    /// </summary>
    public class GlassyOptionButton : GlassyPushButton
    {
        /// <summary>
        /// Backing field read by OnPaint; it changes only through the Checked setter.
        /// </summary>
        private bool isChecked;

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                // Only setting true clears siblings, and each sibling is set to false, so there is
                // no recursion. A button with no parent yet clears nobody.
                if (value && Parent != null)
                {
                    foreach (Control sibling in Parent.Controls)
                    {
                        GlassyOptionButton option = sibling as GlassyOptionButton;
                        if (option != null && option != this)
                        {
                            option.Checked = false;
                        }
                    }
                }
                // Repaints on every set, even when the value does not change.
                Invalidate();
            }
        }

        protected override void OnClick(EventArgs e)
        {
            // Checked is set first, so Click handlers already see this button selected and its
            // siblings cleared.
            Checked = true;
            base.OnClick(e);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            if (isChecked)
            {
                // The base paint is skipped here, so the selected style and the foreground are
                // drawn explicitly instead.
                DrawSelectedStyle(pevent.Graphics);
                DrawForegroundFromButton(pevent);
            }
            else
            {
                base.OnPaint(pevent);
            }
        }
    }
}

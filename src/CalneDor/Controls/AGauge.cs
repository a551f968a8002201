/*
 * Displays one float as text centred in the control, repainting whenever the value is assigned.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalneDor.Controls
{
    /// <summary>
    /// A dial that shows its value; MainForm sets it through setDialValue.
    /// </summary>
    public class AGauge : Control
    {
        private float value;

        public float Value
        {
            get { return value; }
            // Invalidate queues a repaint on every assignment, even an unchanged value.
            set { this.value = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The "0.0" format rounds to one decimal, so 3.14 shows as 3.1, using the current
            // culture's decimal separator.
            TextRenderer.DrawText(e.Graphics, value.ToString("0.0"), Font, ClientRectangle, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        public class ValueInRangeChangedEventArgs : EventArgs
        {
        }
    }
}

// Stand-ins for the outside controls AquaGauge (AquaControls), LoadingCircle (MRG.Controls.UI) and
// XpProgressBar (Framework.Controls), which no package registry serves. Plain WinForms controls
// with only the members that CalneDor calls; each paints the value it holds.
using System.Drawing;
using System.Windows.Forms;

namespace AquaControls
{
    public class AquaGauge : Control
    {
        private float value;

        public float Value
        {
            get { return value; }
            set { this.value = value; Invalidate(); }
        }

        public string NumberFormat { get; set; } = "0.0";

        public bool DigitBackPanelEnabled { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, value.ToString(NumberFormat), Font, ClientRectangle, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}

namespace MRG.Controls.UI
{
    public class LoadingCircle : Control
    {
        public bool Active { get; set; }
    }
}

namespace Framework.Controls
{
    public class XpProgressBar : Control
    {
        private int position;

        public int Position
        {
            get { return position; }
            set { position = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.FillRectangle(Brushes.SteelBlue, 0, 0, Width * position / 100, Height);
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor);
        }
    }
}

/*
 * About box and start-up splash. The program name, version and copyright come from this
 * assembly's attributes. MainForm shows the splash with Show(), Update() and a blocking sleep on
 * the UI thread, so nothing here waits for the message loop: the text is drawn by the form's own
 * OnPaint (Update() repaints the form itself, not its child windows) and the only child, the OK
 * button, is shown only when the box is opened modally from Help > About.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace SYVERIO.CalneDor
{
    public partial class AboutBox : Form
    {
        private static readonly Font titleFont = new Font(FontFamily.GenericSansSerif, 16F, FontStyle.Bold);

        private readonly string productName;
        private readonly string version;
        private readonly string copyright;

        public AboutBox()
        {
            InitializeComponent();
            Assembly assembly = typeof(AboutBox).Assembly;
            AssemblyProductAttribute product = (AssemblyProductAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyProductAttribute));
            AssemblyTitleAttribute title = (AssemblyTitleAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyTitleAttribute));
            AssemblyCopyrightAttribute copy = (AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyCopyrightAttribute));

            productName = product != null && product.Product.Length > 0 ? product.Product
                : title != null && title.Title.Length > 0 ? title.Title : assembly.GetName().Name;
            version = "Version " + assembly.GetName().Version;
            copyright = copy != null ? copy.Copyright : "";
            this.Text = "About " + productName;
        }

        protected override void OnLoad(EventArgs e)
        {
            // Modal is true only inside ShowDialog, so the splash shows no button.
            btnOk.Visible = this.Modal;
            base.OnLoad(e);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Marks the whole box for painting as soon as it is shown, so that the caller's
            // Update() paints it at once: under Mono the first paint otherwise waits for the
            // window system's expose event, which only the message loop handles.
            if (Visible)
            {
                Invalidate(true);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int left = 20;
            int width = ClientSize.Width - 2 * left;
            TextRenderer.DrawText(e.Graphics, productName, titleFont, new Rectangle(left, 20, width, 32), ForeColor, TextFormatFlags.Left);
            TextRenderer.DrawText(e.Graphics, "Motorcycle ECU tuning", Font, new Rectangle(left, 58, width, 18), ForeColor, TextFormatFlags.Left);
            TextRenderer.DrawText(e.Graphics, version, Font, new Rectangle(left, 82, width, 18), ForeColor, TextFormatFlags.Left);
            TextRenderer.DrawText(e.Graphics, copyright, Font, new Rectangle(left, 106, width, 18), ForeColor, TextFormatFlags.Left);
        }
    }
}

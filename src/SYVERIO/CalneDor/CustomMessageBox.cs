/*
 * The program's own modal message box: a message, a title and either one OK button or Yes and No.
 * CustomMessageBox.showBox, CustomYNBox.showBox and FirmwareWarning.showBox all show this form.
 * They are called from the UI thread, from the ECU library's callback threads and from the
 * program's own STA threads, so ShowModal runs the dialog on the calling thread when that thread
 * is STA and otherwise on a new STA thread, and blocks the caller until the box is closed.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace SYVERIO.CalneDor
{
    public partial class CustomMessageBox : Form
    {
        /// <summary>
        /// yesNo shows Yes and No (Escape answers No); otherwise only OK is shown. The form grows
        /// in height to fit the wrapped message.
        /// </summary>
        internal CustomMessageBox(string message, string title, bool yesNo)
        {
            InitializeComponent();
            this.Text = title ?? "";
            lblMessage.Text = message ?? "";
            btnOk.Visible = !yesNo;
            btnYes.Visible = yesNo;
            btnNo.Visible = yesNo;
            this.AcceptButton = yesNo ? btnYes : btnOk;
            this.CancelButton = yesNo ? btnNo : btnOk;

            Size textSize = TextRenderer.MeasureText(lblMessage.Text, lblMessage.Font,
                new Size(lblMessage.Width, 0), TextFormatFlags.WordBreak);
            if (textSize.Height > lblMessage.Height)
            {
                this.ClientSize = new Size(this.ClientSize.Width, this.ClientSize.Height + textSize.Height - lblMessage.Height);
            }
        }

        /// <summary>
        /// Shows message with an OK button and returns when the user has closed it.
        /// </summary>
        public static void showBox(string message, string title)
        {
            ShowModal(() => new CustomMessageBox(message, title, false));
        }

        /// <summary>
        /// Creates the form with create and shows it modally, on the calling thread if it is STA
        /// (the UI thread, or a thread started like MainForm's dialog threads), else on a new STA
        /// thread that the caller joins. Returns the dialog's result.
        /// </summary>
        internal static DialogResult ShowModal(Func<Form> create)
        {
            if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
            {
                return showOnThisThread(create);
            }

            DialogResult result = DialogResult.None;
            Thread dialogThread = new Thread(() => result = showOnThisThread(create));
            dialogThread.SetApartmentState(ApartmentState.STA);
            dialogThread.IsBackground = true;
            dialogThread.Start();
            dialogThread.Join();
            return result;
        }

        private static DialogResult showOnThisThread(Func<Form> create)
        {
            using (Form dialog = create())
            {
                return dialog.ShowDialog();
            }
        }
    }
}

/*
 * Map selection: lists the ECU's maps (map 1 to 3, each a fuel and an ignition table) so the user
 * can pick the one to open or read. It opens from the File menu, and showSelectionBox opens it
 * from the ECU library's map-read callback before the read data is shown.
 */
using System;
using System.Windows.Forms;

namespace SYVERIO.CalneDor
{
    public partial class OpenForm : Form
    {
        public OpenForm()
        {
            InitializeComponent();
            lstMaps.SelectedIndex = 0;
        }

        /// <summary>
        /// Shows the selection modally and returns when it is closed. It is called on the ECU
        /// library's callback thread, so the form runs on a new STA thread that this call joins
        /// (or on the calling thread when that is already STA).
        /// </summary>
        public static void showSelectionBox()
        {
            CustomMessageBox.ShowModal(() => new OpenForm());
        }

        private void lstMaps_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnOk.Enabled = lstMaps.SelectedIndex >= 0;
        }

        private void lstMaps_DoubleClick(object sender, EventArgs e)
        {
            if (lstMaps.SelectedIndex >= 0)
            {
                this.DialogResult = DialogResult.OK;
            }
        }
    }
}

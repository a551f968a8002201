/*
 * Collects the main form's event handlers for the map grids, idle setting, device number, help
 * tips and cleanup. The six map grids share one pattern: when mouse capture changes and more than
 * one cell is selected, the grid is handed to SetValuesToGrid.SetValues. The idle button scales
 * the static SensorOutputValue by a percentage from nmTriggerValue. The device number is joined
 * from fourteen text boxes, stored in user settings and then passed to ECUManager. Many handlers
 * are empty and only satisfy designer wiring.
 */
using Dx.SDK;
using log4net;
using MetroFramework.Controls;
using MetroFramework.Forms;
using SYVERIO.CalneDor;
using SYVERIO.CalneDor.Properties;
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.IO.Ports;
using System.Management;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using ZedGraph;
using Timer = System.Windows.Forms.Timer;

namespace CalneDor
{
    public partial class MainForm : Form
    {
        #region helper functions



        private void dgIgnition1grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void dgFuel2Grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void dgIgnition2grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void dgFuel3Grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void dgIgnition3grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void txtIdleControl3_Leave(object sender, EventArgs e)
        {

        }

        private void txtLimiterRPM_Leave_1(object sender, EventArgs e)
        {

        }

        private void txtVTECRPM1_Leave(object sender, EventArgs e)
        {

        }

        private void txtThrottleIdleIncrease1_Leave(object sender, EventArgs e)
        {

        }

        private void txtIdleControl3_TextChanged(object sender, EventArgs e)
        {

        }

        private void timer4_Tick(object sender, EventArgs e)
        {
            
        }

        private void cmbPort_SelectedIndexChanged_1(object sender, EventArgs e)
        {
       
        }

        private void timer3_Tick(object sender, EventArgs e)
        {
         
        }

        private void loadMapHidden_Click(object sender, EventArgs e)
        {
            // Map loading is delegated entirely to OpenMapMethod, so this hidden control only
            // serves as another way to trigger it.
            OpenMapMethod();
        }

        private void dgFuel11Grid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {

        }







        private void dgFuel11Grid_Click(object sender, EventArgs e)
        {

        }

        private void openFormToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenForm openForm = new OpenForm();
            // ShowDialog is modal, so this handler does not return until the dialog is closed.
            openForm.ShowDialog();
            openForm.Dispose();
        }



        /// <summary>
        /// Mouse capture changes when a mouse press on the grid ends, such as after a drag
        /// selection. The count guard keeps single-cell clicks and edits from opening the
        /// multi-cell fill; the five handlers below repeat this for the other grids.
        /// </summary>
        private void dgFuel11Grid_MouseCaptureChanged(object sender, EventArgs e)
        {
            if (dgFuel11Grid.SelectedCells.Count > 1)
            {
                SetValuesToGrid.SetValues(dgFuel11Grid);
            }
        }

        private void dgIgnition1grid_MouseCaptureChanged(object sender, EventArgs e)
        {
            if (dgIgnition1grid.SelectedCells.Count > 1)
            {
                SetValuesToGrid.SetValues(dgIgnition1grid);
            }
        }

        private void dgFuel2Grid_MouseCaptureChanged(object sender, EventArgs e)
        {
            if (dgFuel2Grid.SelectedCells.Count > 1)
            {
                SetValuesToGrid.SetValues(dgFuel2Grid);
            }
        }

        private void dgIgnition2grid_MouseCaptureChanged(object sender, EventArgs e)
        {
            if (dgIgnition2grid.SelectedCells.Count > 1)
            {
                SetValuesToGrid.SetValues(dgIgnition2grid);
            }
        }

        private void dgFuel3Grid_MouseCaptureChanged(object sender, EventArgs e)
        {
            if (dgFuel3Grid.SelectedCells.Count > 1)
            {
                SetValuesToGrid.SetValues(dgFuel3Grid);
            }
        }

        private void dgIgnition3grid_MouseCaptureChanged(object sender, EventArgs e)
        {
            if (dgIgnition3grid.SelectedCells.Count > 1)
            {
                SetValuesToGrid.SetValues(dgIgnition3grid);
            }
        }

        private void enableToolTipToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Both tooltip components follow the same menu state, so calibration and real-time
            // tips are always on or off together.
            toolTipCalibData.Active = enableToolTipToolStripMenuItem.Checked;
            toolTipRealTimeData.Active = enableToolTipToolStripMenuItem.Checked;
            // Saving the flag to user settings keeps the choice for the next run of the program.
            global::SYVERIO.CalneDor.Properties.Settings.Default.enableToolTip = enableToolTipToolStripMenuItem.Checked;
            global::SYVERIO.CalneDor.Properties.Settings.Default.Save();
        }

        private void dgFuel11Grid_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
        }





        private void dgFuel11Grid_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }


        #endregion




        private int MaxValue = 0;  //for counting Max sensor output value.
        public static int SensorOutputValue = 0;
        /// <summary>
        /// Resetting both the field and the label keeps them in step, so the next tracked maximum
        /// starts again from 0.
        /// </summary>
        private void btnClearMaxSensorOutput_Click(object sender, EventArgs e)
        {
            MaxValue = 0;
            setLabelValue("0", lblSensorOutputMax);
        }

        private void btnSetValue_Click(object sender, EventArgs e)
        {
            // The sensor value is converted to decimal before scaling, so fractions are kept. For
            // example, 850 at 33 percent gives 850 × 33 / 100 = 280.5. While SensorOutputValue is
            // still 0, the result is 0.
            setTextBoxValue(((decimal)SensorOutputValue * nmTriggerValue.Value / 100).ToString(), txtIdleControl5);
        }

        private void label136_Click(object sender, EventArgs e)
        {

        }

        private void metroTabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        public string GetDeviceIDFromUI()
        {
            // The fourteen boxes are joined in order, 1 through 14, with no separator. Empty boxes
            // add nothing, so the result can be shorter than fourteen characters.
            string deviceID = txtDeviceID1.Text + txtDeviceID2.Text + txtDeviceID3.Text + txtDeviceID4.Text +
                              txtDeviceID5.Text + txtDeviceID6.Text + txtDeviceID7.Text + txtDeviceID8.Text + txtDeviceID9.Text +
                              txtDeviceID10.Text + txtDeviceID11.Text + txtDeviceID12.Text + txtDeviceID13.Text + txtDeviceID14.Text;
            return deviceID;
        }
        private void btnSendPro_Click(object sender, EventArgs e)
        {
            // The status message is set before the try block, so it is shown even if the write
            // then fails.
            setStatusBarMsg("Writing Device number...", false);

            try
            {
                // The same joined string is read twice, once for the bytes and once for the
                // setting. Both match because nothing changes the boxes in between.
                byte[] data = System.Text.Encoding.UTF8.GetBytes(GetDeviceIDFromUI());
                // The setting is saved before WriteDeviceID is called, so the number stays stored
                // even if the write to the unit then throws.
                global::SYVERIO.CalneDor.Properties.Settings.Default.deviceID = GetDeviceIDFromUI();
                global::SYVERIO.CalneDor.Properties.Settings.Default.Save();
                ECUManager.Instance.WriteDeviceID(data);
            }
            catch (Exception  ex)
            {
                // Only the stack trace is shown, not the exception message.
                MessageBox.Show("Exception :" + ex.StackTrace);
            }

        }



        private void saveFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        private void tableLayoutPanel27_Paint(object sender, PaintEventArgs e)
        {

        }

        private void txtThrottleIdleIncrease1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only control keys such as Backspace, digits and '.' get through; every other key is
            // dropped by marking it handled.
            if (!Char.IsControl(e.KeyChar) && !Char.IsDigit(e.KeyChar) && (e.KeyChar != '.'))
            {
                e.Handled = true;
            }

            // only allow one decimal point
            if (e.KeyChar == '.'
                && (sender as TextBox).Text.IndexOf('.') > -1)
            {
                // A second '.' is refused whenever the box's text already contains one.
                e.Handled = true;
            }
        }

        private void dgFuel11Grid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }






        private void pictureBox2_Click(object sender, EventArgs e)
        {
            try
            {
                // The address is handed to the shell, which opens it with the system's default
                // handler.
                Process.Start("http://www.vendor.example/");
            }
            catch (Exception)
            {
                // Any failure to start the handler is reduced to this one message.
                MessageBox.Show("Could not open website");
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on an explicit Dispose call, not during finalization,
            // and only when the designer created a container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }



    }
}

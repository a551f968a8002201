/*
 * Adapts the main form's text sizes to the window size, checks edits in the battery tables, paints
 * the config-mode combo items, and prepares firmware files for the ECU boot loader. Firmware
 * preparation reads a .frm file, XORs it with encryptionKey through Encode, and splits the result
 * at a fixed marker line into exactly two byte arrays in FileDataForProcOne. It then hands the
 * selected port name to ECUManager. The normal path first runs DisconnectFunction and requires
 * fileValidation to find the expected 32-byte ID block in both parts; the recovery path skips that
 * check. Both paths reset Serial.fileIndex and turn off ECUManager.enableRealTime before loading.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Dx.SDK;
using SYVERIO.CalneDor;
using System.IO;
using log4net;
using log4net.Layout;
using log4net.Appender;
using MRG.Controls.UI;
using System.Management;
using ZedGraph;
using System.Linq;
using System.Collections.Concurrent;
using MetroFramework;


namespace CalneDor
{
    public partial class MainForm : Form
    {

        /// <summary>
        /// Derives every size from the window's diagonal in pixels. minFontSize is the diagonal
        /// divided by 170, truncated, and smallFontSize is one point larger. A 1366 by 768 window
        /// has a diagonal of about 1567, which gives minFontSize 9, smallFontSize 10 and medium
        /// Metro tiles. A 1920 by 1080 window has a diagonal of about 2202, which gives 12, 13 and
        /// tall tiles.
        /// </summary>
        public void InteractivePage()
        {
            // Skips all resizing while the window is minimized, so sizes are never computed from
            // the minimized bounds and the previous fonts stay in place.
            if (WindowState != FormWindowState.Minimized)
            {
                int width = this.Width;
                int height = this.Height;
                // Width and height are squared as int before Math.Sqrt, and the cast back to int
                // truncates; 1366 by 768 gives 2455780 under the root and then 1567.
                int hypotenuse = (int)Math.Sqrt(width * width + height * height);
                // Row height for the map grids is one twentieth of the tab control's current
                // height, truncated, so a 600-pixel tab control gives 30-pixel rows.
                int rowSize = metroTabControl1.Height / 20;
                // Integer division truncates, so every diagonal from 1530 to 1699 pixels maps to
                // size 9, and a diagonal below 170 would give 0.
                int minFontSize = Convert.ToInt16(hypotenuse / 170);

                int smallFontSize = minFontSize + 1;





                // CHANGE LABELS fonts
                textBox2.Text = minFontSize.ToString();
                // These four labels get the bold minimum size, one point below the regular labels
                // that follow.
                setLabelFontSize(minFontSize, FontStyle.Bold, label17);
                setLabelFontSize(minFontSize, FontStyle.Bold, label25);
                setLabelFontSize(minFontSize, FontStyle.Bold, label35);
                setLabelFontSize(minFontSize, FontStyle.Bold, label43);
                setLabelFontSize(smallFontSize, FontStyle.Regular, label3);
                setLabelFontSize(smallFontSize, FontStyle.Regular, label13);
                setLabelFontSize(smallFontSize, FontStyle.Regular, label7);
                setLabelFontSize(smallFontSize, FontStyle.Regular, label9);
                setLabelFontSize(smallFontSize, FontStyle.Regular, label108);
                setLabelFontSize(smallFontSize, FontStyle.Regular, label109);
                setLabelFontSize(smallFontSize, FontStyle.Regular, label115);
                setLabelFontSize(smallFontSize, FontStyle.Regular, label113);
                setLabelFontSize(smallFontSize, FontStyle.Regular, label29);
                setLabelFontSize(smallFontSize, FontStyle.Regular, label31);
                setLabelFontSize(smallFontSize, FontStyle.Regular, label33);
                setLabelFontSize(smallFontSize, FontStyle.Regular, label37);
                setLabelFontSize(smallFontSize, FontStyle.Regular, label103);
                setLabelFontSize(smallFontSize, FontStyle.Regular, label102);
                setLabelFontSize(smallFontSize, FontStyle.Regular, label41);
                setLabelFontSize(smallFontSize, FontStyle.Regular, label39);
                setLabelFontSize(smallFontSize, FontStyle.Regular, lblIPW1);
                setLabelFontSize(smallFontSize, FontStyle.Regular, lblIPW2);
                setLabelFontSize(smallFontSize, FontStyle.Regular, lblIPW3);
                setLabelFontSize(smallFontSize, FontStyle.Regular, lblIPW4);
                // The trim labels keep smallFontSize but are bold, unlike the status and RPM
                // labels around them.
                setLabelFontSize(smallFontSize, FontStyle.Bold, lblFuelTrim1);
                setLabelFontSize(smallFontSize, FontStyle.Bold, lblFuelTrim2);
                setLabelFontSize(smallFontSize, FontStyle.Bold, lblFuelTrim3);
                setLabelFontSize(smallFontSize, FontStyle.Bold, lblFuelTrim4);
                setLabelFontSize(smallFontSize, FontStyle.Bold, lblIgnTrim1);
                setLabelFontSize(smallFontSize, FontStyle.Bold, lblIgnTrim2);
                setLabelFontSize(smallFontSize, FontStyle.Bold, lblIgnTrim3);
                setLabelFontSize(smallFontSize, FontStyle.Bold, lblIgnTrim4);
                setLabelFontSize(smallFontSize, FontStyle.Regular, lblInjStatus1);
                setLabelFontSize(smallFontSize, FontStyle.Regular, lblInjStatus2);
                setLabelFontSize(smallFontSize, FontStyle.Regular, lblInjStatus3);
                setLabelFontSize(smallFontSize, FontStyle.Regular, lblInjStatus4);
                setLabelFontSize(smallFontSize, FontStyle.Regular, lblIngStatus1);
                setLabelFontSize(smallFontSize, FontStyle.Regular, lblIngStatus2);
                setLabelFontSize(smallFontSize, FontStyle.Regular, lblIngStatus3);
                setLabelFontSize(smallFontSize, FontStyle.Regular, lblIngStatus4);
                setLabelFontSize(smallFontSize, FontStyle.Regular, lblTractionStatus1);
                setLabelFontSize(smallFontSize, FontStyle.Regular, lblTractionStatus2);
                setLabelFontSize(smallFontSize, FontStyle.Regular, lblTractionStatus3);
                setLabelFontSize(smallFontSize, FontStyle.Regular, lblTractionStatus4);
                setLabelFontSize(smallFontSize, FontStyle.Regular, lblTractionRPM1);
                setLabelFontSize(smallFontSize, FontStyle.Regular, lblTractionRPM2);
                setLabelFontSize(smallFontSize, FontStyle.Regular, lblTractionRPM3);
                setLabelFontSize(smallFontSize, FontStyle.Regular, lblTractionRPM4);

                //Hardware and Software version
                setLabelFontSize(smallFontSize, FontStyle.Bold, label19);
                setLabelFontSize(smallFontSize, FontStyle.Regular, lblHW1);
                setLabelFontSize(smallFontSize, FontStyle.Bold, label118);
                setLabelFontSize(smallFontSize, FontStyle.Regular, lblSW1);
                setLabelFontSize(smallFontSize, FontStyle.Bold, label122);
                setLabelFontSize(smallFontSize, FontStyle.Regular, lblHW2);


                setLabelFontSize(smallFontSize, FontStyle.Bold, label135);
                setLabelFontSize(smallFontSize, FontStyle.Regular, lblSW2);

                // label121 and label11 are two points above smallFontSize; label123 is half again
                // as large, so 10 + 10 / 2 gives 15 with integer division.
                setLabelFontSize(smallFontSize + 2, FontStyle.Bold, label121);
                setLabelFontSize(smallFontSize + 2, FontStyle.Bold, label11);
                setLabelFontSize(smallFontSize + smallFontSize / 2, FontStyle.Regular, label123);
                setLabelFontSize(smallFontSize, FontStyle.Regular, label125);
                setLabelFontSize(smallFontSize, FontStyle.Regular, label126);
                setLabelFontSize(smallFontSize, FontStyle.Regular, label127);
                setLabelFontSize(smallFontSize, FontStyle.Regular, label128);
                setLabelFontSize(smallFontSize, FontStyle.Regular, label129);
                setLabelFontSize(smallFontSize, FontStyle.Regular, label130);
                setLabelFontSize(smallFontSize, FontStyle.Regular, label111);
                // label131 gets the largest fixed offset in this block, four points above
                // smallFontSize.
                setLabelFontSize(smallFontSize + 4, FontStyle.Regular, label131);
                setLabelFontSize(smallFontSize, FontStyle.Regular, label132);
                setLabelFontSize(smallFontSize, FontStyle.Regular, label133);
                setLabelFontSize(smallFontSize, FontStyle.Regular, label134);
                setLabelFontSize(smallFontSize, FontStyle.Regular, label116);

                // lblRPM and lblMapNumber use the same one-and-a-half scaling as label123, so a
                // smallFontSize of 13 gives them 13 + 6 = 19.
                setLabelFontSize(smallFontSize + smallFontSize / 2, FontStyle.Bold, lblRPM);
                setLabelFontSize(smallFontSize, FontStyle.Bold, lblTPS);
                setLabelFontSize(smallFontSize, FontStyle.Bold, lblInjectionCorrected);
                setLabelFontSize(smallFontSize, FontStyle.Bold, lblAirTemp);
                setLabelFontSize(smallFontSize, FontStyle.Bold, lblEngineTemp);
                setLabelFontSize(smallFontSize, FontStyle.Bold, lblIgnitionFinal);
                setLabelFontSize(smallFontSize, FontStyle.Bold, lblSecChipPresent);
                setLabelFontSize(smallFontSize, FontStyle.Bold, lblCrankSigType);
                setLabelFontSize(smallFontSize + smallFontSize / 2, FontStyle.Bold, lblMapNumber);
                setLabelFontSize(smallFontSize, FontStyle.Bold, lblNoiseCapture);
                setLabelFontSize(smallFontSize, FontStyle.Bold, lblStockFuelCut);
                setLabelFontSize(smallFontSize, FontStyle.Bold, lblStockIgnCut);
                setLabelFontSize(smallFontSize, FontStyle.Bold, lblTractionCounter);
                // The connection status box and the status bar are italic and two points above
                // smallFontSize.
                setLabelFontSize(smallFontSize + 2, FontStyle.Italic, txtConnectionStatus);
                setLabelFontSize(smallFontSize + 2, FontStyle.Italic, toolStatusBar);
                setLabelFontSize(smallFontSize, FontStyle.Regular, label21);
                setLabelFontSize(smallFontSize, FontStyle.Regular, label23);

                //used in idle
                setLabelFontSize(minFontSize, FontStyle.Regular, lblIdleBase);
                setLabelFontSize(minFontSize, FontStyle.Regular, lblIdleCrankingDelta1);
                setLabelFontSize(minFontSize, FontStyle.Regular, label117);
                setLabelFontSize(minFontSize, FontStyle.Regular, lblThrottleIdleIncrease);
                setLabelFontSize(minFontSize, FontStyle.Regular, lblLiftOffIdleIncrease);
                setLabelFontSize(minFontSize, FontStyle.Regular, lblIdleClkP);
                setLabelFontSize(minFontSize, FontStyle.Regular, label20);
                setLabelFontSize(minFontSize, FontStyle.Regular, label12);
                setLabelFontSize(minFontSize, FontStyle.Regular, label14);
                setLabelFontSize(minFontSize, FontStyle.Regular, label16);
                setLabelFontSize(minFontSize, FontStyle.Regular, label18);
                setLabelFontSize(minFontSize, FontStyle.Regular, label22);
                setLabelFontSize(minFontSize, FontStyle.Regular, lblLimiterRpm);
                // label6 and lblAccelEnrich receive smallFontSize here, but they are set again to
                // minFontSize further down, and that later call is the one that stays.
                setLabelFontSize(smallFontSize, FontStyle.Regular, label6);
                setLabelFontSize(smallFontSize, FontStyle.Regular, label8);
                setLabelFontSize(smallFontSize, FontStyle.Regular, lblBattDepInjector);
                setLabelFontSize(smallFontSize, FontStyle.Regular, lblAccelEnrich);
                
                setLabelFontSize(minFontSize, FontStyle.Regular, lblIdleControl1);
                setLabelFontSize(minFontSize, FontStyle.Regular, lblIdleControl2);
                setLabelFontSize(minFontSize, FontStyle.Regular, lblIdleControl3);
                setLabelFontSize(minFontSize, FontStyle.Regular, lblIdleControl4);
                setLabelFontSize(minFontSize, FontStyle.Regular, lblIdleControl5);
                setLabelFontSize(minFontSize, FontStyle.Regular, lblIdleControl6);
                setLabelFontSize(minFontSize, FontStyle.Regular, lblIdleControl7);
                setLabelFontSize(minFontSize, FontStyle.Regular, label119);
                setLabelFontSize(minFontSize, FontStyle.Regular, label120);
                setLabelFontSize(minFontSize, FontStyle.Regular, label136);
                setLabelFontSize(minFontSize, FontStyle.Regular, lblQSCutActive);
                // Text boxes only take a size and keep their current style.
                setTextBoxFontSize(smallFontSize, txtIdleControl1);
                setTextBoxFontSize(smallFontSize, txtIdleControl2);
                setTextBoxFontSize(smallFontSize, txtIdleControl3);
                setTextBoxFontSize(smallFontSize, txtIdleControl4);
                setTextBoxFontSize(smallFontSize, txtIdleControl5);
                setTextBoxFontSize(smallFontSize, txtIdleControl7);
                setTextBoxFontSize(smallFontSize, txtIdleControl8);
                setTextBoxFontSize(smallFontSize, txtIdleControl9);
                setTextBoxFontSize(smallFontSize, txtIdleControl10);

                setLabelFontSize(smallFontSize + 2, FontStyle.Regular, label110);
                // These calls repeat earlier ones. lblAccelEnrich and label6 drop from
                // smallFontSize to minFontSize here, while label18, label16 and label12 get the
                // same minFontSize again.
                setLabelFontSize(minFontSize, FontStyle.Regular, lblAccelEnrich);
                setLabelFontSize(minFontSize, FontStyle.Regular, label6);
                setLabelFontSize(minFontSize, FontStyle.Regular, label18);
                setLabelFontSize(minFontSize, FontStyle.Regular, label16);
                setLabelFontSize(minFontSize, FontStyle.Regular, label12);






                // Several of these boxes appear twice or were already sized above; applying the
                // same size again leaves the result unchanged.
                setTextBoxFontSize(smallFontSize, txtACIgnitionTrim1);
                setTextBoxFontSize(smallFontSize, txtAcIdleIncrease1);
                setTextBoxFontSize(smallFontSize, txtIdleClks1);
                setTextBoxFontSize(smallFontSize, txtIdleControl5);
                setTextBoxFontSize(smallFontSize, txtIdleControl4);
                setTextBoxFontSize(smallFontSize, txtThrottleIdleIncrease1);
                setTextBoxFontSize(smallFontSize, txtACIgnitionTrim1);
                setTextBoxFontSize(smallFontSize, txtIdleClks1);
                setTextBoxFontSize(smallFontSize, txtAcIdleIncrease1);
                setTextBoxFontSize(smallFontSize, txtVTECRPM1);
                setTextBoxFontSize(smallFontSize, txtLimiterRPM);







                setComboBoxFontSize(smallFontSize, cmbIdleBase);
                setComboBoxFontSize(smallFontSize, cmbIdleCrankingDelta);
                setComboBoxFontSize(smallFontSize, cmbIdleControl8);
				    setComboBoxFontSize(smallFontSize, cmbIdleControl7);
				    setComboBoxFontSize(smallFontSize, cmbLiftOffIdleIncrease);
				    setComboBoxFontSize(smallFontSize, cmbIdleClkp);
                setComboBoxFontSize(smallFontSize, cmbConfigMode);
                setComboBoxFontSize(smallFontSize, cmbACInjectionTrim1);
                // The port selector uses minFontSize, one point below the other combo boxes.
                setComboBoxFontSize(minFontSize, cmbPort); //COM PORT LABEL

                //DATAGRIDVIEW
                setRowHeightSize(rowSize, dgFuel11Grid);
                dgFuel11Grid.Font = new Font("Microsoft Sans Serif", minFontSize);

                setRowHeightSize(rowSize, dgIgnition1grid);
                dgIgnition1grid.Font = new Font("Microsoft Sans Serif", minFontSize);

                setRowHeightSize(rowSize, dgFuel2Grid);
                dgFuel2Grid.Font = new Font("Microsoft Sans Serif", minFontSize);

                setRowHeightSize(rowSize, dgIgnition2grid);
                dgIgnition2grid.Font = new Font("Microsoft Sans Serif", minFontSize);

                setRowHeightSize(rowSize, dgFuel3Grid);
                dgFuel3Grid.Font = new Font("Microsoft Sans Serif", minFontSize);


                setRowHeightSize(rowSize, dgIgnition3grid);
                dgIgnition3grid.Font = new Font("Microsoft Sans Serif", minFontSize);

                // The battery grid uses one point less than the other grids, so it needs a
                // minFontSize of at least 2 to build a valid Font.
                setRowHeightSize(rowSize, dgBattInjector);
                dgBattInjector.Font = new Font("Microsoft Sans Serif", minFontSize - 1);

                // The numeric up-down controls, including nmIdleControl6, share smallFontSize.
                setNumericUpDownFontSize(smallFontSize, txtSpMap1);
                setNumericUpDownFontSize(smallFontSize, txtSpMap2);
                setNumericUpDownFontSize(smallFontSize, txtSpMap3);
                setNumericUpDownFontSize(smallFontSize, txtSpMap4);
                setNumericUpDownFontSize(smallFontSize, nmIdleControl6);
                setNumericUpDownFontSize(smallFontSize, txtSpMap5);
                setNumericUpDownFontSize(smallFontSize, txtSpMap6);
                setNumericUpDownFontSize(smallFontSize, txtSpMap7);
                setNumericUpDownFontSize(smallFontSize, txtSpMap8);



                // Every check box in checkBoxCollection gets minFontSize + 1, the same value as
                // smallFontSize, applied as a new Font directly.
                foreach (CheckBox c in checkBoxCollection)
                {
                    c.Font = new Font("Microsoft Sans Serif", minFontSize + 1);
                }
                // Picks one of three Metro tile and tab sizes from minFontSize: below 8 is small,
                // 8 or 9 is medium, and 10 or more is tall. The branches together cover every
                // integer, so one of them always runs.
                if (minFontSize < 8)
                {
                    toolSend.TileTextFontSize = MetroTileTextSize.Small;
                    toolRecv.TileTextFontSize = MetroTileTextSize.Small;
                    toolBurn.TileTextFontSize = MetroTileTextSize.Small;
                    btnConnect.TileTextFontSize = MetroTileTextSize.Small;
                    btnLog.TileTextFontSize = MetroTileTextSize.Small;

                    metroTabControl1.FontSize = MetroTabControlSize.Small;
                }
                else
                {
                    // minFontSize is already at least 8 here, so only the upper bound decides; a
                    // value of 9 lands in this branch.
                    if (minFontSize < 10 && minFontSize >= 8)
                    {
                        toolSend.TileTextFontSize = MetroTileTextSize.Medium;
                        toolRecv.TileTextFontSize = MetroTileTextSize.Medium;
                        toolBurn.TileTextFontSize = MetroTileTextSize.Medium;
                        btnConnect.TileTextFontSize = MetroTileTextSize.Medium;
                        btnLog.TileTextFontSize = MetroTileTextSize.Medium;
                        metroTabControl1.FontSize = MetroTabControlSize.Medium;
                    }
                    else
                    {
                        // This is reached only when minFontSize is 10 or more, so the test always
                        // holds.
                        if (minFontSize >= 10)
                        {
                            toolSend.TileTextFontSize = MetroTileTextSize.Tall;
                            toolRecv.TileTextFontSize = MetroTileTextSize.Tall;
                            toolBurn.TileTextFontSize = MetroTileTextSize.Tall;
                            btnConnect.TileTextFontSize = MetroTileTextSize.Tall;
                            btnLog.TileTextFontSize = MetroTileTextSize.Tall;
                            metroTabControl1.FontSize = MetroTabControlSize.Tall;
                        }


                    }


                }
            }



        }

        /// <summary>
        /// When attached to a DataGridView's DataError event, an empty handler stops the grid's
        /// default error dialog and leaves e.ThrowException false, so bad cell values are silently
        /// ignored.
        /// </summary>
        private void dgFuel1Grid_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// Checks an edit in the battery injector grid before it commits. EditedFormattedValue is
        /// the text as typed and is parsed as a decimal using the current culture. Unparsable text
        /// sets the row's error text and cancels, which keeps the cell in edit mode. A number
        /// outside 0 to 20 inclusive cancels, shows a message and writes 0 into the selected cells,
        /// and a valid number clears the row error. Entering 25 takes the middle branch, while 0
        /// and 20 pass.
        /// </summary>
        private void dgBattInjector_CellValidating_1(object sender, DataGridViewCellValidatingEventArgs e)
        {
            decimal parsedValue;
            if (!decimal.TryParse(dgBattInjector.Rows[e.RowIndex].Cells[e.ColumnIndex].EditedFormattedValue.ToString(),
                out parsedValue))
            {
                dgBattInjector.Rows[e.RowIndex].ErrorText = "Value must be between 0 and +20";
                e.Cancel = true;
                return;
            }
            else if (parsedValue < 0 || parsedValue > 20)
            {
                // Row error text is not set on this branch, so any error text left by an earlier
                // failed parse stays until a valid value is entered.
                e.Cancel = true;
                SYVERIO.CalneDor.CustomMessageBox.showBox("Input should be between 0 to +20", "Error in input");
                // The reset covers all selected cells, not only the one being validated, so a
                // selection of several cells is zeroed as a whole.
                foreach (DataGridViewCell cell in dgBattInjector.SelectedCells)
                {
                    cell.Value = 0;
                }
            }
            else
            {
                dgBattInjector.Rows[e.RowIndex].ErrorText = "";

            }
        }
        /// <summary>
        /// Applies the same rules as the injector handler to dgBattIgnition. A parse failure sets
        /// the row error text and cancels, values outside 0 to 20 are rejected and the selected
        /// cells set to 0, and valid values clear the row error.
        /// </summary>
        private void dgBattIgnition_CellValidating_1(object sender, DataGridViewCellValidatingEventArgs e)
        {
            decimal parsedValue;
            if (!decimal.TryParse(dgBattIgnition.Rows[e.RowIndex].Cells[e.ColumnIndex].EditedFormattedValue.ToString(),
                out parsedValue))
            {
                dgBattIgnition.Rows[e.RowIndex].ErrorText = "Value must be between 0 and +20";
                e.Cancel = true;
                return;
            }
            else if (parsedValue < 0 || parsedValue > 20)
            {
                e.Cancel = true;
                SYVERIO.CalneDor.CustomMessageBox.showBox("Input should be between 0 to +20", "Error in input");
                foreach (DataGridViewCell cell in dgBattIgnition.SelectedCells)
                {
                    cell.Value = 0;
                }
            }
            else
            {
                dgBattIgnition.Rows[e.RowIndex].ErrorText = "";

            }
        }
        /// <summary>
        /// Owner-draws each entry of the config-mode combo box. Selected entries are painted gray
        /// with the form's ForeColor as text colour, and others are painted purple with white text.
        /// Both cases draw with the form's Font rather than the combo's own.
        /// </summary>
        private void cmbConfigMode_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Index is -1 when there is no item to draw, for example in an empty list, and
            // indexing Items with it would throw.
            if (e.Index < 0)
            {
                return;
            }
            // Draw the background of the item.
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                e.Graphics.FillRectangle(Brushes.Gray, e.Bounds);
                // This brush is created for each draw and disposed by using; the stock Brushes in
                // the other branch are shared objects and are not disposed.
                using (SolidBrush brush = new SolidBrush(this.ForeColor))
                    e.Graphics.DrawString(((ComboBox)sender).Items[e.Index].ToString(), this.Font, brush, e.Bounds);
            }
            else
            {
                e.Graphics.FillRectangle(Brushes.Purple, e.Bounds);
                e.Graphics.DrawString(((ComboBox)sender).Items[e.Index].ToString(), this.Font, Brushes.White, e.Bounds);
            }
        }


        private void button2_Click(object sender, EventArgs e)
        {
        }

        private void button3_Click(object sender, EventArgs e)
        {
        }

        private void metroProgressBar1_Click(object sender, EventArgs e)
        {
        }

        private void timer2_Tick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// XORs each input byte with the ASCII bytes of the key, repeating the key in a cycle. With
        /// a 3-character key, byte 4 uses key byte 1, because 4 % 3 is 1. Applying the same key
        /// twice restores the input, so this one method both transforms and restores data. The
        /// result is a new array of the same length, and data itself is not written to.
        /// </summary>
        public static byte[] Encode(byte[] data, string ke)
        {
            byte[] bytArry = data;
            // For an all-ASCII key the byte count equals ke.Length, which keeps i % ke.Length
            // inside encKey. An empty key makes the modulo divide by zero as soon as data has any
            // bytes.
            byte[] encKey = System.Text.Encoding.ASCII.GetBytes(ke);
            byte[] bytReturn = new byte[bytArry.Length];
            StringBuilder sbReturn = new System.Text.StringBuilder();


            for (int i = 0; i < bytArry.Length; i++)
            {
                bytReturn[i] = (byte)(bytArry[i] ^ encKey[i % ke.Length]);
            }

            return bytReturn;


        }


        private void metroTile4_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Starts the boot loader recovery path. It loads and splits a .frm file the same way
        /// StartBootLoader does, but does not disconnect first and does not run fileValidation. It
        /// sets processerSelector2 and calls BootLoaderConnectForRecovery. Any failure in the
        /// block, including a missing second part or no selected port, is logged and reported on
        /// the status bar.
        /// </summary>
        private void label117_Click(object sender, EventArgs e)
        {

            try
            {
                progressProc1.Visible = true;
                progressProc2.Visible = true;
                Serial.fileIndex = 0;
                ECUManager.enableRealTime = false;
                // Clearing the list first ensures that the two parts added below are its only
                // entries, at index 0 and 1.
                FileDataForProcOne.Clear();
                IntilizeFirmwareLabels();
                CustomMessageBox.showBox("Please select .frm file", "Select file");
                DialogResult result = openFileDialog2.ShowDialog();
                if (result == DialogResult.OK)
                {
                    string file = openFileDialog2.FileName;
                    // Only the file extension is checked, case-sensitively and after trimming, so
                    // a name ending in .FRM is rejected.
                    if (openFileDialog2.FileName.Trim().EndsWith(".frm"))
                    {
                        bootLoaderFileData = File.ReadAllBytes(file);
                        // The file bytes are XORed with encryptionKey and the result is read as
                        // ASCII, so any byte above 127 becomes '?' in that string.
                        encryptedFileData = Encode(bootLoaderFileData, encryptionKey);
                        string s = System.Text.Encoding.ASCII.GetString(encryptedFileData);
                        // Splits at every occurrence of the marker line, and only the first two
                        // pieces are used. If the marker is absent the array has one element,
                        // fileDat[1] throws, and the catch below handles it.
                        string[] fileDat = System.Text.RegularExpressions.Regex.Split(s, @"S9030000FC\r\n");
                        StringBuilder sb1 = new StringBuilder();
                        // Regex.Split drops the marker, so it is appended back to the first part;
                        // the second part is kept as found.
                        sb1.Append(fileDat[0]).Append("S9030000FC\r\n");
                        fileDat[0] = sb1.ToString();
                        // Index 0 holds the first part ending with the marker, and index 1 holds
                        // everything after it up to any second marker.
                        FileDataForProcOne.Add(System.Text.Encoding.ASCII.GetBytes(fileDat[0].ToString()));
                        FileDataForProcOne.Add(System.Text.Encoding.ASCII.GetBytes(fileDat[1].ToString()));
                        ECUManager.enableRealTime = false;
                        processerSelector2 = true;
                        progressProc1.Visible = true;
                        progressProc2.Visible = true;
                        setMetroProgressBar(0, MetroColorStyle.Yellow, progressProc1);
                        setMetroProgressBar(0, MetroColorStyle.Yellow, progressProc2);

                        // SelectedItem is null when no port is chosen; the ToString call then
                        // throws and the catch reports it.
                        ECUManager.Instance.BootLoaderConnectForRecovery(cmbPort.SelectedItem.ToString());

                    }
                    else
                    {
                        CustomMessageBox.showBox("Please select .frm file", "You are selected wrong file");
                    }


                }
            }

            catch (Exception ex)
            {
                // Logging is guarded by IsErrorEnabled, but the status bar message is shown
                // whether or not logging is on.
                if (logger.IsErrorEnabled)
                {
                    logger.Error("Error in sending data", ex);
                }
                setStatusBarMsg("Error enabling in boot loader mode", true);
            }

        }

        /// <summary>
        /// Runs StartBootLoader only when the firmware warning dialog returns true; otherwise it
        /// only shows a notice.
        /// </summary>
        private void metroTile3_Click(object sender, EventArgs e)
        {
            if (FirmwareWarning.showBox())
            {
                StartBootLoader();
            }
            else
            {
                CustomMessageBox.showBox("Collect info about Firmware upgrade then start the process.", "Firmware upgrade not started");
            }
        }
        /// <summary>
        /// The normal firmware update path. It disconnects the current session and loads and splits
        /// the .frm file into the two-part FileDataForProcOne list. It calls BootLoaderConnect only
        /// if fileValidation finds the expected ID block in both parts. Any exception, such as a
        /// file without the marker or an empty part, is logged and also reported to the user as an
        /// incompatible version.
        /// </summary>
        private void StartBootLoader()
        {
            try
            {
                progressProc1.Visible = true;
                progressProc2.Visible = true;
                Serial.fileIndex = 0;
                ECUManager.enableRealTime = false;
                // DisconnectFunction runs before the file dialog opens, so it has already run even
                // if the dialog is cancelled or the file is rejected.
                DisconnectFunction();
                FileDataForProcOne.Clear();
                CustomMessageBox.showBox("Please select .frm file", "Select file");
                DialogResult result = openFileDialog2.ShowDialog();
                if (result == DialogResult.OK)
                {
                    string file = openFileDialog2.FileName;
                    if (openFileDialog2.FileName.Trim().EndsWith(".frm"))
                    {
                        bootLoaderFileData = File.ReadAllBytes(file);
                        encryptedFileData = Encode(bootLoaderFileData, encryptionKey);
                        string s = System.Text.Encoding.ASCII.GetString(encryptedFileData);
                        string[] fileDat = System.Text.RegularExpressions.Regex.Split(s, @"S9030000FC\r\n");
                        StringBuilder sb1 = new StringBuilder();
                        sb1.Append(fileDat[0]).Append("S9030000FC\r\n");
                        fileDat[0] = sb1.ToString();
                        FileDataForProcOne.Add(System.Text.Encoding.ASCII.GetBytes(fileDat[0].ToString()));
                        FileDataForProcOne.Add(System.Text.Encoding.ASCII.GetBytes(fileDat[1].ToString()));
                        // Validation reads both entries added just above, so the list must hold
                        // the first part at index 0 and the second at index 1.
                        if (fileValidation(FileDataForProcOne))
                        {
                            setRichTextBoxFontColorValue(10, Color.White, richTextBox1);
                            // This path sets processerSelector, while the recovery path sets
                            // processerSelector2.
                            processerSelector = true;
                            IntilizeFirmwareLabels();
                            setMetroProgressBar(0, MetroColorStyle.Yellow, progressProc1);
                            setMetroProgressBar(0, MetroColorStyle.Yellow, progressProc2);
                            // Uses the same port lookup as the recovery path; a null selection
                            // throws and is caught below.
                            ECUManager.Instance.BootLoaderConnect(cmbPort.SelectedItem.ToString());

                        }
                        else
                        {
                            CustomMessageBox.showBox("Check for correct upgrade version", "Version not compatible");
                        }
                    }
                    else
                    {
                        CustomMessageBox.showBox("Please select .frm file", "You are selected wrong file");
                    }

                }
            }
            catch (Exception ex)
            {
                if (logger.IsErrorEnabled)
                {
                    logger.Error("Error in sending data", ex);
                }
                setStatusBarMsg("Error enabling in boot loader mode", true);
                CustomMessageBox.showBox("Check for correct upgrade version", "Version Not Compatible");
            }
        }
        /// <summary>
        /// Checks that each of the two file parts contains at least one 32-byte block equal to
        /// firmwareVersionList, compared as same-length lists of the same byte values. Only the
        /// first 20480 bytes of each part are scanned, cut at offsets 0, 32, 64 and so on. An ID
        /// block at an unaligned offset or beyond byte 20480 is therefore not found. A 50000-byte
        /// part is scanned as 640 blocks of 32.
        /// </summary>
        public bool fileValidation(List<byte[]> fileData)


        {

            int main = 0, sub = 0;
            bool idsMatch = false;
            List<byte> list = fileData[0].ToList();
            // SplitIntoChunks returns an empty list for an empty part, and result[0] then throws
            // ArgumentOutOfRangeException instead of the method returning false.
            List<List<byte>> result = SplitIntoChunks(list, 20480);
            // Because 20480 is a multiple of 32, a block shorter than 32 only appears when the
            // part itself is shorter than 20480 bytes and its length is not a multiple of 32.
            List<List<byte>> bootFinalArray = SplitIntoChunks(result[0], 32);
            foreach (List<byte> idList in bootFinalArray)
            {

                idsMatch = DoIdsMatchThoseFromXml(idList, firmwareVersionList);
                // Counts matching blocks, though only whether the count reaches 1 affects the
                // result.
                if (idsMatch)
                {
                    main = main + 1;
                    idsMatch = false;
                }

            }

            // The second part is checked the same way, reusing the same locals.
            list = fileData[1].ToList();
            result = SplitIntoChunks(list, 20480);
            bootFinalArray = SplitIntoChunks(result[0], 32);
            idsMatch = false;
            foreach (List<byte> idList in bootFinalArray)
            {

                idsMatch = DoIdsMatchThoseFromXml(idList, firmwareVersionList);
                if (idsMatch)
                {
                    sub = sub + 1;
                    idsMatch = false;
                }

            }
            // Both parts need a match, so a file whose second part lacks the ID block fails even
            // when the first part has it.
            if (main >= 1 && sub >= 1)
            {
                return true;
            }
            else
            {
                return false;
            }



        }
        /// <summary>
        /// Compares two byte lists as equal-length collections holding the same values, ignoring
        /// order. Counts are compared but not how often each value occurs, so [1, 2, 2] and [1, 1,
        /// 2] match, as do [3, 4] and [4, 3]. Each Contains is a linear scan, so one 32-byte block
        /// costs up to about 2 × 32 × 32 comparisons.
        /// </summary>
        public bool DoIdsMatchThoseFromXml(List<byte> Ids, List<byte> XmlIds)
        {
            return Ids.Count == XmlIds.Count && Ids.All(XmlIds.Contains) && XmlIds.All(Ids.Contains);
        }
        /// <summary>
        /// Cuts the list into consecutive chunks of chunkSize elements, with a shorter final chunk
        /// when needed. For 70 items and size 32 it returns chunks of 32, 32 and 6, and an empty
        /// list gives an empty result. GetRange returns new lists, so later changes to the source
        /// list do not alter the chunks.
        /// </summary>
        public static List<List<T>> SplitIntoChunks<T>(List<T> list, int chunkSize)
        {
            if (chunkSize <= 0)
            {
                throw new ArgumentException("chunkSize must be greater than 0.");
            }

            List<List<T>> result = new List<List<T>>();
            for (int i = 0; i < list.Count; i += chunkSize)
            {
                // Takes just the remaining count when fewer than chunkSize items are left, so
                // GetRange never reads past the end.
                var chunkSizeToUse = (list.Count - i > chunkSize) ? chunkSize : (list.Count - i);
                result.Add(list.GetRange(i, chunkSizeToUse));
            }
            return result;
        }

        private void dgFuel11Grid_MouseDown(object sender, MouseEventArgs e)
        {
        }

        private void lblRPM_Click(object sender, EventArgs e)
        {

        }

        private void label123_Click(object sender, EventArgs e)
        {

        }

        private void dgIgnition1grid_MouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Paints the tab that is selected at the moment this event fires red.
        /// </summary>
        private void metroTabControl1_TabIndexChanged(object sender, EventArgs e)
        {
            metroTabControl1.SelectedTab.BackColor = Color.Red;
        }

        private void dgFuel2Grid_MouseDown(object sender, MouseEventArgs e)
        {
        }

        private void dgIgnition2grid_MouseDown(object sender, MouseEventArgs e)
        {
        }

        private void dgFuel3Grid_MouseDown(object sender, MouseEventArgs e)
        {
        }

        private void dgIgnition3grid_MouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Opens the auto calibration dialog only once a map is loaded. It first runs the send
        /// handler with a null sender, then stores cmbConfigMode.SelectedIndex in
        /// TpsSetting.ChannelInputLoadSelector before the modal dialog is created. SelectedIndex is
        /// -1 when nothing is selected.
        /// </summary>
        private void metroTile1_Click(object sender, EventArgs e)
        {
            if (isMapLoaded)
            {
                toolSend_Click(null, new EventArgs());
                TpsSetting.ChannelInputLoadSelector = cmbConfigMode.SelectedIndex;
                AutoCalibrationSetting auto = new AutoCalibrationSetting();
                auto.ShowDialog();
            }
            else
            {
                MessageBox.Show("Please LOAD the map or READ from ECU");
            }
        }
        /// <summary>
        /// Highlights the active map's fuel and ignition grids and the map label: map 1 in gold and
        /// map 2 in turquoise, each with black text. The other map's grids go back to the theme
        /// colours. The choice uses data.MapNumber, not the label text. Any other value leaves all
        /// colours unchanged, and the third map's grids are not touched here.
        /// </summary>
        private void lblMapNumber_TextChanged(object sender, EventArgs e)
        {
            if (data.MapNumber == 1)
            {
                setGridColorValue(Color.Gold, Color.Black, dgFuel11Grid);
                setGridColorValue(Color.Gold, Color.Black, dgIgnition1grid);
                setLabelBackForeColor(Color.Gold, Color.Black, lblMapNumber);
                setGridColorValue(themeBackColor, themeForeColor, dgFuel2Grid);
                setGridColorValue(themeBackColor, themeForeColor, dgIgnition2grid);
            }
            else

                if (data.MapNumber == 2)
            {
                setGridColorValue(Color.Turquoise, Color.Black, dgFuel2Grid);
                setGridColorValue(Color.Turquoise, Color.Black, dgIgnition2grid);
                setLabelBackForeColor(Color.Turquoise, Color.Black, lblMapNumber);
                setGridColorValue(themeBackColor, themeForeColor, dgFuel11Grid);
                setGridColorValue(themeBackColor, themeForeColor, dgIgnition1grid);
            }

        }

        /// <summary>
        /// Shows a message box each time the grid raises MultiSelectChanged.
        /// </summary>
        private void dgFuel11Grid_MultiSelectChanged(object sender, EventArgs e)
        {
            MessageBox.Show("Selection Changed");
        }

        private void dgFuel11Grid_SelectionChanged(object sender, EventArgs e)
        {

        }


        private void cmbIdleBase_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void cmbIdleCrankingDelta_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void cmbLiftOffIdleIncrease_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void cmbACInjectionTrim1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void cmbIdleClkp_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Counts cell value changes in the first fuel grid. CellValueChanged is raised for values
        /// set in code as well as by the user, so loading values into the grid also adds to the
        /// count.
        /// </summary>
        private void dgFuel11Grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            cellValueChangeCount++;
        }


    }
}

/*
 * Handles the main form's tool and playback controls: copying and pasting between tuning grids
 * through the clipboard, hotkey edits of selected grid cells, switching between real-time reading
 * and edit mode, showing or hiding graph curves, and a record and play clock. The static isFuelTab
 * flag is set by doGridCopy and read by doGridPaste, so a copy taken from a fuel grid cannot be
 * pasted into an ignition grid. Recording and playback share the ms, ss and mm counters, their
 * saved copies MS, SS and MM, and the blnRecord, blnPlay, blnPlayStored and blnReal flags. The
 * button handlers set these, and timer1_Tick reads them. Stored runs are loaded from text into the
 * GatRealData queue by btnNext_Click, and setDialValue moves gauge updates onto the UI thread.
 */
using SYVERIO.CalneDor;
using System;
using System.Windows.Forms;
using MetroFramework;
using MetroFramework.Controls;
using ZedGraph;
using System.Drawing;
using Dx.SDK;
using log4net;
using log4net.Config;
using System.IO;



namespace CalneDor
{
    public partial class MainForm : Form
    {


        /// <summary>
        /// Pastes tab-separated clipboard text into the grid, starting at its current cell. Each
        /// '\n' line fills one row, and each tab-separated piece fills the next column. Example:
        /// "1\t2\n3\t4" pasted at column 2, row 5 sets (2,5)=1, (3,5)=2, (2,6)=3 and (3,6)=4. Grids
        /// other than the three fuel and three ignition grids are left untouched.
        /// </summary>
        private static void doGridPaste(DataGridView grid)
        {
            // A fuel grid accepts a paste whatever was copied last. Names are matched exactly
            // here, case included.
            if (grid.Name == "dgFuel11Grid" || grid.Name == "dgFuel2Grid" || grid.Name == "dgFuel3Grid") // For Fuel
            {
                string[] lines = Clipboard.GetText().Split('\n');
                int row = grid.CurrentCell.RowIndex;
                int colStart = grid.CurrentCell.ColumnIndex;
                foreach (string line in lines)
                {
                    // Pasting stops at the first empty line or once the rows run past the grid's
                    // last row. A trailing newline on the clipboard text therefore ends the loop,
                    // and extra lines are dropped instead of adding rows.
                    if (row < grid.RowCount && line.Length > 0)
                    {
                        string[]
                            cells = line.Split('\t');
                        for (int i = 0; i < cells.GetLength(0); ++i)
                        {
                            // Pieces beyond the last column are dropped for this line, and the
                            // next line starts again at colStart.
                            if (colStart + i < grid.ColumnCount)
                            {

                                // Each piece is converted to the target cell's ValueType. Text
                                // that cannot convert throws, and cells already written by this
                                // paste keep their new values.
                                grid[colStart + i, row].Value = Convert.ChangeType(cells[i], grid[colStart + i, row].ValueType);
                            }
                            else
                            {
                                break;
                            }
                        }
                        row++;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            else if (grid.Name == "dgIgnition1grid" || grid.Name == "dgIgnition2grid" || grid.Name == "dgIgnition3grid")// for Ignition
            {
                // A paste into an ignition grid goes ahead only while isFuelTab is false, so
                // values copied from a fuel grid by doGridCopy never land in an ignition table.
                if (!isFuelTab)
                {
                    string[] lines = Clipboard.GetText().Split('\n');
                    int row = grid.CurrentCell.RowIndex;
                    int colStart = grid.CurrentCell.ColumnIndex;
                    foreach (string line in lines)
                    {
                        if (row < grid.RowCount && line.Length > 0)
                        {
                            string[] cells = line.Split('\t');
                            for (int i = 0; i < cells.GetLength(0); ++i)
                            {
                                if (colStart + i < grid.ColumnCount)
                                {
                                    grid[colStart + i, row].Value = Convert.ChangeType(cells[i], grid[colStart + i, row].ValueType);
                                }
                                else
                                {
                                    break;
                                }
                            }
                            row++;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Copies the grid's selected cells to the clipboard and records in the static isFuelTab
        /// whether they came from a fuel grid or an ignition grid, for doGridPaste to check. A copy
        /// from any other grid leaves the flag as it was.
        /// </summary>
        private static void doGridCopy(KeyEventArgs e, DataGridView grid)
        {
            Clipboard.SetDataObject(grid.GetClipboardContent());
            // Marks the key event handled so the key press is not processed further. The menu
            // handlers pass a fresh KeyEventArgs only to fill this parameter.
            e.Handled = true;
            if (grid.Name == "dgFuel11Grid" || grid.Name == "dgFuel2Grid" || grid.Name == "dgFuel3Grid")
            {
                isFuelTab = true;

            }
            else if (grid.Name == "dgIgnition1grid" || grid.Name == "dgIgnition2grid" || grid.Name == "dgIgnition3grid")
            {
                isFuelTab = false;
            }
        }
        /// <summary>
        /// Applies a hotkey edit to each selected cell whose value parses as a decimal. It uses the
        /// step sizes held in the hotkey fields and the maximum and minimum that UIUtility returns
        /// for this grid's name. Cells that do not parse keep their value.
        /// </summary>
        private void setDataGridHotKeyUpdate(DataGridView grid, HotKeyType keyType)
        {
            // isAllTemplates is passed through to UIUtility's step methods. It is false for the
            // three fuel grids and the two battery correction grids, and true for every other
            // grid.
            Boolean isAllTemplates = true;

            if (grid != null)
            {
                // Names are lower-cased and trimmed, so this match ignores case, unlike the exact
                // matches in doGridPaste and doGridCopy.
                if (grid.Name.ToLower().Trim().Equals("dgfuel11grid") || grid.Name.ToLower().Trim().Equals("dgfuel2grid") || grid.Name.ToLower().Trim().Equals("dgfuel3grid") || grid.Name.ToLower().Trim().Equals("dgbattinjector") || grid.Name.ToLower().Trim().Equals("dgbattignition"))
                {
                    isAllTemplates = false;
                }


                // With no cells selected, nothing changes.
                if (grid.SelectedCells.Count > 0)
                {
                    DataGridViewSelectedCellCollection dgvCells = grid.SelectedCells;
                    switch (keyType)
                    {
                        case HotKeyType.IncreasePercent:
                            foreach (DataGridViewCell dgvCell in dgvCells)
                            {
                                decimal cellValue;
                                // The parsed value is the input to the step. The result, bounded
                                // by the grid's maximum and minimum, replaces the cell's value.
                                if (decimal.TryParse(dgvCell.Value.ToString(), out cellValue))
                                    dgvCell.Value = UIUtility.GetInstance().incPercent(cellValue, this.hotkeyIncreaseDecreasePercent, isAllTemplates, UIUtility.GetInstance().getMaxValueForGrid(grid.Name), UIUtility.GetInstance().getMinValueForGrid(grid.Name));
                            }
                            break;
                        case HotKeyType.DecreasePercent:
                            foreach (DataGridViewCell dgvCell in dgvCells)
                            {
                                decimal cellValue;
                                if (decimal.TryParse(dgvCell.Value.ToString(), out cellValue))
                                    dgvCell.Value = UIUtility.GetInstance().decPercent(cellValue, this.hotkeyIncreaseDecreasePercent, isAllTemplates, UIUtility.GetInstance().getMaxValueForGrid(grid.Name), UIUtility.GetInstance().getMinValueForGrid(grid.Name));
                            }
                            break;
                        case HotKeyType.IncreaseValue:
                            foreach (DataGridViewCell dgvCell in dgvCells)
                            {
                                decimal cellValue;
                                if (decimal.TryParse(dgvCell.Value.ToString(), out cellValue))
                                    dgvCell.Value = UIUtility.GetInstance().incVal(cellValue, this.hotkeyIncreaseDecreaseValue, isAllTemplates, UIUtility.GetInstance().getMaxValueForGrid(grid.Name), UIUtility.GetInstance().getMinValueForGrid(grid.Name));
                            }
                            break;
                        case HotKeyType.DecreaseValue:
                            foreach (DataGridViewCell dgvCell in dgvCells)
                            {
                                decimal cellValue;
                                if (decimal.TryParse(dgvCell.Value.ToString(), out cellValue))
                                    dgvCell.Value = UIUtility.GetInstance().decVal(cellValue, this.hotkeyIncreaseDecreaseValue, isAllTemplates, UIUtility.GetInstance().getMaxValueForGrid(grid.Name), UIUtility.GetInstance().getMinValueForGrid(grid.Name));
                            }
                            break;
                        // For SetValue the parsed number is not used. The parse only picks which
                        // cells receive hotkeySetValue, so every numeric cell is overwritten and
                        // text cells are skipped.
                        case HotKeyType.SetValue:
                            foreach (DataGridViewCell dgvCell in dgvCells)
                            {
                                decimal cellValue;
                                if (decimal.TryParse(dgvCell.Value.ToString(), out cellValue))
                                    dgvCell.Value = UIUtility.GetInstance().setVal(this.hotkeySetValue, isAllTemplates, UIUtility.GetInstance().getMaxValueForGrid(grid.Name), UIUtility.GetInstance().getMinValueForGrid(grid.Name));
                            }
                            break;
                        // Any other key type leaves the selection untouched.
                        default:
                            break;

                    }




                }
            }
        }

        private void helpToolStripMenuItem1_Click_1(object sender, EventArgs e)
        {
            HelpForm helpFrm = new HelpForm();
            helpFrm.ShowDialog();
        }

        /// <summary>
        /// The settings dialog is modal, so the lines after it run only once it closes. The
        /// enableToolTip setting is read again then, so a change takes effect at once on both
        /// tooltips.
        /// </summary>
        private void applicationSettingsToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            SYVERIO.CalneDor.Settings globalSettings = new SYVERIO.CalneDor.Settings();
            globalSettings.ShowDialog();
            toolTipCalibData.Active = SYVERIO.CalneDor.Properties.Settings.Default.enableToolTip;
            toolTipRealTimeData.Active = SYVERIO.CalneDor.Properties.Settings.Default.enableToolTip;
        }

   
        /// <summary>
        /// Toggles real-time reading from the toolbar. With the ECU connected, it starts or stops
        /// the read thread depending on isRealtimeRunning, which neither branch changes directly.
        /// Without a connection it only logs an error.
        /// </summary>
        private void toolstripRealtime_ButtonClick_1(object sender, EventArgs e)
        {
            if (ecuConnected)
            {
                if (!isRealtimeRunning)
                {
                    // The buttons are locked before the thread starts, so send, receive, burn and
                    // firmware upgrade cannot be used while real-time data is being read.
                    setRealTimeButtonStatus(true);
                    startRealTimeReadThread();
                }
                else
                {
                    setRealTimeButtonStatus(false);
                    stopRealTimeReadThread();
                }
            }
            else
            {
                if (logger.IsErrorEnabled)
                {
                    logger.Error("ecu not connected!!");
                }
            }
        }

        /// <summary>
        /// Passing true disables the send, receive, burn and firmware upgrade buttons. Passing
        /// false enables all four again.
        /// </summary>
        private void setRealTimeButtonStatus(bool realTimeRunning)
        {
            if (realTimeRunning)
            {
                toolSend.Enabled = false;
                btnFirmwareUpgrade.Enabled = false;
                toolRecv.Enabled = false;
                toolBurn.Enabled = false;
            }
            else
            {
                toolSend.Enabled = true;
                btnFirmwareUpgrade.Enabled = true;
                toolRecv.Enabled = true;
                toolBurn.Enabled = true;
            }
        }


        /// <summary>
        /// Does the same toggle as the toolbar button, but also relabels this button with the mode
        /// a click will switch to. A missing connection or any exception is reported in the status
        /// bar.
        /// </summary>
        private void btnRealTimeMode_Click(object sender, EventArgs e)
        {
            try
            {

                if (ecuConnected)
                {
                    if (!isRealtimeRunning)
                    {
                        setRealTimeButtonStatus(true);
                        startRealTimeReadThread();
                        // The '&' sets the access key, so Alt+E switches back to edit mode here
                        // and Alt+T starts real-time mode in the other label.
                        btnRealTimeMode.Text = "&Edit Mode";
                    }
                    else
                    {
                        setRealTimeButtonStatus(false);
                        stopRealTimeReadThread();
                        btnRealTimeMode.Text = "Real-&Time Mode";
                    }
                }
                else
                {
                    // Without a connection the label is reset to the real-time text, so the button
                    // never shows edit mode while nothing is connected.
                    btnRealTimeMode.Text = "Real-&Time Mode";
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error("ecu not connected!!");
                    }
                    setStatusBarMsg("ECU Not connected", true);
                }

            }
            catch (Exception ex)
            {
                // An exception from starting or stopping the thread arrives after
                // setRealTimeButtonStatus has already run. The toolbar locks then match the
                // attempted mode, while the button text stays as it was.
                if (logger.IsErrorEnabled)
                {
                    logger.Error("Error starting realtime", ex);
                }
                setStatusBarMsg("Error starting Realtime", true);
            }
        }

        /// <summary>
        /// Starts a new recording. It zeroes the counters, clears storeRealData and sets blnRecord,
        /// so each timer1 tick counts the elapsed time up from 0 : 0 : 00.
        /// </summary>
        private void btnRecord_Click(object sender, EventArgs e)
        {
            ms = 0;
            ss = 0;
            mm = 0;
            storeRealData.Clear();
            timer1.Enabled = true;
            label4.Text = "Record Time";
            blnReal = false;
            blnRecord = true;
            blnPlay = false;
            blnPlayStored = false;
            // Enabling Play lets the run being timed be played back.
            btnPlay.Enabled = true;

        }

        /// <summary>
        /// Starts playback. timer1_Tick then counts ms, ss and mm down from wherever recording left
        /// them until all reach zero. Record stays disabled until the countdown ends and enables it
        /// again.
        /// </summary>
        private void btnPlay_Click(object sender, EventArgs e)
        {
            timer1.Enabled = true;
            blnRecord = false;
            blnReal = false;
            blnPlay = true;
            blnPlayStored = false;
            txtRecord.BackColor = Color.Green;
            label4.Text = "Playing Time";
            btnRecord.Enabled = false;
            btnStop.Enabled = true;
        }

        /// <summary>
        /// Ends recording or playback by clearing blnRecord, blnPlay and blnPlayStored and setting
        /// blnReal. timer1 keeps running, but with those flags clear its ticks change nothing. The
        /// counters keep their current values, so a later Play counts down from there.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            blnRecord = false;
            blnPlay = false;
            btnPlay.Enabled = false;
            blnPlayStored = false;
            blnReal = true;
            btnPlay.Enabled = true;
        }

        private void btnPrev_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Shows or hides the RPM curve, CurveList[0], to match the check box. These handlers
        /// depend on a fixed curve order: RPM, MAP, TPS, air temp, engine temp, ignition final,
        /// injection corrected, then O2 at index 7.
        /// </summary>
        private void chkRPM_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            LineItem rpm = zedGraphControl1.GraphPane.CurveList[0] as LineItem;
            if (cb.Checked == true)
            {
                rpm.IsVisible = true;
            }
            else
            {
                rpm.IsVisible = false;
            }
        }

        private void chkMap_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            // The MAP curve is at index 1 of the curve list.
            LineItem map = zedGraphControl1.GraphPane.CurveList[1] as LineItem;
            if (cb.Checked == true)
            {
                map.IsVisible = true;
            }
            else
            {
                map.IsVisible = false;
            }
        }

        private void chkTPS_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            // The TPS curve is at index 2.
            LineItem tps = zedGraphControl1.GraphPane.CurveList[2] as LineItem;
            if (cb.Checked == true)
            {
                tps.IsVisible = true;
            }
            else
            {
                tps.IsVisible = false;
            }
        }

        private void chkAirTemp_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            // The air temperature curve is at index 3.
            LineItem atemp = zedGraphControl1.GraphPane.CurveList[3] as LineItem;
            if (cb.Checked == true)
            {
                atemp.IsVisible = true;
            }
            else
            {
                atemp.IsVisible = false;
            }
        }

        private void chkEngTemp_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            // The engine temperature curve is at index 4.
            LineItem etemp = zedGraphControl1.GraphPane.CurveList[4] as LineItem;
            if (cb.Checked == true)
            {
                etemp.IsVisible = true;
            }
            else
            {
                etemp.IsVisible = false;
            }
        }

        private void chkIgnFinal_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            // The final ignition curve is at index 5.
            LineItem ign = zedGraphControl1.GraphPane.CurveList[5] as LineItem;
            if (cb.Checked == true)
            {
                ign.IsVisible = true;
            }
            else
            {
                ign.IsVisible = false;
            }
        }

        private void chkInjCorrected_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            // The corrected injection curve is at index 6.
            LineItem inj = zedGraphControl1.GraphPane.CurveList[6] as LineItem;
            if (cb.Checked == true)
            {
                inj.IsVisible = true;
            }
            else
            {
                inj.IsVisible = false;
            }
        }

        /// <summary>
        /// Sets a gauge value from any thread. Off the UI thread, the method re-invokes itself
        /// through the gauge's Invoke, which blocks until the UI thread has run the call, so Value
        /// is written only on the UI thread.
        /// </summary>
        private void setDialValue(float value, CalneDor.Controls.AGauge gauge)
        {
            if (gauge.InvokeRequired)
            {
                gauge.Invoke(new setDialValueDelegate(setDialValue), new Object[] { value, gauge });
            }
            else
            {
                gauge.Value = value;
            }
        }

        /// <summary>
        /// Does the same marshalling for the other gauge type, using a delegate type that matches
        /// this overload's signature.
        /// </summary>
        private void setDialValue(float value, AquaControls.AquaGauge gauge)
        {
            if (gauge.InvokeRequired)
            {
                gauge.Invoke(new setADialValueDelegate(setDialValue), new Object[] { value, gauge });
            }
            else
            {
                gauge.Value = value;
            }
        }

        private void gaugeMap_ValueInRangeChanged(object sender, CalneDor.Controls.AGauge.ValueInRangeChangedEventArgs e)
        {

        }

        private void openFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        private void tabDials_Click(object sender, EventArgs e)
        {

        }

        private void realtimeSettingsToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            // The dialog is shown modally, and nothing on this form is refreshed after it closes.
            SYVERIO.CalneDor.RealtimeDataConfiguration realtimeDataConfig = new SYVERIO.CalneDor.RealtimeDataConfiguration();
            realtimeDataConfig.ShowDialog();
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {

        }

        private void graphSettingsToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            // The graph settings dialog is shown modally, and the graph is not redrawn here
            // afterwards.
            SYVERIO.CalneDor.GraphFunctionSettings settings = new SYVERIO.CalneDor.GraphFunctionSettings();
            settings.ShowDialog();
        }



        /// <summary>
        /// The clicked item's Owner is the context menu, and its SourceControl is the grid the menu
        /// was opened on, so one menu can serve several grids. The cast throws if the menu was
        /// opened on anything other than a DataGridView.
        /// </summary>
        private void copyToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            DataGridView grid = (DataGridView)((ContextMenuStrip)((ToolStripDropDownItem)sender).Owner).SourceControl;
            // A synthetic Ctrl+C event fills doGridCopy's parameter, so setting Handled on it has
            // no further effect.
            doGridCopy(new KeyEventArgs(Keys.Control | Keys.C), grid);

        }

        /// <summary>
        /// Pastes into whichever grid opened this context menu. doGridPaste decides whether and
        /// where the data lands.
        /// </summary>
        private void pasteToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            DataGridView grid = (DataGridView)((ContextMenuStrip)((ToolStripDropDownItem)sender).Owner).SourceControl;
            doGridPaste(grid);
        }

        /// <summary>
        /// Does the same copy as copyToolStripMenuItem1_Click, wired to a second context menu item.
        /// </summary>
        private void copytoolStripMenuItem_Click(object sender, EventArgs e)
        {
            DataGridView grid = (DataGridView)((ContextMenuStrip)((ToolStripDropDownItem)sender).Owner).SourceControl;
            doGridCopy(new KeyEventArgs(Keys.Control | Keys.C), grid);
        }

        /// <summary>
        /// Does the same paste as pasteToolStripMenuItem1_Click, for the second context menu.
        /// </summary>
        private void pastetoolStripMenuItem_Click(object sender, EventArgs e)
        {
            DataGridView grid = (DataGridView)((ContextMenuStrip)((ToolStripDropDownItem)sender).Owner).SourceControl;
            doGridPaste(grid);
        }

        private void txtMap_TextChanged(object sender, EventArgs e)
        {

        }

        private void txtTPS_TextChanged(object sender, EventArgs e)
        {

        }

        private void txtAirTemp_TextChanged(object sender, EventArgs e)
        {

        }

        private void txtEngineTemp_TextChanged(object sender, EventArgs e)
        {

        }

        private void txtIgnitionFinal_TextChanged(object sender, EventArgs e)
        {

        }

        private void txtInjectionCorrected_TextChanged(object sender, EventArgs e)
        {

        }

        private void toolStripMenuItemRD0901_Click_1(object sender, EventArgs e)
        {
            // Each tuning-mode menu item passes its TuningMode value, cast to int, to
            // configureTuningMode.
            configureTuningMode((int)TuningMode.TUNING_MODE_RD0901_RD0601);
        }

        private void toolStripMenuItemR15_Click_1(object sender, EventArgs e)
        {
            configureTuningMode((int)TuningMode.TUNING_MODE_R15);
        }

        private void toolStripMenuItemEnfield_Click_1(object sender, EventArgs e)
        {
            configureTuningMode((int)TuningMode.TUNING_MODE_ENFIELD);
        }

        private void toolStripMenuItemConfigureDefault_Click_1(object sender, EventArgs e)
        {
            // The mode selection dialog opens seeded with the mode UIUtility currently reports as
            // configured.
            ModeSelection modeSelectionFrm = new ModeSelection(UIUtility.GetInstance().getConfiguredTuningMode());
            modeSelectionFrm.ShowDialog();
        }

        /// <summary>
        /// Index 1 switches the map row headers to the 1-bar set. Index 0, any higher index and -1
        /// (no selection) all restore the original headers.
        /// </summary>
        private void cmbMapSelection_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbMapSelection.SelectedIndex == 0)
            {
                setOriginalMapRowHeaders();

            }
            else if (cmbMapSelection.SelectedIndex == 1)
            {
                set1BarMapRowHeaders();
            }
            else
            {
                setOriginalMapRowHeaders();
            }
        }

        private void pnlHeader_Paint(object sender, PaintEventArgs e)
        {

        }

        private void chkO2Show_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            // The O2 curve is the eighth curve, at index 7.
            LineItem o2 = zedGraphControl1.GraphPane.CurveList[7] as LineItem;
            if (cb.Checked == true)
            {
                o2.IsVisible = true;
            }
            else
            {
                o2.IsVisible = false;
            }
        }



        private void powertuneToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            configureTuningMode((int)TuningMode.TUNING_MODE_Powertune);
        }

        private void toolStripMenuItemDuke_Click_1(object sender, EventArgs e)
        {
            configureTuningMode((int)TuningMode.TUNING_MODE_KTM_Duke);
        }

        /// <summary>
        /// Drives the record and play clock. ms steps from 0 to 10 before rolling into ss, and ss
        /// from 0 to 59 before rolling into mm. Recording counts up and copies the counters into
        /// MS, SS and MM on each tick. Playback counts the same counters down to zero, offers to
        /// save the log, then restores them from the saved copies.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (blnRecord == true)
            {
                // Example: at 0 : 59 : 10 the next tick fails both tests, so mm becomes 1 and ms
                // and ss reset, giving 1 : 0 : 00.
                if (ms < 10)
                {
                    ms = ms + 1;
                }
                else if (ss < 59)
                {
                    ss = ss + 1;
                    ms = 0;
                }
                else
                {
                    mm = mm + 1;
                    ms = 0;
                    ss = 0;
                }
                // A value of ms below 10 is shown with a leading zero, for example 0 : 12 : 07. At
                // 10 it is shown as it is, so this field runs from 00 to 10.
                if (ms < 10)
                {
                    txtRecord.Text = mm.ToString() + " : " + ss.ToString() + " : " + "0" + ms.ToString();
                }
                if (ms == 10)
                {
                    txtRecord.Text = mm.ToString() + " : " + ss.ToString() + " : " + ms.ToString();
                }
                // The counters are saved on each tick so the recorded length survives the
                // countdown that playback later runs on ms, ss and mm.
                MS = ms;
                SS = ss;
                MM = mm;
            }

            // Either flag counts down: blnPlay for a recording just taken, blnPlayStored for a run
            // loaded from a file.
            if (blnPlay == true | blnPlayStored == true)
            {
                // Example: from 0 : 1 : 00 the next tick finds ms at 0 and ss above 0, so ss drops
                // to 0 and ms jumps to 10, shown as 0 : 0 : 10.
                if (ms > 0)
                {
                    ms = ms - 1;
                }
                else if (ss > 0)
                {
                    ss = ss - 1;
                    ms = 10;
                }
                else if (mm > 0)
                {
                    mm = mm - 1;
                    ms = 10;
                    ss = 59;
                }
                if (ms < 10)
                {
                    txtRecord.Text = mm.ToString() + " : " + ss.ToString() + " : " + "0" + ms.ToString();
                }
                if (ms == 10)
                {
                    txtRecord.Text = mm.ToString() + " : " + ss.ToString() + " : " + ms.ToString();
                }
                // Playback ends when all three counters reach zero. If they were already zero when
                // Play started, the first tick ends it at once.
                if (ms == 0 && ss == 0 && mm == 0)
                {
                    // The timer is stopped before the modal prompt. Otherwise further ticks could
                    // run while the message box is open.
                    timer1.Enabled = false;
                    blnReal = true;
                    blnPlay = false;
                    blnPlayStored = false;

                    DialogResult yesNoBox = MessageBox.Show("Do you want to save Real Time Data", "Save File", MessageBoxButtons.YesNo);

                    if (yesNoBox == DialogResult.Yes)
                    {
                        // The log that populateRealTime writes into sb is saved where the user picks.
                        SaveFileDialog saveLogDialog = new SaveFileDialog();
                        // Only .txt files are offered, and File.WriteAllText replaces any existing
                        // file with that name.
                        saveLogDialog.Filter = "Text Files (*.txt)|*.txt";
                        if (saveLogDialog.ShowDialog() == DialogResult.OK)
                        {
                            File.WriteAllText(saveLogDialog.FileName, sb.ToString());
                        }
                    }



                    btnStop.Enabled = false;
                    btnRecord.Enabled = true;
                    // Restoring from MS, SS and MM resets the clock to the recorded length, so the
                    // next Play runs for the same time.
                    this.ms = this.MS;
                    this.ss = this.SS;
                    this.mm = this.MM;
                }
            }
        }

        /// <summary>
        /// Loads a stored run. The text is split on '$' into records, and each record on ',' into
        /// 48 integer fields with indexes 0 to 47. These fill one RealTimeData each, in the order
        /// below, which is then queued on GatRealData. The mode flags switch to stored playback
        /// before any parsing.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {

            OpenFileDialog file_open = new OpenFileDialog();
            file_open.Filter = "Text Files (*.txt)|*.txt";

            if (file_open.ShowDialog() == DialogResult.OK)
            {
                string ALL_TEXT = File.ReadAllText(file_open.FileName);
                blnReal = false;
                blnPlay = false;
                blnPlayStored = true;
                blnRecord = false;

                // A record with fewer than 48 fields throws IndexOutOfRangeException, and an empty
                // or non-integer field throws FormatException, including the empty piece after a
                // trailing '$'. Records parsed before that point stay queued.
                string[] records = ALL_TEXT.Split('$');


                foreach (string record in records)
                {
                    string[] fields = record.Split(',');
                    RealTimeData data = new RealTimeData();
                    data.labRPM = Convert.ToInt32(fields[0]);
                    data.labIPW = Convert.ToInt32(fields[1]);
                    data.labStdAct = Convert.ToInt32(fields[2]);
                    data.labDutyStock = Convert.ToInt32(fields[3]);
                    data.labDutyPT = Convert.ToInt32(fields[4]);
                    data.labLambda = Convert.ToInt32(fields[5]);
                    data.labMagPr = Convert.ToInt32(fields[6]);
                    data.labThrPos = Convert.ToInt32(fields[7]);
                    data.labIAE = Convert.ToInt32(fields[8]);
                    data.labIndRPM = Convert.ToInt32(fields[9]);
                    data.labIndLoad = Convert.ToInt32(fields[10]);
                    data.labIgnBase = Convert.ToInt32(fields[11]);
                    data.labInjBase = Convert.ToInt32(fields[12]);
                    data.labFuelCutLim = Convert.ToInt32(fields[13]);
                    data.labLimMod = Convert.ToInt32(fields[14]);
                    data.labIndECT = Convert.ToInt32(fields[15]);
                    data.labIndIAT = Convert.ToInt32(fields[16]);
                    data.labIndAE = Convert.ToInt32(fields[17]);
                    data.labIndBatt = Convert.ToInt32(fields[18]);
                    data.labIndAlt = Convert.ToInt32(fields[19]);


                    // Fields 20 onward fill the graph, gauge and position values. The Dummy fields
                    // are read as well, so every later index stays lined up with its column.
                    data.Rpm = Convert.ToInt32(fields[20]);
                    data.Dummy1 = Convert.ToInt32(fields[21]);
                    data.InjectionCorrected = Convert.ToInt32(fields[22]);
                    data.InjectionCorrectedForGraph = Convert.ToInt32(fields[23]);
                    data.Dummy2 = Convert.ToInt32(fields[24]);
                    data.IgnitionFinal = Convert.ToInt32(fields[25]);
                    data.IgnitionFinalForGraph = Convert.ToInt32(fields[26]);
                    data.AirTemp = Convert.ToInt32(fields[27]);
                    data.AirTempForGraph = Convert.ToInt32(fields[28]);
                    data.EngineTemp = Convert.ToInt32(fields[29]);
                    data.EngineTempForGraph = Convert.ToInt32(fields[30]);
                    data.Dummy3 = Convert.ToInt32(fields[31]);
                    data.Map = Convert.ToInt32(fields[32]);
                    data.MapForGraph = Convert.ToInt32(fields[33]);
                    data.Tps = Convert.ToInt32(fields[34]);
                    data.TpsForGraph = Convert.ToInt32(fields[35]);
                    data.Dummy4 = Convert.ToInt32(fields[36]);
                    data.MapPositionX = Convert.ToInt32(fields[37]);
                    data.MapPositionY = Convert.ToInt32(fields[38]);
                    data.Dummy5 = Convert.ToInt32(fields[39]);
                    data.Dummy6 = Convert.ToInt32(fields[40]);
                    data.Dummy7 = Convert.ToInt32(fields[41]);
                    data.Dummy8 = Convert.ToInt32(fields[42]);
                    data.CoolantTempPos = Convert.ToInt32(fields[43]);
                    data.AirTempPos = Convert.ToInt32(fields[44]);
                    data.AccelerationEnrichPos = Convert.ToInt32(fields[45]);
                    data.BatteryPos = Convert.ToInt32(fields[46]);
                    data.AltitudePos = Convert.ToInt32(fields[47]);
                    GatRealData.Enqueue(data);

                }
            }
        }

        private void trackBar1_ValueChanged(object sender, EventArgs e)
        {
            // Keeps the track bar at the number of queued stored records. The count must lie
            // within the track bar's Minimum and Maximum, because the setter rejects other values.
            trackBar1.Value = this.GatRealData.Count;
        }

        private void dgFuel1Grid_CellEnter(object sender, DataGridViewCellEventArgs e)
        {

        }
    }

}

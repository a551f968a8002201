/*
 * Handles the replies to the ECU connect, bootloader-connect and recovery-connect commands, and
 * holds the thread-marshalling setters that every part of the form uses to change controls. Each
 * reply handler casts the response to SimpleCommandResponsetData, branches on Success and on the
 * length of logData, and then fills the version labels and starts the next ECU step. Each setter
 * first checks InvokeRequired. If the call is off the UI thread, it hands itself back through the
 * control's Invoke; otherwise it changes the property between SuspendLayout and ResumeLayout. The
 * grid helpers restyle cells to mark a live position, and the load methods reset each map grid to
 * 16 zeroed rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using Dx.SDK;
using System.Drawing;
using MetroFramework.Controls;
using MRG.Controls.UI;

namespace CalneDor
{

    public partial class MainForm : Form
    {
        #region Communication Response handlers
        /// <summary>
        /// Handles the reply to a normal connect. On success it resets the error count, marks the
        /// form connected, starts real-time data and decodes the version text by reply length: 34
        /// and 1048 carry version fields, and 2 means no version data. On failure it shows
        /// Disconnected and re-enables the port combo. Exceptions are logged and then swallowed.
        /// </summary>
        public void connectHandler(object response)
        {
            if (this.InvokeRequired)
            {
                // Invoke is synchronous, so the calling thread blocks until the handler has run on
                // the UI thread. The return stops the body from running a second time on the
                // calling thread.
                Invoke(new Action<object>(connectHandler), new Object[] { response });
                return;
            }
            try
            {
                if (MainForm.logger.IsDebugEnabled)
                {
                    MainForm.logger.Debug("Connect response handler");
                }

                // The as cast yields null for any other response type. The Success read below then
                // throws a NullReferenceException, which the catch only logs.
                SimpleCommandResponsetData connectResponse = response as SimpleCommandResponsetData;

                if (connectResponse.Success)
                {
                    // A successful connect clears the running error count.
                    errorCount = 0;
                    if (MainForm.logger.IsDebugEnabled)
                    {
                        MainForm.logger.Debug("Connect success");
                    }

                    // Passing exactly "Connected" makes setConnectionText switch the button to
                    // Disconnect and enable the dependent controls.
                    setConnectionText("Connected");
                    ECUManager.Instance.StartRealTime();
                    setStatusBarMsg("Connected to ECU", false);
                    // The port combo stays disabled while connected, so the port cannot be changed
                    // under a live link.
                    setComboStates(cmbPort, false);
                    ecuConnected = true;
                    // Only these two lengths carry version text. Any reply length other than 34,
                    // 1048 or 2 leaves every label as it was.
                    if (connectResponse.logData.Length == 1048 || connectResponse.logData.Length == 34)
                    {

                        // Substring offsets count characters in the decoded string. They line up
                        // with byte offsets only while every byte decodes to one character; for
                        // example, a 34-byte reply of ASCII gives 34 characters, and character 0
                        // is skipped.
                        string responseString = System.Text.Encoding.UTF8.GetString(connectResponse.logData);
                        firmwareVersionECU = FormatResponse(connectResponse.logData);
                        firmwareVersionList = firmwareVersionECU.ToList();
                        // lblReceived shows characters 1 to 16, which is HW1 followed by SW1. The
                        // four labels below split characters 1 to 32 into 8-character fields: 1–8,
                        // 9–16, 17–24 and 25–32.
                        setLabelValue(responseString.Substring(1, 16), lblReceived);
                        setLabelValue(responseString.Substring(1, 8), lblHW1);
                        setLabelValue(responseString.Substring(9, 8), lblSW1);
                        setLabelValue(responseString.Substring(17, 8), lblHW2);
                        setLabelValue(responseString.Substring(25, 8), lblSW2);                      
                        if (connectResponse.logData.Length == 1048)
                        {
                            // For the long reply, firmwareVersionList is replaced by the first
                            // chunk that SplitIntoChunks returns with a chunk size of 32, instead
                            // of the full list set just above.
                            firmwareVersionList = SplitIntoChunks<byte>(firmwareVersionECU.ToList(), 32)[0];
                            // In the 1048-byte reply, characters 33 to 46 (14 characters) are the
                            // serial number. Everything from character 47 to the end is free text
                            // split on line feeds.
                            setLabelValue(responseString.Substring(33, 14), lblDeviceSerialNumber);
                            // Each piece is re-joined with AppendLine, so bare line feeds become
                            // Environment.NewLine and the multi-line TextBox breaks them onto
                            // separate lines. The result always ends with one line break, even
                            // when the source text did not.
                            string[] spearatedTunerVersion = responseString.Substring(47).Split(new char[] { '\n' });
                            StringBuilder sb = new StringBuilder();
                            foreach (string s in spearatedTunerVersion)
                            {
                                sb.Append(s.ToString()).AppendLine();
                            }
                            setTextBoxValue(sb.ToString(), txtExtraData);
                        }
                    }
                    else if (connectResponse.logData.Length == 2)
                    {
                        // A 2-byte reply is shown raw, and every version label is set to NA.
                        setLabelValue(System.Text.Encoding.UTF8.GetString(connectResponse.logData), lblReceived);
                        setLabelValue("NA", lblHW1);
                        setLabelValue("NA", lblHW2);
                        setLabelValue("NA", lblSW1);
                        setLabelValue("NA", lblSW2);
                        // This code runs on the UI thread after the Invoke above, so the sleep
                        // freezes the form for one second. The thread that called Invoke stays
                        // blocked for that time too.
                        Thread.Sleep(1000);
                    }

                }
                else
                {
                    if (MainForm.logger.IsDebugEnabled)
                    {
                        MainForm.logger.Debug("Connect failed");
                    }
                    // On failure the status text goes to Disconnected, which also disables the
                    // dependent controls. The port combo is re-enabled so another port can be
                    // chosen.
                    setConnectionText("Disconnected");
                    isConnected = false;
                    setComboStates(cmbPort, true);
                }
            }
            catch (Exception e)
            {
                // An exception here, such as a null response or a Substring past the end of a
                // short decode, stops the handler partway. Labels and flags set before the fault
                // keep their new values.
                if (MainForm.logger.IsErrorEnabled)
                {
                    MainForm.logger.Error("Error in connecting:", e);
                }
            }
        }

        /// <summary>
        /// When the mapSelection flag is set, the map opens once and the flag is cleared, so later
        /// text changes do not open it again. label114 is then set to the fixed text RD2.
        /// </summary>
        private void label112_TextChanged(object sender, EventArgs e)
        {
            if (mapSelection)
            {
                OpenMapMethod();
                mapSelection = false;
            }
            setLabelValue("RD2", label114);
        }
        /// <summary>
        /// The flag is cleared before label114 is set, so if that set raises TextChanged again, the
        /// nested call skips OpenMapMethod. Control.Text raises TextChanged only when the value
        /// differs, so the second assignment of RD2 ends the chain.
        /// </summary>
        private void label114_TextChanged(object sender, EventArgs e)
        {
            if (mapSelection)
            {
                OpenMapMethod();
                mapSelection = false;
            }
            setLabelValue("RD2", label114);
        }

        /// <summary>
        /// Handles the reply to a bootloader connect. This method has no InvokeRequired check of
        /// its own and relies on the marshalling setters for UI changes. Real-time data is paused
        /// before the reply is examined, so it stays paused on every path through this method. A
        /// 34- or 1048-byte reply logs the mode in richTextBox1, resets procOneFlag to 0 and asks
        /// the ECU manager for BLMConnect. A 2-byte reply is reported as incompatible hardware.
        /// </summary>
        public void connectBootLoaderHandler(object response)
        {
            try
            {
                ECUManager.Instance.PauseRealTime();
                SimpleCommandResponsetData bootLoaderResponse = response as SimpleCommandResponsetData;
                if (bootLoaderResponse.Success)
                {
                    if (bootLoaderResponse.logData.Length == 34 || bootLoaderResponse.logData.Length == 1048)
                    {
                        // The text is appended before the scroll, because AppendText leaves the
                        // caret at the end and ScrollToCaret then brings the new line into view.
                        setRichTextBoxValue("BootLoader Mode Connected\n", richTextBox1);
                        allignRichTextBoxValue(richTextBox1);
                        // procOneFlag is reset before BLMConnect, so the step that follows starts
                        // from the zero state.
                        procOneFlag = 0;
                        ECUManager.Instance.BLMConnect();
                    }
                    else if (bootLoaderResponse.logData.Length == 2)
                    {
                        // A 2-byte reply carries no version fields, so the labels are set to NA
                        // and the incompatibility is reported through CustomMessageBox.
                        SYVERIO.CalneDor.CustomMessageBox.showBox("Hardware not compatible..", "Firmware Upgrade Failed..!");
                        setLabelValue("NA", lblHW1);
                        setLabelValue("NA", lblSW1);
                        setLabelValue("NA", lblHW2);
                        setLabelValue("NA", lblSW2);
                    }
                }
                else
                {
                    if (MainForm.logger.IsDebugEnabled)
                    {
                        MainForm.logger.Debug("Connect failed");
                    }

                    // A failed reply only re-enables the port combo. Connection text and flags are
                    // left unchanged here.
                    setComboStates(cmbPort, true);
                }
            }
            catch (Exception e)
            {
                if (MainForm.logger.IsErrorEnabled)
                {
                    MainForm.logger.Error("Error in connecting:", e);
                }
                setStatusBarMsg("Error connecting22", true);
                // MessageBox.Show blocks until the user dismisses it, so the thread that delivered
                // the reply waits here.
                MessageBox.Show("Error connecting- Please ensure the serial port is connected");
            }
        }
        /// <summary>
        /// Handles the reply to a recovery connect. Unlike connectBootLoaderHandler, it does not
        /// pause real-time data, it logs the mode on any successful reply, and it decodes version
        /// fields only from the 34-byte form. It then chooses the next recovery step from the
        /// reply's isInBootloaderMode flag.
        /// </summary>
        public void connectBootLoaderRecoveryHandler(object response)
        {
            try
            {


                SimpleCommandResponsetData bootLoaderResponse = response as SimpleCommandResponsetData;
                if (bootLoaderResponse.Success)
                {
                    setRichTextBoxValue("Recovery mode connect\n", richTextBox1);
                    allignRichTextBoxValue(richTextBox1);

                    // A 1048-byte reply matches neither branch here, so it gets the log line but
                    // no label updates and no next step.
                    if (bootLoaderResponse.logData.Length == 34)
                    {
                        string responseString = Encoding.UTF8.GetString(bootLoaderResponse.logData);
                        setLabelValue(responseString.Substring(1, 16), lblReceived);
                        setLabelValue(responseString.Substring(1, 8), lblHW1);
                        setLabelValue(responseString.Substring(9, 8), lblSW1);
                        setLabelValue(responseString.Substring(17, 8), lblHW2);
                        setLabelValue(responseString.Substring(25, 8), lblSW2);
                        // If the ECU is not yet in bootloader mode, RecBLMEnter is sent. If it
                        // already is, RecSendCharA is sent instead.
                        if (bootLoaderResponse.isInBootloaderMode == false)
                            ECUManager.Instance.RecBLMEnter();
                        else if (bootLoaderResponse.isInBootloaderMode == true)
                            ECUManager.Instance.RecSendCharA();

                    }
                    else if (bootLoaderResponse.logData.Length == 2)
                    {
                        SYVERIO.CalneDor.CustomMessageBox.showBox("Hardware not compatible..", "Firmware Upgrade Failed..!");
                        setLabelValue("NA", lblHW1);
                        setLabelValue("NA", lblHW2);
                        setLabelValue("NA", lblSW1);
                        setLabelValue("NA", lblSW2);
                    }
                }
                else
                {
                    // Unlike the other connect handlers, a failed recovery reply is also reported
                    // to the user with a message box.
                    SYVERIO.CalneDor.CustomMessageBox.showBox("Recovery Connect Failed..", "Recovery Connect Failed!");
                    if (MainForm.logger.IsDebugEnabled)
                    {
                        MainForm.logger.Debug("Connect failed");
                    }
                    setComboStates(cmbPort, true);
                }
            }
            catch (Exception e)
            {
                if (MainForm.logger.IsErrorEnabled)
                {
                    MainForm.logger.Error("Error in connecting:", e);
                }
                setStatusBarMsg("Error connecting33", true);
                MessageBox.Show("Error connecting- Please ensure the serial port is connected");
            }
        }
        #endregion
        #region Grid Set Methods
        /// <summary>
        /// Highlights a 2×2 block in a map grid after turning every cell back to normalCellStyle.
        /// The incoming indices count from the opposite corner, so they are mirrored first. Worked
        /// example: row 3 and column 5 become row 13 and column 15, and cells (13,15), (12,14),
        /// (12,15) and (13,14) are highlighted.
        /// </summary>
        public void setMultiLineGridIndex(DataGridView grid, int rowIndex, int colIndex)
        {
            try
            {
                if (grid.InvokeRequired)
                {
                    // When the UI-thread call throws, Invoke rethrows the exception here. The
                    // warning below then logs this frame's unmirrored indices.
                    grid.Invoke(new setMultiLineGridIndexDelegate(setMultiLineGridIndex), new object[] { grid, rowIndex, colIndex });
                }
                else
                {
                    // After mirroring, a 0 in either axis makes the minus-one lookups below throw
                    // ArgumentOutOfRangeException. An index past the grid's size throws as well.
                    // The catch logs a warning, and any cells highlighted before the throw stay
                    // highlighted.
                    rowIndex = 16 - rowIndex;
                    colIndex = 20 - colIndex;
                    if (rowIndex >= 0 && colIndex >= 0)
                    {
                        foreach (DataGridViewRow dgr in grid.Rows)
                        {
                            foreach (DataGridViewCell dgc in dgr.Cells)
                            {
                                dgc.Style = normalCellStyle;
                            }
                        }
                        // Out-of-range row or cell indexes throw instead of returning null, so
                        // these null checks do not guard the range.
                        if (grid.Rows[rowIndex].Cells[colIndex] != null)
                            grid.Rows[rowIndex].Cells[colIndex].Style = highlightCellStyle;
                        if (grid.Rows[rowIndex - 1].Cells[colIndex - 1] != null)
                            grid.Rows[rowIndex - 1].Cells[colIndex - 1].Style = highlightCellStyle;
                        if (grid.Rows[rowIndex - 1].Cells[colIndex] != null)
                            grid.Rows[rowIndex - 1].Cells[colIndex].Style = highlightCellStyle;
                        if (grid.Rows[rowIndex].Cells[colIndex - 1] != null)
                            grid.Rows[rowIndex].Cells[colIndex - 1].Style = highlightCellStyle;
                    }
                }
            }
            catch (Exception)
            {
                if (logger.IsWarnEnabled)
                {
                    // On the UI thread the logged row and column are the mirrored values, because
                    // the parameters were reassigned above.
                    logger.Warn("Error in setting multiline grid:" + grid.Name + " values:row-" + rowIndex + " col-" + colIndex);
                }
            }
        }


        /// <summary>
        /// Restyles row 0 only. Every cell returns to normal, and then the given column and the one
        /// to its left are highlighted. For example, column 5 highlights cells 4 and 5, while
        /// column 0 highlights only cell 0. A grid with no rows makes Rows[0] throw, and nothing
        /// here catches it.
        /// </summary>
        public void setSingleLineGridXIndex(DataGridView grid, int column)
        {
            if (grid.InvokeRequired)
            {
                grid.Invoke(new setSingleLineGridIndexDelegate(setSingleLineGridXIndex), new object[] { grid, column });
            }
            else
            {
                // A negative column or one past the last cell does nothing, so the previous
                // highlight stays in place.
                if (column >= 0 && grid.Rows[0].Cells.Count > column)
                {
                    foreach (DataGridViewCell dgc in grid.Rows[0].Cells)
                    {
                        dgc.Style = normalCellStyle;
                    }
                    grid.Rows[0].Cells[column].Style = highlightCellStyle;
                    try
                    {
                        if (column > 0 && grid.Rows[0].Cells[column - 1] != null)

                            grid.Rows[0].Cells[column - 1].Style = highlightCellStyle;
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Same as setSingleLineGridXIndex, but only the given cell of row 0 is highlighted, with
        /// no neighbour.
        /// </summary>
        public void setSingleCellLineGridXIndex(DataGridView grid, int column)
        {
            if (grid.InvokeRequired)
            {
                grid.Invoke(new setSingleCellLineGridIndexDelegate(setSingleCellLineGridXIndex), new object[] { grid, column });
            }
            else
            {
                if (column >= 0 && grid.Rows[0].Cells.Count > column)
                {
                    foreach (DataGridViewCell dgc in grid.Rows[0].Cells)
                    {
                        dgc.Style = normalCellStyle;
                    }
                    grid.Rows[0].Cells[column].Style = highlightCellStyle;
                }
            }
        }

        #endregion
        #region Set Methods
        /// <summary>
        /// Set combo box enabled state
        /// </summary>
        public void setComboStates(ComboBox box, bool enabled)
        {
            // Every setter below follows this pattern. Off the UI thread, the method passes itself
            // and its arguments to Invoke as a delegate with the same signature, then runs again
            // on the UI thread, where InvokeRequired is false. Invoke waits for the change to
            // finish before it returns.
            if (box.InvokeRequired)
            {
                box.Invoke(new setComboStateDelegate(setComboStates), new object[] { box, enabled });
            }
            else
            {
                box.Enabled = enabled;
            }
        }

        public void setGridColorValue(Color backColor, Color foreColor, DataGridView grid)
        {
            if (grid.InvokeRequired)
            {
                grid.Invoke(new setGridColorValueDelegate(setGridColorValue), new object[] { backColor, foreColor, grid });
            }
            else
            {
                // Only the column header style changes; cell colours are left as they are.
                grid.SuspendLayout();
                grid.ColumnHeadersDefaultCellStyle.BackColor = backColor;
                grid.ColumnHeadersDefaultCellStyle.ForeColor = foreColor;
                grid.ResumeLayout();
            }
        }
        /// <summary>
        /// Set Label Text
        /// </summary>
        /// <param name="msg"></param>
        public void setLabelValue(string msg, Label lab)
        {
            if (lab.InvokeRequired)
            {
                lab.Invoke(new setLabelValueDelegate(setLabelValue), new object[] { msg, lab });
            }
            else
            {
                lab.SuspendLayout();
                // Text is replaced, not appended.
                lab.Text = msg;
                lab.ResumeLayout();
            }
        }


        /// <summary>
        /// Sets visibility and animation separately, so the spinner can be shown while idle or
        /// hidden while still marked active.
        /// </summary>
        public void enableDisableCircularProgressbar(bool isVisible, bool isActive, LoadingCircle control)
        {
            if (control.InvokeRequired)
            {
                control.Invoke(new enableDisableCircularProgressbarDelegate(enableDisableCircularProgressbar), new object[] { isVisible, isActive, control });
            }
            else
            {
                control.SuspendLayout();
                control.Visible = isVisible;
                control.Active = isActive;
                control.ResumeLayout();
            }
        }


        /// <summary>
        /// SetRichTextBox Value
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="box"></param>
        public void setRichTextBoxValue(string msg, RichTextBox box)
        {
            if (box.InvokeRequired)
            {
                box.Invoke(new setRichTextBobValueDelegate(setRichTextBoxValue), new object[] { msg, box });
            }
            else
            {
                box.SuspendLayout();
                // AppendText adds to the existing text and leaves the caret at the end. That is
                // why callers follow it with allignRichTextBoxValue.
                box.AppendText(msg);
                box.ResumeLayout();
            }
        }


        public void allignRichTextBoxValue(RichTextBox box)
        {
            if (box.InvokeRequired)
            {
                box.Invoke(new allignRichTextBoxDelegateValue(allignRichTextBoxValue), new object[] { box });
            }
            else
            {
                box.SuspendLayout();
                // Scrolls so the caret, which sits at the end after AppendText, is visible.
                box.ScrollToCaret();
                box.ResumeLayout();
            }
        }
        /// <summary>
        /// setRichTextBoxFontColorValue
        /// </summary>
        /// <param name="fontSize"></param>
        /// <param name="foreColor"></param>
        /// <param name="box"></param>
        public void setRichTextBoxFontColorValue(int fontSize, Color foreColor, RichTextBox box)
        {
            if (box.InvokeRequired)
            {
                box.Invoke(new setRichTextBoxFontColorValueDelegate(setRichTextBoxFontColorValue), new object[] { fontSize, foreColor, box });
            }
            else
            {
                box.SuspendLayout();
                // Replaces the whole font with a new Microsoft Sans Serif font at the given size
                // in regular style. The colour is set on the same UI-thread pass.
                box.Font = new Font("Microsoft Sans Serif", fontSize, FontStyle.Regular);
                box.ForeColor = foreColor;
                box.ResumeLayout();
            }
        }
 
        public void setTrackbarValue(int value, TrackBar bar)
        {
            if (bar.InvokeRequired)
            {
                bar.Invoke(new setTrackbarDelegate(setTrackbarValue), new object[] { value, bar });
            }
            else
            {
                bar.SuspendLayout();
                // TrackBar.Value throws ArgumentOutOfRangeException outside Minimum to Maximum.
                // Off the UI thread, Invoke carries that exception back to the caller.
                bar.Value = value;
                bar.ResumeLayout();
            }
        }
        public void setTextBoxValue(string msg, TextBox box)
        {
            if (box.InvokeRequired)
            {
                box.Invoke(new setTextToBoxDelegate(setTextBoxValue), new object[] { msg, box });
            }
            else
            {
                box.SuspendLayout();
                // The whole text is replaced. setTextBoxValue with an empty string clears the box.
                box.Text = msg;
                box.ResumeLayout();
            }
        }

        public void setNumericUpDownColorValue(Color backColor, Color foreColor, NumericUpDown contrl)
        {
            if (contrl.InvokeRequired)
            {
                contrl.Invoke(new setNumericUpDownColorDelegate(setNumericUpDownColorValue), new object[] { backColor, foreColor, contrl });
            }
            else
            {
                contrl.SuspendLayout();
                // Back and fore colours change together, so a caller never leaves one of them half
                // updated.
                contrl.BackColor = backColor;
                contrl.ForeColor = foreColor;
                contrl.ResumeLayout();
            }
        }

        public void setMetroTextBoxValue(string msg, MetroTextBox box)
        {
            if (box.InvokeRequired)
            {
                box.Invoke(new setMetroTextToBoxDelegate(setMetroTextBoxValue), new object[] { msg, box });
            }
            else
            {
                box.SuspendLayout();
                // Same as setTextBoxValue, but for a MetroTextBox.
                box.Text = msg;
                box.ResumeLayout();
            }
        }



        public void setLabelBackColor(Color value, Label box)
        {
            if (box.InvokeRequired)
            {
                box.Invoke(new setLabelBackColorDelegate(setLabelBackColor), new object[] { value, box });
            }
            else
            {
                box.SuspendLayout();
                // Only the back colour changes; text and fore colour are untouched.
                box.BackColor = value;
                box.ResumeLayout();
            }
        }

        public void setLabelForeColor(Color value, Label box)
        {
            if (box.InvokeRequired)
            {
                box.Invoke(new setLabelForeColorDelegate(setLabelForeColor), new object[] { value, box });
            }
            else
            {
                box.SuspendLayout();
                // Only the fore colour changes.
                box.ForeColor = value;
                box.ResumeLayout();
            }
        }

        public void setTextBoxBackForeColor(Color backColor, Color foreColor, TextBox box)
        {
            if (box.InvokeRequired)
            {
                box.Invoke(new setTextBoxBackForeColorDelegate(setTextBoxBackForeColor), new object[] { backColor, foreColor, box });
            }
            else
            {
                box.SuspendLayout();
                // Sets both colours of a plain TextBox in one UI-thread call.
                box.BackColor = backColor;
                box.ForeColor = foreColor;
                box.ResumeLayout();
            }
        }

        public void setLabelTextBackForeColor(string value, Color backColor, Color foreColor, Label box)
        {
            if (box.InvokeRequired)
            {
                box.Invoke(new setLabelTextBackForeColorDelegate(setLabelTextBackForeColor), new object[] { value, backColor, foreColor, box });
            }
            else
            {
                box.SuspendLayout();
                // Text and both colours change in one call, so the label never shows new text with
                // old colours.
                box.Text = value;
                box.BackColor = backColor;
                box.ForeColor = foreColor;
                box.ResumeLayout();
            }
        }

        public void setLabelBackForeColor(Color backColor, Color foreColor, Label box)
        {
            if (box.InvokeRequired)
            {
                box.Invoke(new setLabelBackForeColorDelegate(setLabelBackForeColor), new object[] { backColor, foreColor, box });
            }
            else
            {
                box.SuspendLayout();
                // setConnectionText calls this from the UI thread, so it runs directly without
                // Invoke.
                box.BackColor = backColor;
                box.ForeColor = foreColor;
                box.ResumeLayout();
            }
        }

        public void setNumericUpDownValue(decimal value, NumericUpDown box)
        {
            if (box.InvokeRequired)
            {
                box.Invoke(new setNumericUpDownDelegate(setNumericUpDownValue), new object[] { value, box });
            }
            else
            {
                box.SuspendLayout();
                // NumericUpDown.Value throws ArgumentOutOfRangeException outside Minimum to
                // Maximum.
                box.Value = value;
                box.ResumeLayout();
            }
        }


        public void setMetroProgressBar(int value, MetroFramework.MetroColorStyle colorStyle, MetroProgressBar bar)
        {
            if (bar.InvokeRequired)
            {
                bar.Invoke(new setMetroProgressBarDelegate(setMetroProgressBar), new object[] { value, colorStyle, bar });
            }
            else
            {
                bar.SuspendLayout();
                // The colour style is set before the value, so the new value is drawn in the new
                // style.
                bar.Style = colorStyle;
                bar.Value = value;
                bar.ResumeLayout();
            }
        }

        public void setMetroTrackBar(int value, MetroTrackBar bar)
        {
            if (bar.InvokeRequired)
            {
                bar.Invoke(new setMetroTrackBarDelegate(setMetroTrackBar), new object[] { value, bar });
            }
            else
            {
                bar.SuspendLayout();
                // Sets the value of a MetroTrackBar.
                bar.Value = value;
                bar.ResumeLayout();
            }
        }

        public void setTrackbarBackColorValue(Color color, TrackBar bar)
        {
            if (bar.InvokeRequired)
            {
                bar.Invoke(new setTrackbarBackColorDelegate(setTrackbarBackColorValue), new object[] { color, bar });
            }
            else
            {
                bar.SuspendLayout();
                // Only the track bar's back colour changes.
                bar.BackColor = color;
                bar.ResumeLayout();
            }
        }

        public void setLabelFontSize(int size, FontStyle style, Label lbl)
        {
            if (lbl.InvokeRequired)
            {
                lbl.Invoke(new setLabelFontSizeDelegate(setLabelFontSize), new object[] { size, style, lbl });
            }
            else
            {
                lbl.SuspendLayout();
                // Unlike the font-size setters below, this one also applies the caller's
                // FontStyle.
                lbl.Font = new Font("Microsoft Sans Serif", size, style);
                lbl.ResumeLayout();
            }
        }


        public void setNumericUpDownFontSize(int size, NumericUpDown control)
        {
            if (control.InvokeRequired)
            {
                control.Invoke(new setNumericUpDownFontSizeDelegate(setNumericUpDownFontSize), new object[] { size, control });
            }
            else
            {
                control.SuspendLayout();
                // The new font uses the default regular style, so any bold or italic setting on
                // the control is lost.
                control.Font = new Font("Microsoft Sans Serif", size);
                control.ResumeLayout();
            }
        }


        public void setTextBoxFontSize(int size, TextBox control)
        {
            if (control.InvokeRequired)
            {
                control.Invoke(new setTextBoxFontSizeDelegate(setTextBoxFontSize), new object[] { size, control });
            }
            else
            {
                control.SuspendLayout();
                // Same as setNumericUpDownFontSize, but for a TextBox.
                control.Font = new Font("Microsoft Sans Serif", size);
                control.ResumeLayout();
            }
        }


        public void setComboBoxFontSize(int size, ComboBox control)
        {
            if (control.InvokeRequired)
            {
                control.Invoke(new setComboBoxFontSizeDelegate(setComboBoxFontSize), new object[] { size, control });
            }
            else
            {
                control.SuspendLayout();
                // Same again, for a ComboBox.
                control.Font = new Font("Microsoft Sans Serif", size);
                control.ResumeLayout();
            }
        }


        public void setRowHeightSize(int size, DataGridView dgv)
        {
            if (dgv.InvokeRequired)
            {
                dgv.Invoke(new setRowHeightSizeDelegate(setRowHeightSize), new object[] { size, dgv });
            }
            else
            {
                dgv.SuspendLayout();
                // RowTemplate.Height only affects rows added after this call; rows already in the
                // grid keep their height.
                dgv.RowTemplate.Height = size;
                dgv.ResumeLayout();
            }
        }
        /// <summary>
        /// SetprogressBar Value
        /// </summary>
        /// <param name="value"></param>
        /// <param name="msg"></param>
        /// <param name="bar"></param>
        public void setProgressbarValue(int value, string msg, Framework.Controls.XpProgressBar bar)
        {
            if (bar.InvokeRequired)
            {
                bar.Invoke(new setProgressbarDelegate(setProgressbarValue), new object[] { value, msg, bar });
            }
            else
            {
                bar.SuspendLayout();
                // Position and text are set together, so the caption matches the bar's value.
                bar.Position = value;
                bar.Text = msg;
                bar.ResumeLayout();
            }
        }

        public void setComboBoxValue(int index, ComboBox box)
        {
            if (box.InvokeRequired)
            {
                box.Invoke(new setComboBoxDelegate(setComboBoxValue), new object[] { index, box });
            }
            else
            {
                box.SuspendLayout();
                // SelectedIndex throws ArgumentOutOfRangeException outside -1 to Items.Count - 1.
                // A value of -1 clears the selection.
                box.SelectedIndex = index;
                box.ResumeLayout();
            }
        }
        public void setComboBoxColorValue(Color backColor, Color foreColor, ComboBox box)
        {
            if (box.InvokeRequired)
            {
                box.Invoke(new setComboBoxColorDelegate(setComboBoxColorValue), new object[] { backColor, foreColor, box });
            }
            else
            {
                box.SuspendLayout();
                // Both colours of the combo change in one UI-thread call.
                box.BackColor = backColor;
                box.ForeColor = foreColor;
                box.ResumeLayout();
            }
        }
        public void setCheckBoxColorValue(Color backColor, Color foreColor, CheckBox box)
        {
            if (box.InvokeRequired)
            {
                box.Invoke(new setCheckBoxColorDelegate(setCheckBoxColorValue), new object[] { backColor, foreColor, box });
            }
            else
            {
                box.SuspendLayout();
                // Both colours of the check box change in one UI-thread call.
                box.BackColor = backColor;
                box.ForeColor = foreColor;
                box.ResumeLayout();
            }
        }

        /// <summary>
        /// Any text other than "connected", ignoring case, is treated as disconnected. It flips the
        /// button caption to Connect, turns the status label red and disables the dependent
        /// controls through ControlStateChange(false).
        /// </summary>
        public void setConnectionText(string msg)
        {
            if (txtConnectionStatus.InvokeRequired)
            {
                // From another thread, the whole change is made on the UI thread through Invoke.
                txtConnectionStatus.Invoke(new setTextDelegate(setConnectionText), new object[] { msg });
            }
            else
            {
                txtConnectionStatus.Text = msg;
                // The comparison is exact after lower-casing, so text such as "Connected to ECU"
                // counts as disconnected.
                if (msg.ToLower().Equals("connected"))
                {
                    btnConnect.Text = "Disconnect";
                    setLabelBackForeColor(Color.ForestGreen, Color.White, txtConnectionStatus);
                    // Only the connected branch changes the picture; the disconnected branch
                    // leaves pbxConnect showing whatever image it had.
                    pbxConnect.Image = SYVERIO.CalneDor.Properties.Resources.real;
                    ControlStateChange(true);
                }
                else
                {
                    btnConnect.Text = "Connect";
                    setLabelBackForeColor(Color.Red, Color.White, txtConnectionStatus);
                    ControlStateChange(false);
                }
            }
        }
        #endregion


        #region load Ignition and Fuel Table with Default Data

        /// <summary>
        /// Set Fuel 1 Default Values
        /// </summary>
        public void loadFuel1DefaultData()
        {
            // Clearing first means repeated calls do not stack rows, and the grid ends with 16
            // freshly added rows.
            dgFuel11Grid.Rows.Clear();
            dgFuel11Grid.Rows.Add(16);
            foreach (DataGridViewRow dr in dgFuel11Grid.Rows)
            {
                foreach (DataGridViewCell dc in dr.Cells)
                {
                    // Each cell is given the value 0 as an int.
                    dc.Value = 0;
                }
            }
            // CellSelect lets single cells be selected, which matches the per-cell highlighting
            // used by the grid index setters.
            dgFuel11Grid.SelectionMode = DataGridViewSelectionMode.CellSelect;
        }

        /// <summary>
        /// Set Fuel 2 Default Values
        /// </summary>
        public void loadFuel2DefaultData()
        {
            // Same reset as loadFuel1DefaultData, applied to the second fuel grid.
            dgFuel2Grid.Rows.Clear();

            dgFuel2Grid.Rows.Add(16);

            foreach (DataGridViewRow dr in dgFuel2Grid.Rows)
            {
                foreach (DataGridViewCell dc in dr.Cells)
                {
                    dc.Value = 0;
                }
            }
            dgFuel2Grid.SelectionMode = DataGridViewSelectionMode.CellSelect;
        }
        /// <summary>
        /// Set Fuel 3 Default Values
        /// </summary>
        public void loadFuel3DefaultData()
        {
            // Same reset for the third fuel grid.
            dgFuel3Grid.Rows.Clear();
            dgFuel3Grid.Rows.Add(16);

            foreach (DataGridViewRow dr in dgFuel3Grid.Rows)
            {
                foreach (DataGridViewCell dc in dr.Cells)
                {
                    dc.Value = 0;
                }
            }
            dgFuel3Grid.SelectionMode = DataGridViewSelectionMode.CellSelect;
        }
        /// <summary>
        /// Set Ignition1 Default Values
        /// </summary>
        public void loadIgnition1DefaultData()
        {

            // The ignition grids set SelectionMode before filling the rows, while the fuel grids
            // set it after. Either order leaves the same result.
            dgIgnition1grid.Rows.Clear();
            dgIgnition1grid.Rows.Add(16);
            dgIgnition1grid.SelectionMode = DataGridViewSelectionMode.CellSelect;
            foreach (DataGridViewRow dr in dgIgnition1grid.Rows)
            {
                foreach (DataGridViewCell dc in dr.Cells)
                {
                    // Each cell is given the value 0 as an int.
                    dc.Value = 0;
                }
            }           
        }
        /// <summary>
        /// Set Ignition2 Default Value
        /// </summary>
        public void loadIgnition2DefaultData()
        {
            // Same reset for the second ignition grid.
            dgIgnition2grid.Rows.Clear();
            dgIgnition2grid.Rows.Add(16);
            dgIgnition2grid.SelectionMode = DataGridViewSelectionMode.CellSelect;
            foreach (DataGridViewRow dr in dgIgnition2grid.Rows)
            {
                foreach (DataGridViewCell dc in dr.Cells)
                {
                    dc.Value = 0;
                }
            }           
        }
        /// <summary>
        /// Set Ignition3 Default Values
        /// </summary>
        public void loadIgnition3DefaultData()
        {
            // Same reset for the third ignition grid.
            dgIgnition3grid.Rows.Clear();
            dgIgnition3grid.Rows.Add(16);
            dgIgnition3grid.SelectionMode = DataGridViewSelectionMode.CellSelect;
            foreach (DataGridViewRow dr in dgIgnition3grid.Rows)
            {
                foreach (DataGridViewCell dc in dr.Cells)
                {
                    dc.Value = 0;
                }
            }            
        }
        /// <summary>
        /// Set Ignition4 Default Values
        /// </summary>
        public void loadIgnition4DefaultData()
        {
            // Same reset for the fourth ignition grid.
            dgIgnition4grid.Rows.Clear();
            dgIgnition4grid.Rows.Add(16);
            dgIgnition4grid.SelectionMode = DataGridViewSelectionMode.CellSelect;
            foreach (DataGridViewRow dr in dgIgnition4grid.Rows)
            {
                foreach (DataGridViewCell dc in dr.Cells)
                {
                    dc.Value = 0;
                }
            }            
        }
        #endregion

    }
}

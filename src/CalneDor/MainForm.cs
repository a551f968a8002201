/*
 * Part of the main window class. It applies the user's saved color theme to the menu, map grids,
 * tab panels, labels and Metro controls, and it handles startup, the splash screen, the About box
 * and a confirmed exit. changeMyTheme reads three values from the application settings into the
 * form's theme fields. It then pushes them into the listed controls, partly by direct property
 * assignment and partly through the form's set...Color helper methods. Form1_Load runs the form's
 * setup steps in a fixed order, then has setOriginalMapRowHeaders label the fuel and ignition map
 * rows from rowHeaderValue in reverse order. The exit menu item stops the realtime reader when
 * isRealtimeRunning is set and disconnects the ECUManager singleton before closing the form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Schema;
using ZedGraph;
using System.Resources;
using Framework.Controls;
using SYVERIO.CalneDor;
using log4net;
using log4net.Config;
using SYVERIO.CalneDor.Properties;


namespace CalneDor
{
    public partial class MainForm : Form
    {
        
        /// <summary>
        /// Reads the theme from Settings.Default on every call, so calling it again after the
        /// settings change restyles controls that are already built. Controls that are not named
        /// below keep whatever colors they already had.
        /// </summary>
        public void changeMyTheme()
        {

            // themeBackColor, themeForeColor and controlThemeSelection are form fields, so the
            // values read here stay available to other members after this method returns.
            themeBackColor = global::SYVERIO.CalneDor.Properties.Settings.Default.myThemeColor;
            themeForeColor = global::SYVERIO.CalneDor.Properties.Settings.Default.myThemeForeColor;
            controlThemeSelection = global::SYVERIO.CalneDor.Properties.Settings.Default.IsControlsWhite;

            mnuMain.BackColor = themeBackColor;

            // The top-level menu items other than File change only their text color here. File
            // also gets the back color on the next assignment.
            fileToolStripMenuItem.ForeColor = themeForeColor;
            commandsToolStripMenuItem.ForeColor = themeForeColor;
            toolsToolStripMenuItem.ForeColor = themeForeColor;
            modeMenuItem.ForeColor = themeForeColor;
            helpToolStripMenuItem.ForeColor = themeForeColor;

            fileToolStripMenuItem.BackColor = themeBackColor;

            // The port combo box is colored directly, while the combo boxes on the idle tab
            // further down go through setComboBoxColorValue.
            cmbPort.BackColor = themeBackColor;
            cmbPort.ForeColor = themeForeColor;

            tableLayoutPanel2.BackColor = themeBackColor;
            tableLayoutPanel2.ForeColor = themeForeColor;

            tableLayoutPanel37.BackColor = themeBackColor;

            // Each map grid gets the same eight assignments: the empty area behind the cells, the
            // control fore color, and the default styles for data cells, column headers and row
            // headers. A style set on a single row or cell would still take precedence over these
            // defaults.
            dgFuel11Grid.BackgroundColor = themeBackColor;
            dgFuel11Grid.ForeColor = themeForeColor;    
            dgFuel11Grid.RowsDefaultCellStyle.BackColor = themeBackColor;
            dgFuel11Grid.RowsDefaultCellStyle.ForeColor = themeForeColor;
            dgFuel11Grid.ColumnHeadersDefaultCellStyle.BackColor = themeBackColor;
            dgFuel11Grid.ColumnHeadersDefaultCellStyle.ForeColor = themeForeColor;
            dgFuel11Grid.RowHeadersDefaultCellStyle.BackColor = themeBackColor;
            dgFuel11Grid.RowHeadersDefaultCellStyle.ForeColor = themeForeColor;

            dgIgnition1grid.BackgroundColor = themeBackColor;
            dgIgnition1grid.ForeColor = themeForeColor;
            dgIgnition1grid.RowsDefaultCellStyle.BackColor = themeBackColor;
            dgIgnition1grid.RowsDefaultCellStyle.ForeColor = themeForeColor;
            dgIgnition1grid.ColumnHeadersDefaultCellStyle.BackColor = themeBackColor;
            dgIgnition1grid.ColumnHeadersDefaultCellStyle.ForeColor = themeForeColor;
            dgIgnition1grid.RowHeadersDefaultCellStyle.BackColor = themeBackColor;
            dgIgnition1grid.RowHeadersDefaultCellStyle.ForeColor = themeForeColor;

            dgFuel2Grid.BackgroundColor = themeBackColor;
            dgFuel2Grid.ForeColor = themeForeColor;
            dgFuel2Grid.RowsDefaultCellStyle.BackColor = themeBackColor;
            dgFuel2Grid.RowsDefaultCellStyle.ForeColor = themeForeColor;
            dgFuel2Grid.ColumnHeadersDefaultCellStyle.BackColor = themeBackColor;
            dgFuel2Grid.ColumnHeadersDefaultCellStyle.ForeColor = themeForeColor;
            dgFuel2Grid.RowHeadersDefaultCellStyle.BackColor = themeBackColor;
            dgFuel2Grid.RowHeadersDefaultCellStyle.ForeColor = themeForeColor;

            dgIgnition2grid.BackgroundColor = themeBackColor;
            dgIgnition2grid.ForeColor = themeForeColor;
            dgIgnition2grid.RowsDefaultCellStyle.BackColor = themeBackColor;
            dgIgnition2grid.RowsDefaultCellStyle.ForeColor = themeForeColor;
            dgIgnition2grid.ColumnHeadersDefaultCellStyle.BackColor = themeBackColor;
            dgIgnition2grid.ColumnHeadersDefaultCellStyle.ForeColor = themeForeColor;
            dgIgnition2grid.RowHeadersDefaultCellStyle.BackColor = themeBackColor;
            dgIgnition2grid.RowHeadersDefaultCellStyle.ForeColor = themeForeColor;

            dgFuel3Grid.BackgroundColor = themeBackColor;
            dgFuel3Grid.ForeColor = themeForeColor;
            dgFuel3Grid.RowsDefaultCellStyle.BackColor = themeBackColor;
            dgFuel3Grid.RowsDefaultCellStyle.ForeColor = themeForeColor;
            dgFuel3Grid.ColumnHeadersDefaultCellStyle.BackColor = themeBackColor;
            dgFuel3Grid.ColumnHeadersDefaultCellStyle.ForeColor = themeForeColor;
            dgFuel3Grid.RowHeadersDefaultCellStyle.BackColor = themeBackColor;
            dgFuel3Grid.RowHeadersDefaultCellStyle.ForeColor = themeForeColor;

            dgIgnition3grid.BackgroundColor = themeBackColor;
            dgIgnition3grid.ForeColor = themeForeColor;
            dgIgnition3grid.RowsDefaultCellStyle.BackColor = themeBackColor;
            dgIgnition3grid.RowsDefaultCellStyle.ForeColor = themeForeColor;
            dgIgnition3grid.ColumnHeadersDefaultCellStyle.BackColor = themeBackColor;
            dgIgnition3grid.ColumnHeadersDefaultCellStyle.ForeColor = themeForeColor;
            dgIgnition3grid.RowHeadersDefaultCellStyle.BackColor = themeBackColor;
            dgIgnition3grid.RowHeadersDefaultCellStyle.ForeColor = themeForeColor;

            //===================== IDLE CONTROL DATA =======================
            dgIdleControl.BackgroundColor = themeBackColor;
            dgIdleControl.ForeColor = themeForeColor;
            // Unlike the map grids above, the idle grid also gets a new 9-point bold Microsoft
            // Sans Serif font each time the theme is applied. dgvCalibTab1 and dgAccelEnrich below
            // get the same face in regular weight.
            dgIdleControl.Font = new Font("Microsoft Sans Serif", 9,
                                                    FontStyle.Bold, GraphicsUnit.Point, 0);
            dgIdleControl.RowsDefaultCellStyle.BackColor = themeBackColor;
            dgIdleControl.RowsDefaultCellStyle.ForeColor = themeForeColor;
            dgIdleControl.ColumnHeadersDefaultCellStyle.BackColor = themeBackColor;
            dgIdleControl.ColumnHeadersDefaultCellStyle.ForeColor = themeForeColor;
            dgIdleControl.RowHeadersDefaultCellStyle.BackColor = themeBackColor;
            dgIdleControl.RowHeadersDefaultCellStyle.ForeColor = themeForeColor;

            

            //==================== CELL ENRICHMENT DATA ======================
            dgvCalibTab1.BackgroundColor = themeBackColor;
            dgvCalibTab1.ForeColor = themeForeColor;
            dgvCalibTab1.Font = new Font("Microsoft Sans Serif", 9,
                                       FontStyle.Regular, GraphicsUnit.Point, 0);
            dgvCalibTab1.RowsDefaultCellStyle.BackColor = themeBackColor;
            dgvCalibTab1.RowsDefaultCellStyle.ForeColor = themeForeColor;
            dgvCalibTab1.ColumnHeadersDefaultCellStyle.BackColor = themeBackColor;
            dgvCalibTab1.ColumnHeadersDefaultCellStyle.ForeColor = themeForeColor;
            dgvCalibTab1.RowHeadersDefaultCellStyle.BackColor = themeBackColor;
            dgvCalibTab1.RowHeadersDefaultCellStyle.ForeColor = themeForeColor;

            

            //=================== ACCELERATION ENRICHMENT ====================
            dgAccelEnrich.BackgroundColor = themeBackColor;
            dgAccelEnrich.ForeColor = themeForeColor;
            dgAccelEnrich.Font = new Font("Microsoft Sans Serif", 9,
                                                FontStyle.Regular, GraphicsUnit.Point, 0);
            dgAccelEnrich.RowsDefaultCellStyle.BackColor = themeBackColor;
            dgAccelEnrich.RowsDefaultCellStyle.ForeColor = themeForeColor;
            dgAccelEnrich.ColumnHeadersDefaultCellStyle.BackColor = themeBackColor;
            dgAccelEnrich.ColumnHeadersDefaultCellStyle.ForeColor = themeForeColor;
            dgAccelEnrich.RowHeadersDefaultCellStyle.BackColor = themeBackColor;
            dgAccelEnrich.RowHeadersDefaultCellStyle.ForeColor = themeForeColor;

            
             //==================== ACIDLE CONTROL TAB ======================
            panel21.BackColor = themeBackColor;
            panel21.ForeColor = themeForeColor;
            // The helper methods take the back color, then the fore color, then the control. They
            // are used for this tab's combo boxes, read-lock check box, labels and text boxes.
            setComboBoxColorValue(themeBackColor, themeForeColor, cmbIdleBase);
            setComboBoxColorValue(themeBackColor, themeForeColor, cmbIdleCrankingDelta);
            setComboBoxColorValue(themeBackColor, themeForeColor, cmbIdleControl8);
            setComboBoxColorValue(themeBackColor, themeForeColor, cmbLiftOffIdleIncrease);
            setCheckBoxColorValue(themeBackColor, themeForeColor, chkReadLock);
            setComboBoxColorValue(themeBackColor, themeForeColor, cmbACInjectionTrim1);

            setLabelBackForeColor(themeBackColor, themeForeColor, lblIdleBase);
            setLabelBackForeColor(themeBackColor, themeForeColor, lblThrottleIdleIncrease);
            setLabelBackForeColor(themeBackColor, themeForeColor, lblLiftOffIdleIncrease);
            setLabelBackForeColor(themeBackColor, themeForeColor, lblIdleClkP);
            setLabelBackForeColor(themeBackColor, themeForeColor, label20);
            setLabelBackForeColor(themeBackColor, themeForeColor, lblBattDepInjector);
            setLabelBackForeColor(themeBackColor, themeForeColor, label14);
            setLabelBackForeColor(themeBackColor, themeForeColor, label18);
            setLabelBackForeColor(themeBackColor, themeForeColor, label16);
            setLabelBackForeColor(themeBackColor, themeForeColor, label12);
            setLabelBackForeColor(themeBackColor, themeForeColor, label117);
            setLabelBackForeColor(themeBackColor, themeForeColor, label22);
            setLabelBackForeColor(themeBackColor, themeForeColor, lblLimiterRpm);

            // The four text boxes on this tab are colored through setTextBoxBackForeColor with the
            // same argument order as the other helpers.
            setTextBoxBackForeColor(themeBackColor, themeForeColor, txtThrottleIdleIncrease1);
            setTextBoxBackForeColor(themeBackColor, themeForeColor, txtACIgnitionTrim1);
            setTextBoxBackForeColor(themeBackColor, themeForeColor, txtIdleClks1);
            setTextBoxBackForeColor(themeBackColor, themeForeColor, txtAcIdleIncrease1);

            setLabelBackForeColor(themeBackColor, themeForeColor, lblIdleControl1);
            setLabelBackForeColor(themeBackColor, themeForeColor, lblIdleControl2);
            setLabelBackForeColor(themeBackColor, themeForeColor, lblIdleControl3);
            setLabelBackForeColor(themeBackColor, themeForeColor, lblIdleControl4);
            setLabelBackForeColor(themeBackColor, themeForeColor, lblIdleControl5);
            setLabelBackForeColor(themeBackColor, themeForeColor, lblIdleControl6);
            setLabelBackForeColor(themeBackColor, themeForeColor, lblIdleControl7);
            setLabelBackForeColor(themeBackColor, themeForeColor, label119);
            setLabelBackForeColor(themeBackColor, themeForeColor, label120);
            setLabelBackForeColor(themeBackColor, themeForeColor, label136);
            // panel22 is given both colors directly, like panel21 above.
            panel22.BackColor = themeBackColor;
            panel22.ForeColor = themeForeColor;

             //==================== CELL ENRICHMENT TAB ======================
            panel7.BackColor = themeBackColor;
            panel7.ForeColor = themeForeColor;
            setLabelBackForeColor(themeBackColor, themeForeColor, label6);
            setLabelBackForeColor(themeBackColor, themeForeColor, label8);
            setLabelBackForeColor(themeBackColor, themeForeColor, lblBattDepInjector);
            setLabelBackForeColor(themeBackColor, themeForeColor, lblAccelEnrich);
            // This block sets no font, so the 9-point regular font assigned to dgvCalibTab1
            // earlier stays in effect. The same holds for dgAccelEnrich further down.
            dgvCalibTab1.BackgroundColor = themeBackColor;
            dgvCalibTab1.ForeColor = themeForeColor;

            dgvCalibTab1.RowsDefaultCellStyle.BackColor = themeBackColor;
            dgvCalibTab1.RowsDefaultCellStyle.ForeColor = themeForeColor;
            dgvCalibTab1.ColumnHeadersDefaultCellStyle.BackColor = themeBackColor;
            dgvCalibTab1.ColumnHeadersDefaultCellStyle.ForeColor = themeForeColor;
            dgvCalibTab1.RowHeadersDefaultCellStyle.BackColor = themeBackColor;
            dgvCalibTab1.RowHeadersDefaultCellStyle.ForeColor = themeForeColor;

            // Both battery grids follow the same eight-step pattern as the map grids: background,
            // fore color, then cell, column-header and row-header default styles.
            dgBattInjector.BackgroundColor = themeBackColor;
            dgBattInjector.ForeColor = themeForeColor;
            dgBattInjector.RowsDefaultCellStyle.BackColor = themeBackColor;
            dgBattInjector.RowsDefaultCellStyle.ForeColor = themeForeColor;
            dgBattInjector.ColumnHeadersDefaultCellStyle.BackColor = themeBackColor;
            dgBattInjector.ColumnHeadersDefaultCellStyle.ForeColor = themeForeColor;
            dgBattInjector.RowHeadersDefaultCellStyle.BackColor = themeBackColor;
            dgBattInjector.RowHeadersDefaultCellStyle.ForeColor = themeForeColor;

            dgBattIgnition.BackgroundColor = themeBackColor;
            dgBattIgnition.ForeColor = themeForeColor;
            dgBattIgnition.RowsDefaultCellStyle.BackColor = themeBackColor;
            dgBattIgnition.RowsDefaultCellStyle.ForeColor = themeForeColor;
            dgBattIgnition.ColumnHeadersDefaultCellStyle.BackColor = themeBackColor;
            dgBattIgnition.ColumnHeadersDefaultCellStyle.ForeColor = themeForeColor;
            dgBattIgnition.RowHeadersDefaultCellStyle.BackColor = themeBackColor;
            dgBattIgnition.RowHeadersDefaultCellStyle.ForeColor = themeForeColor;

            dgAccelEnrich.BackgroundColor = themeBackColor;
            dgAccelEnrich.ForeColor = themeForeColor;
            dgAccelEnrich.RowsDefaultCellStyle.BackColor = themeBackColor;
            dgAccelEnrich.RowsDefaultCellStyle.ForeColor = themeForeColor;
            dgAccelEnrich.ColumnHeadersDefaultCellStyle.BackColor = themeBackColor;
            dgAccelEnrich.ColumnHeadersDefaultCellStyle.ForeColor = themeForeColor;
            dgAccelEnrich.RowHeadersDefaultCellStyle.BackColor = themeBackColor;
            dgAccelEnrich.RowHeadersDefaultCellStyle.ForeColor = themeForeColor;

            panel24.BackColor = themeBackColor;
            panel24.ForeColor = themeForeColor;

            //============================= VE AND AECA AWD TAB ======================================

            panel29.BackColor = themeBackColor;
            panel29.ForeColor = themeForeColor;

            // The eight txtSpMap numeric inputs are colored through setNumericUpDownColorValue
            // rather than by direct property assignment.
            setNumericUpDownColorValue(themeBackColor, themeForeColor, txtSpMap1);
            setNumericUpDownColorValue(themeBackColor, themeForeColor, txtSpMap2);
            setNumericUpDownColorValue(themeBackColor, themeForeColor, txtSpMap3);
            setNumericUpDownColorValue(themeBackColor, themeForeColor, txtSpMap4);
            setNumericUpDownColorValue(themeBackColor, themeForeColor, txtSpMap5);
            setNumericUpDownColorValue(themeBackColor, themeForeColor, txtSpMap6);
            setNumericUpDownColorValue(themeBackColor, themeForeColor, txtSpMap7);
            setNumericUpDownColorValue(themeBackColor, themeForeColor, txtSpMap8);

            setLabelBackForeColor(themeBackColor, themeForeColor, label21);
            setLabelBackForeColor(themeBackColor, themeForeColor, label29);
            setLabelBackForeColor(themeBackColor, themeForeColor, label31);
            setLabelBackForeColor(themeBackColor, themeForeColor, label33);
            setLabelBackForeColor(themeBackColor, themeForeColor, label37);
            setLabelBackForeColor(themeBackColor, themeForeColor, label23);
            setLabelBackForeColor(themeBackColor, themeForeColor, label103);
            setLabelBackForeColor(themeBackColor, themeForeColor, label102);
            setLabelBackForeColor(themeBackColor, themeForeColor, label41);
            setLabelBackForeColor(themeBackColor, themeForeColor, label39);
            setLabelBackForeColor(themeBackColor, themeForeColor, label3);
            setLabelBackForeColor(themeBackColor, themeForeColor, label13);
            setLabelBackForeColor(themeBackColor, themeForeColor, label7);
            setLabelBackForeColor(themeBackColor, themeForeColor, label9);
            setLabelBackForeColor(themeBackColor, themeForeColor, label108);
            setLabelBackForeColor(themeBackColor, themeForeColor, label109);
            setLabelBackForeColor(themeBackColor, themeForeColor, label113);
            setLabelBackForeColor(themeBackColor, themeForeColor, label115);

            setLabelBackForeColor(themeBackColor, themeForeColor, label17);
            setLabelBackForeColor(themeBackColor, themeForeColor, label25);
            setLabelBackForeColor(themeBackColor, themeForeColor, label35);
            setLabelBackForeColor(themeBackColor, themeForeColor, label43);

            // The injector pulse, status, ignition status and traction status labels come in
            // groups of four and all receive the same theme colors.
            setLabelBackForeColor(themeBackColor, themeForeColor, lblIPW1);
            setLabelBackForeColor(themeBackColor, themeForeColor, lblIPW2);
            setLabelBackForeColor(themeBackColor, themeForeColor, lblIPW3);
            setLabelBackForeColor(themeBackColor, themeForeColor, lblIPW4);

            setLabelBackForeColor(themeBackColor, themeForeColor, lblInjStatus1);
            setLabelBackForeColor(themeBackColor, themeForeColor, lblInjStatus2);
            setLabelBackForeColor(themeBackColor, themeForeColor, lblInjStatus3);
            setLabelBackForeColor(themeBackColor, themeForeColor, lblInjStatus4);

            setLabelBackForeColor(themeBackColor, themeForeColor, lblIngStatus1);
            setLabelBackForeColor(themeBackColor, themeForeColor, lblIngStatus2);
            setLabelBackForeColor(themeBackColor, themeForeColor, lblIngStatus3);
            setLabelBackForeColor(themeBackColor, themeForeColor, lblIngStatus4);

            setLabelBackForeColor(themeBackColor, themeForeColor, lblTractionStatus1);
            setLabelBackForeColor(themeBackColor, themeForeColor, lblTractionStatus2);
            setLabelBackForeColor(themeBackColor, themeForeColor, lblTractionStatus3);
            setLabelBackForeColor(themeBackColor, themeForeColor, lblTractionStatus4);

            // toolStatusBar goes through the same label helper as the plain labels above.
            setLabelBackForeColor(themeBackColor, themeForeColor, toolStatusBar);
            
            setLabelBackForeColor(themeBackColor, themeForeColor, label123);
            setLabelBackForeColor(themeBackColor, themeForeColor, label125);
            setLabelBackForeColor(themeBackColor, themeForeColor, label126);
            setLabelBackForeColor(themeBackColor, themeForeColor, label127);
            setLabelBackForeColor(themeBackColor, themeForeColor, label128);
            setLabelBackForeColor(themeBackColor, themeForeColor, label129);
            setLabelBackForeColor(themeBackColor, themeForeColor, label130);
            setLabelBackForeColor(themeBackColor, themeForeColor, label111);
            setLabelBackForeColor(themeBackColor, themeForeColor, label131);
            setLabelBackForeColor(themeBackColor, themeForeColor, label132);
            setLabelBackForeColor(themeBackColor, themeForeColor, label133);
            setLabelBackForeColor(themeBackColor, themeForeColor, label134);

            setLabelBackForeColor(themeBackColor, themeForeColor, label116);
            setLabelBackForeColor(themeBackColor, themeForeColor, label19);

            setLabelBackForeColor(themeBackColor, themeForeColor, lblHW1);
            setLabelBackForeColor(themeBackColor, themeForeColor, label118);
            setLabelBackForeColor(themeBackColor, themeForeColor, lblSW1);
            setLabelBackForeColor(themeBackColor, themeForeColor, label122);
            setLabelBackForeColor(themeBackColor, themeForeColor, lblHW2);
            setLabelBackForeColor(themeBackColor, themeForeColor, label135);
            setLabelBackForeColor(themeBackColor, themeForeColor, lblSW2);

            tableLayoutPanel6.BackColor = themeBackColor;
            // The background of tableLayoutPanel7 through tableLayoutPanel19 in this list is set
            // to the theme's fore color, not its back color. tableLayoutPanel6, tableLayoutPanel20
            // and tableLayoutPanel25 take the back color. With a dark theme, these panels'
            // backgrounds therefore become the light text color.
            tableLayoutPanel7.BackColor = themeForeColor;
            tableLayoutPanel39.BackColor = themeForeColor;
            tableLayoutPanel9.BackColor = themeForeColor;
            tableLayoutPanel10.BackColor = themeForeColor;
            tableLayoutPanel11.BackColor = themeForeColor;
            tableLayoutPanel12.BackColor = themeForeColor;
            tableLayoutPanel13.BackColor = themeForeColor;
            tableLayoutPanel14.BackColor = themeForeColor;
            tableLayoutPanel38.BackColor = themeForeColor;
            tableLayoutPanel16.BackColor = themeForeColor;
            tableLayoutPanel17.BackColor = themeForeColor;
            tableLayoutPanel18.BackColor = themeForeColor;
            tableLayoutPanel19.BackColor = themeForeColor;
            tableLayoutPanel20.BackColor = themeBackColor;
            tableLayoutPanel25.BackColor = themeBackColor;

            // The fuel and ignition trim labels, four of each, are colored last among the labels.
            setLabelBackForeColor(themeBackColor, themeForeColor, lblFuelTrim1);
            setLabelBackForeColor(themeBackColor, themeForeColor, lblFuelTrim2);
            setLabelBackForeColor(themeBackColor, themeForeColor, lblFuelTrim3);
            setLabelBackForeColor(themeBackColor, themeForeColor, lblFuelTrim4);
            setLabelBackForeColor(themeBackColor, themeForeColor, lblIgnTrim1);
            setLabelBackForeColor(themeBackColor, themeForeColor, lblIgnTrim2);
            setLabelBackForeColor(themeBackColor, themeForeColor, lblIgnTrim3);
            setLabelBackForeColor(themeBackColor, themeForeColor, lblIgnTrim4);

            // IsControlsWhite selects the Metro style. True gives the Light style to the four duty
            // progress bars, the status progress bar and the tab control, and false gives Dark.
            // These controls are themed by style instead of by the explicit colors used above.
            if (controlThemeSelection)
            {
                pbrIngDuty1.Theme = MetroFramework.MetroThemeStyle.Light;
                pbrIngDuty2.Theme = MetroFramework.MetroThemeStyle.Light;
                pbrIngDuty3.Theme = MetroFramework.MetroThemeStyle.Light;
                pbrIngDuty4.Theme = MetroFramework.MetroThemeStyle.Light;
                toolStripProgressBar.Theme = MetroFramework.MetroThemeStyle.Light;
                metroTabControl1.Theme = MetroFramework.MetroThemeStyle.Light;
            }
            else
            {
                pbrIngDuty1.Theme = MetroFramework.MetroThemeStyle.Dark;
                pbrIngDuty2.Theme = MetroFramework.MetroThemeStyle.Dark;
                pbrIngDuty3.Theme = MetroFramework.MetroThemeStyle.Dark;
                pbrIngDuty4.Theme = MetroFramework.MetroThemeStyle.Dark;
                toolStripProgressBar.Theme = MetroFramework.MetroThemeStyle.Dark;
                metroTabControl1.Theme = MetroFramework.MetroThemeStyle.Dark;
            }

            // Both cell styles are read again from Settings.Default instead of from the fields set
            // at the top; the values match as long as the settings do not change during this call.
            // The highlight style's selection color becomes the theme text color, and the normal
            // style's background becomes the theme back color.
            highlightCellColorStyle.SelectionBackColor = SYVERIO.CalneDor.Properties.Settings.Default.myThemeForeColor;
            normalCellStyle.BackColor = SYVERIO.CalneDor.Properties.Settings.Default.myThemeColor;

            // Check boxes gathered in checkBoxCollection get both theme colors directly in a loop.
            // An empty collection simply leaves the loop with nothing to do.
            foreach (CheckBox currentControl in this.checkBoxCollection)
            {
                currentControl.BackColor = themeBackColor;
                currentControl.ForeColor = themeForeColor;
            }
        }

        /// <summary>
        /// Shows AboutBox as a splash for three seconds while the main form is hidden. Thread.Sleep
        /// blocks the thread that calls this method, and on the UI thread no window messages are
        /// handled during the wait. Update makes the splash paint once before the sleep so it is
        /// not shown blank.
        /// </summary>
        private void showSplashScreen()
        {
            try
            {
                this.Hide();
                AboutBox frmSplashScreen = new AboutBox();
                frmSplashScreen.Show();
                frmSplashScreen.Update();
                Thread.Sleep(3000);
                // Close on a form opened with Show also disposes it, so no separate Dispose is
                // needed here.
                frmSplashScreen.Close();
                this.Visible = true;
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown. If it happens before Visible is set
                // back to true, the main form stays hidden.
                logger.Error(ex);
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // With OKCancel, pressing Cancel or closing the box returns Cancel, which leaves the
            // application running and still connected.
            DialogResult result = MessageBox.Show("Do you want to close the application?", "Confirm Close?"
                                                                        , MessageBoxButtons.OKCancel);

            if (result == DialogResult.OK)
            {
                // The read thread is stopped and the flag cleared before the ECU disconnect. This
                // step runs only when the flag shows a realtime read is active.
                if (isRealtimeRunning)
                {
                    stopRealTimeReadThread();
                    isRealtimeRunning = false;
                }

                // Disconnect goes through the shared ECUManager instance, and Close then ends the
                // form.
                Dx.SDK.ECUManager.Instance.Disconnect();
                this.Close();
            }
        }

        /// <summary>
        /// Has no body, so closing the form any other way than through the Exit menu item runs no
        /// thread stop or disconnect from this handler.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // ShowDialog blocks until the box is closed. A form shown modally is not disposed when
            // it closes, which is why Dispose follows immediately.
            AboutBox ab = new AboutBox();
            ab.ShowDialog(); 
            ab.Dispose();
        }

        /// <summary>
        /// Has no body, so a change of the selected tab triggers nothing here.
        /// </summary>
        private void tabMain_SelectedIndexChanged(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Order matters here. Row headers are labelled after InitializeCalneDor, so they apply to
        /// whatever rows the grids hold by then. The saved window size is taken last, after every
        /// layout change in this method.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {

            InteractivePage();
            checkTuningMode();
            InitializeCalneDor();
            setOriginalMapRowHeaders();
            // Menu painting is handed to a professional renderer that draws with the colors
            // supplied by TestColorTable.
            mnuMain.Renderer = new ToolStripProfessionalRenderer(new TestColorTable());
            // Removing the three pages from the tab control's Controls collection takes them off
            // the tab strip. The page objects remain fields of the form.
            this.metroTabControl1.Controls.Remove(this.tabPage11);
            this.metroTabControl1.Controls.Remove(this.tabPage13);
            this.metroTabControl1.Controls.Remove(this.tabPage15);
            // Set only after all of the initialization above has finished.
            CellValueChanged = true;
            // formWidth and formHidth take the outer size of the form in pixels, borders and title
            // bar included. The field names are used as they stand.
            WindowDetails.formWidth = this.Width;
            WindowDetails.formHidth = this.Height;
        }

        /// <summary>
        /// Widens the row headers of seven map grids to 80 pixels and writes a text label from
        /// rowHeaderValue into the header of each data row.
        /// </summary>
        private void setOriginalMapRowHeaders()
        {
            dgFuel11Grid.RowHeadersWidth = 80;
            dgIgnition1grid.RowHeadersWidth = 80;

            // ri is pre-decremented before use, so labels are taken in reverse order. In a 16-row
            // grid, row 0 gets rowHeaderValue[15] and row 15 gets rowHeaderValue[0]. In a 10-row
            // grid, the rows get indices 15 down to 6, and indices 0 to 5 are not used. A
            // seventeenth data row would need index -1.
            int ri = 16;
            foreach (DataGridViewRow dr in dgFuel11Grid.Rows)
            {
                // The placeholder row used for adding new rows is skipped and does not use up an
                // index, so labels stay aligned with the real rows.
                if (!dr.IsNewRow)
                    dr.HeaderCell.Value = rowHeaderValue[--ri].ToString();
            }

            // The counter restarts at 16 for every grid, so all seven grids show identical labels
            // row for row.
            dgFuel2Grid.RowHeadersWidth = 80;
            ri = 16;
            foreach (DataGridViewRow dr in dgFuel2Grid.Rows)
            {
                if (!dr.IsNewRow)
                    dr.HeaderCell.Value = rowHeaderValue[--ri].ToString();
            }

            dgFuel3Grid.RowHeadersWidth = 80;
            ri = 16;
            foreach (DataGridViewRow dr in dgFuel3Grid.Rows)
            {
                if (!dr.IsNewRow)
                    dr.HeaderCell.Value = rowHeaderValue[--ri].ToString();
            }

            dgIgnition1grid.RowHeadersWidth = 80;
            ri = 16;
            foreach (DataGridViewRow dr in dgIgnition1grid.Rows)
            {
                if (!dr.IsNewRow)
                    dr.HeaderCell.Value = rowHeaderValue[--ri].ToString();
            }

            dgIgnition2grid.RowHeadersWidth = 80;
            ri = 16;
            foreach (DataGridViewRow dr in dgIgnition2grid.Rows)
            {
                if (!dr.IsNewRow)
                    dr.HeaderCell.Value = rowHeaderValue[--ri].ToString();
            }

            dgIgnition3grid.RowHeadersWidth = 80;
            ri = 16;
            foreach (DataGridViewRow dr in dgIgnition3grid.Rows)
            {
                if (!dr.IsNewRow)
                    dr.HeaderCell.Value = rowHeaderValue[--ri].ToString();
            }

            // dgIgnition4grid is labelled here the same way as the other six grids.
            dgIgnition4grid.RowHeadersWidth = 80;
            ri = 16;
            foreach (DataGridViewRow dr in dgIgnition4grid.Rows)
            {
                if (!dr.IsNewRow)
                    dr.HeaderCell.Value = rowHeaderValue[--ri].ToString();
            }
        }
    }
}

/*
 * Prepares the main window for use. It fills the fuel and ignition map grids with fixed row labels
 * and relabels the calibration grids and labels for the chosen tuning mode. It loads default map
 * data, wires context menus, charts and gauges, and creates three queues that each raise their own
 * dequeue handler. It also lists matching serial ports. checkTuningMode is the entry point for the
 * mode: when UIUtility reports -1 it shows the ModeSelection dialog first, then hands the
 * configured mode to configureTuningMode, which stores it on the shared UIUtility instance before
 * relabelling. InitializeCalneDor and configureTuningMode catch their own exceptions and log them,
 * so a failure stops the remaining setup steps without reaching the caller.
 */
namespace CalneDor
{
    using info.lundin.math;
    using MetroFramework;
    using MetroFramework.Controls;
    using MetroFramework.Forms;
    using MRG.Controls.UI;
    using SYVERIO.CalneDor;
    using SYVERIO.CalneDor.DataObject;
    using SYVERIO.CalneDor.Utils;
    using System;
    using System.Drawing;
    using System.Management;
    using System.Resources;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using Xml;
    using ZedGraph;
    using System.Collections.Generic;
    using System.Security.Cryptography;
    using Utils;
    using System.Timers;
    using System.Linq;
    using System.Media;
    using DirectX.Capture;
    using System.Drawing.Imaging;
           
    
    
    public partial class MainForm : System.Windows.Forms.Form
    {
        // Set up row headers on the Ignition and Fuel 1 maps
        private void set1BarMapRowHeaders() {

                // Every grid below is indexed Rows[0] to Rows[15], so each one must already hold
                // at least sixteen rows; otherwise Rows[i] throws ArgumentOutOfRangeException, and
                // with no try/catch here it reaches the caller. Fuel 1 and Ignition 1 get 80-pixel
                // header columns, while the later grids get 100.
                dgFuel11Grid.RowHeadersWidth = 80;
                dgIgnition1grid.RowHeadersWidth = 80;                 
                // Labels descend from the top row: row 0 carries "200 (14.3 psi)" and row 15
                // carries "23 (-11.3 psi)". Each label is a value followed by a psi figure in
                // parentheses, and the same sixteen strings are repeated for every grid in this
                // method, so changing one row label means editing all seven grids to keep them
                // matched.
                dgFuel11Grid.Rows[0].HeaderCell.Value = "200 (14.3 psi)";
                dgFuel11Grid.Rows[1].HeaderCell.Value = "188 (12.5 psi)";
                dgFuel11Grid.Rows[2].HeaderCell.Value = "177 (11 psi)";
                dgFuel11Grid.Rows[3].HeaderCell.Value = "165 (9.2 psi)";
                dgFuel11Grid.Rows[4].HeaderCell.Value = "153 (7.5 psi)";
                dgFuel11Grid.Rows[5].HeaderCell.Value = "141 (5.7 psi)";
                dgFuel11Grid.Rows[6].HeaderCell.Value = "130 (4.1 psi)";
                dgFuel11Grid.Rows[7].HeaderCell.Value = "118 (2.4 psi)";
                dgFuel11Grid.Rows[8].HeaderCell.Value = "106 (0.7 psi)";
                dgFuel11Grid.Rows[9].HeaderCell.Value = "94 (-1.1 psi)";
                dgFuel11Grid.Rows[10].HeaderCell.Value = "83 (-2.3 psi)";
                dgFuel11Grid.Rows[11].HeaderCell.Value = "70 (-4.5 psi)";
                dgFuel11Grid.Rows[12].HeaderCell.Value = "59 (-6.1 psi)";
                dgFuel11Grid.Rows[13].HeaderCell.Value = "47 (-7.8 psi)";
                dgFuel11Grid.Rows[14].HeaderCell.Value = "35 (-9.6 psi)";
                dgFuel11Grid.Rows[15].HeaderCell.Value = "23 (-11.3 psi)";

                // The ignition grid gets exactly the fuel grid's labels, so row i means the same
                // thing in both maps of the pair.
                dgIgnition1grid.Rows[0].HeaderCell.Value = "200 (14.3 psi)";
                dgIgnition1grid.Rows[1].HeaderCell.Value = "188 (12.5 psi)";
                dgIgnition1grid.Rows[2].HeaderCell.Value = "177 (11 psi)";
                dgIgnition1grid.Rows[3].HeaderCell.Value = "165 (9.2 psi)";
                dgIgnition1grid.Rows[4].HeaderCell.Value = "153 (7.5 psi)";
                dgIgnition1grid.Rows[5].HeaderCell.Value = "141 (5.7 psi)";
                dgIgnition1grid.Rows[6].HeaderCell.Value = "130 (4.1 psi)";
                dgIgnition1grid.Rows[7].HeaderCell.Value = "118 (2.4 psi)";
                dgIgnition1grid.Rows[8].HeaderCell.Value = "106 (0.7 psi)";
                dgIgnition1grid.Rows[9].HeaderCell.Value = "94 (-1.1 psi)";
                dgIgnition1grid.Rows[10].HeaderCell.Value = "83 (-2.3 psi)";
                dgIgnition1grid.Rows[11].HeaderCell.Value = "70 (-4.5 psi)";
                dgIgnition1grid.Rows[12].HeaderCell.Value = "59 (-6.1 psi)";
                dgIgnition1grid.Rows[13].HeaderCell.Value = "47 (-7.8 psi)";
                dgIgnition1grid.Rows[14].HeaderCell.Value = "35 (-9.6 psi)";
                dgIgnition1grid.Rows[15].HeaderCell.Value = "23 (-11.3 psi)";                                                  

            #region Fuel 2
            // Fuel 2 and Ignition 2 use the wider 100-pixel header column and the same sixteen
            // labels as the first pair.
            dgFuel2Grid.RowHeadersWidth = 100;   
            dgIgnition2grid.RowHeadersWidth = 100; 
            dgFuel2Grid.Rows[0].HeaderCell.Value = "200 (14.3 psi)";
            dgFuel2Grid.Rows[1].HeaderCell.Value = "188 (12.5 psi)";
            dgFuel2Grid.Rows[2].HeaderCell.Value = "177 (11 psi)";
            dgFuel2Grid.Rows[3].HeaderCell.Value = "165 (9.2 psi)";
            dgFuel2Grid.Rows[4].HeaderCell.Value = "153 (7.5 psi)";
            dgFuel2Grid.Rows[5].HeaderCell.Value = "141 (5.7 psi)";
            dgFuel2Grid.Rows[6].HeaderCell.Value = "130 (4.1 psi)";
            dgFuel2Grid.Rows[7].HeaderCell.Value = "118 (2.4 psi)";
            dgFuel2Grid.Rows[8].HeaderCell.Value = "106 (0.7 psi)";
            dgFuel2Grid.Rows[9].HeaderCell.Value = "94 (-1.1 psi)";
            dgFuel2Grid.Rows[10].HeaderCell.Value = "83 (-2.3 psi)";
            dgFuel2Grid.Rows[11].HeaderCell.Value = "70 (-4.5 psi)";
            dgFuel2Grid.Rows[12].HeaderCell.Value = "59 (-6.1 psi)";
            dgFuel2Grid.Rows[13].HeaderCell.Value = "47 (-7.8 psi)";
            dgFuel2Grid.Rows[14].HeaderCell.Value = "35 (-9.6 psi)";
            dgFuel2Grid.Rows[15].HeaderCell.Value = "23 (-11.3 psi)";

            dgIgnition2grid.Rows[0].HeaderCell.Value = "200 (14.3 psi)";
            dgIgnition2grid.Rows[1].HeaderCell.Value = "188 (12.5 psi)";
            dgIgnition2grid.Rows[2].HeaderCell.Value = "177 (11 psi)";
            dgIgnition2grid.Rows[3].HeaderCell.Value = "165 (9.2 psi)";
            dgIgnition2grid.Rows[4].HeaderCell.Value = "153 (7.5 psi)";
            dgIgnition2grid.Rows[5].HeaderCell.Value = "141 (5.7 psi)";
            dgIgnition2grid.Rows[6].HeaderCell.Value = "130 (4.1 psi)";
            dgIgnition2grid.Rows[7].HeaderCell.Value = "118 (2.4 psi)";
            dgIgnition2grid.Rows[8].HeaderCell.Value = "106 (0.7 psi)";
            dgIgnition2grid.Rows[9].HeaderCell.Value = "94 (-1.1 psi)";
            dgIgnition2grid.Rows[10].HeaderCell.Value = "83 (-2.3 psi)";
            dgIgnition2grid.Rows[11].HeaderCell.Value = "70 (-4.5 psi)";
            dgIgnition2grid.Rows[12].HeaderCell.Value = "59 (-6.1 psi)";
            dgIgnition2grid.Rows[13].HeaderCell.Value = "47 (-7.8 psi)";
            dgIgnition2grid.Rows[14].HeaderCell.Value = "35 (-9.6 psi)";
            dgIgnition2grid.Rows[15].HeaderCell.Value = "23 (-11.3 psi)";
            #endregion


            #region Fuel 3
          // Third fuel/ignition pair, labelled identically to the pairs above.
          dgFuel3Grid.RowHeadersWidth = 100;
                dgIgnition3grid.RowHeadersWidth = 100;  
                dgFuel3Grid.Rows[0].HeaderCell.Value = "200 (14.3 psi)";
                dgFuel3Grid.Rows[1].HeaderCell.Value = "188 (12.5 psi)";
                dgFuel3Grid.Rows[2].HeaderCell.Value = "177 (11 psi)";
                dgFuel3Grid.Rows[3].HeaderCell.Value = "165 (9.2 psi)";
                dgFuel3Grid.Rows[4].HeaderCell.Value = "153 (7.5 psi)";
                dgFuel3Grid.Rows[5].HeaderCell.Value = "141 (5.7 psi)";
                dgFuel3Grid.Rows[6].HeaderCell.Value = "130 (4.1 psi)";
                dgFuel3Grid.Rows[7].HeaderCell.Value = "118 (2.4 psi)";
                dgFuel3Grid.Rows[8].HeaderCell.Value = "106 (0.7 psi)";
                dgFuel3Grid.Rows[9].HeaderCell.Value = "94 (-1.1 psi)";
                dgFuel3Grid.Rows[10].HeaderCell.Value = "83 (-2.3 psi)";
                dgFuel3Grid.Rows[11].HeaderCell.Value = "70 (-4.5 psi)";
                dgFuel3Grid.Rows[12].HeaderCell.Value = "59 (-6.1 psi)";
                dgFuel3Grid.Rows[13].HeaderCell.Value = "47 (-7.8 psi)";
                dgFuel3Grid.Rows[14].HeaderCell.Value = "35 (-9.6 psi)";
                dgFuel3Grid.Rows[15].HeaderCell.Value = "23 (-11.3 psi)";

                dgIgnition3grid.Rows[0].HeaderCell.Value = "200 (14.3 psi)";
                dgIgnition3grid.Rows[1].HeaderCell.Value = "188 (12.5 psi)";
                dgIgnition3grid.Rows[2].HeaderCell.Value = "177 (11 psi)";
                dgIgnition3grid.Rows[3].HeaderCell.Value = "165 (9.2 psi)";
                dgIgnition3grid.Rows[4].HeaderCell.Value = "153 (7.5 psi)";
                dgIgnition3grid.Rows[5].HeaderCell.Value = "141 (5.7 psi)";
                dgIgnition3grid.Rows[6].HeaderCell.Value = "130 (4.1 psi)";
                dgIgnition3grid.Rows[7].HeaderCell.Value = "118 (2.4 psi)";
                dgIgnition3grid.Rows[8].HeaderCell.Value = "106 (0.7 psi)";
                dgIgnition3grid.Rows[9].HeaderCell.Value = "94 (-1.1 psi)";
                dgIgnition3grid.Rows[10].HeaderCell.Value = "83 (-2.3 psi)";
                dgIgnition3grid.Rows[11].HeaderCell.Value = "70 (-4.5 psi)";
                dgIgnition3grid.Rows[12].HeaderCell.Value = "59 (-6.1 psi)";
                dgIgnition3grid.Rows[13].HeaderCell.Value = "47 (-7.8 psi)";
                dgIgnition3grid.Rows[14].HeaderCell.Value = "35 (-9.6 psi)";
                dgIgnition3grid.Rows[15].HeaderCell.Value = "23 (-11.3 psi)";
            #endregion
           
            // Ignition 4 is labelled on its own, with no fuel grid set alongside it in this
            // method.
            dgIgnition4grid.RowHeadersWidth = 100;

            dgIgnition4grid.Rows[0].HeaderCell.Value = "200 (14.3 psi)";
            dgIgnition4grid.Rows[1].HeaderCell.Value = "188 (12.5 psi)";
            dgIgnition4grid.Rows[2].HeaderCell.Value = "177 (11 psi)";
            dgIgnition4grid.Rows[3].HeaderCell.Value = "165 (9.2 psi)";
            dgIgnition4grid.Rows[4].HeaderCell.Value = "153 (7.5 psi)";
            dgIgnition4grid.Rows[5].HeaderCell.Value = "141 (5.7 psi)";
            dgIgnition4grid.Rows[6].HeaderCell.Value = "130 (4.1 psi)";
            dgIgnition4grid.Rows[7].HeaderCell.Value = "118 (2.4 psi)";
            dgIgnition4grid.Rows[8].HeaderCell.Value = "106 (0.7 psi)";
            dgIgnition4grid.Rows[9].HeaderCell.Value = "94 (-1.1 psi)";
            dgIgnition4grid.Rows[10].HeaderCell.Value = "83 (-2.3 psi)";
            dgIgnition4grid.Rows[11].HeaderCell.Value = "70 (-4.5 psi)";
            dgIgnition4grid.Rows[12].HeaderCell.Value = "59 (-6.1 psi)";
            dgIgnition4grid.Rows[13].HeaderCell.Value = "47 (-7.8 psi)";
            dgIgnition4grid.Rows[14].HeaderCell.Value = "35 (-9.6 psi)";
            dgIgnition4grid.Rows[15].HeaderCell.Value = "23 (-11.3 psi)";
        }

        /// <summary>
        /// The value -1 from getConfiguredTuningMode is the only case that opens the dialog. After
        /// ShowDialog returns, the mode is read again, and whatever value UIUtility holds at that
        /// point is passed to configureTuningMode, so the dialog's effect only shows up through
        /// that second read.
        /// </summary>
        private void checkTuningMode()
        {
            
            
    // The singleton is queried fresh on each call rather than cached, so each branch sees the
    // current stored mode.
    if (UIUtility.GetInstance().getConfiguredTuningMode() == -1)
            {
                ModeSelection modeSelection = new ModeSelection();
                
                modeSelection.ShowDialog();
                configureTuningMode(UIUtility.GetInstance().getConfiguredTuningMode());
            }
            else
            {
                configureTuningMode(UIUtility.GetInstance().getConfiguredTuningMode());
            }
            // This overwrites the text that configureTuningMode just set from getTuningModeString,
            // so what the box finally shows comes from getConfiguredTuningModeString.
            txtTuningMode.Text = UIUtility.GetInstance().getConfiguredTuningModeString();
            
        }

        /// <summary>
        /// The mode is written to UIUtility.CurrentTuningMode before any lookup, so it is stored
        /// even if a later header assignment throws. Each lookup passes tuningMode explicitly to
        /// getResourceStringForKey together with a key. Assignments run in order inside one try, so
        /// an exception such as a grid with fewer than ten columns is logged and every later header
        /// and label keeps its previous text, while earlier ones are already changed.
        /// </summary>
        private void configureTuningMode(int tuningMode)
        {
            try
            {

                UIUtility.GetInstance().CurrentTuningMode = tuningMode;

                txtTuningMode.Text = UIUtility.GetInstance().getTuningModeString(tuningMode);

                #region Coolant\Oil Temp injection

                // dgvCalibTab1 reuses the dgCoolantInjectionEnrich keys, so it ends up with the
                // same ten headers as dgCoolantInjectionEnrich below. Key numbers are one-based
                // while column indexes are zero-based: Columns[0] takes "column1" and Columns[9]
                // takes "column10".
                dgvCalibTab1.Columns[0].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgCoolantInjectionEnrich_column1_header", tuningMode);

                dgvCalibTab1.Columns[1].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgCoolantInjectionEnrich_column2_header", tuningMode);

                dgvCalibTab1.Columns[2].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgCoolantInjectionEnrich_column3_header", tuningMode);

                dgvCalibTab1.Columns[3].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgCoolantInjectionEnrich_column4_header", tuningMode);

                dgvCalibTab1.Columns[4].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgCoolantInjectionEnrich_column5_header", tuningMode);

                dgvCalibTab1.Columns[5].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgCoolantInjectionEnrich_column6_header", tuningMode);

                dgvCalibTab1.Columns[6].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgCoolantInjectionEnrich_column7_header", tuningMode);

                dgvCalibTab1.Columns[7].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgCoolantInjectionEnrich_column8_header", tuningMode);

                dgvCalibTab1.Columns[8].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgCoolantInjectionEnrich_column9_header", tuningMode);

                dgvCalibTab1.Columns[9].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgCoolantInjectionEnrich_column10_header", tuningMode);

                #endregion

                #region Coolant\Oil Temp injection

                // Same ten keys as the block above, applied to dgCoolantInjectionEnrich itself.
                dgCoolantInjectionEnrich.Columns[0].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgCoolantInjectionEnrich_column1_header", tuningMode);

                dgCoolantInjectionEnrich.Columns[1].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgCoolantInjectionEnrich_column2_header", tuningMode);

                dgCoolantInjectionEnrich.Columns[2].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgCoolantInjectionEnrich_column3_header", tuningMode);

                dgCoolantInjectionEnrich.Columns[3].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgCoolantInjectionEnrich_column4_header", tuningMode);

                dgCoolantInjectionEnrich.Columns[4].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgCoolantInjectionEnrich_column5_header", tuningMode);

                dgCoolantInjectionEnrich.Columns[5].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgCoolantInjectionEnrich_column6_header", tuningMode);

                dgCoolantInjectionEnrich.Columns[6].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgCoolantInjectionEnrich_column7_header", tuningMode);

                dgCoolantInjectionEnrich.Columns[7].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgCoolantInjectionEnrich_column8_header", tuningMode);

                dgCoolantInjectionEnrich.Columns[8].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgCoolantInjectionEnrich_column9_header", tuningMode);

                dgCoolantInjectionEnrich.Columns[9].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgCoolantInjectionEnrich_column10_header", tuningMode);
                #endregion Coolant/Oil temp injection

                #region Coolant\Oil Temp Ignition

                // Each column index i takes the key "dgCoolantIgnitionComp_column{i+1}_header", so
                // this grid needs ten columns.
                dgCoolantIgnitionComp.Columns[0].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgCoolantIgnitionComp_column1_header", tuningMode);

                dgCoolantIgnitionComp.Columns[1].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgCoolantIgnitionComp_column2_header", tuningMode);

                dgCoolantIgnitionComp.Columns[2].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgCoolantIgnitionComp_column3_header", tuningMode);

                dgCoolantIgnitionComp.Columns[3].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgCoolantIgnitionComp_column4_header", tuningMode);

                dgCoolantIgnitionComp.Columns[4].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgCoolantIgnitionComp_column5_header", tuningMode);

                dgCoolantIgnitionComp.Columns[5].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgCoolantIgnitionComp_column6_header", tuningMode);

                dgCoolantIgnitionComp.Columns[6].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgCoolantIgnitionComp_column7_header", tuningMode);

                dgCoolantIgnitionComp.Columns[7].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgCoolantIgnitionComp_column8_header", tuningMode);

                dgCoolantIgnitionComp.Columns[8].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgCoolantIgnitionComp_column9_header", tuningMode);

                dgCoolantIgnitionComp.Columns[9].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgCoolantIgnitionComp_column10_header", tuningMode);

                #endregion

                #region Air Temp injection

                // Same one-based key pattern for the air temperature injection grid; a grid with
                // fewer than ten columns throws here and ends the relabelling.
                dgAirTempInjection.Columns[0].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgAirTempInjection_column1_header", tuningMode);

                dgAirTempInjection.Columns[1].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgAirTempInjection_column2_header", tuningMode);

                dgAirTempInjection.Columns[2].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgAirTempInjection_column3_header", tuningMode);

                dgAirTempInjection.Columns[3].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgAirTempInjection_column4_header", tuningMode);

                dgAirTempInjection.Columns[4].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgAirTempInjection_column5_header", tuningMode);

                dgAirTempInjection.Columns[5].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgAirTempInjection_column6_header", tuningMode);

                dgAirTempInjection.Columns[6].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgAirTempInjection_column7_header", tuningMode);

                dgAirTempInjection.Columns[7].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgAirTempInjection_column8_header", tuningMode);

                dgAirTempInjection.Columns[8].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgAirTempInjection_column9_header", tuningMode);

                dgAirTempInjection.Columns[9].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgAirTempInjection_column10_header", tuningMode);

                #endregion

                #region Air Temp Ignition
                // Last of the column blocks; keys follow the
                // "dgAirTempIgnitionComp_column{n}_header" pattern for n from 1 to 10.
                dgAirTempIgnitionComp.Columns[0].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgAirTempIgnitionComp_column1_header", tuningMode);

                dgAirTempIgnitionComp.Columns[1].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgAirTempIgnitionComp_column2_header", tuningMode);

                dgAirTempIgnitionComp.Columns[2].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgAirTempIgnitionComp_column3_header", tuningMode);

                dgAirTempIgnitionComp.Columns[3].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgAirTempIgnitionComp_column4_header", tuningMode);

                dgAirTempIgnitionComp.Columns[4].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgAirTempIgnitionComp_column5_header", tuningMode);

                dgAirTempIgnitionComp.Columns[5].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgAirTempIgnitionComp_column6_header", tuningMode);

                dgAirTempIgnitionComp.Columns[6].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgAirTempIgnitionComp_column7_header", tuningMode);

                dgAirTempIgnitionComp.Columns[7].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgAirTempIgnitionComp_column8_header", tuningMode);

                dgAirTempIgnitionComp.Columns[8].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgAirTempIgnitionComp_column9_header", tuningMode);

                dgAirTempIgnitionComp.Columns[9].HeaderText = UIUtility.GetInstance().getResourceStringForKey("dgAirTempIgnitionComp_column10_header", tuningMode);

                #endregion

                #region Ajust Idle
                // The three label keys end in "_label", while the three suffix keys below are the
                // bare control names, so new entries in the resource source must follow whichever
                // pattern their control uses.
                lblAcOnIdleIncrease.Text = UIUtility.GetInstance().getResourceStringForKey("lblAcOnIdleIncrease_label", tuningMode);
                lblAcOnInjectionTrim.Text = UIUtility.GetInstance().getResourceStringForKey("lblAcOnInjectionTrim_label", tuningMode);
                lblAcOnIgnitionTrim.Text = UIUtility.GetInstance().getResourceStringForKey("lblAcOnIgnitionTrim_label", tuningMode);

                lblAcOnIdleIncreaseSuffix.Text = UIUtility.GetInstance().getResourceStringForKey("lblAcOnIdleIncreaseSuffix", tuningMode);
                lblAcOnIjectionTrimSuffix.Text = UIUtility.GetInstance().getResourceStringForKey("lblAcOnIjectionTrimSuffix", tuningMode);
                lblAcOnIgnitionTrimSuffix.Text = UIUtility.GetInstance().getResourceStringForKey("lblAcOnIgnitionTrimSuffix", tuningMode);
                #endregion

                #region Labels
                // Section labels and the real-time temperature labels are also looked up per mode,
                // so switching mode changes their text along with the grid headers.
                lblCoolantTempInjectionEnrich.Text = UIUtility.GetInstance().getResourceStringForKey("lblCoolantTempInjectionEnrich_label", tuningMode);
                lblCoolantTempIgnitionCom.Text = UIUtility.GetInstance().getResourceStringForKey("lblCoolantTempIgnitionCom_label", tuningMode);
                lblAirTempInjectionEnrich.Text = UIUtility.GetInstance().getResourceStringForKey("lblAirTempInjectionEnrich_label", tuningMode);
                lblAirTempIgnitionComp.Text = UIUtility.GetInstance().getResourceStringForKey("lblAirTempIgnitionComp_label", tuningMode);
                lblConfigMode.Text = UIUtility.GetInstance().getResourceStringForKey("lblConfigMode_label", tuningMode);

                lblRtAirTemp.Text = UIUtility.GetInstance().getResourceStringForKey("lblRtAirTemp_label", tuningMode);
                lblRtEngineTemp.Text = UIUtility.GetInstance().getResourceStringForKey("lblRtEngineTemp_label", tuningMode);
                #endregion

                // Last assignment in the try; it only runs when every lookup above has succeeded.
                lblIdlePeriod.Text = UIUtility.GetInstance().getResourceStringForKey("lblIdlePeriod_label", tuningMode);


            }

            catch (Exception ex)
            {

                // Only logging happens here; the method returns normally, so checkTuningMode still
                // sets txtTuningMode afterwards.
                logger.Error(ex);

            }
        }


        /// <summary>
        /// Runs the startup steps in a fixed order: combo selections, default map data, context
        /// menus, row headers and configuration, charts, queues and their handlers, saved settings,
        /// then gauges and ports. Everything sits in one try, so the first exception skips all
        /// remaining steps and only a status bar message and a log entry report it.
        /// </summary>
        private void InitializeCalneDor()
        {
            try
            {
                // SelectedIndex = 0 on an empty combo box throws, so the port choice is only made
                // when items exist.
                if (cmbPort.Items.Count > 0)
                {
                    cmbPort.SelectedIndex = 0;
                }

                // The map selector has no such check, so this line depends on cmbMapSelection
                // already holding at least one item; if it is empty, the catch below is reached
                // before any grid data is loaded.
                cmbMapSelection.SelectedIndex = 0;

                cmbPort.Focus();
                // All seven maps get default data before the other grids are initialized and
                // before row headers and context menus are applied.
                loadFuel1DefaultData();
                loadFuel2DefaultData();
                loadFuel3DefaultData();
                loadIgnition1DefaultData();
                loadIgnition2DefaultData();
                loadIgnition3DefaultData();
                loadIgnition4DefaultData();
                initializeOtherGrids();
                // The tool strip progress bar is limited to the range 0 to 20, so code that
                // advances it must stay within twenty steps.
                lblProgressBar.Width = 150;
                toolStripProgressBar.Maximum = 20;
                toolStripProgressBar.Minimum = 0;


                // The three fuel grids share fuel1ContextMenu; the ignition grids and every other
                // table share contextMenuGrid, so an item added to one menu appears on every grid
                // that uses it.
                dgFuel11Grid.ContextMenuStrip = this.fuel1ContextMenu;
                dgFuel2Grid.ContextMenuStrip = this.fuel1ContextMenu;
                dgFuel3Grid.ContextMenuStrip = this.fuel1ContextMenu;
                dgIgnition1grid.ContextMenuStrip = this.contextMenuGrid;
                dgIgnition2grid.ContextMenuStrip = this.contextMenuGrid;
                dgIgnition3grid.ContextMenuStrip = this.contextMenuGrid;
                dgIgnition4grid.ContextMenuStrip = this.contextMenuGrid;
                dgvCalibTab1.ContextMenuStrip = this.contextMenuGrid;
                dgvCalibTab3.ContextMenuStrip = this.contextMenuGrid;
                dgIdleControl.ContextMenuStrip = this.contextMenuGrid;
                dgCoolantInjectionEnrich.ContextMenuStrip = this.contextMenuGrid;
                dgCoolantIgnitionComp.ContextMenuStrip = this.contextMenuGrid;
                dgBattInjector.ContextMenuStrip = this.contextMenuGrid;
                dgBattIgnition.ContextMenuStrip = this.contextMenuGrid;
                dgAltInjectionCorr.ContextMenuStrip = this.contextMenuGrid;
                dgAltIgnitionCorr.ContextMenuStrip = this.contextMenuGrid;
               dgAirTempInjection.ContextMenuStrip = this.contextMenuGrid;
               dgAirTempIgnitionComp.ContextMenuStrip = this.contextMenuGrid;
                dgAccelEnrich.ContextMenuStrip = this.contextMenuGrid;
                 

                // Called with false before headers and configuration are loaded.
                ControlStateChange(false);

                // Fuel 1 and Ignition 1 get their headers through loadFuel1GridRowHeaders and
                // loadIgnition1GridRowHeaders with RowHeaderMode.Original, rather than through
                // set1BarMapRowHeaders.
                loadFuel1GridRowHeaders(RowHeaderMode.Original);
                loadIgnition1GridRowHeaders(RowHeaderMode.Original);
                loadConfigurations();

                // Both charts are initialized before the queues below are created and subscribed.
                initializeChart();
                initializeQuickShifterChart();            

                // Each queue gets its own handler, attached right after the queue is created and
                // before the saved real-time, graph and subscription settings are loaded.
                // Replacing a queue object later would need its handler attached again.
                realTimeQueue = new CalneDor.Utils.QueueHandler();
                chartingQueue = new CalneDor.Utils.QueueHandler();
                dialsQueue = new CalneDor.Utils.QueueHandler();
                chartingQueue.QueueDequeued += new DequeuHandler(chartingQueue_QueueDequeued);
                dialsQueue.QueueDequeued += new DequeuHandler(dialsQueue_QueueDequeued);
                realTimeQueue.QueueDequeued += new DequeuHandler(realTimeQueue_QueueDequeued);

                loadRealtimeConfig();
                loadGraphConfig();
                loadSubscriptions();

                // The highlight style is a shared object whose background is set once here; any
                // cell that uses it shows red.
                highlightCellStyle.BackColor = Color.Red;                                            
                
                // Four gauges get the "000" number format; aquaGaugeRpm is not given one here.
                aquaGaugeAirTemp.NumberFormat = "000";
                aquaGaugeIgnTrim.NumberFormat = "000";
                aquaGaugeFuelTrim.NumberFormat = "000";
                aquaGaugeLoad.NumberFormat = "000";

                // All five gauges used in this method get the digit back panel, including the rpm
                // gauge.
                aquaGaugeRpm.DigitBackPanelEnabled = true;
                aquaGaugeLoad.DigitBackPanelEnabled = true;
                aquaGaugeFuelTrim.DigitBackPanelEnabled = true;
                aquaGaugeIgnTrim.DigitBackPanelEnabled = true;
                aquaGaugeAirTemp.DigitBackPanelEnabled = true;
                

               // Port discovery comes last, after cmbPort was already given a selection at the
               // start of this method from the items it held then.
               populateComPorts();


               

            }
            catch (Exception ex)
            {
                // The log entry is written only when error logging is enabled, but the status bar
                // message is always set.
                if (logger.IsErrorEnabled)
                {
                    logger.Error("Error in initializing application:", ex);

                }
                setStatusBarMsg("Error Initializing..", true);

            }
        }

        /// <summary>
        /// Rebuilds cmbPort from WMI each time it is called: the list is cleared, then only ports
        /// whose Name starts with "Silicon Labs CP210x" are added. If none match, the combo stays
        /// empty and has no selection.
        /// </summary>
        public void InitilizePortSL()
        {
            cmbPort.Items.Clear();
            ManagementObjectCollection ManObj;

            // The WQL query returns every Win32_SerialPort instance; filtering happens in the loop
            // by the Name property.
            ManagementObjectSearcher MOSerch = new ManagementObjectSearcher("Select * from Win32_SerialPort");
            ManObj = MOSerch.Get();
            foreach (ManagementObject obj in ManObj)
            {
                // For a name such as "Silicon Labs CP210x USB to UART Bridge (COM3)", _start is
                // the index just after the first "(" and _end is the index of the first ")", so
                // the substring is "COM3". If the name has no ")", _end is -1, the count is
                // negative, and Substring throws, which is not caught here.
                if (obj["Name"].ToString().StartsWith("Silicon Labs CP210x"))
                {
                    int _start = obj["Name"].ToString().IndexOf("(") + 1;
                    int _end = obj["Name"].ToString().IndexOf(")");
                    int _count = _end - _start;
                    string result = obj["Name"].ToString().Substring(_start, _count);

                    // A port name already in the list is skipped, so two devices that report the
                    // same text in parentheses produce only one entry.
                    if (!cmbPort.Items.Contains(result))
                    {
                        cmbPort.Items.Add(result);
                    }

                }
            }

            // The first discovered port is selected; with an empty list the assignment is skipped
            // because it would throw.
            if (cmbPort.Items.Count > 0)
            {
                cmbPort.SelectedIndex = 0;
            }
        }

                



        
    }
}

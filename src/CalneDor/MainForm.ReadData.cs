/*
 * Fills the main window from ECU data and feeds live readings to the charts and dials.
 * populateReadData takes a map-read result and copies its flat arrays into the fuel, ignition,
 * settings and calibration controls. When LimiterMode is 0, it leaves those controls untouched and
 * reports the ECU as locked instead. Live samples go through realTimeQueue into
 * realTimeQueue_QueueDequeued, which shows them and passes the current reading to chartingQueue
 * and dialsQueue; those handlers plot ZedGraph curves and set gauge needles. Writes from worker
 * threads are marshalled to the UI thread with Invoke or BeginInvoke, and readRealTimeCommand runs
 * as a background loop until a stop flag or event is seen.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO.Ports;
using System.Threading;
using System.Timers;
using Dx.SDK;
using AquaControls;
using System.Management;
using SYVERIO.CalneDor;

using CalneDor.Utils;

using log4net;
using log4net.Config;

using Framework.Controls;

using ZedGraph;


using MetroFramework.Forms;
using MetroFramework.Interfaces;
using SYVERIO.CalneDor.Classes;

namespace CalneDor
{
	public partial class MainForm : Form
	{
        /// <summary>
        /// Loads the configs that are required for the application like tool tip settings and hotkey settings
        /// </summary>
        private void loadConfigurations()
        {            
            // A missing key makes AppSettings return null, so ToString throws and the catch is
            // reached. Assignments made before the failing key keep their new values; the rest
            // keep whatever they held before.
            try
            {
                // decimal.Parse uses the current culture, so a value such as 2.5 only parses where
                // the period is the decimal separator.
                hotkeyIncreaseDecreasePercent = decimal.Parse(ConfigurationManager.AppSettings["HOTKEY_INCREASE_DECREASE_PERCENT"].ToString());
                hotkeyIncreaseDecreaseValue = decimal.Parse(ConfigurationManager.AppSettings["HOTKEY_INCREASE_DECREASE_VALUE"].ToString());
                hotkeySetValue = decimal.Parse(ConfigurationManager.AppSettings["HOTKEY_SET_FIXED"].ToString());
                // Convert.ToBoolean on a null string gives false, but this line is only reached if
                // the three decimal keys before it parsed.
                toolTipSetting = Convert.ToBoolean(ConfigurationManager.AppSettings["TOOLTIP_ENABLE_BOOLEAN"]);
            }
            catch (Exception e)
            {
                // The error is logged and not rethrown, so the form keeps starting with partly
                // loaded or default hotkey values.
                logger.Error("Error loading  configuration , ensure the keys are available", e);

            }
        }

        /// <summary>
        /// BackgroundWorker runs DoWork on a pool thread, so the blocking poll loop in
        /// readRealTimeCommand stays off the UI thread.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            readRealTimeCommand();
        }


        #region private procedures

        private void loadIgnition1GridRowHeaders(RowHeaderMode rowHeaderMode)
        {
            // AutoSizeToAllHeaders widens the header column to fit the longest label, so two-digit
            // row numbers are not clipped.
            dgIgnition1grid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            // Rows are numbered from 1 in display order, whatever the row count; the fuel grids
            // below are numbered from 0 instead.
            int  j = 1;
              foreach (DataGridViewRow row in dgIgnition1grid.Rows)
            {
                  row.HeaderCell.Value = (j++).ToString();
            }
           
        }

        private void loadIgnition2GridRowHeaders(RowHeaderMode rowHeaderMode)
        {
            // Same 1-based numbering as the first ignition grid, applied to the second.
            dgIgnition2grid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            int j = 1;
            foreach (DataGridViewRow row in dgIgnition2grid.Rows)
            {

                row.HeaderCell.Value = (j++).ToString();
            }
        }

        private void loadIgnition3GridRowHeaders(RowHeaderMode rowHeaderMode)
        {
            // Same 1-based numbering, applied to the third ignition grid.
            dgIgnition3grid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            int j = 1;
            foreach (DataGridViewRow row in dgIgnition3grid.Rows)
            {

                row.HeaderCell.Value = (j++).ToString();
            }
        }

        private void loadIgnition4GridRowHeaders(RowHeaderMode rowHeaderMode)
        {
            // Same 1-based numbering, applied to the fourth ignition grid.
            dgIgnition4grid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            int j = 1;
            foreach (DataGridViewRow row in dgIgnition4grid.Rows)
            {

                row.HeaderCell.Value = (j++).ToString();
            }
        }

        private void loadFuel1GridRowHeaders(RowHeaderMode rowHeaderMode)
        {
            // AutoSizeToFirstHeader sizes the header column from the first row's label only.
            dgFuel11Grid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToFirstHeader;
              // Rows 0 to 15 are indexed directly, so the grid must already hold at least 16 rows
              // or Rows[i] throws ArgumentOutOfRangeException.
              for (int i = 0; i < 16; i++)
            {
                  dgFuel11Grid.Rows[i].HeaderCell.Value = i.ToString();
            }
           
        }

        private void loadFuel2GridRowHeaders(RowHeaderMode rowHeaderMode)
        {
            dgFuel2Grid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToFirstHeader;
            // Same 0 to 15 labels as the first fuel grid; the same 16-row precondition applies.
            for (int i = 0; i < 16; i++)
            {
                dgFuel2Grid.Rows[i].HeaderCell.Value = i.ToString();
            }
        }

        private void loadFuel3GridRowHeaders(RowHeaderMode rowHeaderMode)
        {
            dgFuel3Grid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToFirstHeader;
            // Same 0 to 15 labels, applied to the third fuel grid.
            for (int i = 0; i < 16; i++)
            {
                dgFuel3Grid.Rows[i].HeaderCell.Value = i.ToString();
            }
        }

        /// <summary>
        /// This method is invoked when error in serial port happens as a result of brute disconenctions etc.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void serialPort_ErrorReceived(object sender,SerialErrorReceivedEventArgs e)
        {
            // SerialPort raises ErrorReceived on a secondary thread, so the dialog is shown from
            // that thread. The error type in e is not inspected; every serial error gives the same
            // message.
            MessageBox.Show("Serial port error", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// The realtime polling loop; runs with a delay until a stop is requested.
        /// </summary>
        private void readRealTimeCommand()
        {
            try
            {
                // stopReceived is checked once per pass, so a stop set during the sleep is seen on
                // the next iteration.
                while (!stopReceived)
                {
                    if (!stopReceived)
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("Calling Realtime command now!!");
                        }
                    }
                    else
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("Stop received so not invoking RT");
                        }
                    }
                    // WaitOne(0) tests the event without blocking and returns true only if it is
                    // signalled, giving a second way to end the loop besides stopReceived.
                    if (stopRealTimeEvent.WaitOne(0))
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("Stop realtime event raised exiting loop");
                        }
                        break;
                    }
                    // The 90 ms pause sets the pass rate, so a stop request is noticed within
                    // about 90 ms.
                    Thread.Sleep(90);
                }
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("Stop realtime event ending realtime thread");
                }
            }
            catch (ThreadAbortException te)
            {
                // ThreadAbortException is raised again by the runtime when this catch block ends,
                // so logging here does not keep the thread alive.
                if (logger.IsErrorEnabled)
                {
                    logger.Error("Thread abort exception Error in read real time command", te);
                }
            }
            catch (Exception e)
            {
                if (logger.IsErrorEnabled)
                {
                    logger.Error("Error in sending real time read command:", e);
                }
                // Only general exceptions reach the status bar; a thread abort is only logged.
                setStatusBarMsg("Error sending Realtime command..", true);
            }
        }

        /// <summary>
        /// Enqueueing the real time data so that the same can be dequeued in another thread for populating the same in the chart. It provides breathing space for populating the data
        ///  without being blocked by serial port operations.
        /// </summary>
        /// <param name="readData"></param>
        private void enqueueRealTime(Object readData)
        {
            // The object reference itself is queued without copying, so the consumer sees any
            // later change made to it.
            realTimeQueue.Enqueue(readData);
        }

        /// <summary>
        /// This delegate matches setGridCellValue so the method can re-enter itself on the UI
        /// thread.
        /// </summary>
        private delegate void setGridCellValueDelegate(DataGridViewCell cell,object data);
        /// <summary>
        /// Set the value of the given grid cell with the new value in the data passed
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="data"></param>
        private void setGridCellValue(DataGridViewCell cell,Object data)
        {
            // When called from a worker thread, the call is marshalled and the method returns; the
            // cell is then written on the UI thread.
            if (this.InvokeRequired)
            {
                
                // Invoke is synchronous: the caller waits for each cell. A 16 by 20 table
                // therefore costs 320 round trips to the UI thread.
                Invoke(new setGridCellValueDelegate(setGridCellValue), new Object[]{cell,data});
                return;
            }
            cell.Value = data;
        }

        /// <summary>
        /// Handles the response of a device write command; on success the status bar is updated and the device id is incremented.
        /// </summary>
        /// <param name="response"></param>
        private void WriteDeviceDataToECU(Object response)
        {
            try
            {
                // The as cast yields null for any other type; reading Success then throws, and the
                // exception message is shown at the catch below.
                SimpleCommandResponsetData writeResponse = response as SimpleCommandResponsetData;
                
                // On failure nothing is reported and the device ID is not incremented.
                if (writeResponse.Success)
                {
                    this.setStatusBarMsg("Writing Device Successful", false);
                    IncrementDeviceID();
                    
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// This method is invoked when map data read from the ECU is received
        /// </summary>
        /// <param name="data"></param>
        private void populateReadData(Object data)
        {
            try
            {
                // Null data skips every update, but the finally block still sleeps and sets
                // readingFromECU.
                if(data!= null)
                {
                    // If data is not ECUData, readData is null and the first member access throws
                    // into the outer catch.
                    ECUData readData = data as ECUData;
                    this.errorCount = 0; //reset the error count at each instance of read data reception

                    #region Update UI with Map data

                    // Every map, settings and calibration control is updated only when LimiterMode
                    // is nonzero; a zero value is handled as a locked ECU further down.
                    if(readData.LimiterMode != 0)
                    {
                        #region banked fuel
                        // Each 16 by 20 table arrives as a flat array of 320 values, filled from
                        // the bottom-right cell backwards. Element j lands in row 15 - j/20,
                        // column 19 - j%20; for example, j = 45 goes to row 13, column 14.
                        int j = 0;
                        for (int i = 15; i >= 0; i--)
                        {
                            for (int k = 19; k >= 0; k--)
                            {
                                setGridCellValue(dgFuel11Grid.Rows[i].Cells[k], readData.Fuel1DataArray[j++]);
                            }
                        }
                        j = 0;
                        for (int i = 15; i >= 0; i--)
                        {
                            for (int k = 19; k >= 0; k--)
                            {
                                // The first ignition table uses the same bottom-right-first layout
                                // as the first fuel table.
                                setGridCellValue(dgIgnition1grid.Rows[i].Cells[k], readData.Ignition1DataArray[j++]);
                            }
                        }

                        #endregion

                        #region General Settings - Coolant,AirTemp InjectionEnrich
                        j = 0;
                        for (int i = 0; i < 10; i++)
                        {
                            // For the single-row tables, j equals i, so array element i goes
                            // straight to column i; 10 elements fill columns 0 to 9.
                            setGridCellValue(dgCoolantInjectionEnrich.Rows[0].Cells[i], readData.CoolantTempInjectionArray[j++]);
                        }
                        #endregion

                        #region General Settings - CoolantTempIgnition
                        j = 0;
                        for (int i = 0; i < 10; i++)
                        {
                            // Same one-to-one copy of 10 values into the coolant ignition row.
                            setGridCellValue(dgCoolantIgnitionComp.Rows[0].Cells[i], readData.CoolantTempIgnitionArray[j++]);
                        }
                        #endregion

                        #region General Settings - Air Temperature Injection
                        j = 0;
                        for (int i = 0; i < 10; i++)
                        {
                            // Same one-to-one copy of 10 values into the air temperature injection
                            // row.
                            setGridCellValue(dgAirTempInjection.Rows[0].Cells[i], readData.AirTempInjectionArray[j++]);
                        }
                        #endregion

                        #region General Settings - Air Temperature Ignition
                        j = 0;
                        for (int i = 0; i < 10; i++)
                        {
                            // Same one-to-one copy of 10 values into the air temperature ignition
                            // row.
                            setGridCellValue(dgAirTempIgnitionComp.Rows[0].Cells[i], readData.AirTempIgnitionArray[j++]);
                        }
                        #endregion

                        #region General Settings -BatteryInjectorOpeningTimeArray
                        j = 0;
                        for (int i = 0; i < 20; i++)
                        {
                            // The value is kept as a Single because setGridHeaderValue unboxes its
                            // argument as float; any other boxed type would throw.
                            Single batteryInjectTime = readData.BatteryInjectorOpeningTimeArray[j++];
                            setGridCellValue(dgBattInjector.Rows[0].Cells[i], batteryInjectTime);

                            // Each of the 20 values also becomes column i's header in fuel grids 1
                            // to 3 and ignition grids 1 to 3. The fourth ignition grid's headers
                            // are not set here.
                            this.setGridHeaderValue(dgFuel11Grid.Columns[i], batteryInjectTime);
                            this.setGridHeaderValue(dgFuel2Grid.Columns[i], batteryInjectTime);
                            this.setGridHeaderValue(dgFuel3Grid.Columns[i], batteryInjectTime);

                            this.setGridHeaderValue(dgIgnition1grid.Columns[i], batteryInjectTime);
                            this.setGridHeaderValue(dgIgnition2grid.Columns[i], batteryInjectTime);
                            this.setGridHeaderValue(dgIgnition3grid.Columns[i], batteryInjectTime);

                        }
                        
                        // The ten labels show every second value: lblQSn shows element 2(n-1), so
                        // lblQS1 to lblQS10 read elements 0, 2, and so on up to 18.
                        this.setLabelValue(readData.BatteryInjectorOpeningTimeArray[0].ToString(),lblQS1);
                        this.setLabelValue(readData.BatteryInjectorOpeningTimeArray[2].ToString(),lblQS2);
                        this.setLabelValue(readData.BatteryInjectorOpeningTimeArray[4].ToString(),lblQS3);
                        this.setLabelValue(readData.BatteryInjectorOpeningTimeArray[6].ToString(),lblQS4);
                        this.setLabelValue(readData.BatteryInjectorOpeningTimeArray[8].ToString(),lblQS5);
                        this.setLabelValue(readData.BatteryInjectorOpeningTimeArray[10].ToString(),lblQS6);
                        this.setLabelValue(readData.BatteryInjectorOpeningTimeArray[12].ToString(),lblQS7);
                        this.setLabelValue(readData.BatteryInjectorOpeningTimeArray[14].ToString(), lblQS8);
                        this.setLabelValue(readData.BatteryInjectorOpeningTimeArray[16].ToString(), lblQS9);
                        this.setLabelValue(readData.BatteryInjectorOpeningTimeArray[18].ToString(), lblQS10);
                            

                        #endregion

                        #region General Settings -Acceleration Enrichment
                        j = 0;
                        for (int i = 0; i < 10; i++)
                        {
                            // Same one-to-one copy of 10 values into the acceleration enrichment
                            // row.
                            setGridCellValue(dgAccelEnrich.Rows[0].Cells[i], readData.AccelerationEnrichArray[j++]);
                        }
                        #endregion

                        #region General Settings - rest of the values

                        float idleValue;
                        int idleClkp;
                        // comboIndex is first set from LiftOffIdleIncrease and then reused for the
                        // Idle Clkp index.
                        int comboIndex;   //used for both LiftOffIdleIncrease and Idle Clkp
                        this.setTextBoxValue(readData.LimiterRpm.ToString(),txtLimiterRPM);
                        this.setTextBoxValue(readData.LaunchRpm.ToString(),txtLaunchRPM);
                        this.setTextBoxValue(readData.VtecRpm.ToString(),txtVTECRPM1);
                        this.setTextBoxValue(readData.InjectionOverallTrim.ToString(), txtInjectionTrim);
                        this.setTextBoxValue(readData.LimiterMode.ToString(), txtLimiterMode);
                        this.setTextBoxValue(readData.IgnitionOverallTrim.ToString(), txtIgnitionTrim);
                        this.setTextBoxValue(readData.IdleControl1.ToString(), txtIdleControl1);
                        // These static TpsSetting fields are shared state, so anything reading
                        // minLoad or maxLoad sees the values from the last successful read.
                        SYVERIO.CalneDor.TpsSetting.minLoad = readData.IdleControl1;
                        this.setTextBoxValue(readData.IdleControl2.ToString(), txtIdleControl2);
                        SYVERIO.CalneDor.TpsSetting.maxLoad = readData.IdleControl2;
                        this.setTextBoxValue(readData.IdleControl3.ToString(), txtIdleControl3);
                        this.setTextBoxValue(readData.IdleControl4.ToString(), txtIdleControl4);
                        this.setTextBoxValue(readData.IdleControl5.ToString(), txtIdleControl5);
                        // The raw value is shown times 5; for example, a raw 4 appears as 20.
                        this.setNumericUpDownValue((decimal)(readData.IdleControl6 * 5), nmIdleControl6);
                        // The mapping is not ordered: raw 2 selects entry 0, raw 0 selects entry
                        // 1, and any other value selects entry 2.
                        if (readData.IdleControl7 == 2)
                        {
                            this.setComboBoxValue(0, cmbIdleControl7);
                        }
                        else if (readData.IdleControl7 == 0)
                        {
                            this.setComboBoxValue(1, cmbIdleControl7);
                        }
                        else { this.setComboBoxValue(2, cmbIdleControl7); }
                        // Values below 3 are used directly as the combo index; 3 or more fall back
                        // to entry 0.
                        if (readData.IdleControl8 < 3)
                        {
                            this.setComboBoxValue(readData.IdleControl8, cmbIdleControl8);
                        }
                        else 
                        {
                            this.setComboBoxValue(0, cmbIdleControl8); 
                        }
                        this.setTextBoxValue(readData.IdleControl9.ToString(), txtIdleControl9);
                        this.setTextBoxValue(readData.IdleControl10.ToString(), txtIdleControl10);
                        
                        // Mode 5 selects entry 0 and mode 8 selects entry 1. Any other mode also
                        // selects entry 0, so it looks the same as mode 5.
                        switch (readData.ConfigurationMode)
                        {
                            case 5:
                                this.setComboBoxValue(0, cmbConfigMode);
                                break;
                            case 8:
                                this.setComboBoxValue(1, cmbConfigMode);
                                break;
                            default:
                                this.setComboBoxValue(0, cmbConfigMode);
                                break;
                        }

                        this.setTextBoxValue(readData.Driver1TriggerRpm.ToString(), txtDriver1TriggerRpm);
                        this.setTextBoxValue(readData.Driver2TriggerRpm.ToString(), txtDriver2TriggerRpm);
                        this.setTextBoxValue(readData.Driver3TriggerRpm.ToString(), txtDriver3TriggerRpm);

                        // IdleBase 1 to 3 select entries 0 to 2; any other value selects entry 0,
                        // which looks the same as 1.
                        switch(readData.IdleBase)
                        {
                            case 1:
                                this.setComboBoxValue(0, cmbIdleBase);
                                break;

                            case 2:
                                this.setComboBoxValue(1, cmbIdleBase); 
                                break;

                            case 3:
                                this.setComboBoxValue(2, cmbIdleBase); 
                                break;
                            default:
                                this.setComboBoxValue(0, cmbIdleBase);
                                break;
                        }

                        // Values 1 to 5 select entries 0 to 4; any other value, including 0,
                        // selects entry 0.
                        switch(readData.IdleCrankingDelta)
                        {
                            case 1:
                                this.setComboBoxValue(0, cmbIdleCrankingDelta);
                                break;
                            case 2:
                                this.setComboBoxValue(1, cmbIdleCrankingDelta);
                                break;
                            case 3:
                                this.setComboBoxValue(2, cmbIdleCrankingDelta);
                                break;
                            case 4:
                                this.setComboBoxValue(3, cmbIdleCrankingDelta);
                                break;
                            case 5:
                                this.setComboBoxValue(4, cmbIdleCrankingDelta);
                                break;

                            default:
                                this.setComboBoxValue(0, cmbIdleCrankingDelta);
                                break;
                        
                        }
                        
                        // The raw value is in hundredths: 150 becomes 1.50. The "0.00" format uses
                        // the current culture's decimal separator.
                        idleValue = readData.ThrottleIdleIncrease / 100f;
                        this.setTextBoxValue(idleValue.ToString("0.00"), txtThrottleIdleIncrease1);
                        idleValue = readData.AcIdleIncrease / 100f;
                        this.setTextBoxValue(idleValue.ToString("0.00"), txtAcIdleIncrease1);
                        // LiftOffIdleIncrease is used as the combo index without a range check.
                        comboIndex = readData.LiftOffIdleIncrease;
                        this.setComboBoxValue(comboIndex, cmbLiftOffIdleIncrease);
                        // Idle Clkp
                        idleClkp = readData.IdleClkp;
                        this.setTextBoxValue(readData.IdlePeriod.ToString(), txtIdlePeriod); 
                        // Raw 0 and raw 1 both select entry 0; otherwise the index is one less
                        // than the raw value, so 3 selects entry 2.
                        if (idleClkp == 0)
                        {
                            this.setComboBoxValue(0, cmbIdleClkp);

                        }
                        else
                        {
                            comboIndex = idleClkp - 1;
                            this.setComboBoxValue(comboIndex, cmbIdleClkp);
                        }
                        this.setTextBoxValue(readData.IdleClks.ToString(), txtIdleClks1);
                        // Values outside 0 to 2 leave this combo showing whatever it held before
                        // this read.
                        if (readData.AcInjectionTrim >= 0 && readData.AcInjectionTrim < 3)
                        {
                            this.setComboBoxValue(readData.AcInjectionTrim, cmbACInjectionTrim1);
                        }
                        this.setTextBoxValue(readData.AcIgnitionTrim.ToString(), txtACIgnitionTrim1);

                        #endregion

                        #region General Settings Altitude Corrections
                        j = 0;
                        for (int i = 0; i < 10; i++)
                        {
                            // Same one-to-one copy of 10 values for both altitude correction rows.
                            setGridCellValue(dgAltInjectionCorr.Rows[0].Cells[i], readData.AltitudeInjectionCorrectionArray[j++]);
                        }
                        j = 0;
                        for (int i = 0; i < 10; i++)
                        {
                            setGridCellValue(dgAltIgnitionCorr.Rows[0].Cells[i], readData.AltitudeIgnitionCorrectionArray[j++]);
                        }
                        #endregion

                        #region Tab #2 Read Data
                        // The tab 2 tables use the same bottom-right-first layout: 320 values
                        // each, with j reset to 0 before each table.
                        j = 0;
                        for (int i = 15; i >= 0; i--)
                        {
                            for (int k = 19; k >= 0; k--)
                            {
                                setGridCellValue(dgFuel2Grid.Rows[i].Cells[k], readData.Fuel2DataArray[j++]);
                            }
                        }
                        j = 0;
                        for (int i = 15; i >= 0; i--)
                        {
                            for (int k = 19; k >= 0; k--)
                            {
                                setGridCellValue(dgIgnition2grid.Rows[i].Cells[k], readData.Ignition2DataArray[j++]);
                            }
                        }

                        j = 0;
                        for (int i = 15; i >= 0; i--)
                        {
                            for (int k = 19; k >= 0; k--)
                            {
                                setGridCellValue(dgFuel3Grid.Rows[i].Cells[k], readData.Fuel3DataArray[j++]);
                            }
                        }
                        j = 0;
                        for (int i = 15; i >= 0; i--)
                        {
                            for (int k = 19; k >= 0; k--)
                            {
                                setGridCellValue(dgIgnition3grid.Rows[i].Cells[k], readData.Ignition3DataArray[j++]);
                            }
                        }
                        j = 0;
                        for (int i = 15; i >= 0; i--)
                        {
                            for (int k = 19; k >= 0; k--)
                            {
                                // The fourth ignition table is filled here, although its column
                                // headers were not updated with the other grids.
                                setGridCellValue(dgIgnition4grid.Rows[i].Cells[k], readData.Ignition4DataArray[j++]);
                            }
                        }
                        #endregion

                        #region Calibration
                        j = 0;
                        for (int i = 0; i < 10; i++)
                        {
                            // Same one-to-one copy of 10 calibration values into column 0 to 9 of
                            // the first row.
                            setGridCellValue(dgvCalibTab1.Rows[0].Cells[i], readData.CalibDataArray1[j++]);
                        }
                        // As with IdleControl6, each stored value is shown times 5; nmQSn shows
                        // element n-1.
                        this.setNumericUpDownValue((decimal)(readData.CalibDataArray2[0] * 5), nmQS1);
                        this.setNumericUpDownValue((decimal)(readData.CalibDataArray2[1] * 5), nmQS2);
                        this.setNumericUpDownValue((decimal)(readData.CalibDataArray2[2] * 5), nmQS3);
                        this.setNumericUpDownValue((decimal)(readData.CalibDataArray2[3] * 5), nmQS4);
                        this.setNumericUpDownValue((decimal)(readData.CalibDataArray2[4] * 5), nmQS5);
                        this.setNumericUpDownValue((decimal)(readData.CalibDataArray2[5] * 5), nmQS6);
                        this.setNumericUpDownValue((decimal)(readData.CalibDataArray2[6] * 5), nmQS7);
                        this.setNumericUpDownValue((decimal)(readData.CalibDataArray2[7] * 5), nmQS8);
                        this.setNumericUpDownValue((decimal)(readData.CalibDataArray2[8] * 5), nmQS9);
                        this.setNumericUpDownValue((decimal)(readData.CalibDataArray2[9] * 5), nmQS10);

                        // SpMap1 to SpMap4 are converted to float before decimal, while SpMap5 to
                        // SpMap8 are converted straight to decimal.
                        this.setNumericUpDownValue((decimal)(float)readData.SpMap1, txtSpMap1);
                        this.setNumericUpDownValue((decimal)(float)readData.SpMap2, txtSpMap2);
                        this.setNumericUpDownValue((decimal)(float)readData.SpMap3, txtSpMap3);
                        this.setNumericUpDownValue((decimal)(float)readData.SpMap4, txtSpMap4);
                        this.setNumericUpDownValue((decimal)readData.SpMap5, txtSpMap5);
                        this.setNumericUpDownValue((decimal)readData.SpMap6, txtSpMap6);
                        this.setNumericUpDownValue((decimal)readData.SpMap7, txtSpMap7);
                        this.setNumericUpDownValue((decimal)readData.SpMap8, txtSpMap8);                        
                        // Both flags are set only on this unlocked path, after every table and
                        // setting above has been written without throwing.
                        isMapLoaded = true;
                        Dx.SDK.Serial.isMapLoadedToUI = true;

                        if (readData.MapDecr != null)
                        {
                            // Each byte becomes the char with the same numeric value, so bytes 0
                            // to 255 map to U+0000 to U+00FF. Zero bytes stay in the text as NUL
                            // characters.
                            StringBuilder mapDesc = new StringBuilder();
                            foreach (byte byt in readData.MapDecr)
                            {
                                mapDesc.Append((char)byt);
                            }
                            this.setTextBoxValue(mapDesc.ToString(), txtMapDescription);
                        }
                        else
                        {
                            // A null description clears the box, so text from an earlier map does
                            // not remain.
                            this.setTextBoxValue("", txtMapDescription);
                        }

                        // The counter is reset after all grid cells have been written, so it
                        // starts from zero for the freshly read map.
                        cellValueChangeCount = 0;
                        this.setStatusBarMsg("Read successfull", false);
                        #endregion
                    }
                    // The lock warning has its own try, so a failure here is only logged and does
                    // not trigger the outer catch's "Error reading data" message.
                    try
                    {
                        // On a locked ECU none of the controls above were changed, so the
                        // previously shown map stays on screen.
                        if (readData.LimiterMode == 0)
                        {
                            this.setStatusBarMsg("ECU Locked", false);
                            // The warning is posted to the window's thread so the dialog shows
                            // without blocking this method; a dialog on a UI thread of its own
                            // can take the window's X events under Mono and freeze it.
                            BeginInvoke(new ThreadStart(ShowWarnDialog));
                        }
                    }
                    catch (Exception lockEx)
                    {
                        logger.Error("error in warning for read lock", lockEx);
                    }

                    #endregion
               }
            }
            catch (Exception ex)
            {
                // Any failure while filling controls lands here. Controls already written keep
                // their new values, and the rest keep their old ones.
                if(logger.IsErrorEnabled)
                {
                    logger.Error("Error in populate read data", ex);
                }
                setStatusBarMsg("Error reading data..", true);
            }
            finally
            {
                // The finally block runs on every path, including null data and exceptions. It
                // blocks the calling thread for 700 ms before setting readingFromECU.
                Thread.Sleep(700); 
                readingFromECU = true;
            }
        }

        /// <summary>
        /// This delegate matches setGridHeaderValue so the method can re-enter itself on the UI
        /// thread.
        /// </summary>
        private delegate void setGridHeaderValudeDelegate(DataGridViewColumn column, object data);
        private void setGridHeaderValue(DataGridViewColumn column, Object data)
        {
            if (this.InvokeRequired)
            {
                // Like setGridCellValue, this uses the synchronous Invoke, so a worker thread
                // waits for each header write.
                Invoke(new setGridHeaderValudeDelegate(setGridHeaderValue), new Object[] { column, data });
                return;
            }
          // The unboxing cast needs a boxed Single; a boxed double or int would throw
          // InvalidCastException.
          column.HeaderText = ((float) data).ToString();
        }

        /// <summary>
        /// This method is static and is run through BeginInvoke from populateReadData when
        /// LimiterMode is 0.
        /// </summary>
        public static void ShowWarnDialog()
        {
            CustomMessageBox.showBox("ECU is Read-Locked!! \nSend new map to overrite and unlock","Warning");
        }
        
        /// <summary>
        /// Each sample is first shown in the live fields, then the reading shown (live or replayed)
        /// is passed on to the chart queue and the dial queue, so all three views get the same object.
        /// </summary>
        private void realTimeQueue_QueueDequeued(object data)
        {
            // This handler uses the synchronous Invoke, so the dequeuing thread waits for each
            // sample. The chart and dial handlers use BeginInvoke and do not wait.
            if (this.InvokeRequired)
            {
                Invoke(new DequeuHandler(realTimeQueue_QueueDequeued), new Object[] { data });
                return;
            }
           // The stopwatch times populateRealTime plus the two enqueues on the UI thread.
           stopwatch.Start();
            populateRealTime(data);
            this.chartingQueue.Enqueue(this.data);
            this.dialsQueue.Enqueue(this.data);
            stopwatch.Stop();        
            setLabelValue(stopwatch.Elapsed.ToString(), label104);
            // Each sample adds one line to timeElapsed, so the builder keeps growing for as long
            // as samples arrive.
            timeElapsed.Append(stopwatch.Elapsed.ToString()).AppendLine();
            // Reset zeroes the stopwatch. Without it, the next Start would add to the previous
            // elapsed time.
            stopwatch.Reset();
        }

        private void chartingQueue_QueueDequeued(object data)
        {
            if (this.InvokeRequired)
            {
                // BeginInvoke queues the call and returns at once; queued calls run on the UI
                // thread in the order they were posted.
                BeginInvoke(new DequeuHandler(chartingQueue_QueueDequeued), new Object[] { data });
                return;
            }
            this.populateChart(data);
        }

        
        private void dialsQueue_QueueDequeued(object data)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new DequeuHandler(dialsQueue_QueueDequeued), new Object[] { data });
                return;
            }
            try
            {
                // Data of any other type is skipped without logging.
                RealTimeData realData = data as RealTimeData;
                if (realData != null)
                {
                    // The offsets center both values on zero. For example, Duty1 of 350 gives 10,
                    // 150 gives -10, and Timing1 of 30 gives 5.
                    float loadVal = (realData.Duty1 - 250f) / 10f;
                    float ignTrimVal = realData.Timing1 - 25f;
                   
                    
                    // Rpm is scaled to thousands for the dial: 6500 shows as 6.5.
                    setDialValue(realData.Rpm / 1000f, this.aquaGaugeRpm);
                    setDialValue(realData.EngineTempForGraph, this.aquaGaugeLoad);
                    setDialValue(loadVal, this.aquaGaugeFuelTrim);


                    setDialValue(ignTrimVal, this.aquaGaugeIgnTrim);

                }
            }
            catch (Exception ex)
            {
                // Errors are only logged here; unlike the chart handler, the status bar is not
                // changed.
                logger.Error(ex);
            }
        }

		#region Charting 
        /// <summary>
        /// Obtains the positions of each of the inputs in the form of line plots in the charts based the incoming data.
        /// </summary>
        /// <param name="realData"></param>
        private void populateChart(Object realData)
        {
            try
            {
                // Data of any other type is skipped without an error.
                RealTimeData data = realData as RealTimeData;
                if (data != null)
                {
                    // Curves 0 to 4 of zedGraphControl1 and curve 0 of zedGraphQuickShifter must
                    // already exist and hold editable point lists. Otherwise a null reference is
                    // caught below.
                    LineItem li = this.zedGraphControl1.GraphPane.CurveList[0] as LineItem;
                    IPointListEdit list = li.Points as IPointListEdit;

                    LineItem li1 = this.zedGraphControl1.GraphPane.CurveList[1] as LineItem;
                    IPointListEdit list1 = li1.Points as IPointListEdit;

                    LineItem li2 = this.zedGraphControl1.GraphPane.CurveList[2] as LineItem;
                    IPointListEdit list2 = li2.Points as IPointListEdit;

                    LineItem li3 = this.zedGraphControl1.GraphPane.CurveList[3] as LineItem;
                    IPointListEdit list3 = li3.Points as IPointListEdit;

                    LineItem li4 = this.zedGraphControl1.GraphPane.CurveList[4] as LineItem;
                    IPointListEdit list4 = li4.Points as IPointListEdit;

                    LineItem li5 = this.zedGraphQuickShifter.GraphPane.CurveList[0] as LineItem;
                    IPointListEdit list5 = li5.Points as IPointListEdit;

                    // The same offsets as the dials are truncated toward zero: Duty1 of 255 gives
                    // 0.5, which becomes 0, and 245 gives -0.5, which also becomes 0.
                    int loadVal = (int)((data.Duty1 - 250f) / 10f);
                    int ignTrimVal = (int)(data.Timing1 - 25f);
                    // Rpm is divided by 100 here, whereas the dial uses 1000f. Each value passes
                    // through the GraphConfig function for its channel before plotting.
                    list.Add(this.counter, SYVERIO.CalneDor.UIUtility.GetInstance().GraphConfig.getRpmFunctionValue(data.Rpm / 100));
                    list1.Add(this.counter, SYVERIO.CalneDor.UIUtility.GetInstance().GraphConfig.getMapFunctionValue(data.EngineTempForGraph));
                    list2.Add(this.counter, SYVERIO.CalneDor.UIUtility.GetInstance().GraphConfig.getTpsFunctionValue(loadVal));
                    list3.Add(this.counter, SYVERIO.CalneDor.UIUtility.GetInstance().GraphConfig.getAirTempFunctionValue(ignTrimVal));
                    list4.Add(this.counter, SYVERIO.CalneDor.UIUtility.GetInstance().GraphConfig.getEngineTempFunctionValue(data.Idle_Temp));
                    // The quick-shifter curve receives the same Idle_Temp value as curve 4 of the
                    // main chart.
                    list5.Add(this.counter, SYVERIO.CalneDor.UIUtility.GetInstance().GraphConfig.getEngineTempFunctionValue(data.Idle_Temp));

                    // counter is the shared X coordinate for all six curves and advances by one
                    // per sample.
                    counter++;
                    Scale xScale = this.zedGraphControl1.GraphPane.XAxis.Scale;
                    // When counter passes Max minus MinorStep, the main chart scrolls to show the
                    // last 125 units. For example, with Max 200, MinorStep 2 and MajorStep 10,
                    // counter 199 gives Max 209 and Min 84.
                    if (counter > xScale.Max - xScale.MinorStep)
                    {
                        xScale.Max = counter + xScale.MajorStep;
                        xScale.Min = xScale.Max - 125;
                    }

                    // The quick-shifter axis is forced back to 0 to 200 on every call. The window
                    // below is therefore recomputed from 200 each time instead of building on the
                    // last scroll.
                    this.zedGraphQuickShifter.GraphPane.XAxis.Scale.Max = 200;
                    this.zedGraphQuickShifter.GraphPane.XAxis.Scale.Min = 0;
                    Scale xScale1 = this.zedGraphQuickShifter.GraphPane.XAxis.Scale;                    
                    xScale1.Max =200;
                    // Once counter passes 200 minus MinorStep, the quick-shifter window follows
                    // counter. For example, with MajorStep 50, counter 250 gives Max 300 and Min
                    // 175.
                    if (counter > xScale1.Max - xScale1.MinorStep)
                    {
                        xScale1.Max = counter + xScale1.MajorStep;
                        xScale1.Min = xScale1.Max - 125;
                       
                    }

                    // AxisChange recalculates the axis layout after the range edits, and
                    // Invalidate queues a repaint of each graph.
                    zedGraphControl1.AxisChange();
                    zedGraphControl1.Invalidate();

                    zedGraphQuickShifter.AxisChange();
                    zedGraphQuickShifter.Invalidate();
                      
                }
            }
            catch (Exception ex)
            {
                if (logger.IsErrorEnabled)
                {
                    logger.Error("Error in chart real time data:", ex);
                }
                // Any charting failure shows one status bar error for that sample; the next sample
                // is still plotted.
                setStatusBarMsg("Error in chart data", true);
            }
        }
		#endregion
		#endregion
	}
}

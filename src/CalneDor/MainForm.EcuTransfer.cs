/*
 * Moves calibration data between the form's controls and the ECU through ECUManager.Instance, and
 * runs the realtime read thread. GetAllDataFromUI gathers every grid, text box, numeric box and
 * combo box into one ECUData. SendMethod, toolBurn_Click and toolLockBurn_Click pass that object
 * to ECUWrite, ECUBurn or ECULockBurn, and a null result from it stops each of them. The response
 * handlers take a SimpleCommandResponsetData, reset errorCount and update the status bar on
 * success; three of them resume the realtime thread when an exception is caught while
 * isRealtimeRunning is true. The start, pause, resume and stop methods share isRealtimeRunning,
 * stopReceived, stopRealTimeEvent and realTimethread, and set and clear them in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Xml.Serialization;
using Dx.SDK;
using System.Threading;
using System.Reflection;
using System.Text;
using log4net;
using SYVERIO.CalneDor;

namespace CalneDor
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Resets all the tables and grid views to zero.
        /// </summary>
        public void initializeOtherGrids()
        {
            // Every grid below is reset the same way: Rows.Clear empties it, Rows.Add leaves one
            // row, and the loops write the int 0 into every cell of every row. That way
            // GetAllDataFromUI finds a value that parses as "0" in row 0, not a null Value that
            // would make it fail.
            dgvCalibTab1.Rows.Clear();
            dgvCalibTab1.Rows.Add();
            dgvCalibTab1.SelectionMode = DataGridViewSelectionMode.CellSelect;
            
            foreach (DataGridViewRow row in dgvCalibTab1.Rows)
            {
                foreach (DataGridViewCell cell in row.Cells)
                {
                    cell.Value = 0;
                }
            }

            dgvCalibTab3.Rows.Clear();
            dgvCalibTab3.Rows.Add();
            dgvCalibTab3.SelectionMode = DataGridViewSelectionMode.CellSelect;

            foreach (DataGridViewRow row in dgvCalibTab3.Rows)
            {
                foreach (DataGridViewCell cell in row.Cells)
                {
                    cell.Value = 0;
                }
            }

            // GetAllDataFromUI reads 10 cells from row 0 of the coolant, air temperature and
            // acceleration grids and 20 from dgBattInjector, so each of those grids needs at least
            // that many columns.
            dgCoolantInjectionEnrich.Rows.Clear();
            dgCoolantInjectionEnrich.Rows.Add();
            dgCoolantInjectionEnrich.SelectionMode = DataGridViewSelectionMode.CellSelect;

            foreach (DataGridViewRow row in dgCoolantInjectionEnrich.Rows)
            {
                foreach (DataGridViewCell cell in row.Cells)
                {
                    cell.Value = 0;
                }
            }

            dgCoolantIgnitionComp.Rows.Clear();
            dgCoolantIgnitionComp.Rows.Add();
            dgCoolantIgnitionComp.SelectionMode = DataGridViewSelectionMode.CellSelect;

            foreach (DataGridViewRow row in dgCoolantIgnitionComp.Rows)
            {
                foreach (DataGridViewCell cell in row.Cells)
                {
                    cell.Value = 0;
                }
            }

            dgAirTempInjection.Rows.Clear();
            dgAirTempInjection.Rows.Add();
            dgAirTempInjection.SelectionMode = DataGridViewSelectionMode.CellSelect;

            foreach (DataGridViewRow row in dgAirTempInjection.Rows)
            {
                foreach (DataGridViewCell cell in row.Cells)
                {
                    cell.Value = 0;
                }
            }

            dgAirTempIgnitionComp.Rows.Clear();
            dgAirTempIgnitionComp.Rows.Add();
            dgAirTempIgnitionComp.SelectionMode = DataGridViewSelectionMode.CellSelect;

            foreach (DataGridViewRow row in dgAirTempIgnitionComp.Rows)
            {
                foreach (DataGridViewCell cell in row.Cells)
                {
                    cell.Value = 0;
                }
            }

            dgBattInjector.Rows.Clear();
            dgBattInjector.Rows.Add();
            dgBattInjector.SelectionMode = DataGridViewSelectionMode.CellSelect;

            foreach (DataGridViewRow row in dgBattInjector.Rows)
            {
                foreach (DataGridViewCell cell in row.Cells)
                {
                    cell.Value = 0;
                }
            }

            dgBattIgnition.Rows.Clear();
            dgBattIgnition.Rows.Add();
            dgBattIgnition.SelectionMode = DataGridViewSelectionMode.CellSelect;

            foreach (DataGridViewRow row in dgBattIgnition.Rows)
            {
                foreach (DataGridViewCell cell in row.Cells)
                {
                    cell.Value = 0;
                }
            }


            dgIdleControl.Rows.Clear();
            dgIdleControl.Rows.Add();
            dgIdleControl.SelectionMode = DataGridViewSelectionMode.CellSelect;

            foreach (DataGridViewRow row in dgIdleControl.Rows)
            {
                foreach (DataGridViewCell cell in row.Cells)
                {
                    cell.Value = 0;
                }
            }

            dgAccelEnrich.Rows.Clear();
            dgAccelEnrich.Rows.Add();
            dgAccelEnrich.SelectionMode = DataGridViewSelectionMode.CellSelect;

            foreach (DataGridViewRow row in dgAccelEnrich.Rows)
            {
                foreach (DataGridViewCell cell in row.Cells)
                {
                    cell.Value = 0;
                }
            }
            // The two altitude tables are reset the same way; GetAllDataFromUI reads ten int cells
            // from row 0 of each.
            dgAltInjectionCorr.Rows.Clear();
            dgAltInjectionCorr.Rows.Add();
            dgAltInjectionCorr.SelectionMode = DataGridViewSelectionMode.CellSelect;

            foreach (DataGridViewRow row in dgAltInjectionCorr.Rows)
            {
                foreach (DataGridViewCell cell in row.Cells)
                {
                    cell.Value = 0;
                }
            }

            dgAltIgnitionCorr.Rows.Clear();
            dgAltIgnitionCorr.Rows.Add();
            dgAltIgnitionCorr.SelectionMode = DataGridViewSelectionMode.CellSelect;
            

            foreach (DataGridViewRow row in dgAltIgnitionCorr.Rows)
            {
                foreach (DataGridViewCell cell in row.Cells)
                {
                    cell.Value = 0;
                }
            }
        }

        /// <summary>
        /// Takes a response expected to be SimpleCommandResponsetData. A false Success changes
        /// nothing and leaves the status bar as it was. A response of any other type makes data
        /// null, and the exception from reading Success is caught and only logged.
        /// </summary>
        private void writeResponseHandler(object response)
        {
            try
            {
                SimpleCommandResponsetData data = response as SimpleCommandResponsetData;
                if (data.Success)
                {
                    errorCount = 0; // reset error count

                    setStatusBarMsg("Sent to ECU", false);
                }
            }
            catch (Exception exp)
            {
                if (logger.IsErrorEnabled)
                    logger.Error("Error in write response handler", exp);
            }
        }

        /// <summary>
        /// Same shape as writeResponseHandler, but the catch also calls resumeRealTimeThread when
        /// isRealtimeRunning is still true, so realtime reading goes on after a response that could
        /// not be handled.
        /// </summary>
        private void burnResponseHandler(object response)
        {
            try
            {
                SimpleCommandResponsetData data = response as SimpleCommandResponsetData;
                if (data.Success)
                {
                    errorCount = 0; // reset error count
                    setStatusBarMsg("Burn to ECU successful", false);
                }
            }
            catch (Exception exp)
            {
                if (logger.IsErrorEnabled)
                    logger.Error("Error in burn response handler", exp);
                if (isRealtimeRunning)
                    resumeRealTimeThread();
            }
        }

        /// <summary>
        /// Mirrors burnResponseHandler for the lock-and-burn command, with its own status text and
        /// log message.
        /// </summary>
        private void lockBurnResponseHandler(object response)
        {
            try
            {
                SimpleCommandResponsetData data = response as SimpleCommandResponsetData;
                if (data.Success)
                {
                    errorCount = 0; // reset error count
                    setStatusBarMsg("Lock and Burn to ECU successful", false);
                }
            }
            catch (Exception exp)
            {
                if (logger.IsErrorEnabled)
                    logger.Error("Error in lock and burn response handler", exp);
                if (isRealtimeRunning)
                    resumeRealTimeThread();
            }
        }

        /// <summary>
        /// On success it shows a message box and does not touch errorCount or the status bar; the
        /// catch matches burnResponseHandler, including its log text.
        /// </summary>
        private void bootLoaderResponseHandler(object response)
        {
            try
            {
                SimpleCommandResponsetData data = response as SimpleCommandResponsetData;
                if (data.Success)
                {
                    CustomMessageBox.showBox("Boot Loader Mode Enabled..!", "BelsaTo Boot Loader Mode");
                }
            }
            catch (Exception exp)
            {
                if (logger.IsErrorEnabled)
                    logger.Error("Error in burn response handler", exp);
                if (isRealtimeRunning)
                    resumeRealTimeThread();
            }
        }

        /// <summary>
        /// Goes straight to SendMethod, whose isMapLoaded check shows a message box when no map is
        /// present; connection state is not checked on this path.
        /// </summary>
        private void toolSend_Click(object sender, EventArgs e)
        {
            SendMethod();
        }

        /// <summary>
        /// Unlike the toolbar button, this sends only when both isECUConnected and isMapLoaded are
        /// true, and does nothing otherwise.
        /// </summary>
        public void ValidatedSend()
        {
            if (isECUConnected && isMapLoaded)
            {
                SendMethod();
            }
        }

        /// <summary>
        /// Sends the current UI contents with ECUWrite. Exceptions from the write itself are caught
        /// here, while parse errors are caught inside GetAllDataFromUI and arrive as null.
        /// </summary>
        private void SendMethod()
        {
            if (isMapLoaded)
            {
                try
                {
                    setStatusBarMsg("Sending Data to ECU...", false);
                    // A parse failure first sets "Error reading UI data" inside GetAllDataFromUI,
                    // and the else branch then replaces it with "Unable to send data to ECU".
                    ECUData ecuData = GetAllDataFromUI();                   
                    if (ecuData != null)
                    {
                        ECUManager.Instance.ECUWrite(ecuData);
                    }
                    else
                    {
                        setStatusBarMsg("Unable to send data to ECU", true);
                    }
                }
                catch (Exception ex)
                {
                    if (logger.IsErrorEnabled)
                        logger.Error("Error in sending data", ex);
                    setStatusBarMsg("Error sending data to ECU", true);
                }
            }
            else
            {
                // Without a loaded map the UI is not read at all; the user is asked to load a map
                // or read one from the ECU.
                CustomMessageBox.showBox("Please LOAD the map or READ from ECU", "Cannot send null values to ECU");
            }
        }

        /// <summary>
        /// Builds an ECUData from every control in a fixed order, or logs and returns null when any
        /// value is missing or fails to parse. Each grid's EndEdit commits a cell still being
        /// edited, so the typed value is read and not the old one.
        /// </summary>
        public ECUData GetAllDataFromUI()
        {
            try
            {
                ECUData sendData = new ECUData();

                //Fuel11 map data
                dgFuel11Grid.EndEdit();
                
                    // The 16 by 20 maps are flattened backwards, last row and last column first:
                    // list index = (15 - i) * 20 + (19 - j). Row 15 column 19 becomes element 0,
                    // row 15 column 0 element 19, row 14 column 19 element 20, and row 0 column 0
                    // element 319.
                    for (int i = 15; i >= 0; i--)
                    {
                        for (int j = 19; j >= 0; j--)
                        {
                            // A null cell Value makes ToString throw, and a non-numeric string
                            // makes float.Parse throw; either one ends in the catch and a null
                            // result.
                            sendData.Fuel1DataArray.Add(float.Parse(dgFuel11Grid.Rows[i].Cells[j].Value.ToString()));
                        }
                    }
                

                //Ignition 1 map data
                dgIgnition1grid.EndEdit();
                    for (int i = 15; i >= 0; i--)
                    {
                        for (int j = 19; j >= 0; j--)
                        {
                            // Ignition maps are parsed as int, so a cell holding "12.5" fails the
                            // whole read, while fuel maps accept fractions.
                            sendData.Ignition1DataArray.Add(int.Parse(dgIgnition1grid.Rows[i].Cells[j].Value.ToString()));
                        }
                    }
                

                //Fuel coolant temperature map data              
                dgCoolantInjectionEnrich.EndEdit();
                
                    // The one-row correction tables are read left to right from row 0, unlike the
                    // reversed order of the big maps.
                    for (int j = 0; j < 10; j++)
                    {
                        sendData.CoolantTempInjectionArray.Add(int.Parse(dgCoolantInjectionEnrich.Rows[0].Cells[j].Value.ToString()));
                    }
                
                //Ignition coolant temperature map data
                dgCoolantIgnitionComp.EndEdit();
                
                    for (int j = 0; j < 10; j++)
                    {
                        sendData.CoolantTempIgnitionArray.Add(int.Parse(dgCoolantIgnitionComp.Rows[0].Cells[j].Value.ToString()));
                    }
                

                //Fuel air temperature map data
                dgAirTempInjection.EndEdit();
                
                    for (int j = 0; j < 10; j++)
                    {
                        sendData.AirTempInjectionArray.Add(int.Parse(dgAirTempInjection.Rows[0].Cells[j].Value.ToString()));
                    }
                

                //Ignition air temperature map data
                dgAirTempIgnitionComp.EndEdit();
                
                    for (int j = 0; j < 10; j++)
                    {
                        sendData.AirTempIgnitionArray.Add(int.Parse(dgAirTempIgnitionComp.Rows[0].Cells[j].Value.ToString()));
                    }
                

                //Injector opening time element correction data
                dgBattInjector.EndEdit();
                
                    // The battery injector table holds 20 float values, twice the width of the
                    // other one-row tables.
                    for (int j = 0; j < 20; j++)
                    {
                        sendData.BatteryInjectorOpeningTimeArray.Add(float.Parse(dgBattInjector.Rows[0].Cells[j].Value.ToString()));
                    }
                

                //Acceleration enrich data
                dgAccelEnrich.EndEdit();
                
                    for (int j = 0; j < 10; j++)
                    {
                        sendData.AccelerationEnrichArray.Add(int.Parse(dgAccelEnrich.Rows[0].Cells[j].Value.ToString()));
                    }
                 

                // These boxes go through int.Parse, so an empty box or one holding a decimal point
                // also makes the method return null.
                sendData.LimiterRpm = int.Parse(txtLimiterRPM.Text);
                sendData.LaunchRpm = int.Parse(txtLaunchRPM.Text);
                sendData.VtecRpm = int.Parse(txtVTECRPM1.Text);
                sendData.InjectionOverallTrim = int.Parse(txtInjectionTrim.Text);

                // A checked chkReadLock sends LimiterMode 0; unchecked sends 1.
                if (chkReadLock.Checked == true)
                {
                    sendData.LimiterMode = 0;
                }
                else
                {
                    sendData.LimiterMode = 1;
                }

                sendData.IgnitionOverallTrim = int.Parse(txtIgnitionTrim.Text);

                //To avoid txt conflict while automatic
                if (TpsSetting.autoCalibInput == true)
                {
                    // With automatic calibration on, minLoad and maxLoad are passed to
                    // setTextBoxValue for the two boxes that IdleControl1 and IdleControl2 are
                    // parsed from just below.
                    setTextBoxValue(TpsSetting.minLoad.ToString(), txtIdleControl1);
                    setTextBoxValue(TpsSetting.maxLoad.ToString(), txtIdleControl2);
                }

                sendData.IdleControl1 = int.Parse(txtIdleControl1.Text);
                sendData.IdleControl2 = int.Parse(txtIdleControl2.Text);
                sendData.IdleControl3 = int.Parse(txtIdleControl3.Text);
                sendData.IdleControl4 = int.Parse(txtIdleControl4.Text);
                sendData.IdleControl5 = int.Parse(txtIdleControl5.Text);

                // Integer division by 5 drops the remainder: a box showing 1237 sends 247, and
                // 1234 sends 246.
                sendData.IdleControl6 = int.Parse(nmIdleControl6.Text) / 5;

                // Index 0 sends 2, index 1 sends 0 and index 2 sends 1; any other index, such as
                // -1 with nothing selected, leaves IdleControl7 unset by this method.
                switch (cmbIdleControl7.SelectedIndex)
                {
                    case 0:
                        sendData.IdleControl7 = 2;
                        break;
                    case 1:
                        sendData.IdleControl7 = 0;
                        break;
                    case 2:
                        sendData.IdleControl7 = 1;
                        break;
                }
                // IdleControl8 is the raw selected index, so no selection sends -1.
                sendData.IdleControl8 = cmbIdleControl8.SelectedIndex;
                sendData.IdleControl9 = int.Parse(txtIdleControl9.Text);
                sendData.IdleControl10 = int.Parse(txtIdleControl10.Text);

                // Invoke runs the delegate on the UI thread and waits for it to finish, so
                // ConfigurationMode is set before the next line runs. Index 0 sends 5, index 1
                // sends 8, and anything else sends 0.
                this.Invoke(new MethodInvoker(delegate
                {
                    switch (cmbConfigMode.SelectedIndex)
                    {
                        case 0:
                            sendData.ConfigurationMode = 5;
                            break;
                        case 1:
                            sendData.ConfigurationMode = 8;
                            break;
                        default:
                            sendData.ConfigurationMode = 0;
                            break;
                    }
                }));

                sendData.Driver1TriggerRpm = int.Parse(txtDriver1TriggerRpm.Text);
                sendData.Driver2TriggerRpm = int.Parse(txtDriver2TriggerRpm.Text);
                sendData.Driver3TriggerRpm = int.Parse(txtDriver3TriggerRpm.Text);

                // IdleBase sends the index plus one for indexes 0 to 2 and 1 otherwise, so an
                // empty selection is treated like index 0.
                this.Invoke(new MethodInvoker(delegate
                {
                    switch (cmbIdleBase.SelectedIndex)
                    {
                        case 0:
                            sendData.IdleBase = 1;
                            break;
                        case 1:
                            sendData.IdleBase = 2;
                            break;
                        case 2:
                            sendData.IdleBase = 3;
                            break;
                        default:
                            sendData.IdleBase = 1;
                            break;
                    }
                }));
                // Same pattern over indexes 0 to 4, which send 1 to 5, with 1 as the fallback.
                this.Invoke(new MethodInvoker(delegate
                {
                    switch (cmbIdleCrankingDelta.SelectedIndex)
                    {
                        case 0:
                            sendData.IdleCrankingDelta = 1;
                            break;
                        case 1:
                            sendData.IdleCrankingDelta = 2;
                            break;
                        case 2:
                            sendData.IdleCrankingDelta = 3;
                            break;
                        case 3:
                            sendData.IdleCrankingDelta = 4;
                            break;
                        case 4:
                            sendData.IdleCrankingDelta = 5;
                            break;
                        default:
                            sendData.IdleCrankingDelta = 1;
                            break;
                    }
                }));
                // The box value is scaled by 100 and kept as a float: "1.25" sends 125.
                float value = (float.Parse(txtThrottleIdleIncrease1.Text) * 100);
                sendData.ThrottleIdleIncrease = value;         
                value = (float.Parse(txtAcIdleIncrease1.Text) * 100);
                sendData.AcIdleIncrease = value;

                // The raw index is sent, so no selection gives -1.
                this.Invoke(new MethodInvoker(delegate
                {
                    sendData.LiftOffIdleIncrease = cmbLiftOffIdleIncrease.SelectedIndex;
                }));

                sendData.IdlePeriod = int.Parse(txtIdlePeriod.Text);

                // IdleClkp is one-based: index 0 sends 1, and no selection sends 0.
                this.Invoke(new MethodInvoker(delegate
                {
                    sendData.IdleClkp = cmbIdleClkp.SelectedIndex + 1;
                }));

                sendData.IdleClks = int.Parse(txtIdleClks1.Text);

                this.Invoke(new MethodInvoker(delegate
                {
                    // The raw index is sent, as with LiftOffIdleIncrease, so no selection gives
                    // -1.
                    sendData.AcInjectionTrim = cmbACInjectionTrim1.SelectedIndex;
                }));
                sendData.AcIgnitionTrim = int.Parse(txtACIgnitionTrim1.Text);

                //Altitude table
                dgAltInjectionCorr.EndEdit();

                // Ten int cells are read left to right from row 0 of each altitude grid.
                for (int j = 0; j < 10; j++)
                {
                    sendData.AltitudeInjectionCorrectionArray.Add(int.Parse(dgAltInjectionCorr.Rows[0].Cells[j].Value.ToString()));
                }

                dgAltIgnitionCorr.EndEdit();

                for (int j = 0; j < 10; j++)
                {
                    sendData.AltitudeIgnitionCorrectionArray.Add(int.Parse(dgAltIgnitionCorr.Rows[0].Cells[j].Value.ToString()));
                }

                // Added all secondary fuel and ignition maps
               
                //Second fuel map data
                dgFuel2Grid.EndEdit();
                
                    // The secondary maps use the same reversed 16 by 20 order as the first fuel
                    // and ignition maps, with fuel as float and ignition as int.
                    for (int i = 15; i >= 0; i--)
                    {
                        for (int j = 19; j >= 0; j--)
                        {
                            sendData.Fuel2DataArray.Add(float.Parse(dgFuel2Grid.Rows[i].Cells[j].Value.ToString()));
                        }
                    }
                

                //Second ignition map data
                dgIgnition2grid.EndEdit();
               
                    for (int i = 15; i >= 0; i--)
                    {
                        for (int j = 19; j >= 0; j--)
                        {
                            sendData.Ignition2DataArray.Add(int.Parse(dgIgnition2grid.Rows[i].Cells[j].Value.ToString()));
                        }
                    }
               

                //Third fuel map data
                dgFuel3Grid.EndEdit();
               
                    for (int i = 15; i >= 0; i--)
                    {
                        for (int j = 19; j >= 0; j--)
                        {
                            sendData.Fuel3DataArray.Add(float.Parse(dgFuel3Grid.Rows[i].Cells[j].Value.ToString()));
                        }
                    }
                

                //Third ignition map data
                dgIgnition3grid.EndEdit();
                
                    for (int i = 15; i >= 0; i--)
                    {
                        for (int j = 19; j >= 0; j--)
                        {
                            sendData.Ignition3DataArray.Add(int.Parse(dgIgnition3grid.Rows[i].Cells[j].Value.ToString()));
                        }
                    }
                

                //Fourth ignition map data
                dgIgnition4grid.EndEdit();
                
                    for (int i = 15; i >= 0; i--)
                    {
                        for (int j = 19; j >= 0; j--)
                        {
                            sendData.Ignition4DataArray.Add(int.Parse(dgIgnition4grid.Rows[i].Cells[j].Value.ToString()));
                        }
                    }
                

                // Ten int values from row 0 of dgvCalibTab1 form CalibDataArray1.
                dgvCalibTab1.EndEdit();
                for (int index = 0; index < 10; index++)
                {
                    sendData.CalibDataArray1.Add(int.Parse(dgvCalibTab1.Rows[0].Cells[index].Value.ToString()));
                }

                // Each numeric box value is cast to int first, which drops any fraction, and then
                // divided by 5 with integer division: 23.7 becomes 23 and then 4.
                sendData.CalibDataArray2.Add((int)(nmQS1.Value) / 5);
                sendData.CalibDataArray2.Add((int)(nmQS2.Value) / 5);
                sendData.CalibDataArray2.Add((int)(nmQS3.Value) / 5);
                sendData.CalibDataArray2.Add((int)(nmQS4.Value) / 5);
                sendData.CalibDataArray2.Add((int)(nmQS5.Value) / 5);
                sendData.CalibDataArray2.Add((int)(nmQS6.Value) / 5);
                sendData.CalibDataArray2.Add((int)(nmQS7.Value) / 5);
                sendData.CalibDataArray2.Add((int)(nmQS8.Value) / 5);
                sendData.CalibDataArray2.Add((int)(nmQS9.Value) / 5);
                sendData.CalibDataArray2.Add((int)(nmQS10.Value) / 5);

                // SpMap1 to SpMap4 take the controls' Value and keep fractions; SpMap5 to SpMap8
                // are parsed from their Text as int.
                sendData.SpMap1 = (float)txtSpMap1.Value;
                sendData.SpMap2 = (float)txtSpMap2.Value;
                sendData.SpMap3 = (float)txtSpMap3.Value;
                sendData.SpMap4 = (float)txtSpMap4.Value;
                sendData.SpMap5 = int.Parse(txtSpMap5.Text);
                sendData.SpMap6 = int.Parse(txtSpMap6.Text);
                sendData.SpMap7 = int.Parse(txtSpMap7.Text);
                sendData.SpMap8 = int.Parse(txtSpMap8.Text);
                // Encoding.ASCII replaces characters outside ASCII with '?' instead of throwing.
                sendData.MapDecr = Encoding.ASCII.GetBytes(txtMapDescription.Text);

                return sendData;
            }
            catch (Exception ex)
            {
                // Every failure above, from a null cell to a bad number, ends here: the method
                // logs, sets the status bar and returns null, and each caller treats null as
                // nothing to send.
                if (logger.IsErrorEnabled)
                    logger.Error("Error getting all data from UI:", ex);
                setStatusBarMsg("Error reading UI data", true);
                return null;
            }
        }

        private void toolRecv_Click(object sender, EventArgs e)
        {
            ReadDataFromECU();
        }

        /// <summary>
        /// Only starts a read on ECUManager after clearing readingFromECU; it neither waits for the
        /// data nor handles it. An exception shows its stack trace in a plain MessageBox and is not
        /// logged.
        /// </summary>
        private void ReadDataFromECU()
        {
            setStatusBarMsg("Reading data from ECU...", false);
            try
            {
                readingFromECU = false;
                ECUManager.Instance.ECURead();
            }
            catch (Exception exp)
            {
                MessageBox.Show(@"Exception :" + exp.StackTrace);
            }
        }

        /// <summary>
        /// Declining the confirmation does nothing.
        /// </summary>
        private void toolBurn_Click(object sender, EventArgs e)
        {
            bool result = CustomYNBox.showBox("The map on the ECU will be made permanent. Please shut off the vehicle and then proceed.", "Warning !!");
            if (result)
            {
                try
                {
                    setStatusBarMsg("Burning data to ECU...", false);
                    // The UI is read before isMapLoaded is tested, so a parse error sets its own
                    // status text and logs before "Unable to send data to ECU" replaces it.
                    ECUData data = GetAllDataFromUI();
                    // As in SendMethod, nothing is made permanent before a map is loaded or read,
                    // or when a box fails to parse.
                    if (!isMapLoaded || data == null)
                    {
                        setStatusBarMsg("Unable to send data to ECU", true);
                        return;
                    }
                    // Hands the data to ECUBurn and returns; this method leaves the status bar at
                    // "Burning data to ECU...".
                    ECUManager.Instance.ECUBurn(data);
                    return;
                }
                catch (Exception exp)
                {
                    if (logger.IsErrorEnabled)
                        logger.Error("Error in sending data", exp);
                    setStatusBarMsg("Error sending data to ECU", true);
                }
            }
        }

        /// <summary>
        /// Same flow as toolBurn_Click, ending in ECULockBurn, after a warning that the locked map
        /// cannot be read back from the ECU.
        /// </summary>
        private void toolLockBurn_Click(object sender, EventArgs e)
        {
            bool result = CustomYNBox.showBox("Lock + Burn will make the current map permanent and lock the map on the ECU, it cannot be read / recovered from the ECU. Ensure you have a copy of this map on your PC for your reference/use.", "Warning !!");
            if (result)
            {
                try
                {
                    setStatusBarMsg("Locking and Burning data to ECU...", false);
                    ECUData data = GetAllDataFromUI();
                    // As in SendMethod, nothing is made permanent before a map is loaded or read,
                    // or when a box fails to parse.
                    if (!isMapLoaded || data == null)
                    {
                        setStatusBarMsg("Unable to send data to ECU", true);
                        return;
                    }
                    ECUManager.Instance.ECULockBurn(data);
                    return;
                }
                catch (Exception exp)
                {
                    if (logger.IsErrorEnabled)
                        logger.Error("Error in locking and sending data", exp);
                    setStatusBarMsg("Error locking and sending data to ECU", true);
                }
            }
        }

        private void button4_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Disconnects, then closes the form through Invoke so the call works from a non-UI thread.
        /// Close raises FormClosing, whose handler disconnects and disposes ECUManager again.
        /// </summary>
        private void closeSerialPort()
        {
            ECUManager.Instance.Disconnect();
            this.Invoke(new MethodInvoker(this.Close));
        }

        /// <summary>
        /// Shutdown runs in order: stop the realtime thread, Disconnect, Dispose the manager, then
        /// Dispose the form. A ThreadAbortException is logged without the IsErrorEnabled check used
        /// for other exceptions.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A settings box that fails its validation cancels the close; the window closes all
            // the same, as everything below shuts it down.
            e.Cancel = false;
            try
            {
                if (isRealtimeRunning)
                {
                    stopRealTimeReadThread();
                    isRealtimeRunning = false;
                }
                ECUManager.Instance.Disconnect();
                ECUManager.Instance.Dispose();
                Dispose();
            }
            catch (ThreadAbortException exp)
            {
                logger.Error("Thread abort exception closing :", exp);
            }
            catch (Exception exp)
            {
                if (logger.IsErrorEnabled)
                    logger.Error("Exception in form closing:", exp);
            }
        }

        private void populateComPorts()
        {
            try
            {
                // DataSource is cleared before Items.Clear because a ComboBox throws when its
                // Items are changed while a DataSource is bound.
                cmbPort.DataSource = null;
                cmbPort.Items.Clear();
                List<string> comList = new List<string>();
                foreach (string com in System.IO.Ports.SerialPort.GetPortNames())
                {
                    comList.Add(com);
                }
                // Sort then Reverse gives descending string order, not numeric: COM1, COM3 and
                // COM10 end up as COM3, COM10, COM1.
                comList.Sort();
                comList.Reverse();
               
                // With no ports found, the combo box stays empty and unbound.
                if (comList.Count > 0)
                {
                    cmbPort.Items.Clear();
                    cmbPort.DataSource = comList;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error loading COM ports.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (logger.IsErrorEnabled)
                    logger.Error("Error loading COM ports:", ex);
            }
        }

        private void cmbPort_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs readRealTimeCommand directly on the UI thread, not on realTimethread.
        /// </summary>
        private void toolstripRealtime_ButtonClick(object sender, EventArgs e)
        {
            readRealTimeCommand();
        }

        private void startToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            startRealTimeReadThread();
        }

        /// <summary>
        /// isRealtimeRunning is cleared here and again inside stopRealTimeReadThread, so a later
        /// start creates a fresh thread.
        /// </summary>
        private void stopToolStripMenuItem_Click(object sender, EventArgs e)
        {
            isRealtimeRunning = false;
            stopRealTimeReadThread();
        }

        /// <summary>
        /// RunWorkerAsync throws InvalidOperationException if worker is already busy.
        /// </summary>
        private void startBackgroundWorker()
        {
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// isRealtimeRunning is set before Start, so a repeated call returns at once and no second
        /// thread is made. stopReceived and stopRealTimeEvent are cleared first so the new thread
        /// does not see the previous stop signal. IsBackground lets the process exit without
        /// waiting for the thread.
        /// </summary>
        private void startRealTimeReadThread()
        {
            
            if (isRealtimeRunning == false)
            {
                if (logger.IsDebugEnabled)
                    logger.Debug("Starting Realtime thread inside startRealTimeReadThread");
                stopReceived = false;
                stopRealTimeEvent.Reset();
                realTimethread = new Thread(new ThreadStart(readRealTimeCommand));
                realTimethread.IsBackground = true;
                isRealtimeRunning = true;
                realTimethread.Start();
            }
        }

        /// <summary>
        /// An existing thread is resumed after its stop signals are cleared; with no thread, a new
        /// one is started. If Resume throws, such as a ThreadStateException for a thread that is
        /// not suspended, the catch calls stopRealTimeReadThread, which clears isRealtimeRunning,
        /// so startRealTimeReadThread passes its guard and creates a new thread.
        /// </summary>
        private void resumeRealTimeThread()
        {
            try
            {
                if (realTimethread != null)
                {
                    if (logger.IsDebugEnabled)
                        logger.Debug("Resuming realtime thread");
                    stopReceived = false;
                    stopRealTimeEvent.Reset();
                    realTimethread.Resume();
                }
                else
                {
                    if (logger.IsDebugEnabled)
                        logger.Debug("Resume- starting a new realtime thread");
                    startRealTimeReadThread();
                }
            }
            catch (Exception exp)
            {
                if (logger.IsErrorEnabled)
                    logger.Error("Error in resume realtime thread, will try to restart thread", exp);
                stopRealTimeReadThread();
                startRealTimeReadThread();
            }
        }

        /// <summary>
        /// Sets the stop flag and event before Suspend, so the thread is signalled and then frozen;
        /// resumeRealTimeThread clears both before Resume. A missing or dead thread is left alone.
        /// </summary>
        private void pauseRealTimeThread()
        {
            try
            {
                if (realTimethread != null)
                {
                    if (realTimethread.IsAlive)
                    {
                        if (logger.IsDebugEnabled)
                            logger.Debug("Pausing realtime thread");
                        stopReceived = true;
                        stopRealTimeEvent.Set();
                        realTimethread.Suspend();
                    }
                }
            }
            catch (ThreadAbortException exp)
            {
                if (logger.IsErrorEnabled)
                    logger.Error("Thread abort exception in pause realtime thread", exp);
            }
            catch (Exception exp)
            {
                if (logger.IsErrorEnabled)
                    logger.Error("Error pausing realtime thread", exp);
            }
        }

        /// <summary>
        /// Only signals the thread: it sets stopReceived and stopRealTimeEvent but neither waits
        /// for the thread to end nor clears realTimethread, so a later resumeRealTimeThread takes
        /// the Resume branch on that same thread object.
        /// </summary>
        private void stopRealTimeReadThread()
        {
            try
            {
                if (realTimethread != null)
                {
                    stopReceived = true;
                    stopRealTimeEvent.Set();
                }
                // isRealtimeRunning is cleared even when no thread exists, so
                // startRealTimeReadThread can always start one afterwards.
                isRealtimeRunning = false;
            }
            catch (ThreadAbortException exp)
            {
                logger.Error("Thread abort exception", exp);
            }
            catch (Exception exp)
            {
                if (logger.IsErrorEnabled)
                    logger.Error("Error while stopping real time thread", exp);
            }
        }
    }
}

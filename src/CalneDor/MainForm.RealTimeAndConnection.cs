/*
 * Shows each real-time reading from the ECU on the form and keeps the connection controls in step
 * with it. populateRealTime picks its reading from one of three sources: the live argument, the
 * queue filled while recording (storeRealData), or the stored queue GatRealData. The flags
 * blnReal, blnRecord, blnPlay and blnPlayStored choose the source, and draining a replay queue
 * turns blnReal back on. The chosen reading is spread over labels, grid cursors, progress bars and
 * a trackbar, and one comma-separated line per reading is added to the shared StringBuilder sb.
 * The UI helpers and methodConnect re-enter themselves through Invoke when called off the UI
 * thread, and the Connect button both starts and ends the ECUManager session depending on its
 * current text.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using Dx.SDK;
using MetroFramework;
using SYVERIO.CalneDor.Properties;
using CalneDor;
using ZedGraph;
using Timer = System.Timers.Timer;

namespace CalneDor
{
    public partial class MainForm
    {
        #region Method for Real time data retrival
        /// <summary>
        /// Takes one reading as an object, chooses which RealTimeData to show from the mode flags,
        /// then pushes every field to its widget and adds a line to sb. Any exception in the body
        /// is logged and reported in the status bar, so a bad reading never leaves this method.
        /// </summary>
        void populateRealTime(object readData)
        {
            try
            {
                errorCount = 0;

                if (logger.IsDebugEnabled) logger.Debug("Populating RT Data");

                // A fresh default reading is the fallback: if none of the mode flags below
                // replaces it, a blank RealTimeData is displayed and logged.
                data = new RealTimeData();

                if (blnReal)
                {
                    // The as cast yields null when readData is not a RealTimeData. The first
                    // data.Rpm access then throws, and the catch block reports it.
                    data = readData as RealTimeData;
                }
                if (blnRecord)
                {
                    data = readData as RealTimeData;
                    // The queued item is the same object as data, so changes made later in this
                    // call (such as the AirTempForGraph clamp below) also appear in the recorded
                    // reading.
                    storeRealData.Enqueue(data);
                }

                // Playback is skipped entirely while blnReal is set, so recorded readings are only
                // replayed once live mode has been switched off.
                if (blnPlay && !blnReal)
                {
                    // Replays the queue filled while recording, one reading per call. When the
                    // last reading is taken, live mode is switched back on, so the next call shows
                    // readData again; blnPlay stays set until the playback clock (timer1_Tick)
                    // reaches zero. Queue.Dequeue throws on an empty queue, and the catch below
                    // then reports "Error in Realtime data".
                    data = storeRealData.Dequeue();
                    if (storeRealData.Count == 0)
                    {
                        blnReal = true;
                    }
                }
                if (blnPlayStored)
                {
                    // Stored playback is checked after recorded playback, so if both flags are set
                    // this queue's reading wins. Unlike blnPlay, blnPlayStored is cleared here
                    // once the last item has been taken.
                    data = GatRealData.Dequeue();

                    if (GatRealData.Count == 0)
                    {
                        blnReal = true;
                        blnPlayStored = false;
                    }
                }

                // From here on every widget is driven from data, whichever source supplied it.
                setLabelValue(data.Rpm.ToString(), lblRPM);
                setLabelValue(data.InjectionCorrectedForGraph.ToString(), lblInjectionCorrected);

                var ignitionFinal = data.IgnitionFinalForGraph;

                // 3 shows "True Extend", 1 or 2 shows "Simulated", and every other value,
                // including 0, shows "No" on a blue background.
                if (ignitionFinal == 3)
                {
                    setLabelValue("True Extend", lblIgnitionFinal);
                    setLabelBackColor(Color.Yellow, lblIgnitionFinal);
                    setLabelForeColor(Color.Black, lblIgnitionFinal);
                }
                else if (ignitionFinal == 1 || ignitionFinal == 2)
                {
                    setLabelValue("Simulated", lblIgnitionFinal);
                    setLabelBackColor(Color.Yellow, lblIgnitionFinal);
                    setLabelForeColor(Color.Black, lblIgnitionFinal);
                }
                else
                {
                    setLabelValue("No", lblIgnitionFinal);
                    setLabelBackColor(Color.DodgerBlue, lblIgnitionFinal);
                    setLabelForeColor(Color.White, lblIgnitionFinal);
                }

                // Out-of-range modes are forced to 5 and written back into data. For example, a
                // reading of 9 becomes 5 and the label shows "Throttle Position".
                if (data.AirTempForGraph < 5 || data.AirTempForGraph > 8) data.AirTempForGraph = 5;

                // Only one of the four branches can match after the clamp. Mode 5 highlights
                // lblTPS in purple, mode 8 highlights lblInjectionCorrected in purple, and the
                // other two leave both blue.
                if (data.AirTempForGraph == 5)
                {
                    setLabelValue("Throttle Position", lblAirTemp);
                    setLabelBackColor(Color.Purple, lblTPS);
                    setLabelBackColor(Color.DodgerBlue, lblInjectionCorrected);
                }
                if (data.AirTempForGraph == 6)
                {
                    setLabelValue("Manifold Air Pressure", lblAirTemp);
                    setLabelBackColor(Color.DodgerBlue, lblTPS);
                    setLabelBackColor(Color.DodgerBlue, lblInjectionCorrected);
                }
                if (data.AirTempForGraph == 7)
                {
                    setLabelValue("On Board MAP", lblAirTemp);
                    setLabelBackColor(Color.DodgerBlue, lblTPS);
                    setLabelBackColor(Color.DodgerBlue, lblInjectionCorrected);
                }
                if (data.AirTempForGraph == 8)
                {
                    setLabelValue("Injector Pulse", lblAirTemp);
                    setLabelBackColor(Color.DodgerBlue, lblTPS);
                    setLabelBackColor(Color.Purple, lblInjectionCorrected);
                }


                setLabelValue(data.EngineTempForGraph.ToString(), lblEngineTemp);
                setLabelValue(data.TpsForGraph.ToString(), lblTPS);

                // The same map cell (row MapPositionY, column MapPositionX) is marked on all seven
                // two-dimensional fuel and ignition grids. The row argument comes first.
                setMultiLineGridIndex(dgFuel11Grid, data.MapPositionY, data.MapPositionX);
                setMultiLineGridIndex(dgFuel2Grid, data.MapPositionY, data.MapPositionX);
                setMultiLineGridIndex(dgFuel3Grid, data.MapPositionY, data.MapPositionX);
                setMultiLineGridIndex(dgIgnition1grid, data.MapPositionY, data.MapPositionX);
                setMultiLineGridIndex(dgIgnition2grid, data.MapPositionY, data.MapPositionX);
                setMultiLineGridIndex(dgIgnition3grid, data.MapPositionY, data.MapPositionX);
                setMultiLineGridIndex(dgIgnition4grid, data.MapPositionY, data.MapPositionX);
                // The single-row tables only get a column index. Both battery tables share
                // BatteryPos.
                setSingleLineGridXIndex(dgAccelEnrich, data.AccelerationEnrichPos);
                setSingleLineGridXIndex(dgBattIgnition, data.BatteryPos);
                setSingleLineGridXIndex(dgBattInjector, data.BatteryPos);

                // Moves the activity strip one step per reading, so it keeps moving only while
                // readings arrive.
                updateProgressBar();

                setLabelValue(data.Injector1PW.ToString("0.000"), lblIPW1);
                setLabelValue(data.Injector2PW.ToString("0.000"), lblIPW2);
                setLabelValue(data.Injector3PW.ToString("0.000"), lblIPW3);
                setLabelValue(data.Injector4PW.ToString("0.000"), lblIPW4);

                // The fuel trim is centred on a duty of 250 in steps of 10. A duty of 240 gives -1
                // (orange), 250 gives 0 (green) and 265 gives 1.5 (green).
                float trim = (data.Duty1 - 250f) / 10f;

                if (trim < 0)
                    setLabelTextBackForeColor(trim.ToString(), Color.Orange, Color.Black, lblFuelTrim1);
                else if (trim >= 0)
                    setLabelTextBackForeColor(trim.ToString(), Color.Green, Color.White, lblFuelTrim1);

                trim = (data.Duty2 - 250f) / 10f;

                if (trim < 0)
                    setLabelTextBackForeColor(trim.ToString(), Color.Orange, Color.Black, lblFuelTrim2);
                else if (trim >= 0)
                    setLabelTextBackForeColor(trim.ToString(), Color.Green, Color.White, lblFuelTrim2);

                trim = (data.Duty3 - 250f) / 10f;

                if (trim < 0)
                    setLabelTextBackForeColor(trim.ToString(), Color.Orange, Color.Black, lblFuelTrim3);
                else if (trim >= 0)
                    setLabelTextBackForeColor(trim.ToString(), Color.Green, Color.White, lblFuelTrim3);

                trim = (data.Duty4 - 250f) / 10f;

                if (trim < 0)
                    setLabelTextBackForeColor(trim.ToString(), Color.Orange, Color.Black, lblFuelTrim4);
                else if (trim >= 0)
                    setLabelTextBackForeColor(trim.ToString(), Color.Green, Color.White, lblFuelTrim4);

                // Ignition trim is centred on 25 with the colours reversed from fuel: zero or
                // below is green and above is orange. Timing1 = 28 gives 3 (orange), and 25 gives
                // 0 (green).
                trim = data.Timing1 - 25f;

                //Set Text and color distinction based on ignition numbers
                if (trim <= 0)
                    setLabelTextBackForeColor(trim.ToString(), Color.Green, Color.White, lblIgnTrim1);
                else if (trim > 0)
                    setLabelTextBackForeColor(trim.ToString(), Color.Orange, Color.Black, lblIgnTrim1);

                trim = data.Timing2 - 25f;

                if (trim <= 0)
                    setLabelTextBackForeColor(trim.ToString(), Color.Green, Color.White, lblIgnTrim2);
                else if (trim > 0)
                    setLabelTextBackForeColor(trim.ToString(), Color.Orange, Color.Black, lblIgnTrim2);

                trim = data.Timing3 - 25f;

                if (trim <= 0)
                    setLabelTextBackForeColor(trim.ToString(), Color.Green, Color.White, lblIgnTrim3);
                else if (trim > 0)
                    setLabelTextBackForeColor(trim.ToString(), Color.Orange, Color.Black, lblIgnTrim3);

                trim = data.Timing4 - 25f;

                if (trim <= 0)
                    setLabelTextBackForeColor(trim.ToString(), Color.Green, Color.White, lblIgnTrim4);
                else if (trim > 0)
                    setLabelTextBackForeColor(trim.ToString(), Color.Orange, Color.Black, lblIgnTrim4);


                //Set Progress bar colors whener 90% is exceeded
                if (data.InjectionDuty1 <= 90)
                    setMetroProgressBar(data.InjectionDuty1, MetroColorStyle.Blue, pbrIngDuty1);
                else
                    setMetroProgressBar(data.InjectionDuty1, MetroColorStyle.Red, pbrIngDuty1);

                // The test is inclusive, so a duty of exactly 90 stays blue and only 91 or more
                // turns the bar red.
                if (data.InjectionDuty2 <= 90)
                    setMetroProgressBar(data.InjectionDuty2, MetroColorStyle.Blue, pbrIngDuty2);
                else
                    setMetroProgressBar(data.InjectionDuty2, MetroColorStyle.Red, pbrIngDuty2);

                if (data.InjectionDuty3 <= 90)
                    setMetroProgressBar(data.InjectionDuty3, MetroColorStyle.Blue, pbrIngDuty3);
                else
                    setMetroProgressBar(data.InjectionDuty3, MetroColorStyle.Red, pbrIngDuty3);

                if (data.InjectionDuty4 <= 90)
                    setMetroProgressBar(data.InjectionDuty4, MetroColorStyle.Blue, pbrIngDuty4);
                else
                    setMetroProgressBar(data.InjectionDuty4, MetroColorStyle.Red, pbrIngDuty4);

                // A duty of exactly 0 is treated as a missing injector signal. Any other value,
                // negative ones included, shows "OK".
                if (data.InjectionDuty1 == 0)
                    setLabelTextBackForeColor("NO_SIG", Color.Brown, Color.White, lblInjStatus1);
                else
                    setLabelTextBackForeColor("OK", Color.LightGreen, Color.Black, lblInjStatus1);

                if (data.InjectionDuty2 == 0)
                    setLabelTextBackForeColor("NO_SIG", Color.Brown, Color.White, lblInjStatus2);
                else
                    setLabelTextBackForeColor("OK", Color.LightGreen, Color.Black, lblInjStatus2);

                if (data.InjectionDuty3 == 0)
                    setLabelTextBackForeColor("NO_SIG", Color.Brown, Color.White, lblInjStatus3);
                else
                    setLabelTextBackForeColor("OK", Color.LightGreen, Color.Black, lblInjStatus3);

                if (data.InjectionDuty4 == 0)
                    setLabelTextBackForeColor("NO_SIG", Color.Brown, Color.White, lblInjStatus4);
                else
                    setLabelTextBackForeColor("OK", Color.LightGreen, Color.Black, lblInjStatus4);

                
                
                // The spark signals follow the same rule as the injector duties: 0 means "NO_SIG"
                // and anything else means "OK".
                if (data.Skp1Sig == 0)
                    setLabelTextBackForeColor("NO_SIG", Color.Brown, Color.White, lblIngStatus1);
                else
                    setLabelTextBackForeColor("OK", Color.LightGreen, Color.Black, lblIngStatus1);

                if (data.Skp2Sig == 0)
                    setLabelTextBackForeColor("NO_SIG", Color.Brown, Color.White, lblIngStatus2);
                else
                    setLabelTextBackForeColor("OK", Color.LightGreen, Color.Black, lblIngStatus2);

                if (data.Skp3Sig == 0)
                    setLabelTextBackForeColor("NO_SIG", Color.Brown, Color.White, lblIngStatus3);
                else
                    setLabelTextBackForeColor("OK", Color.LightGreen, Color.Black, lblIngStatus3);

                if (data.Skp4Sig == 0)
                    setLabelTextBackForeColor("NO_SIG", Color.Brown, Color.White, lblIngStatus4);
                else
                    setLabelTextBackForeColor("OK", Color.LightGreen, Color.Black, lblIngStatus4);

                // Any non-zero Dummy13 or Dummy14 shows the matching cut as "ON" on brown. Zero
                // shows "---" on blue.
                if (data.Dummy13 == 0)
                {
                    setLabelValue("---", lblStockIgnCut);
                    setLabelBackColor(Color.DodgerBlue, lblStockIgnCut);
                    setLabelForeColor(Color.White, lblStockIgnCut);
                }
                else
                {
                    setLabelValue("ON", lblStockIgnCut);
                    setLabelBackColor(Color.Brown, lblStockIgnCut);
                    setLabelForeColor(Color.White, lblStockIgnCut);
                }
                if (data.Dummy14 == 0)
                {
                    setLabelValue("---", lblStockFuelCut);
                    setLabelBackColor(Color.DodgerBlue, lblStockFuelCut);
                    setLabelForeColor(Color.White, lblStockFuelCut);
                }
                else
                {
                    setLabelValue("ON", lblStockFuelCut);
                    setLabelBackColor(Color.Brown, lblStockFuelCut);
                    setLabelForeColor(Color.White, lblStockFuelCut);
                }

                // 0, 1 and 2 map to "- - -", "CHK" and "RET". Every other value, including
                // negative ones, falls through to "CUT". The same ladder repeats for the other
                // three channels.
                if (data.TractionStatus1 == 0)
                    setLabelTextBackForeColor("- - -", Color.Gray, Color.White, lblTractionStatus1);
                else if (data.TractionStatus1 == 1)
                    setLabelTextBackForeColor("CHK", Color.Green, Color.White, lblTractionStatus1);
                else if (data.TractionStatus1 == 2)
                    setLabelTextBackForeColor("RET", Color.Orange, Color.Black, lblTractionStatus1);
                else
                    setLabelTextBackForeColor("CUT", Color.Yellow, Color.Black, lblTractionStatus1);


                if (data.TractionStatus2 == 0)
                    setLabelTextBackForeColor("- - -", Color.Gray, Color.White, lblTractionStatus2);
                else if (data.TractionStatus2 == 1)
                    setLabelTextBackForeColor("CHK", Color.Green, Color.White, lblTractionStatus2);
                else if (data.TractionStatus2 == 2)
                    setLabelTextBackForeColor("RET", Color.Orange, Color.Black, lblTractionStatus2);
                else
                    setLabelTextBackForeColor("CUT", Color.Yellow, Color.Black, lblTractionStatus2);


                if (data.TractionStatus3 == 0)
                    setLabelTextBackForeColor("- - -", Color.Gray, Color.White, lblTractionStatus3);
                else if (data.TractionStatus3 == 1)
                    setLabelTextBackForeColor("CHK", Color.Green, Color.White, lblTractionStatus3);
                else if (data.TractionStatus3 == 2)
                    setLabelTextBackForeColor("RET", Color.Orange, Color.Black, lblTractionStatus3);
                else
                    setLabelTextBackForeColor("CUT", Color.Yellow, Color.Black, lblTractionStatus3);

                if (data.TractionStatus4 == 0)
                    setLabelTextBackForeColor("- - -", Color.Gray, Color.White, lblTractionStatus4);
                else if (data.TractionStatus4 == 1)
                    setLabelTextBackForeColor("CHK", Color.Green, Color.White, lblTractionStatus4);
                else if (data.TractionStatus4 == 2)
                    setLabelTextBackForeColor("RET", Color.Orange, Color.Black, lblTractionStatus4);
                else
                    setLabelTextBackForeColor("CUT", Color.Yellow, Color.Black, lblTractionStatus4);

                setLabelValue(data.TractionRPM1.ToString(), lblTractionRPM1);
                setLabelValue(data.TractionRPM2.ToString(), lblTractionRPM2);
                setLabelValue(data.TractionRPM3.ToString(), lblTractionRPM3);
                setLabelValue(data.TractionRPM4.ToString(), lblTractionRPM4);

                var value = data.SecondChipPresent;

                // 2 shows "CKP Decode" and 1 shows "Quad Cylinder". Any other value shows "No".
                if (value == 2)
                    setLabelValue("CKP Decode", lblSecChipPresent);
                else if (value == 1)
                    setLabelValue("Quad Cylinder", lblSecChipPresent);
                else
                    setLabelValue("No", lblSecChipPresent);

                value = data.IndexTraction;

                // 0 shows "Not Present". Any other value is shown as its raw number.
                if (value == 0)
                    setLabelValue("Not Present", lblCrankSigType);
                else
                    setLabelValue(value.ToString(), lblCrankSigType);

                setLabelValue(data.MapNumber.ToString(), lblMapNumber);
                setLabelValue(data.TractionCounter.ToString(), lblTractionCounter);

                // Values above 200 leave the trackbar at its last position, while the two labels
                // and SensorOutputValue still receive the full value.
                if (data.Idle_Temp <= 200)
                {
                    setTrackbarValue(data.Idle_Temp, tbrSensorOutput);
                }
                setLabelValue(data.Idle_Temp.ToString(), lblNoiseCapture);
                setLabelValue(data.Idle_Temp.ToString(), lblSensorOutput);
                SensorOutputValue = data.Idle_Temp;

                // MaxValue is a running peak that this method only raises. Readings of 120 then 80
                // leave it at 120.
                if (data.Idle_Temp > MaxValue)
                    MaxValue = data.Idle_Temp;
                setLabelValue(MaxValue.ToString(), lblSensorOutputMax);

                //Quad Power Sync and Traction General
                if (data.Dummy18 == 0)
                {
                    setLabelValue("- - -", lblQSSensorTrigger);
                    setLabelBackForeColor(Color.DarkGray, Color.White, lblQSSensorTrigger);
                }
                // Only 0 and 1 are handled for Dummy18 and Dummy19. Any other value leaves the
                // label as the previous reading set it.
                if (data.Dummy18 == 1)
                {
                    setLabelValue("ACTIVE", lblQSSensorTrigger);
                    setLabelBackForeColor(Color.Red, Color.White, lblQSSensorTrigger);
                }

                if (data.Dummy19 == 0)
                {
                    setLabelValue("- - -", lblQSCutActive);
                    setLabelBackForeColor(Color.DarkGray, Color.White, lblQSCutActive);
                }
                if (data.Dummy19 == 1)
                {
                    setLabelValue("ACTIVE", lblQSCutActive);
                    setLabelBackForeColor(Color.Red, Color.White, lblQSCutActive);
                }


                //populate many labels in real time tab
                //Row 1
                setLabelValue(data.rpm1.ToString(), lbRealTime1);
                setLabelValue(data.rpm2.ToString(), lbRealTime2);
                setLabelValue(data.Dummy1.ToString(), lbRealTime3);
                setLabelValue(data.ipw1.ToString(), lbRealTime4);
                setLabelValue(data.ipw2.ToString(), lbRealTime5);
                setLabelValue(data.labStdAct.ToString(), lbRealTime6);
                setLabelValue(data.labDutyStock.ToString(), lbRealTime7);
                setLabelValue(data.labDutyPT.ToString(), lbRealTime8);

                //Row 2
                setLabelValue(data.labLambda.ToString(), lbRealTime9);
                setLabelValue(data.labMagPr.ToString(), lbRealTime10);
                setLabelValue(data.labThrPos.ToString(), lbRealTime11);
                setLabelValue(data.labIndAE.ToString(), lbRealTime12);
                setLabelValue(data.labIndRPM.ToString(), lbRealTime13);
                setLabelValue(data.labIndLoad.ToString(), lbRealTime14);
                setLabelValue(data.labIgnBase.ToString(), lbRealTime15);
                setLabelValue(data.labInjBase.ToString(), lbRealTime16);

                //Row 3
                setLabelValue(data.labFuelCutLim.ToString(), lbRealTime17);
                setLabelValue(data.labLimMod.ToString(), lbRealTime18);
                setLabelValue(data.labIndECT.ToString(), lbRealTime19);
                setLabelValue(data.labIndIAT.ToString(), lbRealTime20);
                setLabelValue(data.labIAE.ToString(), lbRealTime21);
                setLabelValue(data.labIndBatt.ToString(), lbRealTime22);
                setLabelValue(data.labIndAlt.ToString(), lbRealTime23);

                //Row 4
                setLabelValue(data.injector1PW1.ToString(), lbRealTime24);
                setLabelValue(data.injector1PW2.ToString(), lbRealTime25);
                setLabelValue(data.injector2PW1.ToString(), lbRealTime26);
                setLabelValue(data.injector2PW2.ToString(), lbRealTime27);
                setLabelValue(data.injector3PW1.ToString(), lbRealTime28);
                setLabelValue(data.injector3PW2.ToString(), lbRealTime29);
                setLabelValue(data.injector4PW1.ToString(), lbRealTime30);
                setLabelValue(data.injector4PW2.ToString(), lbRealTime31);

                //Rwo 5
                setLabelValue(data.Timing1.ToString(), lbRealTime32);
                setLabelValue(data.Timing2.ToString(), lbRealTime33);
                setLabelValue(data.Timing3.ToString(), lbRealTime34);
                setLabelValue(data.Timing4.ToString(), lbRealTime35);
                setLabelValue(data.Duty1.ToString(), lbRealTime36);
                setLabelValue(data.Duty2.ToString(), lbRealTime37);
                setLabelValue(data.Duty3.ToString(), lbRealTime38);
                setLabelValue(data.Duty4.ToString(), lbRealTime39);

                //Row 6
                setLabelValue(data.InjectionDuty1.ToString(), lbRealTime40);
                setLabelValue(data.InjectionDuty2.ToString(), lbRealTime41);
                setLabelValue(data.InjectionDuty3.ToString(), lbRealTime42);
                setLabelValue(data.InjectionDuty4.ToString(), lbRealTime43);
                setLabelValue(data.Skp1Sig.ToString(), lbRealTime44);
                setLabelValue(data.Skp2Sig.ToString(), lbRealTime45);
                setLabelValue(data.Skp3Sig.ToString(), lbRealTime46);
                setLabelValue(data.Skp4Sig.ToString(), lbRealTime47);

                //Row 7
                setLabelValue(data.Dummy13.ToString(), lbRealTime48);
                setLabelValue(data.Dummy14.ToString(), lbRealTime49);
                setLabelValue(data.TractionCounter.ToString(), lbRealTime50);
                setLabelValue(data.Dummy16.ToString(), lbRealTime51);
                setLabelValue(data.SecondChipPresent.ToString(), lbRealTime52);
                setLabelValue(data.MapNumber.ToString(), lbRealTime53);
                setLabelValue(data.Idle_Temp.ToString(), lbRealTime54);
                setLabelValue(data.IndexTraction.ToString(), lbRealTime55);

                //Row 8
                setLabelValue(data.Dummy18.ToString(), lbRealTime56);
                setLabelValue(data.Dummy19.ToString(), lbRealTime57);
                setLabelValue(data.Dummy20.ToString(), lbRealTime58);
                setLabelValue(data.Dummy21.ToString(), lbRealTime59);

                //Realtime Write data to log file
                sb.Append(data.rpm1).Append(",");
                // Together with the line above, these appends write the 59 values in the same
                // order as lbRealTime1 to lbRealTime59, each followed by a comma.
                sb.Append(data.rpm2).Append(",");
                sb.Append(data.Dummy1).Append(",");
                sb.Append(data.ipw1).Append(",");
                sb.Append(data.ipw2).Append(",");
                sb.Append(data.labStdAct).Append(",");
                sb.Append(data.labDutyStock).Append(",");
                sb.Append(data.labDutyPT).Append(",");

                sb.Append(data.labLambda).Append(",");
                sb.Append(data.labMagPr).Append(",");
                sb.Append(data.labThrPos).Append(",");
                sb.Append(data.labIndAE).Append(",");
                sb.Append(data.labIndRPM).Append(",");
                sb.Append(data.labIndLoad).Append(",");

                sb.Append(data.labIgnBase).Append(",");
                sb.Append(data.labInjBase).Append(",");
                sb.Append(data.labFuelCutLim).Append(",");
                sb.Append(data.labLimMod).Append(",");
                sb.Append(data.labIndECT).Append(",");
                sb.Append(data.labIndIAT).Append(",");

                sb.Append(data.labIAE).Append(",");
                sb.Append(data.labIndBatt).Append(",");
                sb.Append(data.labIndAlt).Append(",");
                sb.Append(data.injector1PW1).Append(",");
                sb.Append(data.injector1PW2).Append(",");
                sb.Append(data.injector2PW1).Append(",");

                sb.Append(data.injector2PW2).Append(",");
                sb.Append(data.injector3PW1).Append(",");
                sb.Append(data.injector3PW2).Append(",");
                sb.Append(data.injector4PW1).Append(",");
                sb.Append(data.injector4PW2).Append(",");
                sb.Append(data.Timing1).Append(",");

                sb.Append(data.Timing2).Append(",");
                sb.Append(data.Timing3).Append(",");
                sb.Append(data.Timing4).Append(",");
                sb.Append(data.Duty1).Append(",");
                sb.Append(data.Duty2).Append(",");
                sb.Append(data.Duty3).Append(",");

                sb.Append(data.Duty4).Append(",");
                sb.Append(data.InjectionDuty1).Append(",");
                sb.Append(data.InjectionDuty2).Append(",");
                sb.Append(data.InjectionDuty3).Append(",");
                sb.Append(data.InjectionDuty4).Append(",");
                sb.Append(data.Skp1Sig).Append(",");

                sb.Append(data.Skp2Sig).Append(",");
                sb.Append(data.Skp3Sig).Append(",");
                sb.Append(data.Skp4Sig).Append(",");
                sb.Append(data.Dummy13).Append(",");
                sb.Append(data.Dummy14).Append(",");
                sb.Append(data.TractionCounter).Append(",");

                sb.Append(data.Dummy16).Append(",");
                sb.Append(data.SecondChipPresent).Append(",");
                sb.Append(data.MapNumber).Append(",");
                sb.Append(data.Idle_Temp).Append(",");
                sb.Append(data.IndexTraction).Append(",");
                sb.Append(data.Dummy18).Append(",");

                sb.Append(data.Dummy19).Append(",");
                sb.Append(data.Dummy20).Append(",");
                sb.Append(data.Dummy21).Append(",");

                // Drops the trailing comma before the terminator. For example, "…,0,1," becomes
                // "…,0,1|" plus a newline, so each reading adds exactly one line to sb.
                sb.Length -= 1;
                sb.Append("|");
                sb.AppendLine();
            }
            catch (Exception ex)
            {

                // A failure before the appends means sb gets no line for that reading. The status
                // bar turns red until a later non-error message replaces it.
                if (logger.IsErrorEnabled)
                    logger.Error("Error in populate real time data:", ex);

                setStatusBarMsg("Error in Realtime data", true);
            }
        }
        #endregion

        /// <summary>
        /// Advances the tool strip bar by one and wraps it back to 0 after reaching Maximum. When
        /// called off the UI thread, it re-runs itself there through Invoke.
        /// </summary>
        void updateToolStripProgressBar()
        {
            if (toolStripProgressBar.InvokeRequired)
            {
                toolStripProgressBar.Invoke(new updateProgressDelegate(updateToolStripProgressBar));
            }
            else
            {
                // With Maximum = 100, the value steps 98, 99, 100 and then 0. Without the wrap,
                // assigning a value above Maximum would throw.
                if (toolStripProgressBar.Value == toolStripProgressBar.Maximum)
                {
                    toolStripProgressBar.Value = 0;
                }
                else
                {
                    toolStripProgressBar.Value = toolStripProgressBar.Value + 1;
                }
            }
        }

        /// <summary>
        /// Animates lblProgressBar by widening it 15 pixels per call and resetting it at 150. When
        /// called off the UI thread, it re-runs itself on the UI thread through Invoke.
        /// </summary>
        void updateProgressBar()
        {
            if (lblProgressBar.InvokeRequired)
            {
                lblProgressBar.Invoke(new updateProgressDelegate(updateProgressBar));
            }
            else
            {
                // The reset needs the width to land exactly on 150. Starting from 0, the sequence
                // is 0, 15, …, 150 and then 0, which is eleven widths per cycle.
                if (lblProgressBar.Width == 150)
                {
                    lblProgressBar.Width = 0;
                }
                else
                {
                    lblProgressBar.Width = lblProgressBar.Width + 15;
                }
            }
        }


        #region Set ToolStrip Texts
        /// <summary>
        /// Writes "Status:" plus msg to the status strip, marshalling to the UI thread when needed,
        /// and colours the text by isError and the current theme.
        /// </summary>
        void setStatusBarMsg(string msg, bool isError)
        {
            if (toolStatusBar.InvokeRequired)
            {
                toolStatusBar.Invoke(new setStatusDelegate(setStatusBarMsg), new object[] { msg, isError });
            }
            else
            {
                toolStatusBar.Text = "Status:" + msg;
                // Errors are always red. Otherwise, black is used when controlThemeSelection is
                // true and white when it is false.
                if (isError)
                    toolStatusBar.ForeColor = Color.Red;
                else if (controlThemeSelection == true)
                    toolStatusBar.ForeColor = System.Drawing.Color.Black; 
                else
                    toolStatusBar.ForeColor = System.Drawing.Color.White;
            }
        }
        #endregion

        #region Shortcut Keys 
        /// <summary>
        /// Maps the Ctrl shortcuts to menu and button handlers: D toggles the connection, S sends,
        /// R receives, B burns, F refreshes the port list and W exits.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.D | Keys.Control))
            {
                // The handlers get a null sender. Ctrl+D goes through the same text-based toggle
                // as a click, so it connects or disconnects depending on the button label.
                btnConnect_Click(null, new EventArgs());
            }
            if (keyData == (Keys.S | Keys.Control))
            {
                toolSend_Click(null, new EventArgs());
            }
            if (keyData == (Keys.R | Keys.Control))
            {
                toolRecv_Click(null, new EventArgs());
            }
            if (keyData == (Keys.B | Keys.Control))
            {
                toolBurn_Click(null, new EventArgs());
            }
            if (keyData == (Keys.F | Keys.Control))
            {
                populateComPorts();
            }
            if (keyData == (Keys.W | Keys.Control))
            {
                exitToolStripMenuItem_Click(null, new EventArgs());
            }

            // The base result is always returned, so this method never reports a shortcut as
            // handled itself.
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        #region Connect/Disconnect Mehods


        /// <summary>
        /// The button click only forwards to methodConnect, which decides between connecting and
        /// disconnecting.
        /// </summary>
        private void btnConnect_Click(object sender, EventArgs e)
        {
            methodConnect(sender, e);
        }

        public void methodConnect(object sender, EventArgs e)
        {
            if (btnConnect.InvokeRequired)
            {
                // Marshals to the UI thread through the click handler, which calls methodConnect
                // again there. The rest therefore always runs on the UI thread.
                btnConnect.Invoke(new callConnectDisconnect(btnConnect_Click), new Object[] { sender, e });
            }
            else
            {

                // ecuConnected is cleared on every call, before either branch is taken.
                ecuConnected = false;

                // The label is compared in lower case with and without the "&" mnemonic prefix.
                // Any other text, such as "Disconnect", sends control to the disconnect branch.
                if (btnConnect.Text.ToLower().Equals("&connect") || btnConnect.Text.ToLower().Equals("connect"))
                {
                    try
                    {
                        if (logger.IsDebugEnabled) logger.Debug("Sending connect command to SDK");

                        // With no port selected, nothing is sent to the SDK and no message is
                        // shown.
                        if (cmbPort.SelectedItem != null)
                        {
                            // enableRealTime is set before ECUConnect is called, mirroring the
                            // disconnect branch, which clears it before Disconnect.
                            ECUManager.enableRealTime = true;
                            ECUManager.Instance.ECUConnect(cmbPort.SelectedItem.ToString());
                        }
                    }
                    catch (Exception ex)
                    {
                        if (logger.IsErrorEnabled)
                            logger.Error("Error in connect:", ex);

                        setStatusBarMsg("Error connecting", true);
                    }

                    // The connect branch changes neither the button text nor the status fields.
                    return;
                }
                else
                {
                    try
                    {
                        cmbPort.Enabled = true;
                        if (logger.IsDebugEnabled) logger.Debug("In disconnect command");

                        // The real-time reader is stopped before the SDK disconnects, so it is no
                        // longer running when the port is closed.
                        if (isRealtimeRunning)
                        {
                            if (logger.IsDebugEnabled)
                                logger.Debug("Calling stop real time thread from disconnect");
                            stopRealTimeReadThread();
                        }
                        if (logger.IsDebugEnabled) logger.Debug("calling close port thread!!");
                        // The UI is switched to its disconnected look before the SDK call. A throw
                        // from Disconnect therefore leaves that look in place, with "Error
                        // disconnecting" in the status bar.
                        btnConnect.Text = "Connect";
                        txtConnectionStatus.Text = "Disconnected";
                        setLabelBackForeColor(Color.Red, Color.White, txtConnectionStatus);
                        pbxConnect.Image = SYVERIO.CalneDor.Properties.Resources.St;

                        ECUManager.enableRealTime = false;
                        ECUManager.Instance.Disconnect();

                        setStatusBarMsg("Disconnected from ECU", false);
                        // ControlStateChange(false) runs only after Disconnect returns without
                        // throwing.
                        ControlStateChange(false);
                    }
                    catch (Exception ex)
                    {
                        if (logger.IsErrorEnabled)
                            logger.Error("Error in disconnect:", ex);

                        setStatusBarMsg("Error disconnecting", true);
                    }
                }
            }
        }


        /// <summary>
        /// Goes through the same toggle as the button. It disconnects only while the button shows
        /// something other than "Connect"; otherwise it starts a connect.
        /// </summary>
        public void DisconnectFunction()
        {
       
            btnConnect_Click(null, new EventArgs());
        }





        /// <summary>
        /// Returns a copy of data without its first and last bytes, so { h, a, b, t } becomes { a,
        /// b }. A 2-byte array gives an empty result, and a shorter one throws when the
        /// negative-length array is created.
        /// </summary>
        private static byte[] FormatResponse(byte[] data)
        {
            var newData = new byte[data.Length - 2];
            var dataArrayInx = 0;

            // inx runs from 1 to Length - 2, and dataArrayInx fills newData from 0. For a 4-byte
            // input, inputs 1 and 2 land at outputs 0 and 1.
            for (var inx = 1; inx < data.Length - 1; inx++)
            {
                newData[dataArrayInx++] = data[inx];
            }

            return newData;
        }
        #endregion
    }

}

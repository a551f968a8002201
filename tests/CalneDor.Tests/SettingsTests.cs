/*
 * Drives the running main window through the shared ProgramFixture: clicks menu items and buttons,
 * answers the dialogs they open, and polls with WaitFor until the window or the device reflects
 * the change. A handler for a modal dialog is registered with Answer before the click that opens
 * it, because that click waits until the dialog closes. Control values are read and set through
 * OnUI on the window's thread. Tests that change user settings first capture them in settingNames
 * order, then put them back in finally through Restore. LiveData, SaveFunction, Stored and ShowTab
 * are the shared steps for connecting, formula dialogs, stored settings and tab pages.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MetroFramework;
using MetroFramework.Controls;
using SYVERIO.CalneDor;
using Xunit;

namespace CalneDor.Tests
{
    /// <summary>
    /// Tuning modes, the settings dialogs, sensors, TPS auto-calibration and the device ID, run
    /// from the main window against the ECU device stand-in.
    /// </summary>
    [Collection("program")]
    public class SettingsTests
    {
        /// <summary>
        /// One fixture is shared by every class in the "program" collection, so each test leaves
        /// the window, connection and settings as other tests expect them.
        /// </summary>
        private readonly ProgramFixture program;

        public SettingsTests(ProgramFixture program)
        {
            this.program = program;
        }

        [Fact]
        public void TuningModeMenuRelabelsTheWindowAndConfigureDefaultStoresTheChoice()
        {
            string[] items = { "toolStripMenuItemRD0901", "toolStripMenuItemR15", "toolStripMenuItemEnfield", "powertuneToolStripMenuItem", "toolStripMenuItemDuke" };
            // Modes run from 4 down to 0, so each step changes the mode. Each step checks three
            // things against that mode's resources: the mode box, a grid column header and a
            // live-data label.
            for (int mode = items.Length - 1; mode >= 0; mode--)
            {
                program.Click(items[mode]);
                string header = UIUtility.GetInstance().getResourceStringForKey("dgAirTempInjection_column1_header", mode);
                Assert.True(ProgramFixture.WaitFor(() => program.Text("txtTuningMode") == UIUtility.GetInstance().getTuningModeString(mode), 15000));
                Assert.Equal(header, program.OnUI(() => program.Get<DataGridView>("dgAirTempInjection").Columns[0].HeaderText));
                Assert.Equal(UIUtility.GetInstance().getResourceStringForKey("lblRtEngineTemp_label", mode), program.Text("lblRtEngineTemp"));
            }
            // The window is left in mode 1 before the default-mode dialog is tested.
            program.Click("toolStripMenuItemR15");

            // Each pair holds the radio index the dialog should show checked on opening, then the
            // index to pick. The second round opens with the first round's pick, 4, and picks 1
            // again, so the stored default ends at 1.
            foreach (int[] step in new[] { new[] { 1, 4 }, new[] { 4, 1 } })
            {
                // -1 marks that the dialog has not been answered yet.
                int shown = -1;
                ProgramFixture.Answer<ModeSelection>(dialog =>
                {
                    shown = ProgramFixture.Find<RadioButton>(dialog).ToList().FindIndex(b => b.Checked);
                    ProgramFixture.Find<RadioButton>(dialog).ElementAt(step[1]).Checked = true;
                    ProgramFixture.Find<Button>(dialog).First(b => b.Text == "OK").PerformClick();
                });
                program.Click("toolStripMenuItemConfigureDefault");
                Assert.True(ProgramFixture.WaitFor(() => shown != -1, 10000));
                Assert.Equal(step[0], shown);
                // The stored default is read on the window's thread, where the program writes the
                // configuration.
                Assert.True(ProgramFixture.WaitFor(() => program.OnUI(() => UIUtility.GetInstance().getConfiguredTuningMode()) == step[1], 15000));
            }
        }

        [Fact]
        public void SavedRealtimeFunctionChangesTheLiveValueFromTheDevice()
        {
            LiveData(true);
            // x*0+42 ignores the device input, so the TPS label must read 42 once the saved
            // formula is in use.
            SaveFunction<RealtimeDataConfiguration>("realtimeSettingsToolStripMenuItem", "txtTpsFunction", "x*0+42", true);
            Assert.True(ProgramFixture.WaitFor(() => program.Text("lblTPS") == "42", 15000), program.Text("lblTPS"));

            // Without the enable switch stored, the dialog still shows the stored formulas.
            program.OnUI(() =>
            {
                // With the enable key removed from the exe configuration, the next opening must
                // show the formula with the box unchecked. Saving with true stores the key again.
                Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                config.AppSettings.Settings.Remove("RT_ENABLE_CUSTOM_FUNCTION");
                config.Save();
            });
            Assert.Equal("x*0+42 False", SaveFunction<RealtimeDataConfiguration>("realtimeSettingsToolStripMenuItem", "txtTpsFunction", "x*0+42", true));

            // An empty formula with the switch off lets TPS follow the device again, so the label
            // leaves 42.
            Assert.Equal("x*0+42 True", SaveFunction<RealtimeDataConfiguration>("realtimeSettingsToolStripMenuItem", "txtTpsFunction", "", false));
            Assert.True(ProgramFixture.WaitFor(() => program.Text("lblTPS") != "42", 10000));
            LiveData(false);
        }

        [Fact]
        public void SavedGraphFunctionIsUsedByTheChart()
        {
            LiveData(true);
            // x*0+77 makes every new RPM point 77, whatever the device sends.
            SaveFunction<GraphFunctionSettings>("graphSettingsToolStripMenuItem", "txtRpmFunction", "x*0+77", true);
            Assert.True(ProgramFixture.WaitFor(() => LastRpmPoint() == 77, 15000), LastRpmPoint().ToString());

            Assert.Equal("x*0+77 True", SaveFunction<GraphFunctionSettings>("graphSettingsToolStripMenuItem", "txtRpmFunction", "", false));
            // NaN from an empty curve also counts as not 77.
            Assert.True(ProgramFixture.WaitFor(() => LastRpmPoint() != 77, 15000));
            LiveData(false);
        }

        [Fact]
        public void ApplicationSettingsAreAppliedToTheWindowAndKept()
        {
            // Indexes follow settingNames: 2 is IsControlsWhite, 3 is enableToolTip, 4 is
            // deviceID.
            object[] before = settingNames.Select(n => UserSettings[n]).ToArray();
            bool white = (bool)before[2];
            try
            {
                bool tips = program.OnUI(() => program.Get<ToolStripMenuItem>("enableToolTipToolStripMenuItem").Checked);
                program.Click("enableToolTipToolStripMenuItem");
                // The menu item toggles both tool tips, so both Active flags read as the flipped
                // value, for example "False False" when tips were on.
                Assert.True(ProgramFixture.WaitFor(() => ToolTips() == !tips + " " + !tips, 15000));
                Assert.Equal(!tips, Stored("enableToolTip"));

                ProgramFixture.Answer<SYVERIO.CalneDor.Settings>(dialog =>
                {
                    // The colour dialog opens modally from the settings dialog, so its answer is
                    // registered before btnThemeColor is clicked.
                    AnswerColorDialog(Color.Navy);
                    ProgramFixture.Find<Button>(dialog).First(b => b.Name == "btnThemeColor").PerformClick();
                    ProgramFixture.Find<CheckBox>(dialog).First(c => c.Name == "chkControlsWhite").Checked = !white;
                    // The tool-tip box is set back to the value before the toggle, so the save
                    // must switch both tool tips back.
                    ProgramFixture.Find<CheckBox>(dialog).First(c => c.Name == "chkEnableToolTip").Checked = tips;
                    ProgramFixture.Find<Button>(dialog).First(b => b.Text == "Save").PerformClick();
                });
                program.Click("applicationSettingsToolStripMenuItem");
                Assert.True(ProgramFixture.WaitFor(() => ToolTips() == tips + " " + tips, 20000));
                Assert.Equal(Color.Navy.ToArgb(), program.OnUI(() => program.Get<MenuStrip>("mnuMain").BackColor).ToArgb());
                // The controls-white flag is saved as !white, and the bar then takes the opposite
                // theme. If white was true, the bar turns Dark.
                Assert.Equal(white ? MetroThemeStyle.Dark : MetroThemeStyle.Light, program.OnUI(() => program.Get<MetroProgressBar>("pbrIngDuty1").Theme));
                Assert.Equal(Color.Navy.ToArgb(), ((Color)Stored("myThemeColor")).ToArgb());
                Assert.Equal(!white, Stored("IsControlsWhite"));
                Assert.Equal(tips, Stored("enableToolTip"));
            }
            finally
            {
                // The tool-tip menu check is reset by hand and changeMyTheme reapplies the
                // restored colours to the window.
                Restore(before);
                program.OnUI(() =>
                {
                    program.Get<ToolStripMenuItem>("enableToolTipToolStripMenuItem").Checked = (bool)before[3];
                    program.Form.changeMyTheme();
                });
            }
        }

        [Fact]
        public void SensorMaximumFollowsTheLiveValueClearsAndSetsIdleControl5()
        {
            LiveData(true);
            // The maximum keeps the highest reading, so it can stand at 160 or more while the
            // current value is below 150.
            Assert.True(ProgramFixture.WaitFor(() => int.Parse(program.Text("lblSensorOutputMax")) >= 160 && int.Parse(program.Text("lblSensorOutput")) < 150, 10000),
                program.Text("lblSensorOutputMax") + " " + program.Text("lblSensorOutput"));
            LiveData(false);
            program.Click("btnConnect");
            Assert.True(ProgramFixture.WaitFor(() => program.Text("txtConnectionStatus") == "Disconnected", 15000));
            // The value must stay the same across 300 ms, which shows that live updates stopped
            // with the connection.
            Assert.True(ProgramFixture.WaitFor(() =>
            {
                string value = program.Text("lblSensorOutput");
                Thread.Sleep(300);
                return value == program.Text("lblSensorOutput");
            }, 10000), "the live values go on after disconnecting");

            string shown = ShowTab("tabSettings");
            string idleControl5 = program.Text("txtIdleControl5");
            // Clearing the maximum must reset it to 0.
            program.Click("btnClearMaxSensorOutput");
            Assert.True(ProgramFixture.WaitFor(() => program.Text("lblSensorOutputMax") == "0", 15000));
            program.OnUI(() => program.Get<NumericUpDown>("nmTriggerValue").Value = 50);
            program.Click("btnSetValue");
            // The output no longer changes, so the expected value can be computed from it. Trigger
            // 50 takes half the output: 145 gives 72.5.
            string expected = ((decimal)int.Parse(program.Text("lblSensorOutput")) * 50 / 100).ToString();
            Assert.True(ProgramFixture.WaitFor(() => program.Text("txtIdleControl5") == expected, 15000), program.Text("txtIdleControl5"));
            // The idle-control text and the selected tab are put back for later tests.
            program.OnUI(() => program.Get<TextBox>("txtIdleControl5").Text = idleControl5);
            ShowTab(shown);
        }

        [Fact]
        public void AutoCalibrationCapturesTheLoadRangeForTheNextSend()
        {
            program.Read();
            LiveData(true);
            // The device's write counter comes back as text; each send adds one.
            int writes = int.Parse(program.Device()["writes"]);
            program.Click("btnAutoCalibrate");
            AutoCalibrationSetting dialog = null;
            // The dialog is shown without blocking, so the test looks for it among open forms
            // instead of using Answer.
            Assert.True(ProgramFixture.WaitFor(() => (dialog = ProgramFixture.OpenForms().OfType<AutoCalibrationSetting>().FirstOrDefault(f => f.Visible)) != null, 10000));
            // Opening the calibration must already send one write to the device.
            Assert.True(ProgramFixture.WaitFor(() => int.Parse(program.Device()["writes"]) == writes + 1, 10000), program.Status);
            // Live data runs for a while so the captured minimum and maximum cover the device's
            // load range.
            Thread.Sleep(3500);
            // The click is marshalled to the dialog's own thread with Invoke.
            dialog.Invoke(new Action(() => ProgramFixture.Find<Button>(dialog).First(b => b.Text == "OK").PerformClick()));
            Assert.True(TpsSetting.autoCalibInput);
            LiveData(false);
            Assert.InRange(TpsSetting.minLoad, 10, 30);
            Assert.InRange(TpsSetting.maxLoad, 150, 170);

            program.Click("toolSend");
            // The send after calibration is the second write.
            Assert.True(ProgramFixture.WaitFor(() => int.Parse(program.Device()["writes"]) == writes + 2, 10000), program.Status);
            // TpsSetting is static and shared by all tests in the process. The flag is cleared
            // before the read, which must then show the captured range in the two idle-control
            // boxes.
            TpsSetting.autoCalibInput = false;
            program.Read();
            Assert.Equal(TpsSetting.minLoad.ToString(), program.Text("txtIdleControl1"));
            Assert.Equal(TpsSetting.maxLoad.ToString(), program.Text("txtIdleControl2"));
        }

        [Fact]
        public void DeviceIdWriteReachesTheDeviceAndTheBoxesShowTheNextNumber()
        {
            object[] before = settingNames.Select(n => UserSettings[n]).ToArray();
            // Before the write, the boxes show the stored deviceID.
            Assert.Equal(before[4], program.OnUI(() => program.Form.GetDeviceIDFromUI()));
            program.Connect();
            string shown = ShowTab("tabDevice");
            try
            {
                program.OnUI(() =>
                {
                    for (int i = 1; i <= 14; i++)
                    {
                        // Each of the 14 boxes takes one digit of the ID.
                        program.Get<TextBox>("txtDeviceID" + i).Text = "12345678901299"[i - 1].ToString();
                    }
                });
                program.Click("btnSendPro");
                Assert.True(ProgramFixture.WaitFor(() => program.Device()["deviceId"] == "12345678901299", 10000), program.Status);
                // After a confirmed write, the boxes move on to the next number. The last digits
                // 99 carry, so 12345678901299 becomes 12345678901300.
                Assert.True(ProgramFixture.WaitFor(() => program.OnUI(() => program.Form.GetDeviceIDFromUI()) == "12345678901300", 15000));
                // The stored setting keeps the ID that was written, not the next one.
                Assert.Equal("12345678901299", Stored("deviceID"));
            }
            finally
            {
                Restore(before);
                ShowTab(shown);
            }
        }

        [Fact]
        public void DeviceIdWriteThatTheEcuDoesNotConfirmLeavesTheBoxes()
        {
            object[] before = settingNames.Select(n => UserSettings[n]).ToArray();
            // The button reads "Connect" only while disconnected, so it is clicked only when a
            // connection is open.
            if (program.Text("btnConnect") != "Connect")
            {
                program.Click("btnConnect");
                Assert.True(ProgramFixture.WaitFor(() => program.Text("btnConnect") == "Connect", 15000));
            }
            string shown = ShowTab("tabDevice");
            string boxes = program.OnUI(() => program.Form.GetDeviceIDFromUI());
            try
            {
                program.Click("btnSendPro");
                // Without a connection, the send must end with a "Not connected" status and leave
                // the boxes as they were.
                Assert.True(ProgramFixture.WaitFor(() => program.Status.Contains("Not connected"), 15000), program.Status);
                Assert.Equal(boxes, program.OnUI(() => program.Form.GetDeviceIDFromUI()));
            }
            finally
            {
                Restore(before);
                ShowTab(shown);
            }
        }

        /// <summary>
        /// The order matters: tests read captured values by index into this array.
        /// </summary>
        private static readonly string[] settingNames = { "myThemeColor", "myThemeForeColor", "IsControlsWhite", "enableToolTip", "deviceID" };

        /// <summary>The program's user settings (Properties.Settings.Default).</summary>
        private static ApplicationSettingsBase UserSettings
        {
            // The generated settings class is reached by reflection and its static Default
            // instance returned.
            get { return (ApplicationSettingsBase)typeof(MainForm).Assembly.GetType("SYVERIO.CalneDor.Properties.Settings").GetProperty("Default").GetValue(null); }
        }

        /// <summary>Brings a page of the main tab control to the front, as the user clicking its tab; returns the page shown before.</summary>
        private string ShowTab(string page)
        {
            return program.OnUI(() =>
            {
                // ShowTab restores a page by name, so each test hands back the name this returns.
                TabControl tabs = program.Get<TabControl>("metroTabControl1");
                string shown = tabs.SelectedTab.Name;
                tabs.SelectedTab = program.Get<TabPage>(page);
                return shown;
            });
        }

        /// <summary>
        /// A user setting as stored, read by a new settings instance. Files are read and written on
        /// the window's thread, where the program saves them: under Mono a save that meets a reader
        /// on another thread fails after emptying the file.
        /// </summary>
        private object Stored(string name)
        {
            // The true argument allows a non-public constructor. A new instance loads the values
            // from storage, not the values held in memory by Default.
            return program.OnUI(() => ((ApplicationSettingsBase)Activator.CreateInstance(UserSettings.GetType(), true))[name]);
        }

        /// <summary>
        /// Puts the user settings back. Every one is set, as Mono stores the settings not set since
        /// the start as empty.
        /// </summary>
        private void Restore(object[] values)
        {
            program.OnUI(() =>
            {
                for (int i = 0; i < settingNames.Length; i++)
                {
                    // Values are set by name and saved in one step on the window's thread.
                    UserSettings[settingNames[i]] = values[i];
                }
                UserSettings.Save();
            });
        }

        private string ToolTips()
        {
            // Both Active flags are joined as "True True" style text for a single comparison.
            return program.OnUI(() => program.Get<ToolTip>("toolTipCalibData").Active + " " + program.Get<ToolTip>("toolTipRealTimeData").Active);
        }

        /// <summary>Starts or pauses live data through the real-time mode button.</summary>
        private void LiveData(bool on)
        {
            // Connect is called each time, and the test waits on the ecuConnected field before
            // touching the realtime button.
            program.Connect();
            Assert.True(ProgramFixture.WaitFor(() => program.Get<bool>("ecuConnected"), 15000));
            // The button toggles, so it is clicked only when the state differs from the one asked
            // for.
            if (program.Get<bool>("isRealtimeRunning") != on)
            {
                program.Click("btnRealTimeMode");
            }
            Assert.True(ProgramFixture.WaitFor(() => program.Get<bool>("isRealtimeRunning") == on, 15000));
            // Half a second lets live values arrive; a full second lets updates that are still
            // under way settle.
            Thread.Sleep(on ? 500 : 1000);
        }

        /// <summary>
        /// Opens a formula dialog from its menu, sets one formula and the enable box and saves;
        /// returns the formula and the enable box as the dialog showed them on opening.
        /// </summary>
        private string SaveFunction<T>(string menu, string box, string formula, bool enabled) where T : Form
        {
            string shown = null;
            // The handler records what the dialog showed before changing anything.
            ProgramFixture.Answer<T>(dialog =>
            {
                TextBox formulaBox = ProgramFixture.Find<TextBox>(dialog).First(t => t.Name == box);
                // The first check box found is taken as the enable switch.
                CheckBox enable = ProgramFixture.Find<CheckBox>(dialog).First();
                string opened = formulaBox.Text + " " + enable.Checked;
                enable.Checked = enabled;
                formulaBox.Text = formula;
                ProgramFixture.Find<Button>(dialog).First(b => b.Text == "Save").PerformClick();
                // shown is set only after Save is clicked, so the wait below ends only after the
                // save.
                shown = opened;
            });
            program.Click(menu);
            Assert.True(ProgramFixture.WaitFor(() => shown != null, 10000));
            return shown;
        }

        private double LastRpmPoint()
        {
            return program.OnUI(() =>
            {
                ZedGraph.CurveItem rpm = program.Get<ZedGraph.ZedGraphControl>("zedGraphControl1").GraphPane.CurveList[0];
                // The last point of the first curve is the newest RPM value; NaN means no points
                // yet.
                return rpm.Points.Count == 0 ? double.NaN : rpm.Points[rpm.Points.Count - 1].Y;
            });
        }

        /// <summary>Answers the next colour dialog with the given colour, as picked in it.</summary>
        private static void AnswerColorDialog(Color color)
        {
            // The colour dialog is matched by the type name DialogForm. Its owning ColorDialog and
            // its OK button are reached through the non-public fields owner and okButton.
            ProgramFixture.Answer<Form>(form =>
            {
                const BindingFlags hidden = BindingFlags.Instance | BindingFlags.NonPublic;
                ColorDialog dialog = (ColorDialog)form.GetType().GetField("owner", hidden).GetValue(form);
                dialog.Color = color;
                ((Button)typeof(ColorDialog).GetField("okButton", hidden).GetValue(dialog)).PerformClick();
            }, form => form.GetType().Name == "DialogForm");
        }
    }
}

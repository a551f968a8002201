/*
 * Tests that drive the main window through the shared ProgramFixture. Each test clicks controls by
 * name, touches controls only inside program.OnUI, and queues message-box answers before the click
 * that raises them. Results are checked by polling status text and the device counters from
 * program.Device() with WaitFor. All tests in the "program" collection share one program and one
 * device, so no test assumes a fresh state. Counters are read before each action and compared as
 * deltas, and a test that needs a given connection state first establishes it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SYVERIO.CalneDor;
using Xunit;

namespace CalneDor.Tests
{
    /// <summary>
    /// Start, ports, connect, read, send, burn and lock-and-burn, run from the main window against
    /// the ECU device stand-in.
    /// </summary>
    [Collection("program")]
    public class EcuTests
    {
        private readonly ProgramFixture program;

        public EcuTests(ProgramFixture program)
        {
            this.program = program;
        }

        [Fact]
        public void FirstStartAsksForTheModelAndLabelsTheWindowForIt()
        {
            Assert.True(program.ModeSelectionAsked);
            // Mode 1 is the model chosen at first start, and the window labels it "R15".
            Assert.Equal(1, UIUtility.GetInstance().getConfiguredTuningMode());
            Assert.Equal("R15", program.Text("txtTuningMode"));
            Assert.Equal(UIUtility.GetInstance().getResourceStringForKey("dgCoolantInjectionEnrich_column1_header", 1),
                program.OnUI(() => program.Get<DataGridView>("dgCoolantInjectionEnrich").Columns[0].HeaderText));
            // The fuel grid must show 16 rows for this model.
            Assert.Equal(16, program.OnUI(() => program.Get<DataGridView>("dgFuel11Grid").Rows.Count));
            Assert.Equal(Headers("dgIgnition3grid"), Headers("dgIgnition4grid"));
        }

        [Fact]
        public void PortListRefreshesFromTheMachinesPorts()
        {
            // Clearing the list first makes the assertion below depend on the refresh itself, not
            // on a port listed earlier.
            program.OnUI(() => program.Get<ComboBox>("cmbPort").DataSource = null);
            program.Click("btnRefreshPorts");
            Assert.True(ProgramFixture.WaitFor(() => program.OnUI(() =>
                program.Get<ComboBox>("cmbPort").Items.Cast<object>().Any(p => p.ToString() == ProgramFixture.Port)), 15000));
        }

        [Fact]
        public void ConnectShowsTheDeviceVersionAndDisconnectReleasesThePort()
        {
            program.Connect();
            // "1A000100" is the first 8 hex digits of the device's version block. "5B020105",
            // checked next, is the last 8.
            Assert.True(ProgramFixture.WaitFor(() => program.Text("lblHW1") == "1A000100", 15000));
            Assert.Equal("5B020105", program.Text("lblSW2"));
            Assert.Equal(14, program.Text("lblDeviceSerialNumber").Length);
            Assert.False(program.OnUI(() => program.Get<ComboBox>("cmbPort").Enabled));
            Assert.Equal(Color.ForestGreen, program.OnUI(() => program.Get<Control>("txtConnectionStatus").BackColor));

            // A second click on the same button disconnects.
            program.Click("btnConnect");
            Assert.True(ProgramFixture.WaitFor(() => program.Text("txtConnectionStatus") == "Disconnected", 15000));
            Assert.True(program.OnUI(() => program.Get<ComboBox>("cmbPort").Enabled));
            Assert.Equal("Connect", program.Text("btnConnect"));
        }

        [Fact]
        public void ConnectToAPortWithNothingBehindItEndsInAnError()
        {
            // An earlier test may have left the program connected, and a click would then
            // disconnect instead of connecting.
            if (program.Text("btnConnect") != "Connect")
            {
                program.Click("btnConnect");
                Assert.True(ProgramFixture.WaitFor(() => program.Text("btnConnect") == "Connect", 15000));
            }
            program.OnUI(() =>
            {
                ComboBox ports = program.Get<ComboBox>("cmbPort");
                // A port name with no device behind it. The error status is expected to name it.
                ports.DataSource = new List<string> { "/dev/ttyNOTHING" };
                ports.SelectedIndex = 0;
            });
            program.Click("btnConnect");
            Assert.True(ProgramFixture.WaitFor(() => program.Status.Contains("ttyNOTHING"), 10000), program.Status);
            Assert.Equal("Disconnected", program.Text("txtConnectionStatus"));
            // Refreshing puts the machine's real ports back into the list for the tests that
            // follow.
            program.Click("btnRefreshPorts");
        }

        [Fact]
        public void SentMapIsReadBackFromTheEcu()
        {
            program.Read();
            // Row 3, column 4 is set to 7.5 so it can be found again after the read-back below.
            program.OnUI(() => program.Get<DataGridView>("dgFuel11Grid").Rows[3].Cells[4].Value = "7.5");
            // The write counter is compared with its value just before the send, because other
            // tests also write to the same device.
            int writes = int.Parse(program.Device()["writes"]);
            program.Click("toolSend");
            Assert.True(ProgramFixture.WaitFor(() => int.Parse(program.Device()["writes"]) == writes + 1, 10000), program.Status);
            Assert.True(ProgramFixture.WaitFor(() => program.Status.Contains("Sent to ECU"), 15000), program.Status);

            program.Read();
            Assert.Equal("7.5", program.OnUI(() => program.Get<DataGridView>("dgFuel11Grid").Rows[3].Cells[4].Value.ToString()));
            // In the AC ignition trim box, 120 is refused and 50 is accepted.
            Assert.True(Refused("txtACIgnitionTrim1", "120"));
            Assert.False(Refused("txtACIgnitionTrim1", "50"));
        }

        [Fact]
        public void BurnGoesOnOnlyOnYes()
        {
            program.Read();
            int burns = int.Parse(program.Device()["burns"]);
            // An empty calibration box must stop the burn before it reaches the device.
            NothingIsMadePermanentWithABoxThatFailsToParse("toolBurn");
            Assert.Equal(burns, int.Parse(program.Device()["burns"]));
            ProgramFixture.AnswerBox("No");
            program.Click("toolBurn");
            // Answering No sends nothing, so a fixed wait stands in for an event to wait on.
            System.Threading.Thread.Sleep(2000);
            Assert.Equal(burns, int.Parse(program.Device()["burns"]));

            ProgramFixture.AnswerBox("Yes");
            program.Click("toolBurn");
            Assert.True(ProgramFixture.WaitFor(() => int.Parse(program.Device()["burns"]) == burns + 1, 10000));
            Assert.True(ProgramFixture.WaitFor(() => program.Status.Contains("Burn to ECU successful"), 15000), program.Status);
        }

        [Fact]
        public void LockAndBurnLocksTheEcuUntilTheNextSend()
        {
            program.Read();
            int lockBurns = int.Parse(program.Device()["lockBurns"]);
            NothingIsMadePermanentWithABoxThatFailsToParse("toolLockBurn");
            Assert.Equal(lockBurns, int.Parse(program.Device()["lockBurns"]));
            ProgramFixture.AnswerBox("Yes");
            program.Click("toolLockBurn");
            // The device reports locked=1 once the lock-and-burn has reached it.
            Assert.True(ProgramFixture.WaitFor(() => program.Device()["locked"] == "1", 10000), program.Status);

            var warnings = new List<string>();
            ProgramFixture.AnswerBox("OK", warnings);
            // Reading a locked ECU must give an "ECU Locked" status and exactly one warning box,
            // answered OK.
            program.Click("toolRecv");
            Assert.True(ProgramFixture.WaitFor(() => program.Status.Contains("ECU Locked"), 10000), program.Status);
            Assert.True(ProgramFixture.WaitFor(() => warnings.Count == 1, 10000));

            // Sending with the read-lock box unchecked clears the lock on the device.
            program.OnUI(() => program.Get<CheckBox>("chkReadLock").Checked = false);
            program.Click("toolSend");
            Assert.True(ProgramFixture.WaitFor(() => program.Device()["locked"] == "0", 10000), program.Status);
        }

        /// <summary>Confirms the burn tile with a calibration box emptied; the ECU image is refused.</summary>
        private void NothingIsMadePermanentWithABoxThatFailsToParse(string tile)
        {
            string before = program.Text("txtACIgnitionTrim1");
            program.OnUI(() => program.Get<Control>("txtACIgnitionTrim1").Text = "");
            ProgramFixture.AnswerBox("Yes");
            program.Click(tile);
            Assert.True(ProgramFixture.WaitFor(() => program.Status.Contains("Unable to send data to ECU"), 10000), program.Status);
            // The wait lets the failed attempt finish before the box gets its old text back.
            System.Threading.Thread.Sleep(2000);
            program.OnUI(() => program.Get<Control>("txtACIgnitionTrim1").Text = before);
        }

        /// <summary>Types the text into the box and leaves it, as the user would; true when the box refuses it.</summary>
        private bool Refused(string name, string text)
        {
            return program.OnUI(() =>
            {
                TextBox box = program.Get<TextBox>(name);
                string before = box.Text;
                // OnValidating is protected, so reflection raises the same Validating step that
                // leaving the box would.
                MethodInfo leave = typeof(Control).GetMethod("OnValidating", BindingFlags.Instance | BindingFlags.NonPublic);
                var typed = new CancelEventArgs();
                box.Text = text;
                leave.Invoke(box, new object[] { typed });
                // Restoring the old text and validating again keeps the refused value from
                // lingering in the box for later tests. Only the first validation's Cancel is
                // returned.
                box.Text = before;
                leave.Invoke(box, new object[] { new CancelEventArgs() });
                return typed.Cancel;
            });
        }

        private string[] Headers(string grid)
        {
            return program.OnUI(() => program.Get<DataGridView>(grid).Rows.Cast<DataGridViewRow>().Select(r => (string)r.HeaderCell.Value).ToArray());
        }
    }
}

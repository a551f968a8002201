/*
 * Tests that run firmware upgrade and recovery end to end. Each builds an encoded .frm file,
 * queues answers to the program's message boxes by title, and feeds the file dialog. It then
 * starts the chain and waits for a set number of boxes. Each box's label text goes into messages,
 * a per-instance list, because xUnit makes a new test class instance for each test. The device's
 * per-processor counters are compared before and after: each processor should gain exactly one
 * image, have no rejects, and leave its bootloader.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using MetroFramework.Controls;
using SYVERIO.CalneDor;
using Xunit;

namespace CalneDor.Tests
{
    /// <summary>
    /// Firmware upgrade and firmware recovery from the firmware page, through the bootloader steps
    /// of the ECU device stand-in.
    /// </summary>
    [Collection("program")]
    public class FirmwareTests
    {
        /// <summary>
        /// This matches the device's version block. Changing one digit, as in the
        /// incompatible-version case, makes the file wrong for this ECU.
        /// </summary>
        private const string DeviceVersion = "1A0001005B0102031A0002005B020105";
        private readonly ProgramFixture program;
        private readonly List<string> messages = new List<string>();

        public FirmwareTests(ProgramFixture program)
        {
            this.program = program;
        }

        [Fact]
        public void UpgradeProgramsBothProcessorsFromAFrmFile()
        {
            program.Connect();
            Dictionary<string, string> before = program.Device();
            // Three boxes appear in order: the Yes confirmation, file selection, and the final
            // status. The third message therefore holds the result.
            Upgrade(Frm(DeviceVersion), "Upgrade Status");

            Assert.True(ProgramFixture.WaitFor(() => messages.Count == 3, 60000), program.Status + " " + string.Join(" | ", messages));
            Assert.StartsWith("Firmware upgrade done..", messages[2]);
            AssertChainEnded(before, "Firmware Upgrade Done");
            // The program is expected to end the upgrade disconnected.
            Assert.True(ProgramFixture.WaitFor(() => program.Text("btnConnect") == "Connect", 15000));
        }

        [Fact]
        public void RecoveryProgramsBothProcessorsFromAFrmFile()
        {
            // Recovery starts from the disconnected state with the device's port selected.
            if (program.Text("btnConnect") != "Connect")
            {
                program.Click("btnConnect");
                Assert.True(ProgramFixture.WaitFor(() => program.Text("btnConnect") == "Connect", 15000));
            }
            program.OnUI(() => program.Get<ComboBox>("cmbPort").SelectedItem = ProgramFixture.Port);
            Dictionary<string, string> before = program.Device();
            AnswerBox("Select file", "OK");
            AnswerBox("Recovery Status", "OK");
            ProgramFixture.AnswerFileDialog(Frm(DeviceVersion));
            Label recovery = program.Get<Label>("label117");
            // BeginInvoke returns at once. The test thread can go on polling while the label's
            // click handler runs into the program's modal boxes.
            program.Form.BeginInvoke(new Action(() => typeof(Label).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(recovery, new object[] { EventArgs.Empty })));

            // Recovery shows only the file-selection box and the status box.
            Assert.True(ProgramFixture.WaitFor(() => messages.Count == 2, 60000), program.Status + " " + string.Join(" | ", messages));
            Assert.StartsWith("Firmware recovery done..", messages[1]);
            AssertChainEnded(before, "Firmware Upgrad Done");
        }

        [Fact]
        public void UpgradeRefusesAFileThatIsNotAFrmOrNotForThisEcu()
        {
            program.Connect();
            // The content is the same but the extension is .txt, so the file is refused by its
            // name alone.
            string other = Path.ChangeExtension(Frm(DeviceVersion), ".txt");
            File.Copy(Frm(DeviceVersion), other, true);
            Upgrade(other, "You are selected wrong file");
            Assert.True(ProgramFixture.WaitFor(() => messages.Count == 3, 20000), string.Join(" | ", messages));

            program.Connect();
            // This snapshot shows that the incompatible image never reached processor 1.
            string images = program.Device()["proc1.images"];
            Upgrade(Frm("1A0001005B0102041A0002005B020105"), "Version not compatible");
            Assert.True(ProgramFixture.WaitFor(() => messages.Count == 6, 20000), string.Join(" | ", messages));
            Assert.Equal("Check for correct upgrade version", messages[5]);
            Assert.Equal(images, program.Device()["proc1.images"]);
        }

        /// <summary>Starts the upgrade from the device page with this file, answering its boxes up to the one titled last.</summary>
        private void Upgrade(string file, string last)
        {
            AnswerBox("Firmware upgrade", "Yes");
            AnswerBox("Select file", "OK");
            AnswerBox(last, "OK");
            ProgramFixture.AnswerFileDialog(file);
            program.OnUI(() => program.Get<TabControl>("metroTabControl1").SelectedTab = program.Get<TabPage>("tabDevice"));
            program.Click("btnFirmwareUpgrade");
        }

        private void AssertChainEnded(Dictionary<string, string> before, string done)
        {
            Dictionary<string, string> device = null;
            // The wait ends once processor 2 has a new image and has left its bootloader. The
            // snapshot taken in the last poll is the one checked.
            ProgramFixture.WaitFor(() => (device = program.Device())["proc2.images"] != before["proc2.images"] && device["proc2.bootloader"] == "0", 15000);
            foreach (string proc in new[] { "proc1", "proc2" })
            {
                Assert.Equal(int.Parse(before[proc + ".images"]) + 1, int.Parse(device[proc + ".images"]));
                Assert.Equal(before[proc + ".rejected"], device[proc + ".rejected"]);
                Assert.Equal("0", device[proc + ".bootloader"]);
            }
            // Both progress bars are expected to stop at 9.
            Assert.Equal(9, program.OnUI(() => program.Get<MetroProgressBar>("progressProc1").Value));
            Assert.Equal(9, program.OnUI(() => program.Get<MetroProgressBar>("progressProc2").Value));
            Assert.Equal("PROC 2 UPGRADE COMPLETED", program.Text("lblP2US10"));
            Assert.EndsWith(done + "\n", program.Text("richTextBox1"));
        }

        /// <summary>Answers the next message box with this title and records its message.</summary>
        private void AnswerBox(string title, string button)
        {
            ProgramFixture.Answer<CustomMessageBox>(box =>
            {
                messages.Add(string.Join(" ", ProgramFixture.Find<Label>(box).Select(l => l.Text)));
                ProgramFixture.Find<Button>(box).First(b => b.Visible && b.Text.Replace("&", "") == button).PerformClick();
            }, box => box.Text == title);
        }

        /// <summary>
        /// A .frm file: processor 1's and processor 2's S-records, each with the version block as
        /// the data of its second record (at offset 32), encoded with the program's key.
        /// </summary>
        private string Frm(string version)
        {
            // The version's 32 hex digits become 16 data bytes, one per pair, so "1A" gives 0x1A.
            // The terminator S9030000FC has count 03, address 0000, and checksum FC, which is the
            // complement of 03.
            string image = Record(0, new byte[6]) + Record(6, Enumerable.Range(0, 16).Select(i => Convert.ToByte(version.Substring(i * 2, 2), 16)).ToArray())
                + Record(22, new byte[] { 1, 2, 3, 4 }) + "S9030000FC\r\n";
            string path = Path.Combine(Path.GetTempPath(), "calnedor-" + version + ".frm");
            // The same S-record text is written twice, once for each processor, and encoded with
            // the program's private key field.
            File.WriteAllBytes(path, MainForm.Encode(Encoding.ASCII.GetBytes(image + image), program.Get<string>("encryptionKey")));
            return path;
        }

        private static string Record(int address, byte[] data)
        {
            // The count byte covers the two address bytes, the data and the checksum. The checksum
            // is the complement of the byte sum, so all bytes sum to 0xFF. For example, Record(22,
            // {1,2,3,4}) gives 07 00 16 01 02 03 04, whose sum is 0x27, so the checksum is D8.
            byte[] bytes = new[] { (byte)(data.Length + 3), (byte)(address >> 8), (byte)address }.Concat(data).ToArray();
            return "S1" + BitConverter.ToString(bytes).Replace("-", "") + ((byte)~bytes.Sum(b => b)).ToString("X2") + "\r\n";
        }
    }
}

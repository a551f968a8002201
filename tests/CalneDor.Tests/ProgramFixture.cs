/*
 * Shared setup for every test in the "program" collection. It starts the scripted ECU device on a
 * serial port and waits for its status file, then clears the stored tuning mode so the program
 * starts as on a first run. MainForm then runs on its own STA thread. Tests reach the window
 * through Invoke (OnUI, Text, Get) or BeginInvoke (Click), and answer modal dialogs ahead of time
 * with Answer, which polls the open forms from a background thread. WaitFor is the polling step
 * used throughout, and Dispose closes the window and terminates the device process.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using SYVERIO.CalneDor;
using Xunit;

namespace CalneDor.Tests
{
    /// <summary>
    /// Starts the ECU device stand-in on /dev/ttyUSB0 and the program's main window on an STA
    /// thread of its own, as Program.Main does, on a first start (no tuning mode stored yet).
    /// Tests drive the window through its own controls and handlers.
    /// </summary>
    public sealed class ProgramFixture : IDisposable
    {
        public static readonly string Port = Environment.GetEnvironmentVariable("ECU_TEST_PORT") ?? "/dev/ttyUSB0";
        /// <summary>
        /// '/' becomes '-': "/dev/ttyUSB0" gives "ecu-device-status-dev-ttyUSB0.txt" in the temp
        /// folder.
        /// </summary>
        public readonly string StatusFile = Path.Combine(Path.GetTempPath(), "ecu-device-status" + Port.Replace('/', '-') + ".txt");
        /// <summary>
        /// Two folders above this source file's folder, as recorded at compile time; the device
        /// script is started from there.
        /// </summary>
        public readonly string Root = Path.GetFullPath(Path.Combine(SourceFolder(), "..", ".."));
        public MainForm Form;
        public bool ModeSelectionAsked;
        private readonly Process device;

        public ProgramFixture()
        {
            // Deleted so the wait below only sees a file written by this run.
            File.Delete(StatusFile);
            // setsid starts the script in a new session, and exec replaces bash with it; its
            // output goes to a .log beside the status file.
            var start = new ProcessStartInfo("setsid", "bash -c 'exec stubs/ecu-device.sh " + Port + " > " + StatusFile + ".log 2>&1'") { WorkingDirectory = Root, UseShellExecute = false };
            start.EnvironmentVariables["ECU_DEVICE_STATUS"] = StatusFile;
            device = Process.Start(start);
            Assert.True(WaitFor(() => File.Exists(StatusFile), 120000), "the device stand-in did not start");

            // Clears the tuning mode both in memory and in the config file, so startup asks for
            // it.
            UIUtility.GetInstance().setConfiguredTuningMode(-1);
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.AppSettings.Settings[UIConstants.TUNING_MODE_DEFAULT_NAME].Value = "";
            config.Save();
            // Registered before the window thread starts, because the dialog opens during startup;
            // it picks the second radio button.
            Answer<ModeSelection>(dialog =>
            {
                ModeSelectionAsked = true;
                Find<RadioButton>(dialog).ElementAt(1).Checked = true;
                Find<Button>(dialog).First(b => b.Text == "OK").PerformClick();
            });

            var shown = new ManualResetEvent(false);
            Exception failure = null;
            var ui = new Thread(() =>
            {
                try
                {
                    log4net.Config.XmlConfigurator.Configure();
                    Form = new MainForm();
                    // shown is set on the first idle of the message loop, or on a startup
                    // exception.
                    Application.Idle += (s, e) => shown.Set();
                    Application.Run(Form);
                }
                catch (Exception ex)
                {
                    failure = ex;
                    shown.Set();
                }
            });
            // WinForms needs STA. A background thread cannot keep the test process alive.
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            if (!shown.WaitOne(60000) || failure != null)
            {
                Dispose();
                Assert.Fail("the main window did not open: " + failure);
            }
        }

        public void Dispose()
        {
            if (Form != null && !Form.IsDisposed)
            {
                // Close is posted because Dispose runs off the UI thread.
                Form.BeginInvoke(new Action(Form.Close));
                WaitFor(() => Form.IsDisposed, 10000);
            }
            Process.Start("kill", "-TERM " + device.Id).WaitForExit();
            device.WaitForExit(5000);
        }

        /// <summary>The value of one of the main window's fields (controls included).</summary>
        public T Get<T>(string name)
        {
            // An unknown name makes GetField return null and throws NullReferenceException; a
            // wrong T throws InvalidCastException.
            return (T)typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(Form);
        }

        /// <summary>Runs code on the window's thread and waits for it.</summary>
        public T OnUI<T>(Func<T> code)
        {
            // Blocks until the code has run on the window's thread.
            return (T)Form.Invoke(code);
        }

        public void OnUI(Action code)
        {
            Form.Invoke(code);
        }

        /// <summary>Clicks a button, tile or menu item as a user would, without waiting for what it opens.</summary>
        public void Click(string name)
        {
            object control = Get<object>(name);
            // Posted rather than invoked, so a modal dialog opened by the click does not block the
            // caller; answers must be queued first. Anything but a ToolStripItem is cast to
            // Button.
            Form.BeginInvoke(new Action(() =>
            {
                if (control is ToolStripItem)
                {
                    ((ToolStripItem)control).PerformClick();
                }
                else
                {
                    ((Button)control).PerformClick();
                }
            }));
        }

        public string Text(string name)
        {
            return OnUI(() => Get<Control>(name).Text);
        }

        public string Status
        {
            get { return Text("toolStatusBar"); }
        }

        /// <summary>The device stand-in's own record of what it received.</summary>
        public Dictionary<string, string> Device()
        {
            Dictionary<string, string> status = null;
            WaitFor(() =>
            {
                try
                {
                    // Splits at the first '=', so values may contain '='. The file is re-read
                    // until it holds "proc2.rejected", and an IOException (file still being
                    // written) retries. After 5 s the last parse or null is returned.
                    status = File.ReadAllLines(StatusFile).Where(l => l.Contains("="))
                        .ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1));
                    return status.ContainsKey("proc2.rejected");
                }
                catch (IOException)
                {
                    return false;
                }
            }, 5000);
            return status;
        }

        /// <summary>Connects through the connect tile unless connected, and waits for the device's reply.</summary>
        public void Connect()
        {
            // Already connected: the tile no longer reads "Connect".
            if (Text("btnConnect") != "Connect")
            {
                return;
            }
            OnUI(() => Get<ComboBox>("cmbPort").SelectedItem = Port);
            Click("btnConnect");
            Assert.True(WaitFor(() => Text("txtConnectionStatus") == "Connected" && OnUI(() => Get<Control>("toolRecv").Enabled), 15000), "not connected: " + Status);
        }

        /// <summary>Reads the maps from the ECU through the read tile.</summary>
        public void Read()
        {
            Connect();
            // Cleared so a non-null value proves the read wrote it.
            OnUI(() => Get<DataGridView>("dgFuel11Grid").Rows[0].Cells[0].Value = null);
            Click("toolRecv");
            Assert.True(WaitFor(() => OnUI(() => Get<DataGridView>("dgFuel11Grid").Rows[0].Cells[0].Value) != null, 15000), "no read: " + Status);
            Thread.Sleep(1000);
        }

        /// <summary>
        /// Waits on another thread for the next open form of type T and runs the answer on its thread,
        /// as the user answering the dialog would.
        /// </summary>
        public static void Answer<T>(Action<T> answer, Func<T, bool> which = null) where T : Form
        {
            // Each call answers at most one form, and gives up silently after 60 s.
            new Thread(() =>
            {
                T dialog = null;
                // The assignment inside the condition keeps the form found; only visible forms
                // that pass the optional filter count.
                WaitFor(() => (dialog = OpenForms().OfType<T>().FirstOrDefault(f => f.Visible && (which == null || which(f)))) != null, 60000);
                if (dialog != null)
                {
                    Thread.Sleep(200);
                    // Runs the answer on the dialog's thread, pausing 200 ms first, and blocks
                    // this watcher until it returns.
                    dialog.Invoke(new Action(() => answer(dialog)));
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>Answers the next CustomMessageBox (and so CustomYNBox and FirmwareWarning) with the given button.</summary>
        public static void AnswerBox(string button, List<string> messages = null)
        {
            Answer<CustomMessageBox>(box =>
            {
                if (messages != null)
                {
                    messages.Add(string.Join(" ", Find<Label>(box).Select(l => l.Text)));
                }
                // Only visible buttons count, and '&' is stripped so "&Yes" matches "Yes".
                Find<Button>(box).First(b => b.Visible && b.Text.Replace("&", "") == button).PerformClick();
            });
        }

        /// <summary>Answers the next open or save file dialog with the given path, as typed into it.</summary>
        public static void AnswerFileDialog(string path)
        {
            Answer<Form>(form =>
            {
                const BindingFlags hidden = BindingFlags.Instance | BindingFlags.NonPublic;
                // Reads private members of the WinForms file dialog: its form's owner field, the
                // name box and the open/save button handler, as if a path were typed and
                // confirmed.
                object dialog = form.GetType().GetField("owner", hidden).GetValue(form);
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", hidden).GetValue(dialog)).Text = path;
                typeof(FileDialog).GetMethod("OnClickOpenSaveButton", hidden).Invoke(dialog, new object[] { null, EventArgs.Empty });
            }, form => form.GetType().Name == "DialogForm");
        }

        private static string SourceFolder([CallerFilePath] string path = "")
        {
            return Path.GetDirectoryName(path);
        }

        public static List<Form> OpenForms()
        {
            try
            {
                // Enumerating while forms open or close can throw InvalidOperationException; an
                // empty list lets the caller's WaitFor simply poll again.
                return Application.OpenForms.Cast<Form>().ToList();
            }
            catch (InvalidOperationException)
            {
                return new List<Form>();
            }
        }

        public static IEnumerable<T> Find<T>(Control parent) where T : Control
        {
            // Depth-first: a matching child is yielded before its own descendants.
            foreach (Control child in parent.Controls)
            {
                if (child is T)
                {
                    yield return (T)child;
                }
                foreach (T inner in Find<T>(child))
                {
                    yield return inner;
                }
            }
        }

        public static bool WaitFor(Func<bool> condition, int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // Polls every 50 ms until the deadline.
            while (watch.ElapsedMilliseconds < milliseconds)
            {
                if (condition())
                {
                    return true;
                }
                Thread.Sleep(50);
            }
            // One last check, so a condition that turns true at the deadline still counts; with 0
            // ms the condition runs once.
            return condition();
        }
    }

    /// <summary>
    /// Every class in the "program" collection shares one fixture, so one device process and
    /// window, and xUnit runs them one at a time.
    /// </summary>
    [CollectionDefinition("program")]
    public class ProgramCollection : ICollectionFixture<ProgramFixture>
    {
    }
}

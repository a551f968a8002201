/*
 * Checks the About box title, the shortcut text in Help, and the layout change on resize, all
 * through the shared program window. Closing gets its own collection and its own ProgramFixture,
 * because exiting disposes the main window that other tests need. The exit test starts live data,
 * confirms the message box, then checks that the window is disposed, the realtime thread has ended
 * and ECUManager has dropped its link.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Dx.SDK;
using SYVERIO.CalneDor;
using Xunit;

namespace CalneDor.Tests
{
    /// <summary>
    /// About, help, the website link and the window's layout, from the main window.
    /// </summary>
    [Collection("program")]
    public class WindowTests
    {
        private readonly ProgramFixture program;

        public WindowTests(ProgramFixture program)
        {
            this.program = program;
        }

        [Fact]
        public void AboutShowsTheProgramsName()
        {
            string title = null;
            ProgramFixture.Answer<AboutBox>(box =>
            {
                // Taking the title and closing the box lets the menu click return.
                title = box.Text;
                box.Close();
            });
            program.Click("aboutToolStripMenuItem");
            Assert.True(ProgramFixture.WaitFor(() => title != null, 10000));
            Assert.Equal("About CalneDor", title);
        }

        [Fact]
        public void HelpShowsTheShortcutsFile()
        {
            string text = null;
            ProgramFixture.Answer<HelpForm>(help =>
            {
                text = ProgramFixture.Find<RichTextBox>(help).First().Text;
                help.Close();
            });
            program.Click("helpToolStripMenuItem1");
            Assert.True(ProgramFixture.WaitFor(() => text != null, 10000));
            // The help text must list the Ctrl+D and Alt+S shortcuts.
            Assert.Contains("Ctrl+D", text);
            Assert.Contains("Alt+S", text);
        }

        [Fact]
        public void ResizingLaysThePageOutAgain()
        {
            program.OnUI(() => program.Form.Size = new System.Drawing.Size(1280, 800));
            string large = program.Text("textBox2");
            program.OnUI(() => program.Form.Size = new System.Drawing.Size(800, 500));
            // textBox2 must change with the window size. The window goes back to 1280 by 800
            // afterwards, so later tests see the first layout.
            Assert.NotEqual(large, program.Text("textBox2"));
            program.OnUI(() => program.Form.Size = new System.Drawing.Size(1280, 800));
        }
    }

    [CollectionDefinition("closing")]
    public class ClosingCollection : ICollectionFixture<ProgramFixture>
    {
    }

    /// <summary>
    /// Its own window, as closing ends it.
    /// </summary>
    [Collection("closing")]
    public class ClosingTests
    {
        private readonly ProgramFixture program;

        public ClosingTests(ProgramFixture program)
        {
            this.program = program;
        }

        [Fact]
        public void ExitStopsLiveDataAndDisconnects()
        {
            program.Connect();
            program.Click("startToolStripMenuItem1");
            // The realtime thread is kept so the test can check that it ends.
            Assert.True(ProgramFixture.WaitFor(() => program.Get<Thread>("realTimethread") != null, 5000));
            Thread realTime = program.Get<Thread>("realTimethread");

            // Exit asks for confirmation in a message box, answered with OK before the menu click.
            ProgramFixture.Answer<Form>(box => ProgramFixture.Find<Button>(box).First(b => b.Text == "OK").PerformClick(),
                box => box.GetType().Name == "MessageBoxForm");
            program.Click("exitToolStripMenuItem");
            Assert.True(ProgramFixture.WaitFor(() => program.Form.IsDisposed, 10000));
            Assert.True(realTime.Join(2000));
            // ECUManager.Instance must have set its non-public link field to null, which shows the
            // disconnect.
            Assert.Null(typeof(ECUManager).GetField("link", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(ECUManager.Instance));
        }
    }
}

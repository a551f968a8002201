/*
 * Drives the main window's live view against the scripted ECU device. It checks that incoming
 * frames move the RPM label, the gauge and both charts, and that the curve checkboxes and the two
 * real-time toggles switch between edit and real-time modes. It also covers recording, playback
 * with its save prompt, and importing a stored capture, each end to end. The first three tests
 * connect through the shared ProgramFixture and the last one disconnects and feeds frames itself.
 * State is read only on the window's thread, and posted clicks are followed by WaitFor polls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AquaControls;
using CalneDor.Utils;
using Dx.SDK;
using ZedGraph;
using Xunit;

namespace CalneDor.Tests
{
    /// <summary>
    /// Live data, charts, the real-time toggles, record / play / save and stored captures, run from
    /// the main window against the ECU device stand-in.
    /// </summary>
    [Collection("program")]
    public class LiveDataTests
    {
        private readonly ProgramFixture program;

        public LiveDataTests(ProgramFixture program)
        {
            this.program = program;
        }

        [Fact]
        public void LiveFramesMoveLabelsGaugeAndChartsWhileTheTogglesSwitchEditing()
        {
            program.Connect();
            string rpm = program.Text("lblRPM");
            // Newest X of each chart before frames arrive; LastPoint gives -1 on an empty curve,
            // so the "more than 3 further" checks below also hold on a fresh chart.
            double x = LastPoint("zedGraphControl1", 0).X, shifterX = LastPoint("zedGraphQuickShifter", 0).X;
            // Passes once the label has changed and both charts have advanced more than 3 on X,
            // within 15 s.
            Assert.True(ProgramFixture.WaitFor(() => program.Text("lblRPM") != rpm && LastPoint("zedGraphControl1", 0).X > x + 3
                && LastPoint("zedGraphQuickShifter", 0).X > shifterX + 3, 15000));
            Assert.True(ProgramFixture.WaitFor(() => program.OnUI(() => program.Get<AquaGauge>("aquaGaugeRpm").Value) > 1, 2000));

            CheckBox rpmBox = program.Get<CheckBox>("chkRPM");
            // OnUI waits for the checkbox handler, so curve 0 of the main chart is already hidden
            // when read back, and shown again after re-checking.
            program.OnUI(() => rpmBox.Checked = false);
            Assert.False(program.OnUI(() => program.Get<ZedGraphControl>("zedGraphControl1").GraphPane.CurveList[0].IsVisible));
            program.OnUI(() => rpmBox.Checked = true);
            Assert.True(program.OnUI(() => program.Get<ZedGraphControl>("zedGraphControl1").GraphPane.CurveList[0].IsVisible));

            // The toolstrip toggle enters real-time mode, which disables toolSend while frames
            // keep changing the RPM label; the second click returns to edit mode and re-enables
            // it.
            program.OnUI(() => program.Get<ToolStripSplitButton>("toolstripRealtime").PerformButtonClick());
            Assert.False(program.OnUI(() => program.Get<Control>("toolSend").Enabled));
            rpm = program.Text("lblRPM");
            Assert.True(ProgramFixture.WaitFor(() => program.Text("lblRPM") != rpm, 2000));
            program.OnUI(() => program.Get<ToolStripSplitButton>("toolstripRealtime").PerformButtonClick());
            Assert.True(program.OnUI(() => program.Get<Control>("toolSend").Enabled));

            // Started from the menu, the next toggle stops it; stopped from the menu, the next one starts it.
            program.Click("startToolStripMenuItem1");
            // Text is invoked after the posted clicks on the same thread, so the caption is read
            // after their handlers have run. After a menu start this toggle stops, and its caption
            // offers real-time mode again.
            program.Click("btnRealTimeMode");
            Assert.Equal("Real-&Time Mode", program.Text("btnRealTimeMode"));
            program.Click("startToolStripMenuItem1");
            // Start then stop from the menu leaves the mode stopped, so the tile starts it: the
            // caption turns to edit mode, sending is disabled, and the final click toggles back.
            program.Click("stopToolStripMenuItem");
            program.Click("btnRealTimeMode");
            Assert.Equal("&Edit Mode", program.Text("btnRealTimeMode"));
            Assert.False(program.OnUI(() => program.Get<Control>("toolSend").Enabled));
            program.Click("btnRealTimeMode");
            Assert.True(program.OnUI(() => program.Get<Control>("toolSend").Enabled));
        }

        [Fact]
        public void RecordedFramesPlayBackAndYesSavesTheLog()
        {
            program.Connect();
            ShowGraphTab();
            // The program's own queue of recorded frames, whose Count ends the recording wait.
            Queue<RealTimeData> recorded = program.Get<Queue<RealTimeData>>("storeRealData");
            var rpms = new List<string>();
            program.Click("btnRecord");
            // While recording, collects each distinct RPM caption in the order seen until 15
            // frames are stored.
            Assert.True(ProgramFixture.WaitFor(() =>
            {
                string rpm = program.Text("lblRPM");
                if (!rpms.Contains(rpm))
                {
                    rpms.Add(rpm);
                }
                return recorded.Count >= 15;
            }, 10000));
            Assert.NotEqual("0 : 0 : 00", program.Text("txtRecord"));

            // A unique temp name, so runs cannot collide on the saved log.
            string path = Path.Combine(Path.GetTempPath(), "calnedor-live-" + Guid.NewGuid() + ".txt");
            string clockAtPrompt = null;
            // Registered before Play, this answers the "Save File" form that appears when playback
            // ends. It notes the clock, then queues the file dialog answer, and only then presses
            // Yes (ignoring '&'), which opens that dialog.
            ProgramFixture.Answer<Form>(box =>
            {
                clockAtPrompt = program.Text("txtRecord");
                ProgramFixture.AnswerFileDialog(path);
                box.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "Yes").PerformClick();
            }, box => box.Text == "Save File");
            program.Click("btnPlay");
            var shown = new HashSet<string>();
            var clocks = new HashSet<string>();
            // During playback, gathers every RPM and clock caption shown; the saved file appearing
            // ends the wait.
            Assert.True(ProgramFixture.WaitFor(() =>
            {
                shown.Add(program.Text("lblRPM"));
                clocks.Add(program.Text("txtRecord"));
                return File.Exists(path);
            }, 30000), "no save prompt, clock " + program.Text("txtRecord"));
            // rpms[0] may have been shown before recording began, so it is skipped; at least five
            // recorded values must reappear in playback.
            Assert.True(rpms.Skip(1).Count(shown.Contains) >= 5, string.Join(",", shown) + " / " + string.Join(",", rpms));
            Assert.True(clocks.Count >= 5);
            // The clock had counted down to zero by the time the prompt appeared.
            Assert.Equal("0 : 0 : 00", clockAtPrompt);
            Assert.True(ProgramFixture.WaitFor(() => program.OnUI(() => program.Get<Button>("btnRecord").Enabled), 15000));

            // A saved line for the second recorded RPM starts with that value and a comma, ends
            // with '|' and splits into 59 comma-separated parts.
            Assert.Contains(File.ReadAllLines(path), l => l.StartsWith(rpms[1] + ",") && l.EndsWith("|") && l.Split(',').Length == 59);
            File.Delete(path);
        }

        [Fact]
        public void StoredCaptureIsImportedAndPlayedOnTheLivePanel()
        {
            program.Connect();
            ShowGraphTab();
            string path = Path.Combine(Path.GetTempPath(), "calnedor-capture-" + Guid.NewGuid() + ".txt");
            // Writes 40 frames joined by '$', each 48 comma-separated integers plus a newline.
            // Only the commented fields are non-zero, and Rpm climbs 20000, 20001 … 20039, so the
            // playback order can be checked.
            File.WriteAllText(path, string.Join("$", Enumerable.Range(0, 40).Select(i =>
            {
                int[] fields = new int[48];
                fields[5] = 77;           // labLambda
                fields[20] = 20000 + i;   // Rpm
                fields[30] = 88;          // EngineTempForGraph
                fields[35] = 42;          // TpsForGraph
                fields[37] = 5;           // MapPositionX
                fields[38] = 3;           // MapPositionY
                return string.Join(",", fields) + Environment.NewLine;
            })));
            // The file answer is queued before btnNext, whose handler asks for the capture file.
            ProgramFixture.AnswerFileDialog(path);
            program.Click("btnNext");

            DataGridViewCellStyle highlight = program.Get<DataGridViewCellStyle>("highlightCellStyle");
            var shown = new List<int>();
            // Expected for every frame: a label starting "200", chart curve 0 at Rpm / 100 = 200,
            // curve 1 at the engine temperature 88, the gauge at 20 or more, and fuel cell [13,
            // 15] carrying the highlight style (compared by reference).
            Assert.True(ProgramFixture.WaitFor(() => program.Text("lblRPM").StartsWith("200") && program.Text("lblTPS") == "42"
                && program.Text("lblEngineTemp") == "88" && program.Text("lbRealTime9") == "77"
                && LastPoint("zedGraphControl1", 0).Y == 200 && LastPoint("zedGraphControl1", 1).Y == 88
                && program.OnUI(() => program.Get<AquaGauge>("aquaGaugeRpm").Value) >= 20
                && program.OnUI(() => program.Get<DataGridView>("dgFuel11Grid").Rows[13].Cells[15].Style) == highlight, 10000));
            // Records each new RPM of 20000 or more until the label drops below 20000, the end of
            // the capture. A label that does not parse leaves rpm at 0 and also ends the wait.
            Assert.True(ProgramFixture.WaitFor(() =>
            {
                int rpm;
                if (int.TryParse(program.Text("lblRPM"), out rpm) && rpm >= 20000 && !shown.Contains(rpm))
                {
                    shown.Add(rpm);
                }
                return rpm < 20000;
            }, 15000));
            Assert.True(shown.Count >= 5);
            // Distinct values must have appeared in ascending order, matching the file.
            Assert.Equal(shown.OrderBy(r => r), shown);
            Assert.Empty(program.Get<Queue<RealTimeData>>("GatRealData"));
            File.Delete(path);
        }

        /// <summary>
        /// Playback whose frames run out before its clock still counts down to the save prompt, and
        /// the clock counts again on the next recording. Frames are handed to the program's own
        /// real-time queue while no ECU is connected.
        /// </summary>
        [Fact]
        public void PlaybackThatRunsOutOfFramesStillEndsAtZeroAndTheNextRecordingCounts()
        {
            // Disconnects if connected, so the only frames handled are the ones enqueued below.
            if (program.Text("btnConnect") != "Connect")
            {
                program.Click("btnConnect");
                Assert.True(ProgramFixture.WaitFor(() => program.Text("btnConnect") == "Connect", 15000));
            }
            ShowGraphTab();
            QueueHandler frames = program.Get<QueueHandler>("realTimeQueue");
            // Two rounds: the second shows the clock counts again after a finished playback.
            for (int round = 0; round < 2; round++)
            {
                program.Click("btnRecord");
                // Lets the recording clock move off zero.
                Thread.Sleep(1000);
                Assert.NotEqual("0 : 0 : 00", program.Text("txtRecord"));
                frames.Enqueue(Frame(31001));
                frames.Enqueue(Frame(31002));
                Assert.True(ProgramFixture.WaitFor(() => program.Text("lblRPM") == "31002", 2000), "rec " + program.Text("lblRPM"));

                bool asked = false;
                // Answers No at the "Save File" prompt; asked is set on the UI thread and polled
                // from here.
                ProgramFixture.Answer<Form>(box =>
                {
                    asked = true;
                    box.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "No").PerformClick();
                }, box => box.Text == "Save File");
                program.Click("btnPlay");
                Assert.True(ProgramFixture.WaitFor(() => program.Text("label4") == "Playing Time", 2000));
                // With playback running, the next frame shows the first recorded one: 31001 on the
                // label and 310 on the chart.
                frames.Enqueue(Frame(1));
                Assert.True(ProgramFixture.WaitFor(() => program.Text("lblRPM") == "31001" && LastPoint("zedGraphControl1", 0).Y == 310, 2000), "play " + program.Text("lblRPM"));
                // Two more frames outlast the two recorded ones and the label shows the live value
                // 3. The clock must still reach the prompt and re-enable btnRecord within 10 s.
                frames.Enqueue(Frame(2));
                frames.Enqueue(Frame(3));
                Assert.True(ProgramFixture.WaitFor(() => program.Text("lblRPM") == "3", 2000), "live " + program.Text("lblRPM"));
                Assert.True(ProgramFixture.WaitFor(() => asked && program.OnUI(() => program.Get<Button>("btnRecord").Enabled), 10000), program.Text("txtRecord"));
            }
        }

        private void ShowGraphTab()
        {
            program.OnUI(() => program.Get<TabControl>("metroTabControl1").SelectedTab = program.Get<TabPage>("tabGraph"));
        }

        private static RealTimeData Frame(int rpm)
        {
            // Only Rpm and a map position of (1, 1) are set.
            return new RealTimeData { Rpm = rpm, MapPositionX = 1, MapPositionY = 1 };
        }

        private PointPair LastPoint(string chart, int curve)
        {
            // Reads the newest point of a curve on the UI thread, or (-1, -1) when the curve is
            // empty, so callers never index an empty list.
            return program.OnUI(() =>
            {
                IPointList points = program.Get<ZedGraphControl>(chart).GraphPane.CurveList[curve].Points;
                return points.Count == 0 ? new PointPair(-1, -1) : points[points.Count - 1];
            });
        }
    }
}

/*
 * Exercises map handling from the main window. It covers a save-as and open round trip for both
 * map extensions, the error status for files the library refuses, and three edits of selected fuel
 * cells: percent increase from the context menu, hotkey steps and the AutoTune wizard. Grid tests
 * share the layout built by Select, with chosen values in row 5 from column 0, selected, then an
 * unselected 30 that must not change. RightClick and Press reach the grid's protected handlers by
 * reflection. Values flattens all data GetAllDataFromUI collects so two states compare as one
 * string.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SYVERIO.CalneDor;
using Xunit;

namespace CalneDor.Tests
{
    /// <summary>
    /// Map files (save as, open, refused file), grid editing (context menu, hotkeys) and the
    /// AutoTune wizard, run from the main window.
    /// </summary>
    [Collection("program")]
    public class MapTests
    {
        private readonly ProgramFixture program;

        public MapTests(ProgramFixture program)
        {
            this.program = program;
        }

        [Theory]
        [InlineData(".map")]
        [InlineData(".cdm")]
        public void SavedMapOpensBackWithTheSameValues(string extension)
        {
            // A fixed temp name per extension, deleted first so the save writes a new file.
            string path = Path.Combine(Path.GetTempPath(), "maps-roundtrip" + extension);
            File.Delete(path);
            program.OnUI(() => program.Get<CheckBox>("chkReadLock").Checked = false);
            // Fills the grids from the ECU, so there is a full map to save.
            program.Read();
            program.OnUI(() =>
            {
                program.Get<DataGridView>("dgFuel11Grid").Rows[2].Cells[3].Value = "12.5";
                program.Get<DataGridView>("dgAltInjectionCorr").Rows[0].Cells[4].Value = "-9";
                program.Get<TextBox>("txtLimiterRPM").Text = "9500";
            });
            string saved = Values();
            // Queued before the click, since Click only posts and the dialog opens later.
            ProgramFixture.AnswerFileDialog(path);
            program.Click("saveAsToolStripMenuItem");
            Assert.True(ProgramFixture.WaitFor(() => program.Status.Contains("Saved to file!!"), 10000), program.Status);

            // Overwrites the same three values, so only a successful open can restore them.
            program.OnUI(() =>
            {
                program.Get<DataGridView>("dgFuel11Grid").Rows[2].Cells[3].Value = "1";
                program.Get<DataGridView>("dgAltInjectionCorr").Rows[0].Cells[4].Value = "3";
                program.Get<TextBox>("txtLimiterRPM").Text = "4";
            });
            ProgramFixture.AnswerFileDialog(path);
            program.Click("openToolStripMenuItem");
            // Both the limiter value and the status must arrive before the snapshots are compared.
            Assert.True(ProgramFixture.WaitFor(() => program.Text("txtLimiterRPM") == "9500", 10000), program.Status);
            Assert.True(ProgramFixture.WaitFor(() => program.Status.Contains("File opened!!"), 15000), program.Status);
            Assert.Equal(saved, Values());
        }

        [Fact]
        public void FileTheLibraryRefusesEndsInTheErrorMessage()
        {
            foreach (string name in new[] { "maps-refused.map", "maps-refused.txt" })
            {
                string path = Path.Combine(Path.GetTempPath(), name);
                File.WriteAllText(path, "not a map\n");
                // Clears the status first, so an earlier error message cannot satisfy this wait.
                program.OnUI(() => program.Get<Label>("toolStatusBar").Text = "");
                ProgramFixture.AnswerFileDialog(path);
                program.Click("openToolStripMenuItem");
                Assert.True(ProgramFixture.WaitFor(() => program.Status.Contains("Error reading file!!"), 10000), name + ": " + program.Status);
            }
        }

        [Fact]
        public void ContextMenuIncreaseByPercentChangesTheSelectedCells()
        {
            DataGridView grid = Select("dgFuel11Grid", 10m, 20m);
            // Answers the percent form with 10 and Ok.
            ProgramFixture.Answer<CalneDor.ContextForm>(form =>
            {
                ProgramFixture.Find<NumericUpDown>(form).First().Value = 10;
                ProgramFixture.Find<Button>(form).First(b => b.Text == "Ok").PerformClick();
            });
            RightClick(grid);
            program.Click("increaseByPercentToolStripMenuItem1");
            // 10% on the selected cells: 10 → 11 and 20 → 22, while the unselected 30 stays.
            Assert.True(ProgramFixture.WaitFor(() => Cell(grid, 0) == "11", 10000), Cell(grid, 0));
            Assert.Equal("22", Cell(grid, 1));
            Assert.Equal("30", Cell(grid, 2));
            // Closes the menu so it does not stay open into later tests.
            program.OnUI(() => program.Get<ContextMenuStrip>("fuel1ContextMenu").Close());
        }

        [Fact]
        public void HotkeysStepTheSelectedFuelCellsWithinTheGridRange()
        {
            DataGridView grid = Select("dgFuel11Grid", 10m, 49m);
            // Press runs synchronously on the UI thread, so the results are checked without
            // waiting. Ctrl+Up gives 10 → 10.5 and stops 49 at 50, the upper bound.
            Press(grid, Keys.Control | Keys.Up);
            Assert.Equal("10.5", Cell(grid, 0));
            Assert.Equal("50", Cell(grid, 1));
            Assert.Equal("30", Cell(grid, 2));

            // Mono's grid also moves the current cell on the arrow key, so the cells are selected
            // again.
            Select("dgFuel11Grid", 10m, 0.5m);
            // Alt+Down gives 10 → 9 and stops 0.5 at 0, not below the bottom of the range.
            Press(grid, Keys.Alt | Keys.Down);
            Assert.Equal("9", Cell(grid, 0));
            Assert.Equal("0", Cell(grid, 1));
        }

        [Fact]
        public void AutoTuneRescalesTheSelectedCellsByExistingOverTargetAfr()
        {
            DataGridView grid = Select("dgFuel11Grid", 50m, 20m);
            // Presses OK on the message box the refused target raises.
            ProgramFixture.Answer<Form>(box => ProgramFixture.Find<Button>(box).First(b => b.Text == "OK").PerformClick(),
                box => box.GetType().Name == "MessageBoxForm");
            ProgramFixture.Answer<AutoTuneWizard>(wizard =>
            {
                ProgramFixture.Find<TextBox>(wizard).First(t => t.Name == "txtAfr").Text = "14";
                ProgramFixture.Find<Button>(wizard).First(b => b.Name == "btnAFRNext").PerformClick();
                // A target of 0 is refused with a message, and the wizard stays on its step.
                ProgramFixture.Find<TextBox>(wizard).First(t => t.Name == "txtTargerAfr").Text = "0";
                ProgramFixture.Find<Button>(wizard).First(b => b.Name == "btnTargerNext").PerformClick();
                ProgramFixture.Find<TextBox>(wizard).First(t => t.Name == "txtTargerAfr").Text = "12.5";
                ProgramFixture.Find<Button>(wizard).First(b => b.Name == "btnTargerNext").PerformClick();
            });
            RightClick(grid);
            program.Click("autoTuneToolStripMenuItem");
            // Each selected cell is scaled by existing / target = 14 / 12.5 = 1.12: 50 → 56 and 20
            // → 22.4, while 30 is untouched.
            Assert.True(ProgramFixture.WaitFor(() => Cell(grid, 0) == "56", 10000), Cell(grid, 0));
            Assert.Equal("22.4", Cell(grid, 1));
            Assert.Equal("30", Cell(grid, 2));
            program.OnUI(() => program.Get<ContextMenuStrip>("fuel1ContextMenu").Close());
        }

        /// <summary>
        /// Puts the values into row 5 of the grid from column 0 on, selects them and sets 30 in
        /// the next, unselected cell.
        /// </summary>
        private DataGridView Select(string name, params decimal[] values)
        {
            DataGridView grid = program.Get<DataGridView>(name);
            program.OnUI(() =>
            {
                grid.ClearSelection();
                for (int i = 0; i < values.Length; i++)
                {
                    grid.Rows[5].Cells[i].Value = values[i];
                }
                // This cell must exist, so values must be fewer than the row's cells.
                grid.Rows[5].Cells[values.Length].Value = 30m;
                // The current cell is placed on the first value before the selection is set.
                grid.CurrentCell = grid.Rows[5].Cells[0];
                for (int i = 0; i < values.Length; i++)
                {
                    grid.Rows[5].Cells[i].Selected = true;
                }
            });
            return grid;
        }

        private string Cell(DataGridView grid, int column)
        {
            // Parses the value as decimal and formats it "0.##": 22.40 gives "22.4" and 50.0 gives
            // "50". A null value throws.
            return program.OnUI(() => decimal.Parse(grid.Rows[5].Cells[column].Value.ToString()).ToString("0.##"));
        }

        /// <summary>
        /// Sends the grid the message a right-click sends, which opens its context menu on it.
        /// </summary>
        private void RightClick(DataGridView grid)
        {
            // 0x007B is WM_CONTEXTMENU. An lParam of -1 carries no mouse position, and the message
            // goes straight to Control.WndProc.
            program.OnUI(() => typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(grid, new object[] { Message.Create(grid.Handle, 0x007B, grid.Handle, new System.IntPtr(-1)) }));
        }

        private void Press(DataGridView grid, Keys keys)
        {
            // Calls the protected OnKeyDown directly, skipping key message processing.
            program.OnUI(() => typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(grid, new object[] { new KeyEventArgs(keys) }));
        }

        /// <summary>All values the window would save, as the save path collects them.</summary>
        private string Values()
        {
            Dx.SDK.ECUData data = program.OnUI(() => program.Form.GetAllDataFromUI());
            // Fields are joined by '\n' and any enumerable value by ','. A string is enumerable
            // too, so its characters are joined the same way in both snapshots.
            return string.Join("\n", typeof(Dx.SDK.ECUData).GetFields().Select(f => f.GetValue(data)).Select(v =>
                v is System.Collections.IEnumerable ? string.Join(",", ((System.Collections.IEnumerable)v).Cast<object>()) : v));
        }
    }
}

/*
 * Two-step dialog that rescales the selected cells of a supplied grid by the ratio of existing AFR
 * to target AFR. The first group box reads the existing ratio, then hides itself and shows the
 * second group, which sits in the same spot. Finish reads the target ratio, rewrites each selected
 * numeric cell and closes. Enter and Escape in either text box, or on the form, run the current
 * step or close without changes.
 */
using System;
using System.Windows.Forms;

namespace SYVERIO.CalneDor
{
    /// <summary>
    /// This class provide the user interface to get the new target values
    /// based on the auto tunning calculation
    /// </summary>
    public partial class AutoTuneWizard : Form
    {
        public AutoTuneWizard()
        {
            InitializeComponent();
        }

        public AutoTuneWizard(DataGridView grid ):this()
        {
            // Keeps the caller's own grid, so the edits made on Finish land directly in that
            // grid's cells.
            this.grid = grid;
            // Both groups have the same location and size, so the target group is hidden to leave
            // only the first step visible.
            grpTargetAfr.Hide();
            txtAfr.Focus();
        }

        private void btnAFRNext_Click(object sender, EventArgs e)
        {
            ExistingAfrNext();
        }
        private void ExistingAfrNext()
        {
            if (txtAfr.Text.Length > 0)
            {
                decimal result;
                // TryParse uses the current culture, so the decimal separator the user types must
                // match it.
                if (decimal.TryParse(txtAfr.Text, out result))
                {
                    // Stored in a field because the target step runs later and needs it for the
                    // ratio.
                    this.existingAfr = result;
                    grpAFR.Hide();
                    grpTargetAfr.Show();
                    txtTargerAfr.Focus();
                }
                else
                {
                    MessageBox.Show("Please enter a numeric value");
                    txtAfr.Focus();
                }
            }
            else
            {
                MessageBox.Show("Please enter a numeric value for existing AFR");
                txtAfr.Focus();
            }
        }

        private void btnAfrCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnTargerNext_Click(object sender, EventArgs e)
        {
            TargetAfrNext();
        }

        private void TargetAfrNext()
        {
            if (txtTargerAfr.Text.Length > 0)
            {
                decimal result;
                // A target of 0 is refused like text, as every cell is divided by it.
                if (decimal.TryParse(txtTargerAfr.Text, out result) && result != 0)
                {
                    this.targetAfr = result;

                    // Each cell is scaled on its own, so the order of the selected cells does not
                    // change the results.
                    foreach (DataGridViewCell cell in grid.SelectedCells)
                    {
                        setAutoTuneValue(cell);
                    }
                    this.Close();
                }
                else
                {
                    MessageBox.Show("Please enter a numeric value");
                    txtTargerAfr.Focus();
                }
            }
            else
            {
                MessageBox.Show("Please enter a numeric value for existing AFR");
                txtTargerAfr.Focus();
            }
        }

        private void setAutoTuneValue(DataGridViewCell cell)
        {
            decimal value;

            // Cells that are null, or whose text is not a decimal, are skipped and keep their
            // value.
            if (cell != null && cell.Value != null && decimal.TryParse( cell.Value.ToString(), out value))
            {
                // Multiplies before dividing. For example, 50 × 14.0 / 12.5 = 56.0, and 50 × 13.2
                // / 14.7 = 44.897…, which rounds to 44.9. TargetAfrNext never passes a target of 0.
                decimal result = value * this.existingAfr / this.targetAfr;
                // Decimal.Round uses banker's rounding, so 44.85 becomes 44.8 and 44.95 becomes
                // 45.0.
                cell.Value = Decimal.Round(result,1);
            }
        }

        private void btnTargetCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void txtTargerAfr_KeyPress(object sender, KeyPressEventArgs e)
        {
            // 13 is Enter and 27 is Escape; Escape closes without touching the grid.
            if (e.KeyChar == 13)
            {
                TargetAfrNext();
            }
            else if(e.KeyChar == 27)
            {
                this.Close();
            }
        }

        private void txtAfr_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                ExistingAfrNext();
            }
            else if(e.KeyChar == 27)
            {
                this.Close();
            }
        }

        private void AutoTuneWizard_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                // Only one group is shown at a time, so the visible group decides which step Enter
                // runs.
                if (grpAFR.Visible)
                {
                    ExistingAfrNext();
                }
                else
                {
                    TargetAfrNext();
                }
            }
            else if (e.KeyChar == 27)
            {
                this.Close();
            }
        }
    }
}

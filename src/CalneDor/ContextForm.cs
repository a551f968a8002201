/*
 * Small dialog that applies one arithmetic change, chosen by the ContextType passed in, to every
 * selected non-empty cell of a given grid. The constructor uses the grid's name to decide whether
 * results keep one decimal place or are cut to whole numbers. It also sets the label and the
 * allowed range of the number box for the chosen change. Ok or Enter runs OKClick, which reads the
 * number box once, passes each cell's value through the matching helper and writes the result back
 * into the grid before closing. Cancel or Escape closes with no changes.
 */
using System;
using System.Windows.Forms;
using SYVERIO.Base;

namespace CalneDor
{
    public partial class ContextForm : Form
    {
        public ContextForm()
        {
            InitializeComponent();
        }

        public ContextForm(ContextType type, DataGridView grid)
            : this()
        {
            // The mode is read again in OKClick to pick the operation, and the grid is the
            // caller's own, so it is edited in place.
            this.contextMode = type;
            this.grid = grid;

            // The name is lowercased and trimmed before comparing, so "DgFuel2Grid " also matches.
            // These grids get one-decimal rounding, and every other grid is treated as whole
            // numbers.
            if (grid.Name.ToLower().Trim().Equals("dgfuel11grid") ||
               grid.Name.ToLower().Trim().Equals("dgignition1grid") ||
               grid.Name.ToLower().Trim().Equals("dgfuel2grid") ||
               grid.Name.ToLower().Trim().Equals("dgignition2grid") ||
               grid.Name.ToLower().Trim().Equals("dgfuel3grid") ||
               grid.Name.ToLower().Trim().Equals("dgignition3grid") ||
               grid.Name.ToLower().Trim().Equals("dgbattinjector") ||
               grid.Name.ToLower().Trim().Equals("dgbattignition"))
            {
                this.DataType = GridDataType.dec;
            }
            else
            {
                this.DataType = GridDataType.whole;
            }

            // Each mode sets its own bounds on the number box: the four relative changes accept 0
            // to 100, and a fixed value accepts -100 to 300. A decrease is therefore entered as a
            // positive number.
            switch (type)
            {
                case ContextType.IncreasePercent:
                    this.lblChangeText.Text = "Increase by Percent %";
                    this.numericOperator.Minimum = 0;
                    this.numericOperator.Maximum = 100;
                    break;
                case ContextType.DecreasePercent:
                    this.lblChangeText.Text = "Decrease by Percent %";
                    this.numericOperator.Minimum = 0;
                    this.numericOperator.Maximum = 100;
                    break;
                case ContextType.IncreaseValue:
                    this.lblChangeText.Text = "Increase by Value";
                    this.numericOperator.Minimum = 0;
                    this.numericOperator.Maximum = 100;
                    break;
                case ContextType.DecreaseValue:
                    this.lblChangeText.Text = "Decrease by Value";
                    this.numericOperator.Minimum = 0;
                    this.numericOperator.Maximum = 100;
                    break;
                case ContextType.SetFixed:
                    this.lblChangeText.Text = "Set to fixed value";
                    this.numericOperator.Minimum = -100;
                    this.numericOperator.Maximum = 300;
                    break;
            }

        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            OKClick();
        }

        private void OKClick()
        {
            // With no grid, no rows or no selection, nothing is changed, but the dialog still
            // closes below.
            if (grid != null && grid.Rows.Count > 0)
            {
                if (grid.SelectedCells.Count > 0)
                {
                    // Read once, so every selected cell gets the same operand.
                    decimal opVal = this.numericOperator.Value;
                    switch (contextMode)
                    {
                        case ContextType.IncreasePercent:
                            foreach (DataGridViewCell cell in grid.SelectedCells)
                            {
                                // Null cells are skipped. A cell whose text is not a decimal makes
                                // decimal.Parse throw FormatException, and cells already handled
                                // in this loop keep their new values.
                                if (cell.Value != null)
                                {
                                    decimal value = decimal.Parse(cell.Value.ToString());
                                    cell.Value = this.incPercent(value, opVal);
                                }
                            }
                            break;
                        case ContextType.DecreasePercent:
                            foreach (DataGridViewCell cell in grid.SelectedCells)
                            {
                                if (cell.Value != null)
                                {
                                    decimal value = decimal.Parse(cell.Value.ToString());
                                    cell.Value = this.decPercent(value, opVal);
                                }
                            }
                            break;
                        case ContextType.IncreaseValue:
                            foreach (DataGridViewCell cell in grid.SelectedCells)
                            {
                                if (cell.Value != null)
                                {
                                    decimal value = decimal.Parse(cell.Value.ToString());
                                    cell.Value = this.incVal(value, opVal);
                                }
                            }
                            break;
                        case ContextType.DecreaseValue:
                            foreach (DataGridViewCell cell in grid.SelectedCells)
                            {
                                if (cell.Value != null)
                                {
                                    decimal value = decimal.Parse(cell.Value.ToString());
                                    cell.Value = this.decVal(value, opVal);
                                }
                            }
                            break;
                        case ContextType.SetFixed:
                            foreach (DataGridViewCell cell in grid.SelectedCells)
                            {
                                // Only non-null cells are set, so empty cells stay empty even in
                                // fixed mode.
                                if (cell.Value != null)
                                {
                                    cell.Value = this.setVal(opVal);
                                }
                            }
                            break;
                    }
                }
            }

            this.Close();
        }

        private decimal incPercent(decimal a, decimal opVal)
        {

            // Adds opVal percent of a. For example, a = 80 and opVal = 10 give 8 + 80 = 88.
            decimal newVal=((opVal / 100.0M) * a) + a;

            if (dataType == GridDataType.whole)
            {
                // The cast truncates toward zero instead of rounding, so 62.7 becomes 62 and -3.6
                // becomes -3.
                return (int)newVal;
            }
            else
            {
                // Math.Round on a decimal uses banker's rounding, so 62.25 becomes 62.2 and 62.35
                // becomes 62.4.
                return Math.Round(newVal, 1);
            }
        }

        private decimal decPercent(decimal a, decimal opVal)
        {
            // For example, a = 57 and opVal = 10 give 57 - 5.7 = 51.3, which a whole-number grid
            // stores as 51. An opVal of 100 gives 0.
            decimal newVal = a - ((opVal / 100.0M) * a);
            if (dataType == GridDataType.whole)
            {
                return (int)newVal;
            }
            else
            {
                return Math.Round(newVal, 1);
            }
        }

        private decimal incVal(decimal a, decimal opVal)
        {
            // For example, 12.34 + 5 = 17.34 is stored as 17.3 on a decimal grid and as 17 on a
            // whole-number grid.
            decimal newVal = a + opVal;
            if (dataType == GridDataType.whole)
            {
                return (int)newVal;
            }
            else
            {
                return Math.Round(newVal, 1);
            }
        }

        private decimal decVal(decimal a, decimal opVal)
        {
            // No lower limit is applied, so the result can go below zero; for example, 3 - 5 gives
            // -2.
            decimal newVal = a - opVal;
            if (dataType == GridDataType.whole)
            {
                return (int)newVal;
            }
            else
            {
                return Math.Round(newVal, 1);
            }
        }

        private decimal setVal( decimal opVal)
        {
            // The cell's old value is ignored and the operand alone is rounded or truncated, so
            // 12.7 gives 12 on a whole-number grid.
            decimal newVal = opVal;
            if (dataType == GridDataType.whole)
            {
                return (int)newVal;
            }
            else
            {
                return Math.Round(newVal, 1);
            }

        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void ContextForm_KeyPress(object sender, KeyPressEventArgs e)
        {
            // 13 is Enter and 27 is Escape, matching the Ok and Cancel buttons.
            if (e.KeyChar == 13)
            {
                OKClick();
            }
            else if (e.KeyChar == 27)
            {
                this.Close();
            }

        }

        private void numericOperator_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Handled on the number box as well, so Enter applies the value while the box has
            // focus.
            if (e.KeyChar == 13)
            {
                OKClick();
            }
            else if (e.KeyChar == 27)
            {
                this.Close();
            }
        }
    }
}

/*
 * Multi-cell fill for the map grids: SetValues asks for one value and writes it into every
 * selected cell that holds a value. The grid keeps its own format and limits: whole numbers or one
 * decimal as ContextForm decides for that grid, and the bounds UIUtility holds for the grid's name
 * (ContextForm's fixed-value range of -100 to 300 for a grid UIUtility has no bounds for).
 * Cancel changes nothing.
 */
using System;
using System.Windows.Forms;
using global::CalneDor;

namespace SYVERIO.CalneDor
{
    public partial class SetValuesToGrid : Form
    {
        /// <summary>
        /// ContextForm's range for a fixed value.
        /// </summary>
        private const int FIXED_VALUE_MIN = -100;
        private const int FIXED_VALUE_MAX = 300;

        private SetValuesToGrid(bool isWhole, int min, int max, decimal startValue)
        {
            InitializeComponent();
            numValue.DecimalPlaces = isWhole ? 0 : 1;
            numValue.Increment = isWhole ? 1M : 0.1M;
            numValue.Minimum = min;
            numValue.Maximum = max;
            numValue.Value = Math.Min(max, Math.Max(min, startValue));
            lblRange.Text = string.Format("From {0} to {1}", min, max);
        }

        /// <summary>
        /// Shows the dialog modally over the grid's form and, on OK, sets every selected cell that
        /// is not empty or read-only to the value entered. The value starts at the current cell's.
        /// </summary>
        public static void SetValues(DataGridView grid)
        {
            if (grid == null || grid.SelectedCells.Count == 0)
            {
                return;
            }

            // ContextForm holds the rule for which grids keep one decimal.
            bool isWhole;
            using (ContextForm rule = new ContextForm(ContextType.SetFixed, grid))
            {
                isWhole = rule.DataType == GridDataType.whole;
            }
            int max = UIUtility.GetInstance().getMaxValueForGrid(grid.Name);
            int min = UIUtility.GetInstance().getMinValueForGrid(grid.Name);
            if (max <= min)
            {
                min = FIXED_VALUE_MIN;
                max = FIXED_VALUE_MAX;
            }

            decimal startValue = 0;
            DataGridViewCell current = grid.CurrentCell ?? grid.SelectedCells[0];
            if (current.Value != null)
            {
                decimal.TryParse(current.Value.ToString(), out startValue);
            }

            decimal value;
            using (SetValuesToGrid dialog = new SetValuesToGrid(isWhole, min, max, startValue))
            {
                if (dialog.ShowDialog(grid.FindForm()) != DialogResult.OK)
                {
                    return;
                }
                value = dialog.numValue.Value;
            }

            // setVal rounds or truncates the value as the grid needs and keeps it in bounds.
            decimal cellValue = UIUtility.GetInstance().setVal(value, isWhole, max, min);
            foreach (DataGridViewCell cell in grid.SelectedCells)
            {
                if (cell.Value != null && !cell.ReadOnly)
                {
                    cell.Value = cellValue;
                }
            }
        }
    }
}

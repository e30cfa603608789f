/*
 * Builds a read-only, unsortable three-column grid with numbered row and column headers, and fills
 * it in row-major order, one value per cell.
 */
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace EntornoDesarrolloAlgoritmo
{
    /// <summary>
    /// Shows the calibration block read back from sensor 1: value i at row i / 3, column i % 3,
    /// the 19 × 3 layout of a calibration file. Display only.
    /// </summary>
    public class frmCalibracion : Form
    {
        public frmCalibracion(float[] values)
        {
            DataGridView grid = new DataGridView();
            grid.Name = "dataGridView_Calibracion";
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.AllowUserToResizeRows = false;
            grid.RowHeadersWidth = 50;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grid.ColumnCount = 3;
            for (int c = 0; c < 3; c++)
            {
                grid.Columns[c].HeaderText = (c + 1).ToString(CultureInfo.InvariantCulture);
                grid.Columns[c].SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            int count = values == null ? 0 : values.Length;
            // Rounds up. For example, 57 values give 19 full rows, and 58 values give 20 rows with
            // one value in the last. Null or empty input gives no rows.
            grid.RowCount = (count + 2) / 3;
            for (int r = 0; r < grid.RowCount; r++)
            {
                grid.Rows[r].HeaderCell.Value = (r + 1).ToString(CultureInfo.InvariantCulture);
            }
            for (int i = 0; i < count; i++)
            {
                // The "R" format with the invariant culture writes each float so it parses back to
                // the same value, with a '.' decimal point in any locale.
                grid.Rows[i / 3].Cells[i % 3].Value = values[i].ToString("R", CultureInfo.InvariantCulture);
            }

            Text = "Calibration";
            ClientSize = new Size(380, 446);
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(grid);
            // Runs after the form appears so that no cell is left highlighted as current.
            Shown += delegate { grid.CurrentCell = null; };
        }
    }
}

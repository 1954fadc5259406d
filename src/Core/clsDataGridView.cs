using System.Data;
using System.Windows.Forms;

namespace iValidator.Core
{
    /// <summary>
    /// Read-only grid for the detail tabs.
    /// </summary>
    public class clsDataGridView : DataGridView
    {
        public clsDataGridView()
        {
            ReadOnly = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
        }

        /// <summary>
        /// Columns and rows are copied at once, so callers can read them before the grid is shown.
        /// </summary>
        public void usrLoadDataTable(DataTable table)
        {
            foreach (DataColumn column in table.Columns)
            {
                Columns.Add(column.ColumnName, column.ColumnName);
            }
            if (Columns.Count == 0) { return; }
            foreach (DataRow row in table.Rows)
            {
                Rows.Add(row.ItemArray);
            }
        }
    }
}

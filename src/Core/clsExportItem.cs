using System.Collections.Generic;

namespace iValidator.Core
{
    /// <summary>
    /// One object exported from the repository into its own file.
    /// </summary>
    public class clsExportItem
    {
        public string ExportFile = string.Empty;
        public bool IsExportSuccess;
        // What the repository client said when the export failed.
        public string ExportMessage = string.Empty;
    }

    /// <summary>
    /// The exports of the last OK of frmObjectDialog.
    /// </summary>
    public class clsExportInfo
    {
        public List<clsExportItem> Items = new List<clsExportItem>();
    }
}

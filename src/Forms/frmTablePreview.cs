using System.Data;
using System.Windows.Forms;

namespace ScheduleExporter.Forms
{
    /// <summary>
    /// Shows a table, read-only, for the export dialog's Preview.
    /// </summary>
    public partial class frmTablePreview : Form
    {
        public frmTablePreview(DataTable table, string caption)
        {
            InitializeComponent();
            Text = caption;
            c_dgvTable.DataSource = table;
        }
    }
}

namespace ScheduleExporter.Forms
{
    partial class frmTablePreview
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.c_dgvTable = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.c_dgvTable)).BeginInit();
            this.SuspendLayout();
            // 
            // c_dgvTable
            // 
            this.c_dgvTable.AllowUserToAddRows = false;
            this.c_dgvTable.AllowUserToDeleteRows = false;
            this.c_dgvTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c_dgvTable.Name = "c_dgvTable";
            this.c_dgvTable.ReadOnly = true;
            this.c_dgvTable.TabIndex = 0;
            // 
            // frmTablePreview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(700, 400);
            this.Controls.Add(this.c_dgvTable);
            this.Name = "frmTablePreview";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.c_dgvTable)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridView c_dgvTable;
    }
}

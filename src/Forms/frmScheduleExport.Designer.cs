namespace ScheduleExporter.Forms
{
    partial class frmScheduleExport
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
            this.c_btnClose = new System.Windows.Forms.Button();
            this.c_btnExport = new System.Windows.Forms.Button();
            this.c_btnPreview = new System.Windows.Forms.Button();
            this.c_btnRemoveAll = new System.Windows.Forms.Button();
            this.c_btnRemoveSelected = new System.Windows.Forms.Button();
            this.c_btnMoveSelected = new System.Windows.Forms.Button();
            this.c_btnMoveAll = new System.Windows.Forms.Button();
            this.c_lbScheduleHeaders = new System.Windows.Forms.ListBox();
            this.c_lbUserScheduleHeaders = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.c_cbSchedules = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.c_btnMoveDown = new System.Windows.Forms.Button();
            this.c_btnMoveUp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // c_btnClose
            // 
            this.c_btnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.c_btnClose.Location = new System.Drawing.Point(619, 475);
            this.c_btnClose.Name = "c_btnClose";
            this.c_btnClose.Size = new System.Drawing.Size(75, 23);
            this.c_btnClose.TabIndex = 2;
            this.c_btnClose.Text = "Close";
            this.c_btnClose.UseVisualStyleBackColor = true;
            this.c_btnClose.Click += new System.EventHandler(this.c_btnClose_Click);
            // 
            // c_btnExport
            // 
            this.c_btnExport.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.c_btnExport.Location = new System.Drawing.Point(538, 475);
            this.c_btnExport.Name = "c_btnExport";
            this.c_btnExport.Size = new System.Drawing.Size(75, 23);
            this.c_btnExport.TabIndex = 2;
            this.c_btnExport.Text = "Export";
            this.c_btnExport.UseVisualStyleBackColor = true;
            this.c_btnExport.Click += new System.EventHandler(this.c_btnExport_Click);
            // 
            // c_btnPreview
            // 
            this.c_btnPreview.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.c_btnPreview.Location = new System.Drawing.Point(457, 475);
            this.c_btnPreview.Name = "c_btnPreview";
            this.c_btnPreview.Size = new System.Drawing.Size(75, 23);
            this.c_btnPreview.TabIndex = 2;
            this.c_btnPreview.Text = "Preview";
            this.c_btnPreview.UseVisualStyleBackColor = true;
            this.c_btnPreview.Click += new System.EventHandler(this.c_btnPreview_Click);
            // 
            // c_btnRemoveAll
            // 
            this.c_btnRemoveAll.Location = new System.Drawing.Point(374, 171);
            this.c_btnRemoveAll.Name = "c_btnRemoveAll";
            this.c_btnRemoveAll.Size = new System.Drawing.Size(135, 23);
            this.c_btnRemoveAll.TabIndex = 10;
            this.c_btnRemoveAll.Text = "<< Remove all";
            this.c_btnRemoveAll.UseVisualStyleBackColor = true;
            this.c_btnRemoveAll.Click += new System.EventHandler(this.c_btnRemoveAll_Click);
            // 
            // c_btnRemoveSelected
            // 
            this.c_btnRemoveSelected.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.c_btnRemoveSelected.Location = new System.Drawing.Point(374, 142);
            this.c_btnRemoveSelected.Name = "c_btnRemoveSelected";
            this.c_btnRemoveSelected.Size = new System.Drawing.Size(135, 23);
            this.c_btnRemoveSelected.TabIndex = 11;
            this.c_btnRemoveSelected.Text = "<-- Remove";
            this.c_btnRemoveSelected.UseVisualStyleBackColor = true;
            this.c_btnRemoveSelected.Click += new System.EventHandler(this.c_btnRemoveSelected_Click);
            // 
            // c_btnMoveSelected
            // 
            this.c_btnMoveSelected.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.c_btnMoveSelected.Location = new System.Drawing.Point(374, 62);
            this.c_btnMoveSelected.Name = "c_btnMoveSelected";
            this.c_btnMoveSelected.Size = new System.Drawing.Size(135, 23);
            this.c_btnMoveSelected.TabIndex = 12;
            this.c_btnMoveSelected.Text = "Add -->";
            this.c_btnMoveSelected.UseVisualStyleBackColor = true;
            this.c_btnMoveSelected.Click += new System.EventHandler(this.c_btnMoveSelected_Click);
            // 
            // c_btnMoveAll
            // 
            this.c_btnMoveAll.Location = new System.Drawing.Point(374, 91);
            this.c_btnMoveAll.Name = "c_btnMoveAll";
            this.c_btnMoveAll.Size = new System.Drawing.Size(135, 23);
            this.c_btnMoveAll.TabIndex = 13;
            this.c_btnMoveAll.Text = "Add all >>";
            this.c_btnMoveAll.UseVisualStyleBackColor = true;
            this.c_btnMoveAll.Click += new System.EventHandler(this.c_btnMoveAll_Click);
            // 
            // c_lbScheduleHeaders
            // 
            this.c_lbScheduleHeaders.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_lbScheduleHeaders.FormattingEnabled = true;
            this.c_lbScheduleHeaders.Location = new System.Drawing.Point(5, 62);
            this.c_lbScheduleHeaders.Name = "c_lbScheduleHeaders";
            this.c_lbScheduleHeaders.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.c_lbScheduleHeaders.Size = new System.Drawing.Size(363, 407);
            this.c_lbScheduleHeaders.Sorted = true;
            this.c_lbScheduleHeaders.TabIndex = 15;
            // 
            // c_lbUserScheduleHeaders
            // 
            this.c_lbUserScheduleHeaders.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_lbUserScheduleHeaders.FormattingEnabled = true;
            this.c_lbUserScheduleHeaders.Location = new System.Drawing.Point(515, 62);
            this.c_lbUserScheduleHeaders.Name = "c_lbUserScheduleHeaders";
            this.c_lbUserScheduleHeaders.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.c_lbUserScheduleHeaders.Size = new System.Drawing.Size(179, 407);
            this.c_lbUserScheduleHeaders.TabIndex = 16;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label1.Location = new System.Drawing.Point(5, 46);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 13);
            this.label1.TabIndex = 17;
            this.label1.Text = "Available fields:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label2.Location = new System.Drawing.Point(512, 46);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(88, 13);
            this.label2.TabIndex = 17;
            this.label2.Text = "Scheduled fields:";
            // 
            // c_cbSchedules
            // 
            this.c_cbSchedules.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.c_cbSchedules.FormattingEnabled = true;
            this.c_cbSchedules.Location = new System.Drawing.Point(5, 19);
            this.c_cbSchedules.Name = "c_cbSchedules";
            this.c_cbSchedules.Size = new System.Drawing.Size(689, 21);
            this.c_cbSchedules.Sorted = true;
            this.c_cbSchedules.TabIndex = 18;
            this.c_cbSchedules.SelectedIndexChanged += new System.EventHandler(this.c_cbSchedules_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label3.Location = new System.Drawing.Point(5, 3);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(104, 13);
            this.label3.TabIndex = 17;
            this.label3.Text = "Available schedules:";
            // 
            // c_btnMoveDown
            // 
            this.c_btnMoveDown.Location = new System.Drawing.Point(374, 255);
            this.c_btnMoveDown.Name = "c_btnMoveDown";
            this.c_btnMoveDown.Size = new System.Drawing.Size(135, 23);
            this.c_btnMoveDown.TabIndex = 20;
            this.c_btnMoveDown.Text = "Move item down";
            this.c_btnMoveDown.UseVisualStyleBackColor = true;
            this.c_btnMoveDown.Click += new System.EventHandler(this.c_btnMoveDown_Click);
            // 
            // c_btnMoveUp
            // 
            this.c_btnMoveUp.Location = new System.Drawing.Point(374, 226);
            this.c_btnMoveUp.Name = "c_btnMoveUp";
            this.c_btnMoveUp.Size = new System.Drawing.Size(135, 23);
            this.c_btnMoveUp.TabIndex = 21;
            this.c_btnMoveUp.Text = "Move item up";
            this.c_btnMoveUp.UseVisualStyleBackColor = true;
            this.c_btnMoveUp.Click += new System.EventHandler(this.c_btnMoveUp_Click);
            // 
            // frmScheduleExport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(700, 503);
            this.Controls.Add(this.c_btnMoveDown);
            this.Controls.Add(this.c_btnMoveUp);
            this.Controls.Add(this.c_cbSchedules);
            this.Controls.Add(this.c_lbUserScheduleHeaders);
            this.Controls.Add(this.c_lbScheduleHeaders);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.c_btnRemoveAll);
            this.Controls.Add(this.c_btnRemoveSelected);
            this.Controls.Add(this.c_btnMoveSelected);
            this.Controls.Add(this.c_btnMoveAll);
            this.Controls.Add(this.c_btnClose);
            this.Controls.Add(this.c_btnPreview);
            this.Controls.Add(this.c_btnExport);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmScheduleExport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Schedule export";
            this.Load += new System.EventHandler(this.frmScheduleExport_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button c_btnClose;
        private System.Windows.Forms.Button c_btnExport;
        private System.Windows.Forms.Button c_btnPreview;
        private System.Windows.Forms.Button c_btnRemoveAll;
        private System.Windows.Forms.Button c_btnRemoveSelected;
        private System.Windows.Forms.Button c_btnMoveSelected;
        private System.Windows.Forms.Button c_btnMoveAll;
        private System.Windows.Forms.ListBox c_lbScheduleHeaders;
        private System.Windows.Forms.ListBox c_lbUserScheduleHeaders;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox c_cbSchedules;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button c_btnMoveDown;
        private System.Windows.Forms.Button c_btnMoveUp;
    }
}

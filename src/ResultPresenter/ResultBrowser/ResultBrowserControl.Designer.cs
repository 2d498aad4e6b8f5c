namespace DHI.ResultPresenter.ResultBrowser
{
    partial class ResultBrowserControl
    {
        /// <summary>
        /// Handles special treatment of the designer etc.
        /// when the control is disposed.
        /// </summary>
        /// <param name="disposing">True if the control is being disposed.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initialize the control.
        /// </summary>
        private void InitializeComponent()
        {
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.PropertyColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ValueColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MinimumColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MaximumColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.PropertyColumn,
            this.ValueColumn,
            this.MinimumColumn,
            this.MaximumColumn});
            this.dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView.Location = new System.Drawing.Point(0, 0);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.Size = new System.Drawing.Size(400, 403);
            this.dataGridView.TabIndex = 0;
            // 
            // PropertyColumn
            // 
            this.PropertyColumn.HeaderText = "Property";
            this.PropertyColumn.Name = "PropertyColumn";
            this.PropertyColumn.ReadOnly = true;
            this.PropertyColumn.Width = 71;
            // 
            // ValueColumn
            // 
            this.ValueColumn.HeaderText = "Value";
            this.ValueColumn.Name = "ValueColumn";
            this.ValueColumn.ReadOnly = true;
            this.ValueColumn.Width = 59;
            // 
            // MinimumColumn
            // 
            this.MinimumColumn.HeaderText = "Minimum";
            this.MinimumColumn.Name = "MinimumColumn";
            this.MinimumColumn.ReadOnly = true;
            this.MinimumColumn.Width = 73;
            // 
            // MaximumColumn
            // 
            this.MaximumColumn.HeaderText = "Maximum";
            this.MaximumColumn.Name = "MaximumColumn";
            this.MaximumColumn.ReadOnly = true;
            this.MaximumColumn.Width = 76;
            // 
            // ResultBrowserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridView);
            this.Name = "ResultBrowserControl";
            this.Size = new System.Drawing.Size(400, 403);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Required designer variable, holding references to all components in the control.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public System.Windows.Forms.DataGridView dataGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn PropertyColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ValueColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn MinimumColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn MaximumColumn;
    }
}

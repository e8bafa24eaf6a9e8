namespace ApertureCommands
{
    partial class ErrorListControl
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ListView m_listViewErrors;
        private System.Windows.Forms.ColumnHeader m_columnIcon;
        private System.Windows.Forms.ColumnHeader m_columnNumber;
        private System.Windows.Forms.ColumnHeader m_columnLine;
        private System.Windows.Forms.ColumnHeader m_columnColumn;
        private System.Windows.Forms.ColumnHeader m_columnDescription;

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
            this.m_listViewErrors = new System.Windows.Forms.ListView();
            this.m_columnIcon = new System.Windows.Forms.ColumnHeader();
            this.m_columnNumber = new System.Windows.Forms.ColumnHeader();
            this.m_columnLine = new System.Windows.Forms.ColumnHeader();
            this.m_columnColumn = new System.Windows.Forms.ColumnHeader();
            this.m_columnDescription = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // m_listViewErrors
            // 
            this.m_listViewErrors.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_columnIcon,
            this.m_columnNumber,
            this.m_columnLine,
            this.m_columnColumn,
            this.m_columnDescription});
            this.m_listViewErrors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_listViewErrors.FullRowSelect = true;
            this.m_listViewErrors.GridLines = true;
            this.m_listViewErrors.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.m_listViewErrors.HideSelection = false;
            this.m_listViewErrors.Location = new System.Drawing.Point(0, 0);
            this.m_listViewErrors.MultiSelect = false;
            this.m_listViewErrors.Name = "m_listViewErrors";
            this.m_listViewErrors.Size = new System.Drawing.Size(543, 150);
            this.m_listViewErrors.TabIndex = 0;
            this.m_listViewErrors.UseCompatibleStateImageBehavior = false;
            this.m_listViewErrors.View = System.Windows.Forms.View.Details;
            this.m_listViewErrors.SelectedIndexChanged += new System.EventHandler(this.OnListViewErrors_SelectedIndexChanged);
            this.m_listViewErrors.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.OnListViewErrors_ColumnWidthChanging);
            // 
            // m_columnIcon
            // 
            this.m_columnIcon.Text = "";
            this.m_columnIcon.Width = 25;
            // 
            // m_columnNumber
            // 
            this.m_columnNumber.Text = "#";
            this.m_columnNumber.Width = 35;
            // 
            // m_columnLine
            // 
            this.m_columnLine.Text = "Line";
            this.m_columnLine.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_columnLine.Width = 40;
            // 
            // m_columnColumn
            // 
            this.m_columnColumn.Text = "Column";
            this.m_columnColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_columnColumn.Width = 50;
            // 
            // m_columnDescription
            // 
            this.m_columnDescription.Text = "Description";
            this.m_columnDescription.Width = 102;
            // 
            // ErrorListControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.m_listViewErrors);
            this.Name = "ErrorDescriptionControl";
            this.Size = new System.Drawing.Size(543, 150);
            this.Resize += new System.EventHandler(this.OnErrorsListControl_Resize);
            this.Enter += new System.EventHandler(this.OnListViewErrors_SelectedIndexChanged);
            this.ResumeLayout(false);
        }
    }
}

using System.Windows.Forms;
using System.ComponentModel;
using Priteza.Framework.Skin;

namespace Priteza.Framework.Skin.Controls
{
	/// <summary>
	/// Summary description for GroupSeparator.
	/// </summary>
	public partial class GroupSeparator : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_labelText = new System.Windows.Forms.Label();
			this.m_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.m_panelLine = new GroupSeparator.PanelLine();
			this.m_tableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_labelText
			// 
			this.m_labelText.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.m_labelText.AutoEllipsis = true;
			this.m_labelText.AutoSize = true;
			this.m_labelText.BackColor = System.Drawing.Color.Transparent;
			this.m_labelText.ForeColor = System.Drawing.Color.Black;
			this.m_labelText.Location = new System.Drawing.Point(10, 3);
			this.m_labelText.Margin = new System.Windows.Forms.Padding(10, 0, 3, 0);
			this.m_labelText.Name = "m_labelText";
			this.m_labelText.Size = new System.Drawing.Size(0, 13);
			this.m_labelText.TabIndex = 0;
			// 
			// m_tableLayoutPanel
			// 
			this.m_tableLayoutPanel.BackColor = System.Drawing.Color.Transparent;
			this.m_tableLayoutPanel.ColumnCount = 2;
			this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.m_tableLayoutPanel.Controls.Add(this.m_labelText, 0, 0);
			this.m_tableLayoutPanel.Controls.Add(this.m_panelLine, 1, 0);
			this.m_tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this.m_tableLayoutPanel.Name = "m_tableLayoutPanel";
			this.m_tableLayoutPanel.RowCount = 1;
			this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.m_tableLayoutPanel.Size = new System.Drawing.Size(150, 20);
			this.m_tableLayoutPanel.TabIndex = 1;
			// 
			// m_panelLine
			// 
			this.m_panelLine.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_panelLine.Location = new System.Drawing.Point(13, 0);
			this.m_panelLine.Margin = new System.Windows.Forms.Padding(0);
			this.m_panelLine.Name = "m_panelLine";
			this.m_panelLine.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.m_panelLine.Size = new System.Drawing.Size(137, 20);
			this.m_panelLine.TabIndex = 1;
			// 
			// GroupSeparator
			// 
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.m_tableLayoutPanel);
			this.Name = "GroupSeparator";
			this.Size = new System.Drawing.Size(150, 20);
			this.m_tableLayoutPanel.ResumeLayout(false);
			this.m_tableLayoutPanel.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		private System.Windows.Forms.Label m_labelText;
		private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanel;
		private PanelLine m_panelLine;
	}
}

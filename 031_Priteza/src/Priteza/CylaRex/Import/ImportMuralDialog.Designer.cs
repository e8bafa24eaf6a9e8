using System.Windows.Forms;

namespace Priteza.CylaRex.Import
{
    public partial class ImportMuralDialog
    {

        private System.ComponentModel.IContainer components;


        private Panel m_panelView;
        private MuralView m_view;


        protected override void Dispose(bool disposing)
        {
            if ((disposing && this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_panelView = new System.Windows.Forms.Panel();
            this.SuspendLayout();

            this.m_panelView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelView.Location = new System.Drawing.Point(0, 0);
            this.m_panelView.Name = "m_panelView";
            this.m_panelView.Size = new System.Drawing.Size(596, 327);
            this.m_panelView.TabIndex = 6;


            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(596, 411);
            this.Controls.Add(this.m_panelView);
            this.Name = "ImportMuralDialog";
            this.Text = "ImportMuralDialog";
            this.Controls.SetChildIndex(this.m_panelView, 0);
            this.ResumeLayout(false);

        }
    }
}

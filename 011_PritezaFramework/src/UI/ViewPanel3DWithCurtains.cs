using System.Drawing;
using System.Windows.Forms;

namespace Priteza.Framework.UI
{
    /// <summary>
    /// ViewPanel contains inner ViewPanel with buttons placed along all margins of the main view panel
    /// </summary>
    public class ViewPanel3DWithCurtains : ViewPanel
    {
        /// <summary>
        /// The inner panel is the centre cell of a 3x3 table; the outer cells are the curtains
        /// around it.
        /// </summary>
        private readonly ViewPanel panelWith3DEngine = new ViewPanel();
        private readonly TableLayoutPanel parentTableLayout = new TableLayoutPanel();

        public ViewPanel3DWithCurtains()
        {
            panelWith3DEngine.Dock = DockStyle.Fill;
            panelWith3DEngine.Location = new System.Drawing.Point(3, 53);
            panelWith3DEngine.Name = "Main3dViewPanel";            
            panelWith3DEngine.Size = new System.Drawing.Size(452, 215);
            panelWith3DEngine.TabIndex = 0;
            panelWith3DEngine.BackColor = Color.White;
            panelWith3DEngine.Margin = new Padding(0);
            panelWith3DEngine.Padding = new Padding(0);
            //
            // parentTableLayout
            //
            parentTableLayout.ColumnCount = 3;
            // Columns 0 and 2 are fixed-width curtains and column 1 takes all the remaining width,
            // so the 3D view shrinks as curtains grow. Each curtain starts at 200 px.
            parentTableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 200F));
            parentTableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            parentTableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 200F));
            parentTableLayout.Location = new System.Drawing.Point(12, 12);
            parentTableLayout.Name = "ParentTableLayout";
            // Cell (column 1, row 1) is the centre; the curtain setters below rely on the index 0
            // and 2 styles being the margins around it.
            parentTableLayout.Controls.Add(panelWith3DEngine, 1, 1);
            parentTableLayout.Margin = new Padding(0);
            parentTableLayout.Padding = new Padding(0);
            parentTableLayout.RowCount = 3;
            // Rows mirror the columns: fixed top and bottom, percent middle.
            parentTableLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 200F));
            parentTableLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            parentTableLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 200F));
            parentTableLayout.Size = new System.Drawing.Size(458, 321);
            parentTableLayout.TabIndex = 0;
            parentTableLayout.Dock = DockStyle.Fill;
            // ViewPanel3DWithCurtains
            //
            Controls.Add(parentTableLayout);            

            // Current state is forwarded to the inner panel so that it follows the outer one.
            SetCurrent += new System.EventHandler(this.OnSetCurrent);
            ResetCurrent += new System.EventHandler(this.OnResetCurrent);
            // The table fills the whole control and so receives clicks on the empty curtain area;
            // forwarding them raises this panel's own MouseUp.
            parentTableLayout.MouseUp += OnParentPanelMouseUp;
        }

        private void OnParentPanelMouseUp(object sender, MouseEventArgs e)
        {
            OnMouseUp(e);
        }

        /// <summary>
        /// Gets inner view control (that is inner control of inner ViewPanel)
        /// </summary>
        /// <returns>Inner view control</returns>
        public override Control GetInnerView()
        {
            // Since we only add one control to the inner ViewPanel we know that the inner view control is this single control (if exists)
            return panelWith3DEngine.Controls.Count > 0 ? panelWith3DEngine.Controls[0] : null;
        }

        /// <summary>
        /// Gets inner ViewPanel control. Inner view control is added to this control.
        /// </summary>
        /// <returns>Inner ViewPanel control</returns>
        public Control GetInner3DPanel()
        {
            return panelWith3DEngine;
        }

        /// <summary>
        /// Sets height of the top curtain.
        /// </summary>
        public int TopCurtainHeight
        {
            // Replaces the style object instead of editing it; index 0 must stay the top row. The
            // value is in pixels, and 0 hides the curtain.
            set { parentTableLayout.RowStyles[0] = new RowStyle(System.Windows.Forms.SizeType.Absolute, value); }
        }
        
        /// <summary>
        /// Sets height of the bottom curtain.
        /// </summary>
        public int BottomCurtainHeight
        {
            // Index 2 is the bottom row.
            set { parentTableLayout.RowStyles[2] = new RowStyle(System.Windows.Forms.SizeType.Absolute, value); }
        }

        /// <summary>
        /// Sets width of the left curtain.
        /// </summary>
        public int LeftCurtainWidth
        {
            // Index 0 is the left column.
            set { parentTableLayout.ColumnStyles[0] = new ColumnStyle(System.Windows.Forms.SizeType.Absolute, value); }
        }

        /// <summary>
        /// Sets width of the right curtain.
        /// </summary>
        public int RightCurtainWidth
        {
            // Index 2 is the right column.
            set { parentTableLayout.ColumnStyles[2] = new ColumnStyle(System.Windows.Forms.SizeType.Absolute, value); }
        }

        private void OnResetCurrent(object sender, System.EventArgs e)
        {
            panelWith3DEngine.IsCurrent = false;
        }

        private void OnSetCurrent(object sender, System.EventArgs e)
        {
            panelWith3DEngine.IsCurrent = true;
        }
    }
}

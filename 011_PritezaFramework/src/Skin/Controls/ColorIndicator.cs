/*
 * Shows a color swatch that opens a color dialog when clicked and reports changes through
 * ColorChanged. The dialog starts from the current color and the user's custom colors and pushes
 * each live selection into Color. On OK it keeps the selection and saves the custom colors; on
 * cancel it restores the color held before it opened. Transparent is turned into white on every
 * dialog path. A hidden eyedropper docked on the right is shown by ShowColorPicker and copies its
 * color in on mouse up.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls
{
    public class ColorIndicator : System.Windows.Forms.UserControl
	{
        private Container components;
        private ColorPickerHelpers.ColorPicker m_eyedropColorPicker;
        private ToolTip toolTip;
        private Color m_color = Color.Blue;

		#region Constructors

		public ColorIndicator()
		{
			InitializeComponent();
		}

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Cursor = Cursors.Hand;
        }

        #endregion //Constructors
        #region Public Methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}


		#endregion //Public Methods

		#region Private Methods

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new Container();
            this.m_eyedropColorPicker = new ColorPickerHelpers.ColorPicker();
            toolTip = new ToolTip(this.components);
			this.SuspendLayout();
			// 
			// m_eyedropColorPicker
			// 
            this.m_eyedropColorPicker.BackColor = System.Drawing.SystemColors.Control;
            this.m_eyedropColorPicker.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_eyedropColorPicker.Location = new System.Drawing.Point(80, 0);
            this.m_eyedropColorPicker.Name = "m_eyedropColorPicker";
            this.m_eyedropColorPicker.SelectedColor = System.Drawing.Color.Empty;
            this.m_eyedropColorPicker.Size = new System.Drawing.Size(20, 20);
            this.m_eyedropColorPicker.TabIndex = 2;
            this.m_eyedropColorPicker.Visible = false;
            this.m_eyedropColorPicker.TabStop = false;
            toolTip.SetToolTip(this.m_eyedropColorPicker, "Color Selector. Click and Drag to pick a color from the screen");
            this.m_eyedropColorPicker.Zoom = 1;
            this.m_eyedropColorPicker.MouseUp += new MouseEventHandler(this.PickColorDropColorPicker_MouseUp);
			// 
			// ColorPickerCtrl
			// 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.m_eyedropColorPicker);
			this.Name = "ColorPickerCtrl";
			this.Size = new System.Drawing.Size(100, 20);
			this.ResumeLayout(false);
		}

		#endregion
        private void PickColorDropColorPicker_MouseUp(object sender, EventArgs e)
		{
            // Fires on mouse up over the eyedropper, so a drag that ends there passes its
            // SelectedColor through the Color setter.
            Color = m_eyedropColorPicker.SelectedColor;
		}

        public Color Color
        {
            get
            {
                return m_color;
            }
            set
            {
                // Equal values return early, so ColorChanged fires only on a real change; setting
                // Blue on a new control does nothing.
                if (m_color == value)
                    return;
                m_color = value;
                m_eyedropColorPicker.RecalcSnapshotSize();
                m_eyedropColorPicker.Invalidate();
                Invalidate();

                if (ColorChanged != null)
                    ColorChanged(this, EventArgs.Empty);
            }
        }

        public void ShowColorPicker()
        {
            if (!m_eyedropColorPicker.Visible)
                m_eyedropColorPicker.Visible = true; 
        }

        public event EventHandler ColorChanged;



        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle clientRect = ClientRectangle;

            // Fills the whole client area with the color, then draws a one-pixel outline using
            // Right - 1 and Bottom - 1, so the right and bottom lines fall inside the area.
            Brush brush = new SolidBrush(Color);
            e.Graphics.FillRectangle(brush, clientRect);
            brush.Dispose();
            Pen darkgrayPen = new Pen(ColorSchema.ControlBackColor);
            Pen whitePen = new Pen(ColorSchema.ControlBackColor);

			
            Point p0 = new Point(clientRect.Left, clientRect.Top);
            Point p1 = new Point(clientRect.Right - 1, clientRect.Top);
            Point p2 = new Point(clientRect.Right - 1, clientRect.Bottom - 1);
            Point p3 = new Point(clientRect.Left, clientRect.Bottom - 1);

            e.Graphics.DrawLine(darkgrayPen, p0, p1);
            e.Graphics.DrawLine(whitePen, p1, p2);
            e.Graphics.DrawLine(whitePen, p2, p3);
            e.Graphics.DrawLine(darkgrayPen, p3, p0);

            darkgrayPen.Dispose();
            whitePen.Dispose();
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            using (ColorPickerDialog.ColorPickerDlg dlg = new ColorPickerDialog.ColorPickerDlg())
            {
                dlg.SelectedColor = Color;
                // Saved because dlg_SelectedColorChanged rewrites Color while the dialog is open,
                // so cancel has to put the old color back.
                Color oldColor = Color;

                // Custom colors are read and written only when both the settings and the current
                // user settings exist.
                if (Get.PritezaSettings != null && Get.PritezaSettings.CurrentUserSettings!=null)
                    dlg.CustomColors = Get.PritezaSettings.CurrentUserSettings.CustomColors;

                dlg.SelectedColorChanged += dlg_SelectedColorChanged;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    Color = dlg.SelectedColor == Color.Transparent ? Color.White : dlg.SelectedColor;
                    if (Get.PritezaSettings != null && Get.PritezaSettings.CurrentUserSettings != null)
                        Get.PritezaSettings.CurrentUserSettings.CustomColors = dlg.CustomColors;
                }
                else
                    Color = oldColor == Color.Transparent ? Color.White : oldColor;
            }
        }

        private void dlg_SelectedColorChanged(object sender, Color e)
        {
            Color = e == Color.Transparent ? Color.White : e;
        }

        /// <summary>
        /// Runs the same dialog flow as a user click.
        /// </summary>
        public void PerformClick()
        {
            OnClick(EventArgs.Empty);
        }

		#endregion //Private Methods
	}
}

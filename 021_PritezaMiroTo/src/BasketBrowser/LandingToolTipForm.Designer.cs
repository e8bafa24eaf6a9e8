namespace Priteza.MiroTo.BasketBrowser {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.ComponentModel;
    using Priteza.Framework.Util;
    using Priteza.Framework.Skin.Controls;

    /// <summary>
    /// Summary description for LandingToolTip.
    /// </summary>
    public class LandingToolTipForm : System.Windows.Forms.Form {
        private System.ComponentModel.IContainer components = null;
        private AdvancedPictureBox m_pictureBox;

        public LandingToolTipForm() {
            InitializeComponent();
        }

        public void SetImage( Image image, Point newLocation, Int32 height ) {
            Size imageSize = image.Size;
            if (imageSize.Width > DpiCompensateHelper.CompensateDpi(1000))
            {
                Double factor = ((Double)imageSize.Width) / DpiCompensateHelper.CompensateDpi(1000);
                imageSize = new Size(DpiCompensateHelper.CompensateDpi(1000), (Int32)(((Double)imageSize.Height)/factor));
            }
            if (imageSize.Height > height - DpiCompensateHelper.CompensateDpi(100))
            {
                Double factor = ((Double)imageSize.Height) / (height - DpiCompensateHelper.CompensateDpi(100));
                imageSize = new Size((Int32)(((Double)imageSize.Width)/factor), height - DpiCompensateHelper.CompensateDpi(100));
            }
            Size = imageSize;
            Int32 newLocationY = newLocation.Y;
            Point mousePosition = MousePosition;
            newLocation = new Point(newLocation.X + DpiCompensateHelper.CompensateDpi(5), mousePosition.Y - imageSize.Height/2);
            if(newLocation.Y < newLocationY + DpiCompensateHelper.CompensateDpi(50))
            {
                newLocation = new Point(newLocation.X, newLocationY + DpiCompensateHelper.CompensateDpi(50));
            }
            if(newLocation.Y > newLocationY + height - imageSize.Height - DpiCompensateHelper.CompensateDpi(50))
            {
                newLocation = new Point(newLocation.X, newLocationY + height - imageSize.Height - DpiCompensateHelper.CompensateDpi(50));
            }
            Location = newLocation;
            BringToFront();
            m_pictureBox.Image = image;
        }

        /// <summary>
        ///    Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if( disposing ) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.m_pictureBox = new AdvancedPictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // m_pictureBox
            // 
            this.m_pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_pictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_pictureBox.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_pictureBox.Dock = DockStyle.Fill;
            this.m_pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            this.m_pictureBox.IsMouseEnter = false;
            this.m_pictureBox.Location = new System.Drawing.Point(0, 0);
            this.m_pictureBox.Name = "m_pictureBox";
            this.m_pictureBox.ShowDialogIndicator = false;
            this.m_pictureBox.ShowSettingsIndicator = false;
            this.m_pictureBox.Size = new System.Drawing.Size(651, 450);
            this.m_pictureBox.Style = AdvancedPictureBoxStyle.Relief;
            this.m_pictureBox.TabIndex = 0;
            this.m_pictureBox.TabStop = false;
            // 
            // LandingToolTipForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(651, 450);
            this.Controls.Add(this.m_pictureBox);
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LandingToolTipForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).EndInit();
            this.ResumeLayout(false);
        }
		#endregion
    }
}

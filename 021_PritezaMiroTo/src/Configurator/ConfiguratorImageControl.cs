/*
 * Shows one large preview image above a row of four thumbnails, with a full-size message label
 * added first so that it sits in front of the pictures when visible. SetImages asks
 * PreviewGenerator for image and viewpoint pairs sized to the main box and the thumbnails, fills
 * the thumbnails and then goes through the click handler so the main box mirrors the selected
 * thumbnail. The selected thumbnail is kept in m_selectedPictureBox, and the paint handler reads
 * it to draw a border around that thumbnail alone. OnSizeChanged recomputes the whole layout from
 * the control's size.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;

namespace Priteza.MiroTo.Configurator
{
    public class ConfiguratorImageControl : UserControl
    {
        #region Fields

        /// <summary>
        /// Currently selected thumbnail; null until the first SetImages call, and kept across later
        /// calls so a refresh preserves the user's choice.
        /// </summary>
        private PictureBox m_selectedPictureBox;

        private System.ComponentModel.IContainer components = null;
        private AdvancedPictureBox m_mainPictureBox;
        private AdvancedPictureBox m_pictureBox1;
        private AdvancedPictureBox m_pictureBox2;
        private AdvancedPictureBox m_pictureBox3;
        private AdvancedPictureBox m_pictureBox4;
        private AdvancedLabel m_label;

        #endregion

        #region Constructor

        public ConfiguratorImageControl()
        {
            InitializeComponent();

            m_label.Font = Priteza.Framework.Get.SkinManager.GetDefaultFont(14, FontStyle.Regular);
        }

        #endregion
        
        #region UserControl methods

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // Margins scaled for DPI: m is the side and gap margin, mTop the space above the main
            // image, spacePictureBox the height reserved below it for the thumbnail row.
            int m = DpiCompensateHelper.CompensateDpi(20);
            int mTop = DpiCompensateHelper.CompensateDpi(40);
            int spacePictureBox = DpiCompensateHelper.CompensateDpi(100);

            //--------------------------------
            //  Main image:
            //--------------------------------
            m_mainPictureBox.Size = new Size( Width - m*2, Height - spacePictureBox - mTop );
            // The thumbnail row starts one margin below the main image's bottom edge.
            m_mainPictureBox.Location = new Point( m, mTop );

            //--------------------------------
            //  Smaller images:
            //--------------------------------
            int y = m_mainPictureBox.Location.Y + m_mainPictureBox.Height + m;
            // Centres four thumbnail widths, each with a 10-unit gap, in the control; with Width
            // 975, 120-wide thumbnails and a gap of 10, x = (975 - 4*130) / 2 = 227.
            int x = (Width - (m_pictureBox1.Width + DpiCompensateHelper.CompensateDpi(10)) * 4) / 2;

            m_pictureBox1.Location = new Point( x, y );
            // Each thumbnail is shifted right by one more thumbnail width plus one more gap;
            // thumbnail sizes are never changed here, so all four keep their designer size.
            m_pictureBox2.Location = new Point( x + m_pictureBox1.Width + DpiCompensateHelper.CompensateDpi(10), y );
            m_pictureBox3.Location = new Point( x + 2*m_pictureBox1.Width + DpiCompensateHelper.CompensateDpi(20), y );
            m_pictureBox4.Location = new Point( x + 3*m_pictureBox1.Width + DpiCompensateHelper.CompensateDpi(30), y );
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }
        #endregion

        #region Public properties

        /// <summary>
        /// gets main image rect size
        /// </summary>
        public Size MainImageSize
        {
            get
            {
                return m_mainPictureBox.Size;
            }
        }

        public Size EdditionalImageSize
        {
            get
            {
                return m_pictureBox1.Size;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// sets images
        /// </summary>
        public void SetImages()
        {
            m_label.Visible = false;
            // The code indexes entries 0 to 3, so the generator must return at least four pairs;
            // each Value (a Viewpoint) is kept in the thumbnail's Tag.
            List<KeyValuePair<Image, Viewpoint>> viewpoints = PreviewGenerator.GetBigImageControlPreviews(MainImageSize, EdditionalImageSize);

            m_mainPictureBox.Image = viewpoints[0].Key;
            // The first preview fills both the main box and the first thumbnail.
            m_pictureBox1.Image = viewpoints[0].Key;
            m_pictureBox1.Tag = viewpoints[0].Value;

            // Only the first call picks a default; later calls keep the thumbnail chosen earlier.
            if (m_selectedPictureBox == null)
                m_selectedPictureBox = m_pictureBox1;

            m_pictureBox2.Image = viewpoints[1].Key;
            m_pictureBox2.Tag = viewpoints[1].Value;

            m_pictureBox3.Image = viewpoints[2].Key;
            m_pictureBox3.Tag = viewpoints[2].Value;

            m_pictureBox4.Image = viewpoints[3].Key;
            m_pictureBox4.Tag = viewpoints[3].Value;
            
            // Reuses the click handler, which ignores its EventArgs, so the main box takes the
            // selected thumbnail's new image and the borders are repainted.
            PictureBox_Clicked(m_selectedPictureBox, null);
        }

        /// <summary>
        /// Passing false shows the message label, which covers the pictures; passing true leaves it
        /// unchanged, and only SetImages hides it again.
        /// </summary>
        internal void SetVisibleLabel ( bool visibile )
        {
            if (!visibile)
                m_label.Visible = true;
        }
        #endregion

        #region Event handlers

        /// <summary>
        /// Wired to the Click event of the four thumbnails only, not the main box.
        /// </summary>
        private void PictureBox_Clicked ( object sender, EventArgs e )
        {
            using(new WaitCursor() )
            {
                PictureBox pb = sender as PictureBox;

                if (pb == null)
                    return;

                m_selectedPictureBox = pb;
					
                // All four thumbnails are invalidated so that the previously selected one repaints
                // without its border and the new one repaints with it.
                m_pictureBox1.Invalidate();
                m_pictureBox2.Invalidate();
                m_pictureBox3.Invalidate();
                m_pictureBox4.Invalidate();
                
                m_mainPictureBox.Image = pb.Image;
            }
        }

        private void PictureBox_Paint ( object sender, PaintEventArgs e )
        {
            PictureBox pictureBox = sender as PictureBox;

            if (pictureBox == null)
                return;

            // Only the selected thumbnail gets a border; the others keep their default painting.
            if (pictureBox != m_selectedPictureBox)
                return;

            ControlPaint.DrawBorder(e.Graphics, pictureBox.ClientRectangle, Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.ActiveColor, ButtonBorderStyle.Solid );
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Positions and sizes set here are only starting values: OnSizeChanged replaces the
        /// locations and the main size, while the 120x70 thumbnail size stays and is what
        /// EdditionalImageSize returns.
        /// </summary>
        private void InitializeComponent()
        {
            m_mainPictureBox = new AdvancedPictureBox();
            m_pictureBox1 = new AdvancedPictureBox();
            m_pictureBox2 = new AdvancedPictureBox();
            m_pictureBox3 = new AdvancedPictureBox();
            m_pictureBox4 = new AdvancedPictureBox();
            m_label = new AdvancedLabel();
            ((System.ComponentModel.ISupportInitialize)m_mainPictureBox).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_pictureBox1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_pictureBox2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_pictureBox3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_pictureBox4).BeginInit();
            SuspendLayout();
            // 
            // m_mainPictureBox
            // 
            m_mainPictureBox.Cursor = Cursors.Hand;
            m_mainPictureBox.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_mainPictureBox.IsMouseEnter = false;
            m_mainPictureBox.Location = new Point(20, 40);
            m_mainPictureBox.Name = "m_mainPictureBox";
            m_mainPictureBox.ShowDialogIndicator = false;
            m_mainPictureBox.ShowSettingsIndicator = false;
            m_mainPictureBox.Size = new Size(935, 569);
            m_mainPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            m_mainPictureBox.Style = AdvancedPictureBoxStyle.Simple;
            m_mainPictureBox.TabIndex = 0;
            m_mainPictureBox.TabStop = false;
            // 
            // m_pictureBox1
            // 
            m_pictureBox1.Cursor = Cursors.Hand;
            m_pictureBox1.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_pictureBox1.IsMouseEnter = false;
            m_pictureBox1.Location = new Point(292, 629);
            m_pictureBox1.Name = "m_pictureBox1";
            m_pictureBox1.ShowDialogIndicator = false;
            m_pictureBox1.ShowSettingsIndicator = false;
            m_pictureBox1.Size = new Size(120, 70);
            m_pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            m_pictureBox1.Style = AdvancedPictureBoxStyle.Simple;
            m_pictureBox1.TabIndex = 1;
            m_pictureBox1.TabStop = false;
            m_pictureBox1.Click += new EventHandler(PictureBox_Clicked);
            m_pictureBox1.Paint += new PaintEventHandler(PictureBox_Paint);
            // 
            // m_pictureBox2
            // 
            m_pictureBox2.Cursor = Cursors.Hand;
            m_pictureBox2.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_pictureBox2.IsMouseEnter = false;
            m_pictureBox2.Location = new Point(427, 629);
            m_pictureBox2.Name = "m_pictureBox2";
            m_pictureBox2.ShowDialogIndicator = false;
            m_pictureBox2.ShowSettingsIndicator = false;
            m_pictureBox2.Size = new Size(120, 70);
            m_pictureBox2.SizeMode = PictureBoxSizeMode.Zoom;
            m_pictureBox2.Style = AdvancedPictureBoxStyle.Simple;
            m_pictureBox2.TabIndex = 2;
            m_pictureBox2.TabStop = false;
            m_pictureBox2.Click += new EventHandler(PictureBox_Clicked);
            m_pictureBox2.Paint += new PaintEventHandler(PictureBox_Paint);
            // 
            // m_pictureBox3
            // 
            m_pictureBox3.Cursor = Cursors.Hand;
            m_pictureBox3.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_pictureBox3.IsMouseEnter = false;
            m_pictureBox3.Location = new Point(562, 629);
            m_pictureBox3.Name = "m_pictureBox3";
            m_pictureBox3.ShowDialogIndicator = false;
            m_pictureBox3.ShowSettingsIndicator = false;
            m_pictureBox3.Size = new Size(120, 70);
            m_pictureBox3.SizeMode = PictureBoxSizeMode.Zoom;
            m_pictureBox3.Style = AdvancedPictureBoxStyle.Simple;
            m_pictureBox3.TabIndex = 3;
            m_pictureBox3.TabStop = false;
            m_pictureBox3.Click += new EventHandler(PictureBox_Clicked);
            m_pictureBox3.Paint += new PaintEventHandler(PictureBox_Paint);
            // 
            // m_pictureBox4
            // 
            m_pictureBox4.Cursor = Cursors.Hand;
            m_pictureBox4.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_pictureBox4.IsMouseEnter = false;
            m_pictureBox4.Location = new Point(697, 629);
            m_pictureBox4.Name = "m_pictureBox4";
            m_pictureBox4.ShowDialogIndicator = false;
            m_pictureBox4.ShowSettingsIndicator = false;
            m_pictureBox4.Size = new Size(120, 70);
            m_pictureBox4.SizeMode = PictureBoxSizeMode.Zoom;
            m_pictureBox4.Style = AdvancedPictureBoxStyle.Simple;
            m_pictureBox4.TabIndex = 4;
            m_pictureBox4.TabStop = false;
            m_pictureBox4.Click += new EventHandler(PictureBox_Clicked);
            m_pictureBox4.Paint += new PaintEventHandler(PictureBox_Paint);
            // 
            // m_label
            // 
            m_label.Dock = DockStyle.Fill;
            m_label.Location = new Point(0, 0);
            m_label.Name = "m_apllyFirstLabel";
            m_label.Size = new Size(975, 708);
            m_label.TabIndex = 5;
            m_label.Visible = false;
            m_label.Text = "Please, apply changes first";
            m_label.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // ConfiguratorImageControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(m_label);
            Controls.Add(m_pictureBox4);
            Controls.Add(m_pictureBox3);
            Controls.Add(m_pictureBox2);
            Controls.Add(m_pictureBox1);
            Controls.Add(m_mainPictureBox);
            Name = "ConfiguratorImageControl";
            Size = new Size(975, 708);
            ((System.ComponentModel.ISupportInitialize)m_mainPictureBox).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_pictureBox1).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_pictureBox2).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_pictureBox3).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_pictureBox4).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}

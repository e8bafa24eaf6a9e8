/*
 * Shows pictures from a list of file paths one at a time on a borderless maximized form, with a
 * name bar and optional navigation and timed-playback controls. A caller passes the list to Init,
 * then shows the form. Becoming visible calls Show, which loads the picture at m_index, and the
 * arrow buttons, mouse wheel and keys move m_index with wrap-around and call Show again. Space
 * toggles a playback loop that keeps pumping messages and advances every few seconds until
 * m_playback is cleared. Each shown picture is also passed to the LivingWall operations through
 * OperationManager when they exist, and closing calls that add-on's toolbar-mode operation.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using static Priteza.Framework.Get;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Framework.AddOn;
using Priteza.Framework.Diagnostics;

namespace Priteza.Framework.Forms
{
	public class PictureSlideShowForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// Paths of the pictures in display order; Init replaces the reference with the caller's
        /// list.
        /// </summary>
        private ArrayList m_pictureNames = new ArrayList();
		private string m_currentPictureName = "";
		private System.Windows.Forms.PictureBox m_pictureBoxCurrentPicture;
		/// <summary>
		/// Position in m_pictureNames; -1 or any value past the end makes Show display a blank
		/// bitmap.
		/// </summary>
		private int m_index = 0;
		private System.Windows.Forms.Panel m_panel1;
		private System.Windows.Forms.Label m_labelPictureName;
		private System.Windows.Forms.Panel m_panel2;
		private System.Windows.Forms.PictureBox m_pictureBoxNext;
		private System.Windows.Forms.PictureBox m_pictureBoxPrevious;
		private System.Windows.Forms.PictureBox m_pictureBoxUp;
		private System.Windows.Forms.PictureBox m_pictureBoxDown;
		private System.Windows.Forms.Label m_labelInterval;
		private System.Windows.Forms.PictureBox m_pictureBoxCircle;
		private System.Windows.Forms.PictureBox m_pictureBoxPlayback;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Playback delay in seconds, kept between 1 and 9 by the Up and Down handlers.
		/// </summary>
		private int m_interval = 1;
		private bool m_playback = false;
		/// <summary>
		/// Step added to m_index on each playback tick; at 1, playback moves forward through the
		/// list.
		/// </summary>
		private int m_forward = 1;

        private const uint IDADDON_PICTURE_BROWSER = 10000012;

		public PictureSlideShowForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            
            //
            // Enable Doublebuffered drawing this avoids flicker at all
            //
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
		}

        /// <summary>
        /// Called when the form is loaded.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            this.Icon = Priteza.Framework.Get.SkinManager.GetIconById("MainApp.ico", Priteza.Framework.SysIcon.SmallIcon);
        }
		
        /// <summary>
        /// Gets the currently shown Picture Name
        /// </summary>
		public string CurrentPictureName
		{
			get
			{
				return m_currentPictureName;
			}
		}

		/// <summary>
		/// currentPictureName must be non-null since its Length is read. A name missing from the
		/// list gives IndexOf -1, so Show then displays the blank bitmap.
		/// </summary>
		public void Init(ArrayList pictureNames, string currentPictureName)
		{
            if (m_pictureBoxCurrentPicture == null)
            {
                m_pictureBoxCurrentPicture = new System.Windows.Forms.PictureBox();
                // 
                // m_pictureBoxCurrentPicture
                // 
                this.m_pictureBoxCurrentPicture.BackColor = System.Drawing.SystemColors.ControlText;
                this.m_pictureBoxCurrentPicture.Dock = System.Windows.Forms.DockStyle.Fill;
                this.m_pictureBoxCurrentPicture.Location = new System.Drawing.Point(0, 0);
                this.m_pictureBoxCurrentPicture.Name = "m_pictureBoxCurrentPicture";
                this.m_pictureBoxCurrentPicture.Size = new System.Drawing.Size(1000, 732);
                this.m_pictureBoxCurrentPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
                m_pictureBoxCurrentPicture.TabIndex = 3;
                m_pictureBoxCurrentPicture.TabStop = false;
                this.m_pictureBoxCurrentPicture.Click += new System.EventHandler(this.m_pictureBoxCurrentPicture_Click);
            }

            // Maximizing and resizing to the screen here sets the picture box client size that
            // Show later compares each image against.
            WindowState = FormWindowState.Maximized;
            Priteza.Framework.UI.UIManager.ResizeFormToScreen(this, 0, null);

			m_pictureNames = pictureNames;
			if(currentPictureName.Length > 0)
			{
				m_index = m_pictureNames.IndexOf(currentPictureName);
			}
			else
			{
				m_index = 0;
			}
		}

		private void Show()
		{
			// The previous image is disposed before anything else, so a missing file leaves the
			// box empty rather than showing the old picture.
			if(m_pictureBoxCurrentPicture.Image != null)
			{
				m_pictureBoxCurrentPicture.Image.Dispose();
				m_pictureBoxCurrentPicture.Image = null;
			}

			// An index outside the list, including any index on an empty list, shows a blank 10x10
			// bitmap instead of throwing.
			if(m_index < 0 || m_index > m_pictureNames.Count-1)
			{
				m_labelPictureName.Text = "";
				m_pictureBoxCurrentPicture.Image = new Bitmap(10,10);
			}
			else
			{
				string pictureName = m_pictureNames[m_index].ToString();
				m_labelPictureName.Text = Path.GetFileName(pictureName);
				if(File.Exists(pictureName))
				{
					try
					{
						// Set before decoding, so CurrentPictureName reports this path even when
						// decoding fails and a fallback image is shown.
						m_currentPictureName = pictureName;
                        Image img = ImageUtil.DecodeVsJpeg(pictureName, false);
                        if (img == null)
                        {
                            PritezaMessageBox.Show(this, FrameworkStrings.ERROR_WHILE_LOADING_IMAGE, PritezaMessageBoxTypes.Error, false, false, null);
                            img = SkinManager.GetImageById("NothingFound.png");
                        }

                        // Images larger than the box in either direction are replaced by a scaled
                        // copy, and the decoded original is disposed. For example, a 1600x1200
                        // image in a 1000x732 box is scaled, while a 640x480 one is shown centered
                        // at its own size.
                        if (img.Width > m_pictureBoxCurrentPicture.ClientSize.Width || img.Height > m_pictureBoxCurrentPicture.ClientSize.Height)
                        {
                            m_pictureBoxCurrentPicture.SizeMode = PictureBoxSizeMode.Normal;
                            m_pictureBoxCurrentPicture.Image = ImageUtil.FitImageToScale(img, m_pictureBoxCurrentPicture.ClientSize);
                            img.Dispose();
                        }
                        else
                        {
                            m_pictureBoxCurrentPicture.SizeMode = PictureBoxSizeMode.CenterImage;
                            m_pictureBoxCurrentPicture.Image = img;
                        }

                        UpdateLivingWall(pictureName);
					}
					catch(System.Exception ex)
					{
						ErrorManager.Report("PictureSlideShowForm::ShowPicture", ex.Message, true, true, "");
						m_pictureBoxCurrentPicture.SizeMode = PictureBoxSizeMode.CenterImage;
						m_pictureBoxCurrentPicture.Image = SkinManager.GetImageById("NothingFound.png");
                    }
				}
			}
		}

		public void EnableSlideShowControl(bool value)
		{
			m_pictureBoxPrevious.Visible = value;
			m_pictureBoxNext.Visible = value;
			m_pictureBoxUp.Visible = value;
			m_pictureBoxDown.Visible = value;
			m_pictureBoxCircle.Visible = value;
			m_pictureBoxPlayback.Visible = value;
		}

		#region Windows Form Designer generated code

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PictureSlideShowForm));
            this.m_pictureBoxCurrentPicture = new System.Windows.Forms.PictureBox();
            this.m_panel1 = new System.Windows.Forms.Panel();
            this.m_panel2 = new System.Windows.Forms.Panel();
            this.m_pictureBoxPrevious = new System.Windows.Forms.PictureBox();
            this.m_pictureBoxUp = new System.Windows.Forms.PictureBox();
            this.m_pictureBoxDown = new System.Windows.Forms.PictureBox();
            this.m_labelInterval = new System.Windows.Forms.Label();
            this.m_pictureBoxCircle = new System.Windows.Forms.PictureBox();
            this.m_pictureBoxNext = new System.Windows.Forms.PictureBox();
            this.m_labelPictureName = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxCurrentPicture)).BeginInit();
            this.m_panel1.SuspendLayout();
            this.m_panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxPrevious)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxUp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxCircle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxNext)).BeginInit();
            this.SuspendLayout();
            // 
            // m_pictureBoxCurrentPicture
            // 
            this.m_pictureBoxCurrentPicture.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_pictureBoxCurrentPicture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pictureBoxCurrentPicture.Location = new System.Drawing.Point(0, 0);
            this.m_pictureBoxCurrentPicture.Name = "m_pictureBoxCurrentPicture";
            this.m_pictureBoxCurrentPicture.Size = new System.Drawing.Size(1000, 732);
            this.m_pictureBoxCurrentPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.m_pictureBoxCurrentPicture.TabIndex = 3;
            this.m_pictureBoxCurrentPicture.TabStop = false;
            this.m_pictureBoxCurrentPicture.Click += new System.EventHandler(this.m_pictureBoxCurrentPicture_Click);
            // 
            // m_panel1
            // 
            this.m_panel1.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_panel1.Controls.Add(this.m_panel2);
            this.m_panel1.Controls.Add(this.m_labelPictureName);
            this.m_panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panel1.Location = new System.Drawing.Point(0, 732);
            this.m_panel1.Name = "m_panel1";
            this.m_panel1.Size = new System.Drawing.Size(1000, 48);
            this.m_panel1.TabIndex = 4;
            // 
            // m_panel2
            // 
            this.m_panel2.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_panel2.Controls.Add(this.m_pictureBoxNext);
            this.m_panel2.Controls.Add(this.m_pictureBoxPrevious);
            this.m_panel2.Controls.Add(this.m_pictureBoxUp);
            this.m_panel2.Controls.Add(this.m_pictureBoxDown);
            this.m_panel2.Controls.Add(this.m_labelInterval);
            this.m_panel2.Controls.Add(this.m_pictureBoxCircle);
            this.m_panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_panel2.Location = new System.Drawing.Point(784, 0);
            this.m_panel2.Name = "m_panel2";
            this.m_panel2.Size = new System.Drawing.Size(216, 48);
            this.m_panel2.TabIndex = 5;
            // 
            // m_pictureBoxPrevious
            // 
            this.m_pictureBoxPrevious.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_pictureBoxPrevious.Image = ((System.Drawing.Image)(resources.GetObject("m_pictureBoxPrevious.Image")));
            this.m_pictureBoxPrevious.Location = new System.Drawing.Point(57, 4);
            this.m_pictureBoxPrevious.Name = "m_pictureBoxPrevious";
            this.m_pictureBoxPrevious.Size = new System.Drawing.Size(48, 32);
            this.m_pictureBoxPrevious.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.m_pictureBoxPrevious.TabIndex = 3;
            this.m_pictureBoxPrevious.TabStop = false;
            this.m_pictureBoxPrevious.Click += new System.EventHandler(this.m_pictureBoxPrevious_Click);
            // 
            // m_pictureBoxUp
            // 
            this.m_pictureBoxUp.Image = ((System.Drawing.Image)(resources.GetObject("m_pictureBoxUp.Image")));
            this.m_pictureBoxUp.Location = new System.Drawing.Point(96, 0);
            this.m_pictureBoxUp.Name = "m_pictureBoxUp";
            this.m_pictureBoxUp.Size = new System.Drawing.Size(20, 8);
            this.m_pictureBoxUp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.m_pictureBoxUp.TabIndex = 3;
            this.m_pictureBoxUp.TabStop = false;
            this.m_pictureBoxUp.Visible = false;
            this.m_pictureBoxUp.Click += new System.EventHandler(this.m_pictureBoxUp_Click);
            // 
            // m_pictureBoxDown
            // 
            this.m_pictureBoxDown.Image = ((System.Drawing.Image)(resources.GetObject("m_pictureBoxDown.Image")));
            this.m_pictureBoxDown.Location = new System.Drawing.Point(96, 34);
            this.m_pictureBoxDown.Name = "m_pictureBoxDown";
            this.m_pictureBoxDown.Size = new System.Drawing.Size(20, 8);
            this.m_pictureBoxDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.m_pictureBoxDown.TabIndex = 3;
            this.m_pictureBoxDown.TabStop = false;
            this.m_pictureBoxDown.Visible = false;
            this.m_pictureBoxDown.Click += new System.EventHandler(this.m_pictureBoxDown_Click);
            // 
            // m_labelInterval
            // 
            this.m_labelInterval.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_labelInterval.ForeColor = System.Drawing.Color.Aqua;
            this.m_labelInterval.Location = new System.Drawing.Point(96, 8);
            this.m_labelInterval.Name = "m_labelInterval";
            this.m_labelInterval.Size = new System.Drawing.Size(18, 24);
            this.m_labelInterval.TabIndex = 4;
            this.m_labelInterval.Text = "1";
            this.m_labelInterval.Visible = false;
            // 
            // m_pictureBoxCircle
            // 
            this.m_pictureBoxCircle.Image = ((System.Drawing.Image)(resources.GetObject("m_pictureBoxCircle.Image")));
            this.m_pictureBoxCircle.Location = new System.Drawing.Point(86, 0);
            this.m_pictureBoxCircle.Name = "m_pictureBoxCircle";
            this.m_pictureBoxCircle.Size = new System.Drawing.Size(40, 40);
            this.m_pictureBoxCircle.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.m_pictureBoxCircle.TabIndex = 3;
            this.m_pictureBoxCircle.TabStop = false;
            this.m_pictureBoxCircle.Visible = false;
            // 
            // m_pictureBoxNext
            // 
            this.m_pictureBoxNext.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_pictureBoxNext.Image = ((System.Drawing.Image)(resources.GetObject("m_pictureBoxNext.Image")));
            this.m_pictureBoxNext.Location = new System.Drawing.Point(104, 4);
            this.m_pictureBoxNext.Name = "m_pictureBoxNext";
            this.m_pictureBoxNext.Size = new System.Drawing.Size(48, 32);
            this.m_pictureBoxNext.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.m_pictureBoxNext.TabIndex = 3;
            this.m_pictureBoxNext.TabStop = false;
            this.m_pictureBoxNext.Click += new System.EventHandler(this.m_pictureBoxNext_Click);
            // 
            // m_labelPictureName
            // 
            this.m_labelPictureName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_labelPictureName.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.m_labelPictureName.Location = new System.Drawing.Point(8, 8);
            this.m_labelPictureName.Name = "m_labelPictureName";
            this.m_labelPictureName.Size = new System.Drawing.Size(704, 32);
            this.m_labelPictureName.TabIndex = 2;
            // 
            // PictureSlideShowForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 780);
            this.Controls.Add(this.m_pictureBoxCurrentPicture);
            this.Controls.Add(this.m_panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PictureSlideShowForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PictureSliderForm";
            this.VisibleChanged += new System.EventHandler(this.PictureSlideShowForm_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxCurrentPicture)).EndInit();
            this.m_panel1.ResumeLayout(false);
            this.m_panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxPrevious)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxUp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxCircle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxNext)).EndInit();
            this.ResumeLayout(false);
            this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.PictureSlideShowForm_MouseWheel);

		}
		#endregion

		/// <summary>
		/// A negative delta goes back one picture; zero or positive goes forward.
		/// </summary>
		private void PictureSlideShowForm_MouseWheel(object sender, MouseEventArgs e)
		{
            if (e.Delta < 0)
                m_pictureBoxPrevious_Click(sender, e);
            else
                m_pictureBoxNext_Click(sender, e);
		 
		}

		private void m_pictureBoxPrevious_Click(object sender, System.EventArgs e)
		{
			m_index--;
			if(m_index<0)
			{
				// Wraps to the last picture; on an empty list this gives -1, which Show treats as
				// an index outside the list.
				m_index = m_pictureNames.Count-1;
			}
			Show();
		}

		private void m_pictureBoxNext_Click(object sender, System.EventArgs e)
		{
			m_index++;
			if(m_index>m_pictureNames.Count-1)
			{
				m_index = 0;
			}
			Show();
		}

		
		/// <summary>
		/// Only the label shows the new value; ShowSlideShow reads m_interval on its next wait.
		/// </summary>
		private void m_pictureBoxUp_Click(object sender, System.EventArgs e)
		{
			if(m_interval < 9)m_interval++;
			m_labelInterval.Text = m_interval.ToString();
		}

		private void m_pictureBoxDown_Click(object sender, System.EventArgs e)
		{
			if(m_interval > 1)m_interval--;
			m_labelInterval.Text = m_interval.ToString();
		}

        /// <summary>
        /// During a slide show this click arrives through the loop's DoEvents call, and clearing
        /// m_playback makes the loop stop at its next check.
        /// </summary>
        private void m_pictureBoxCurrentPicture_Click(object sender, System.EventArgs e)
        {
            m_playback = false;
            Close();
        }

		protected override bool ProcessDialogKey(Keys keyData)
		{
			// Return and Escape both stop playback and close. Left calls the next-picture handler
			// and Right the previous one. Every key, handled or not, is still passed to the base
			// class.
			switch(keyData)
			{
				case Keys.Return:
					Stop();
                    Close();
					break;
				case Keys.Escape:
					Stop();
                    Close();
					break;
				case Keys.Space:
					if(m_playback)
						Stop();
					else
						Play();
					break;
				case Keys.Left:
					m_pictureBoxNext_Click(null, EventArgs.Empty);
					break;
				case Keys.Right:
					m_pictureBoxPrevious_Click(null, EventArgs.Empty);
					break;
				case Keys.Up:
					m_pictureBoxUp_Click(null, EventArgs.Empty);
					break;
				case Keys.Down:
					m_pictureBoxDown_Click(null, EventArgs.Empty);
					break;
			}
			return base.ProcessDialogKey(keyData);
		}

		/// <summary>
		/// Runs on the UI thread and returns only after m_playback is cleared, pumping messages
		/// with DoEvents so clicks and keys such as Space or Escape still reach Stop. Each tick
		/// advances by m_forward with wrap-around, then waits m_interval*10-1 steps of 100 ms,
		/// checking m_playback before each. For example, an interval of 3 gives 29 waits, about 2.9
		/// seconds.
		/// </summary>
		private void ShowSlideShow()
		{
			while(m_playback)
			{
				System.Windows.Forms.Application.DoEvents();
				m_index +=m_forward;
				if(m_index < 0)m_index = m_pictureNames.Count-1;
				if(m_index > m_pictureNames.Count-1)m_index = 0;
				// Rechecked because the DoEvents call above may have stopped playback.
				if(m_playback)
					Show();

				for(int i=1;i<m_interval*10;i++)
				{
					System.Windows.Forms.Application.DoEvents();
					if(!m_playback)
					{
						break;
					}
					System.Threading.Thread.Sleep(100);
				}	
			}
		}

		/// <summary>
		/// Does not return until playback stops, since ShowSlideShow loops here; the interval
		/// controls stay visible for that time.
		/// </summary>
		private void Play()
		{		
			m_playback = true;

			m_pictureBoxUp.Visible = true;
			m_pictureBoxDown.Visible = true;
			m_labelInterval.Visible = true;
			
			ShowSlideShow();
		}

		private void Stop()
		{
			m_playback = false;
			m_pictureBoxUp.Visible = false;
			m_pictureBoxDown.Visible = false;
			m_labelInterval.Visible = false;
		}

		/// <summary>
		/// Becoming visible is what first displays a picture, so Init must run before the form is
		/// shown. Hiding stops playback and closes the form.
		/// </summary>
		private void PictureSlideShowForm_VisibleChanged(object sender, System.EventArgs e)
		{
			if(this.Visible)
			{
				Show();
			}
			else
			{
				Stop();
                Close();
			}
            this.Focus();
        }

        /// <summary>
        /// Show disposes each image only when the next one replaces it, so the last one is released
        /// here.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            if (m_pictureBoxCurrentPicture.Image != null)
            {
                m_pictureBoxCurrentPicture.Image.Dispose();
                m_pictureBoxCurrentPicture.Image = null;
            }

            BringLivingWallToFront();
        }

        /// <summary>
        /// Shows one file modally with navigation hidden and the form kept on top; the using block
        /// disposes the form after the dialog closes.
        /// </summary>
        public static void ShowPicture(string fileName)
        {
            using (PictureSlideShowForm slideDlg = new PictureSlideShowForm())
            {
                ArrayList picName = new ArrayList();
                picName.Add(fileName);
                slideDlg.Init(picName, fileName);
                slideDlg.EnableSlideShowControl(false);
                slideDlg.TopMost = true;
                slideDlg.ShowDialog();
            }

        }

        /// <summary>
        /// Sends the picture to LivingWall only when its show operation exists and its IsVisible
        /// operation, whose result is cast to bool, reports true.
        /// </summary>
        private void UpdateLivingWall(string pictureName)
        {
            string operationName = "void LivingWall::ShowAmbientPicture(string, bool)";
            
            if(OperationManager.Exist(operationName))
            {
                if ((bool)OperationManager.Execute("bool LivingWall::IsVisible(void)", null))
                    OperationManager.Execute(operationName, pictureName, true);
            }
        }

        /// <summary>
        /// Returns true only when the add-on with IDADDON_PICTURE_BROWSER is registered and
        /// LivingWall reports itself visible.
        /// </summary>
        private bool IsLivingWallVisible()
        {
            // Check if addon is registered
            if (AddOnsManager.IsAddonRegistered(IDADDON_PICTURE_BROWSER))
            {
                if ((bool)OperationManager.Execute("bool LivingWall::IsVisible(void)", null))
                    return true;

                return false;
            }
            return false;
        }

        /// <summary>
        /// Called from OnClosing; does nothing unless LivingWall is visible and the toolbar
        /// operation exists.
        /// </summary>
        private void BringLivingWallToFront()
        {
            if (!IsLivingWallVisible())
                return;

            string operationName = "void LivingWall::SetSelectetModeInToolBar(void)";

            if (OperationManager.Exist(operationName))
                OperationManager.Execute(operationName);
        }
    }
}

using System.Windows.Forms;
using Priteza.Framework.Util;
using static Priteza.Framework.Get;
using Priteza.Framework.DB.Sani;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Var;
using System;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Forms;
using Priteza.Framework.Skin.Controls;

namespace SanitaryBrowser
{
	public partial class SanitaryPicturesViewer : UserControl
	{
		#region PRIVATE MEMBERS
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private object m_object;
		private string m_path;

		private PictureBox m_pictureBoxPictures;
		private ImageListView m_imageListViewPictures;
		private Splitter m_splitter;
		private PictureSlideShowForm m_pictureBox= new PictureSlideShowForm();
		#endregion PRIVATE MEMBERS

		#region CONSTRUCTORS
		public SanitaryPicturesViewer()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			try
			{
				InitializeImageListView();
				// Any skin or cursor loading failure is swallowed so the control still constructs,
				// keeping the designer Hand cursor.
				m_pictureBoxPictures.Cursor = SkinManager.GetCursorById("goInside.cur");
			}
			catch
			{
				//Do nothing.
			}
		}

		/// <summary>
		/// Sets up the thumbnail list view.
		/// </summary>
		private void InitializeImageListView()
		{
			m_imageListViewPictures.InitStandardImages();
			m_imageListViewPictures.ViewMode = Priteza.Framework.Skin.Controls.ImageListViewMode.Thumbnails;
			m_imageListViewPictures.FullRowSelect = false;
			// Thumbnails are shown at 150 by 100 pixels.
			m_imageListViewPictures.LargeImgList.ImageSize = new System.Drawing.Size(150, 100);
		}
		#endregion CONSTRUCTORS
		#region PROPERTIES

		/// <summary>
		/// Gets or sets the current drametro object.
		/// </summary>
		private object DrametroObject
		{
			get
			{
				return m_object;
			}
			set
			{
				m_object = value;
			}
		}

		/// <summary>
		/// Gets the path to the pictures.
		/// </summary>
		private static string SaniRootPicturePath
		{
			get
			{
				return PritezaSettings.DrametroRoomPicturesPath;
			}
		}

		/// <summary>
		/// Gets the path to the sanitary specific pictures.
		/// </summary>
		private static string SaniPicturePath
		{
			get
			{
				return PritezaSettings.SaniRoomPicturesPath;
			}
		}	
		/// <summary>
		/// Gets or sets the path to a specific picture.
		/// </summary>
		private string CurrentPicturesPath
		{
			get
			{
				return m_path;
			}
			set
			{
				m_path = value;
			}
		}

		/// <summary>
		/// Gets the PictureSlideShowForm.
		/// </summary>
		private PictureSlideShowForm PictureBox
		{
			get
			{
				return m_pictureBox;
			}
		}
		#endregion PROPERTIES

		#region PRIVATE METHODS

		/// <summary>
		/// Gets the database path where we store the sanit database thumbnails.
		/// </summary>
		/// <param name="dB">Database.</param>
		/// <returns>Full path to the database sani pictures.</returns>
		private string GetDatabasePath(ISanitarySeries dB)
		{
			return GetDatabasePath(dB.Database);
		}

		/// <summary>
		/// The folder of a catalogue's pictures: its brand ID under the Drametro or the Sani picture root.
		/// </summary>
		private string GetDatabasePath(ISanitaryDatabase dB)
		{
			string root = dB.DatabaseType == SanitaryDatabaseTypes.Drametro ? SaniRootPicturePath : SaniPicturePath;
			return System.IO.Path.Combine(root, dB.BrandID);
		}

		/// <summary>
		/// Shows the listed pictures full size in the slide show, from the selected one on.
		/// </summary>
		private void ShowPictureBox()
		{
			System.Collections.ArrayList names = new System.Collections.ArrayList();
			foreach (ImageListViewItem item in m_imageListViewPictures.Items)
				names.Add(item.Tag.ToString());
			if (names.Count == 0)
				return;
			PictureBox.Init(names, m_imageListViewPictures.SelectedItem?.Tag.ToString() ?? (string)names[0]);
			PictureBox.ShowDialog(this);
		}

		/// <summary>
		/// Called when a item is selected in the list view.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnItemSelectedImageListView(object sender, EventArgs e)
		{
			// Check for selected index
			if (m_imageListViewPictures.SelectedItem == null)
				return;

			// Each list item's Tag holds the full file path of its picture.
			string path = m_imageListViewPictures.SelectedItem.Tag.ToString();
			DisplayImage(path);

		}

		/// <summary>
		/// Displays the following image.
		/// </summary>
		/// <param name="imagePath">Image path to display.</param>
		private void DisplayImage(string imagePath)
		{
			// A missing file or an undecodable image shows a blank 10 by 10 bitmap rather than
			// leaving the last picture in place.
			System.Drawing.Image oldImage = m_pictureBoxPictures.Image;
			if (System.IO.File.Exists(imagePath))
			{
				System.Drawing.Image pic = ImageUtil.DecodeVsJpeg(imagePath, true);

				// Check if we have a valid picture
				if (pic != null)
				{
					// Check for if it fits into picturebox
					if (pic.Width <= m_pictureBoxPictures.ClientSize.Width && pic.Height <= m_pictureBoxPictures.ClientSize.Height)
					{
						// Set the factor
						m_pictureBoxPictures.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
						m_pictureBoxPictures.Image = pic;
					}
					else
					{
						// Resize the image to fit into the picturebox
						m_pictureBoxPictures.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
						System.Drawing.Image fitted = ImageUtil.FitImageToScale(pic, m_pictureBoxPictures.ClientSize);
						m_pictureBoxPictures.Image = fitted;
						if (fitted != pic)
							pic.Dispose();
					}
				}
				else
				{
					m_pictureBoxPictures.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
					m_pictureBoxPictures.Image = new System.Drawing.Bitmap(10, 10);
				}

			}
			else
			{
				m_pictureBoxPictures.Image = new System.Drawing.Bitmap(10, 10);
			}
			if (oldImage != null && oldImage != m_pictureBoxPictures.Image)
				oldImage.Dispose();
		}

		/// <summary>
		/// Called when the picture box image is clicked.
		/// </summary>
		/// <param name="sender">Sender object.</param>
		/// <param name="e">Event args.</param>
		private void OnPictureClick(object sender, EventArgs e)
		{
			ShowPictureBox();
		}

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
		#endregion PRIVATE METHODS
		
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_pictureBoxPictures = new System.Windows.Forms.PictureBox();
			this.m_imageListViewPictures = new Priteza.Framework.Skin.Controls.ImageListView();
			this.m_splitter = new System.Windows.Forms.Splitter();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxPictures)).BeginInit();
			this.SuspendLayout();
			// 
			// m_pictureBoxPictures
			// 
			this.m_pictureBoxPictures.Cursor = System.Windows.Forms.Cursors.Hand;
			this.m_pictureBoxPictures.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_pictureBoxPictures.Location = new System.Drawing.Point(0, 0);
			this.m_pictureBoxPictures.Margin = new System.Windows.Forms.Padding(0);
			this.m_pictureBoxPictures.Name = "m_pictureBoxPictures";
			this.m_pictureBoxPictures.Size = new System.Drawing.Size(681, 278);
			this.m_pictureBoxPictures.TabIndex = 23;
			this.m_pictureBoxPictures.TabStop = false;
			this.m_pictureBoxPictures.Click += new System.EventHandler(this.OnPictureClick);
			// 
			// m_imageListViewPictures
			// 
			this.m_imageListViewPictures.Alignment = System.Windows.Forms.ListViewAlignment.Left;
			this.m_imageListViewPictures.AllowColumnReorder = false;
			this.m_imageListViewPictures.AscendingSortedImg = null;
			this.m_imageListViewPictures.AutoScroll = true;
			this.m_imageListViewPictures.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_imageListViewPictures.CorruptImg = null;
			this.m_imageListViewPictures.DescendingSortedImg = null;
			this.m_imageListViewPictures.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_imageListViewPictures.EditMode = false;
			this.m_imageListViewPictures.FullRowSelect = false;
			this.m_imageListViewPictures.HideSelectionAdvanced = true;
			this.m_imageListViewPictures.LabelEdit = false;
			this.m_imageListViewPictures.LoadingImg = null;
			this.m_imageListViewPictures.Location = new System.Drawing.Point(0, 278);
			this.m_imageListViewPictures.Margin = new System.Windows.Forms.Padding(0);
			this.m_imageListViewPictures.MultiSelect = false;
			this.m_imageListViewPictures.NAImg = null;
			this.m_imageListViewPictures.Name = "m_imageListViewPictures";
			this.m_imageListViewPictures.ShowProgressBar = true;
			this.m_imageListViewPictures.Size = new System.Drawing.Size(681, 152);
			this.m_imageListViewPictures.SizeImageOfBothMode = new System.Drawing.Size(60, 60);
			this.m_imageListViewPictures.Sorted = System.Windows.Forms.SortOrder.None;
			this.m_imageListViewPictures.SortedColumn = -1;
			this.m_imageListViewPictures.Sorting = System.Windows.Forms.SortOrder.None;
			this.m_imageListViewPictures.TabIndex = 24;
			this.m_imageListViewPictures.ViewMode = Priteza.Framework.Skin.Controls.ImageListViewMode.Thumbnails;
			this.m_imageListViewPictures.SelectedIndexChanged += new System.EventHandler(this.OnItemSelectedImageListView);
			// 
			// m_splitter
			// 
			this.m_splitter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_splitter.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_splitter.Location = new System.Drawing.Point(0, 275);
			this.m_splitter.Name = "m_splitter";
			this.m_splitter.Size = new System.Drawing.Size(681, 3);
			this.m_splitter.TabIndex = 25;
			this.m_splitter.TabStop = false;
			// 
			// SanitaryPicturesViewer
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.m_splitter);
			this.Controls.Add(this.m_pictureBoxPictures);
			this.Controls.Add(this.m_imageListViewPictures);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "SanitaryPicturesViewer";
			this.Size = new System.Drawing.Size(681, 430);
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxPictures)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}

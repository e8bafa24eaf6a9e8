/*
 * Lets the user pick a logo from a LogoManager, add an image file as a new logo, overwrite an
 * existing logo's image, or delete selected logos. Setting LogoManager fills the list view
 * together with a 32×32 and a 160×160 image list built in the same order. A list index is
 * therefore also an index into LogoManager.Logos, which SelectedLogo and the add and delete
 * handlers rely on. The constructor subscribes to the skin theme event to refresh button icons,
 * and Dispose unsubscribes. LogoDeleted fires after deletions and after overwriting a logo that
 * the current user settings reference.
 */
using System.IO;
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using Priteza.Datamodel.Document;
using Priteza.Framework.UI;
using View = System.Windows.Forms.View;
using System.ComponentModel;
using Priteza.Framework.Document;
using Priteza.Framework.Skin.Controls;

namespace Priteza.Framework.Forms
{
	public class SelectLogoForm : PritezaDialog
	{
		private AdvancedButton m_buttonOK;
		private AdvancedButton m_buttonCancel;
		private System.ComponentModel.Container components = null;
		private MenuItem m_menuItemSmallIcon;
		private MenuItem m_menuItemLargeIcon;
		private MenuItem m_menuItemList;
		private ContextMenu m_contextMenuViewLogos;
		private Priteza.Framework.Skin.Controls.AdvancedPanel m_panelButtons;
		private Priteza.Framework.Skin.Controls.AdvancedPanel m_panelButtonOKCancel;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonAddLogo;
		private Priteza.Framework.Skin.Controls.AdvancedPanel m_panelButtonAddLogo;
		private ListViewEx m_listViewLogos;
		private AdvancedButton m_buttonDelete;
		/// <summary>
		/// Null until the LogoManager property is set. FillItems, SelectedLogo and the button
		/// handlers all dereference it, so the property must be assigned before the form is shown.
		/// </summary>
		private LogoManager m_logoManager;

		/// <summary>
		/// Constructor
		/// </summary>
		public SelectLogoForm()
		{
			this.InitializeComponent();
			// Called once directly so the buttons get icons before any theme change is raised.
			OnSkinThemeChanged(this, EventArgs.Empty);
			Get.SkinManager.SkinThemeChanged += new EventHandler(this.OnSkinThemeChanged);
		}

		void OnSkinThemeChanged(object sender, EventArgs e)
		{
			m_buttonOK.Icon = Get.SkinManager.GetOkIcon();
			m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();
			m_buttonAddLogo.Icon = Get.SkinManager.GetIconById(@"\Main\AddFolder.ico",32);
			m_buttonDelete.Icon = Get.SkinManager.GetIconById(@"\Main\delete.ico", 32);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// A new delegate for the same method and target compares equal, so this removes
				// the subscription made in the constructor. Without it, the skin manager would
				// keep a reference to this form.
				Get.SkinManager.SkinThemeChanged -= new EventHandler(this.OnSkinThemeChanged);
			}
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			this.Icon = Get.SkinManager.GetIconById("MainApp.ico", 32);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_buttonOK = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_contextMenuViewLogos = new System.Windows.Forms.ContextMenu();
			this.m_menuItemSmallIcon = new Priteza.Framework.UI.AdvancedMenuItem();
			this.m_menuItemLargeIcon = new Priteza.Framework.UI.AdvancedMenuItem();
			this.m_menuItemList = new Priteza.Framework.UI.AdvancedMenuItem();
			this.m_panelButtons = new Priteza.Framework.Skin.Controls.AdvancedPanel();
			this.m_panelButtonOKCancel = new Priteza.Framework.Skin.Controls.AdvancedPanel();
			this.m_panelButtonAddLogo = new Priteza.Framework.Skin.Controls.AdvancedPanel();
			this.m_buttonAddLogo = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_listViewLogos = new ListViewEx();
			this.m_buttonDelete = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_panelButtons.SuspendLayout();
			this.m_panelButtonOKCancel.SuspendLayout();
			this.m_panelButtonAddLogo.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_buttonOK
			// 
			this.m_buttonOK.AdvancedMode = false;
			this.m_buttonOK.AutoCheck = false;
			this.m_buttonOK.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonOK.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonOK.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
			this.m_buttonOK.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
			this.m_buttonOK.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonOK.Checked = false;
			this.m_buttonOK.DarkShadeColor = System.Drawing.Color.FromArgb(((System.Byte)(168)), ((System.Byte)(155)), ((System.Byte)(140)));
			this.m_buttonOK.Description = "";
			this.m_buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_buttonOK.DisabledIcon = null;
			this.m_buttonOK.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_buttonOK.ForeColorGradient = System.Drawing.Color.FromArgb(((System.Byte)(233)), ((System.Byte)(229)), ((System.Byte)(224)));
			this.m_buttonOK.Icon = null;
			this.m_buttonOK.IconMouseDown = null;
			this.m_buttonOK.IconMouseOver = null;
			this.m_buttonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_buttonOK.Location = new System.Drawing.Point(148, 6);
			this.m_buttonOK.Name = "m_buttonOK";
			this.m_buttonOK.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonOK.ShowDialogIndicator = false;
			this.m_buttonOK.ShowSettingsIndicator = false;
			this.m_buttonOK.Size = new System.Drawing.Size(72, 72);
			this.m_buttonOK.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
			this.m_buttonOK.TabIndex = 2;
			this.m_buttonOK.Text = "OK";
			this.m_buttonOK.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_buttonOK.TextOffset = 0;
			this.m_buttonOK.UseVisualStyleBackColor = false;
			this.m_buttonOK.Click += new System.EventHandler(this.OnButtonOKClick);
			// 
			// m_buttonCancel
			// 
			this.m_buttonCancel.AdvancedMode = false;
			this.m_buttonCancel.AutoCheck = false;
			this.m_buttonCancel.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
			this.m_buttonCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
			this.m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonCancel.Checked = false;
			this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(((System.Byte)(168)), ((System.Byte)(155)), ((System.Byte)(140)));
			this.m_buttonCancel.Description = "";
			this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_buttonCancel.DisabledIcon = null;
			this.m_buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(((System.Byte)(233)), ((System.Byte)(229)), ((System.Byte)(224)));
			this.m_buttonCancel.Icon = null;
			this.m_buttonCancel.IconMouseDown = null;
			this.m_buttonCancel.IconMouseOver = null;
			this.m_buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_buttonCancel.Location = new System.Drawing.Point(70, 6);
			this.m_buttonCancel.Name = "m_buttonCancel";
			this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonCancel.ShowDialogIndicator = false;
			this.m_buttonCancel.ShowSettingsIndicator = false;
			this.m_buttonCancel.Size = new System.Drawing.Size(72, 72);
			this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
			this.m_buttonCancel.TabIndex = 3;
			this.m_buttonCancel.Text = "Cancel";
			this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_buttonCancel.TextOffset = 0;
			this.m_buttonCancel.UseVisualStyleBackColor = false;
			// 
			// m_contextMenuViewLogos
			// 
			this.m_contextMenuViewLogos.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																									this.m_menuItemSmallIcon,
																									this.m_menuItemLargeIcon,
																									this.m_menuItemList});
			this.m_contextMenuViewLogos.Name = "m_contextMenuViewLogos";
			// 
			// m_menuItemSmallIcon
			// 
			this.m_menuItemSmallIcon.Index = 0;
			this.m_menuItemSmallIcon.Name = "m_menuItemSmallIcon";
			this.m_menuItemSmallIcon.Text = "Small icon";
			this.m_menuItemSmallIcon.Click += new System.EventHandler(this.OnMenuItemSmallIconClick);
			// 
			// m_menuItemLargeIcon
			// 
			this.m_menuItemLargeIcon.Index = 1;
			this.m_menuItemLargeIcon.Name = "m_menuItemLargeIcon";
			this.m_menuItemLargeIcon.Text = "Large icon";
			this.m_menuItemLargeIcon.Click += new System.EventHandler(this.OnMenuItemLargeIconClick);
			// 
			// m_menuItemList
			// 
			this.m_menuItemList.Index = 2;
			this.m_menuItemList.Name = "m_menuItemList";
			this.m_menuItemList.Text = "List";
			this.m_menuItemList.Click += new System.EventHandler(this.OnMenuItemListClick);
			// 
			// m_panelButtons
			// 
			this.m_panelButtons.Advanced3DBorder = false;
			this.m_panelButtons.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(233)), ((System.Byte)(229)), ((System.Byte)(224)));
			this.m_panelButtons.BackColorGradient = System.Drawing.Color.White;
			this.m_panelButtons.Controls.Add(this.m_panelButtonOKCancel);
			this.m_panelButtons.Controls.Add(this.m_panelButtonAddLogo);
			this.m_panelButtons.DarkShadeColor = System.Drawing.Color.FromArgb(((System.Byte)(168)), ((System.Byte)(155)), ((System.Byte)(140)));
			this.m_panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_panelButtons.ForeColorGradient = System.Drawing.Color.FromArgb(((System.Byte)(233)), ((System.Byte)(229)), ((System.Byte)(224)));
			this.m_panelButtons.IsCurrent = false;
			this.m_panelButtons.Location = new System.Drawing.Point(0, 615);
			this.m_panelButtons.Name = "m_panelButtons";
			this.m_panelButtons.NeedPaintDeepness = false;
			this.m_panelButtons.Size = new System.Drawing.Size(850, 84);
			this.m_panelButtons.TabIndex = 5;
			this.m_panelButtons.UseGradient = false;
			// 
			// m_panelButtonOKCancel
			// 
			this.m_panelButtonOKCancel.Advanced3DBorder = false;
			this.m_panelButtonOKCancel.BackColorGradient = System.Drawing.Color.White;
			this.m_panelButtonOKCancel.Controls.Add(this.m_buttonCancel);
			this.m_panelButtonOKCancel.Controls.Add(this.m_buttonOK);
			this.m_panelButtonOKCancel.DarkShadeColor = System.Drawing.Color.FromArgb(((System.Byte)(168)), ((System.Byte)(155)), ((System.Byte)(140)));
			this.m_panelButtonOKCancel.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_panelButtonOKCancel.ForeColorGradient = System.Drawing.Color.FromArgb(((System.Byte)(233)), ((System.Byte)(229)), ((System.Byte)(224)));
			this.m_panelButtonOKCancel.IsCurrent = false;
			this.m_panelButtonOKCancel.Location = new System.Drawing.Point(618, 0);
			this.m_panelButtonOKCancel.Name = "m_panelButtonOKCancel";
			this.m_panelButtonOKCancel.NeedPaintDeepness = false;
			this.m_panelButtonOKCancel.Size = new System.Drawing.Size(232, 84);
			this.m_panelButtonOKCancel.TabIndex = 4;
			this.m_panelButtonOKCancel.UseGradient = false;
			// 
			// m_panelButtonAddLogo
			// 
			this.m_panelButtonAddLogo.Advanced3DBorder = false;
			this.m_panelButtonAddLogo.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(233)), ((System.Byte)(229)), ((System.Byte)(224)));
			this.m_panelButtonAddLogo.BackColorGradient = System.Drawing.Color.White;
			this.m_panelButtonAddLogo.Controls.Add(this.m_buttonDelete);
			this.m_panelButtonAddLogo.Controls.Add(this.m_buttonAddLogo);
			this.m_panelButtonAddLogo.DarkShadeColor = System.Drawing.Color.FromArgb(((System.Byte)(168)), ((System.Byte)(155)), ((System.Byte)(140)));
			this.m_panelButtonAddLogo.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_panelButtonAddLogo.ForeColorGradient = System.Drawing.Color.FromArgb(((System.Byte)(233)), ((System.Byte)(229)), ((System.Byte)(224)));
			this.m_panelButtonAddLogo.IsCurrent = false;
			this.m_panelButtonAddLogo.Location = new System.Drawing.Point(0, 0);
			this.m_panelButtonAddLogo.Name = "m_panelButtonAddLogo";
			this.m_panelButtonAddLogo.NeedPaintDeepness = false;
			this.m_panelButtonAddLogo.Size = new System.Drawing.Size(201, 84);
			this.m_panelButtonAddLogo.TabIndex = 6;
			this.m_panelButtonAddLogo.UseGradient = false;
			// 
			// m_buttonAddLogo
			// 
			this.m_buttonAddLogo.AdvancedMode = false;
			this.m_buttonAddLogo.AutoCheck = false;
			this.m_buttonAddLogo.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonAddLogo.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonAddLogo.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
			this.m_buttonAddLogo.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
			this.m_buttonAddLogo.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonAddLogo.Checked = false;
			this.m_buttonAddLogo.DarkShadeColor = System.Drawing.Color.FromArgb(((System.Byte)(168)), ((System.Byte)(155)), ((System.Byte)(140)));
			this.m_buttonAddLogo.Description = "";
			this.m_buttonAddLogo.DisabledIcon = null;
			this.m_buttonAddLogo.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_buttonAddLogo.ForeColorGradient = System.Drawing.Color.FromArgb(((System.Byte)(233)), ((System.Byte)(229)), ((System.Byte)(224)));
			this.m_buttonAddLogo.Icon = null;
			this.m_buttonAddLogo.IconMouseDown = null;
			this.m_buttonAddLogo.IconMouseOver = null;
			this.m_buttonAddLogo.Location = new System.Drawing.Point(12, 6);
			this.m_buttonAddLogo.Name = "m_buttonAddLogo";
			this.m_buttonAddLogo.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonAddLogo.ShowDialogIndicator = false;
			this.m_buttonAddLogo.ShowSettingsIndicator = false;
			this.m_buttonAddLogo.Size = new System.Drawing.Size(72, 72);
			this.m_buttonAddLogo.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
			this.m_buttonAddLogo.TabIndex = 5;
			this.m_buttonAddLogo.Text = "Add Logo...";
			this.m_buttonAddLogo.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_buttonAddLogo.TextOffset = 0;
			this.m_buttonAddLogo.UseVisualStyleBackColor = false;
			this.m_buttonAddLogo.Click += new System.EventHandler(this.OnButtonAddLogoClick);
			// 
			// m_listViewLogos
			// 
			this.m_listViewLogos.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_listViewLogos.ContextMenu = this.m_contextMenuViewLogos;
			this.m_listViewLogos.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_listViewLogos.Location = new System.Drawing.Point(0, 0);
			this.m_listViewLogos.Name = "m_listViewLogos";
			this.m_listViewLogos.Size = new System.Drawing.Size(850, 615);
			this.m_listViewLogos.TabIndex = 6;
			this.m_listViewLogos.UseCompatibleStateImageBehavior = false;
			this.m_listViewLogos.DoubleClick += new System.EventHandler(this.OnListViewLogosDoubleClick);
			// 
			// m_buttonDelete
			// 
			this.m_buttonDelete.AdvancedMode = false;
			this.m_buttonDelete.AutoCheck = false;
			this.m_buttonDelete.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonDelete.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonDelete.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
			this.m_buttonDelete.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
			this.m_buttonDelete.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonDelete.Checked = false;
			this.m_buttonDelete.DarkShadeColor = System.Drawing.Color.FromArgb(((System.Byte)(168)), ((System.Byte)(155)), ((System.Byte)(140)));
			this.m_buttonDelete.Description = "";
			this.m_buttonDelete.DisabledIcon = null;
			this.m_buttonDelete.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_buttonDelete.ForeColorGradient = System.Drawing.Color.FromArgb(((System.Byte)(233)), ((System.Byte)(229)), ((System.Byte)(224)));
			this.m_buttonDelete.Icon = null;
			this.m_buttonDelete.IconMouseDown = null;
			this.m_buttonDelete.IconMouseOver = null;
			this.m_buttonDelete.Location = new System.Drawing.Point(90, 6);
			this.m_buttonDelete.Name = "m_buttonDelete";
			this.m_buttonDelete.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonDelete.ShowDialogIndicator = false;
			this.m_buttonDelete.ShowSettingsIndicator = false;
			this.m_buttonDelete.Size = new System.Drawing.Size(72, 72);
			this.m_buttonDelete.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
			this.m_buttonDelete.TabIndex = 6;
			this.m_buttonDelete.Text = "Delete";
			this.m_buttonDelete.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_buttonDelete.TextOffset = 0;
			this.m_buttonDelete.UseVisualStyleBackColor = false;
			this.m_buttonDelete.Click += new System.EventHandler(this.OnButtonDeleteClick);
			// 
			// SelectLogoForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AcceptButton = this.m_buttonOK;
			this.CancelButton = this.m_buttonCancel;
			this.ClientSize = new System.Drawing.Size(850, 699);
			this.Controls.Add(this.m_listViewLogos);
			this.Controls.Add(this.m_panelButtons);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MinimumSize = new System.Drawing.Size(552, 418);
			this.Name = "SelectLogoForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Select Logo";
			this.m_panelButtons.ResumeLayout(false);
			this.m_panelButtonOKCancel.ResumeLayout(false);
			this.m_panelButtonAddLogo.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public event EventHandler LogoDeleted;

		void OnLogoDeleted()
		{
			if (LogoDeleted != null)
				LogoDeleted(this, EventArgs.Empty);
		}

		/// <summary>
		/// Letterboxes img into a new size-sized bitmap, keeping aspect ratio and centring it on
		/// the free axis. Example: 400×200 into 160×160 gives imageNewheight=160*200/400=80 and
		/// imageNewWidth=160*400/200=320. Since 320&gt;160, width becomes 160 at x=0; height 80 is
		/// centred at y=(160-80)/2=40. The caller owns the returned bitmap.
		/// </summary>
		public static Image FitImageToScale(Image img, Size size)
		{
			int w = size.Width;
			int h = size.Height;
			Image resizedImage = new Bitmap(w, h);
			using (Graphics g = Graphics.FromImage(resizedImage))
			{
				int imageNewheight = (w * img.Height) / img.Width;
				int imageNewWidth = (h * img.Width) / img.Height;
				Rectangle newImageCoorinates = new Rectangle((imageNewWidth > w ? 0 : (w - imageNewWidth) / 2), (imageNewheight > h ? 0 : (h - imageNewheight) / 2), (imageNewWidth > w ? w : imageNewWidth), (imageNewheight > h ? h : imageNewheight));
				g.DrawImage(img, newImageCoorinates);
			}
			return resizedImage;
		}

		void FillItems()
		{
			Logo logo;
			ListViewItem lvItem;
			// New image lists are built on every fill. Images are added inside the same loop as
			// the items, so image index i always belongs to item i.
			ImageList smallIl = new ImageList();
			smallIl.ImageSize = new Size(32, 32);
			ImageList largeIl = new ImageList();
			largeIl.ColorDepth = ColorDepth.Depth32Bit;
			largeIl.ImageSize = new Size(160, 160);
			m_listViewLogos.Items.Clear();
			smallIl.Images.Clear();
			largeIl.Images.Clear();
			for (int i = 0; i < m_logoManager.Logos.Count; i++)
			{
				logo = (Logo)m_logoManager.Logos[i];
				// The second argument is the image index, pointing at the images added just below
				// for the same i.
				lvItem = new ListViewItem(logo.Name, i);
				m_listViewLogos.Items.Add(lvItem);
				smallIl.Images.Add(SelectLogoForm.FitImageToScale(logo.Image, smallIl.ImageSize));
				largeIl.Images.Add(SelectLogoForm.FitImageToScale(logo.Image, largeIl.ImageSize));
			}
			m_listViewLogos.LargeImageList = largeIl;
			m_listViewLogos.SmallImageList = smallIl;
			m_listViewLogos.Refresh();
		}

		private void OnButtonOKClick(object sender, EventArgs e)
		{
		}


		/// <summary>
		/// Logo Manager that contains user and predefined logos.
		/// </summary>
		public LogoManager LogoManager
		{
			get
			{
				return m_logoManager;
			}
			set
			{
				m_logoManager = value;
				FillItems();
			}
		}

		/// <summary>
		/// Get selected logo.
		/// </summary>
		public Logo SelectedLogo
		{
			get
			{
				// Uses only the first selected index and checks that it lies inside the logo list,
				// returning null when nothing valid is selected.
				if ((m_listViewLogos.SelectedIndices.Count > 0) && (m_listViewLogos.SelectedIndices[0] >= 0) && (m_listViewLogos.SelectedIndices[0] < m_logoManager.Logos.Count))
					return (Logo)m_logoManager.Logos[m_listViewLogos.SelectedIndices[0]];
				return null;
			}
		}

		private void OnMenuItemSmallIconClick(object sender, EventArgs e)
		{
			m_listViewLogos.View = View.SmallIcon;
		}

		private void OnMenuItemLargeIconClick(object sender, EventArgs e)
		{
			m_listViewLogos.View = View.LargeIcon;
		}

		private void OnMenuItemListClick(object sender, EventArgs e)
		{
			m_listViewLogos.View = View.List;
		}

		private void OnListViewLogosDoubleClick(object sender, EventArgs e)
		{
			// A double-click closes the dialog with OK only when it lands on a valid logo
			// selection.
			if (SelectedLogo != null)
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void OnButtonAddLogoClick(object sender, EventArgs e)
		{
			m_listViewLogos.BeginUpdate();
			int selectedIndex = -1;
			using (OpenFileDialog openFileDialog = new OpenFileDialog())
			{
				openFileDialog.Filter = "(*.BMP;*.JPG;*.GIF;*.PNG)|*.BMP;*.JPG;*.GIF;*.PNG";
				openFileDialog.CheckFileExists = true;
				openFileDialog.CheckPathExists = true;
				openFileDialog.RestoreDirectory = true;
				if (openFileDialog.ShowDialog(this) == DialogResult.OK)
				{
					try
					{
						string name = System.IO.Path.GetFileNameWithoutExtension(openFileDialog.FileName);
						// IndexOf yields -1 when no logo has this file's base name. In that case a
						// new logo is appended and its last position becomes the one to select.
						int index = m_logoManager.Logos.IndexOf(m_logoManager.GetLogoByName(name, true));
						if (index == -1)
						{
							Logo l = m_logoManager.CreateLogo(openFileDialog.FileName, true);
							m_logoManager.Logos.Add(l);
							selectedIndex = m_logoManager.Logos.Count - 1;
						}
						else
						{
							// For an existing name, the target is that name in the user logos
							// folder with the manager's extension. Picking that very file does
							// nothing. Otherwise any answer except No overwrites it.
							string newImageFileName = Path.Combine(m_logoManager.UserLogosPath, name + "." + m_logoManager.LogoImageExtension);
							if (newImageFileName != openFileDialog.FileName)
							{
								if (PritezaMessageBox.Show(FrameworkStrings.BT_ERROR_FILE_EXISTS + ". " + FrameworkStrings.BT_GUI_OVERWRITE + "?", PritezaMessageBoxTypes.Question) != DialogResult.No)
								{
									UpdateExistingLogoImage(index, openFileDialog.FileName, newImageFileName);
									selectedIndex = index;
								}
							}
						}
					}
					catch (Exception ex)
					{
						PritezaMessageBox.Show(ex.Message, PritezaMessageBoxTypes.Error);
					}
				}
			}

			// Refills and reselects only when a logo was added or overwritten. The BeginUpdate
			// above and EndUpdate below bracket every path.
			if (selectedIndex != -1)
			{
				FillItems();
				m_listViewLogos.SelectedIndices.Clear();
				m_listViewLogos.SelectedIndices.Add(selectedIndex);
				m_listViewLogos.Focus();
				m_listViewLogos.Refresh();
			}
			m_listViewLogos.EndUpdate();
		}

		private void UpdateExistingLogoImage(int index, string sourceFileName, string newImageFileName)
		{
			Logo logoToUpdate = m_logoManager.Logos[index];
			List<int> customLogoIndexes = GetUsedLogos(logoToUpdate);

			// Disposing first releases the lock Image.FromFile holds on the file, which lets the
			// copy over it succeed.
			logoToUpdate.Image.Dispose();
			logoToUpdate.Image = null;
			try
			{
				// Clears attributes such as read-only so File.Copy with overwrite does not fail on
				// them.
				File.SetAttributes(newImageFileName, FileAttributes.Normal);
				File.Copy(sourceFileName, newImageFileName, true);

			}
			catch (Exception exc)
			{
				PritezaMessageBox.Show(exc.Message, PritezaMessageBoxTypes.Error);
			}
			// The reload runs even if the copy failed. An unreadable file falls back to the skin's
			// NothingFound.png image.
			try
			{
				logoToUpdate.Image = System.Drawing.Image.FromFile(newImageFileName);
			}
			catch (Exception)
			{
				logoToUpdate.Image = Get.SkinManager.GetImageById("NothingFound.png");
			}

			// Pushes the new image into every settings slot (1–3) that names this logo, then
			// raises LogoDeleted so listeners refresh.
			foreach (int customLogoIndex in customLogoIndexes)
			{
				m_logoManager.SetPredefinedImage(customLogoIndex, logoToUpdate.Image);
			}
			if (customLogoIndexes.Count > 0)
				OnLogoDeleted();
		}

		/// <summary>
		/// Returns the slot numbers whose configured file name equals the logo's Name. For example,
		/// if Logo1FileName and Logo3FileName match, the result is [1, 3].
		/// </summary>
		private static List<int> GetUsedLogos(Logo logoToUpdate)
		{
			List<int> ret = new List<int>();
			if (Get.PritezaSettings.CurrentUserSettings.Logo1FileName == logoToUpdate.Name)
			{
				ret.Add(1);
			}
			if (Get.PritezaSettings.CurrentUserSettings.Logo2FileName == logoToUpdate.Name)
			{
				ret.Add(2);
			}
			if (Get.PritezaSettings.CurrentUserSettings.Logo3FileName == logoToUpdate.Name)
			{
				ret.Add(3);
			}
			return ret;
		}

		private void OnButtonDeleteClick(object sender, EventArgs e)
		{
			if (m_listViewLogos.SelectedIndices.Count == 0)
				return;
			m_listViewLogos.BeginUpdate();

			// Logos are collected before any removal because removing while walking
			// SelectedIndices would shift the remaining indices.
			List<Logo> selectedLogos = new List<Logo>();
			foreach (int index in m_listViewLogos.SelectedIndices)
			{
				selectedLogos.Add(m_logoManager.Logos[index]);
			}
			foreach (Logo l in selectedLogos)
			{
				m_logoManager.RemoveLogo(l);
			}
			// The selection is cleared before refilling, since its indices no longer match the
			// shortened list. LogoDeleted is raised unconditionally once the view is rebuilt.
			m_listViewLogos.SelectedIndices.Clear();
			FillItems();
			m_listViewLogos.EndUpdate();
			OnLogoDeleted();
		}
	}
}

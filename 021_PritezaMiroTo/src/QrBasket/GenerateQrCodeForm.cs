/*
 * Shows tiles or sanitary objects as a paged list of QR code or barcode thumbnails and prints
 * them. The Init overloads refill QrObjectsInfo, set m_type and call RefreshView, which splits the
 * items into tabs of m_eachTabCount and shows only the selected tab's items. The Print button
 * resets m_nextItemIndex and prints m_document; its PrintPage handler fills each page with as many
 * items as fit, carrying the index from page to page. ModuleProperties.Instance.PrintQRcode picks
 * QR mode or barcode mode for both the thumbnail size and the page layout.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Tiles;
using Priteza.Framework.Barcode;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Skin.Controls.AdvancedMenu;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using System.Drawing;

namespace Priteza.MiroTo.QrBasket
{
	public partial class GenerateQrCodeForm : PritezaDialog
	{
		/// <summary>
		/// Records which Init overload filled the list; the settings dialog is told whether the
		/// items are sanitary objects.
		/// </summary>
		enum QrItemType
		{
			Tile = 1,
			Sanitary = 2,
		}
		/// <summary>
		/// Holds every item of the last Init call; the view and the printer both read it by index.
		/// </summary>
		readonly List<IQrObjectInfo> QrObjectsInfo = new List<IQrObjectInfo>();
		private QrItemType m_type = QrItemType.Tile;
		private bool m_advance;

		/// <summary>
		/// Cleared and set to 24-bit colour on every refresh, before the list view's own image list
		/// is set up.
		/// </summary>
		private readonly ImageList m_imageList = new ImageList();
		/// <summary>
		/// Barcode size: thumbnail size in barcode mode, and also the basis of the printed cell and
		/// bitmap size in Print.
		/// </summary>
		private readonly Size m_sizeForLargeImage = new Size(123, 40);
		/// <summary>
		/// Thumbnail size in QR mode.
		/// </summary>
		private readonly Size m_sizeForLargeImageForPollopolyUses = new Size(174, 174);

		/// <summary>
		/// Set while RefreshView rebuilds the list so that a nested call returns at once.
		/// </summary>
		private bool m_isDuringRefreshing;
		/// <summary>
		/// Items per tab page, and so per list refill.
		/// </summary>
		private int m_eachTabCount = 200;
		/// <summary>
		/// Index of the next item to print; it persists across PrintPage events so that each page
		/// continues where the last one ended.
		/// </summary>
		private int m_nextItemIndex;

		private System.ComponentModel.IContainer components;
		private System.Drawing.Printing.PrintDocument m_document;
		private PageSetupDialog m_pageSetupDialog;
		private AdvancedButton m_printSettingsButton;
		private Panel m_panelBottom;
		private AdvancedButton m_buttonCancel;
		private AdvancedButton m_buttonPrint;
		private AdvancedTabControl m_tabControl;
		private ImageListView m_listView;
		private ContextMenuStrip m_contextMenu;
		private ToolStripMenuItem m_menuItemCopy;

		public GenerateQrCodeForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Base layout is made for 96 DPI, so at any other DPI the tab item size is scaled to
		/// match.
		/// </summary>
		protected override void InitForm()
		{
			base.InitForm();
			if (DeviceDpi != 96)
			{
				m_tabControl.ItemSize = DpiCompensateHelper.CompensateDpi(new Size(70, 24));
			}
			InitView();
			Priteza.Framework.Get.SkinManager.SkinThemeChanged += OnSkinThemeChanged;
		}

		/// <summary>
		/// A theme change resets icons and colours, which InitView sets by hand.
		/// </summary>
		private void OnSkinThemeChanged(object sender, EventArgs e)
		{
			InitView();
		}

		private void InitView()
		{
			m_listView.BackColor = Color.White;
			m_listView.ForeColor = Color.Black;
			m_printSettingsButton.Icon = Priteza.Framework.Get.SkinManager.GetIconById("Main\\settings_s.ico", 32);
			m_buttonPrint.Icon = Priteza.Framework.Get.SkinManager.GetIconById("Main\\printDocument_32.ico", 32);
			m_buttonCancel.Icon = Priteza.Framework.Get.SkinManager.GetCancelIcon();
			ContextMenuRenderer.SetContextMenuStyle(m_contextMenu);
			m_menuItemCopy.Image = Priteza.Framework.Get.SkinManager.GetIconById(@"\Menu\copy.ico", 32).ToBitmap();
		}

		/// <summary>
		/// Wraps a single tile in a collection so it takes the same path as a list of tiles.
		/// </summary>
		public void Init(Tile tile)
		{
			var tiles = new TileCollection { tile };
			Init(tiles);
		}

		/// <summary>
		/// Replaces, not appends to, the current items, then redraws from the first tab.
		/// </summary>
		public void Init(TileCollection tileCollection)
		{
			m_advance = false;
			QrObjectsInfo.Clear();
			m_type = QrItemType.Tile;
			foreach (Tile tile in tileCollection)
			{
				TileQrObjectInfo qrObjectInfo = new TileQrObjectInfo(tile);
				QrObjectsInfo.Add(qrObjectInfo);
			}
			RefreshView();
		}

		/// <summary>
		/// Replaces the current items with sanitary objects and marks the type, which changes the
		/// fields the settings dialog offers.
		/// </summary>
		public void Init(IList<ISanitary> sanitaryObjects)
		{
			m_advance = false;
			QrObjectsInfo.Clear();
			m_type = QrItemType.Sanitary;

			foreach(var item in sanitaryObjects)
			{
				if(item.DatabaseType== SanitaryDatabaseTypes.Smart)
				{
					m_advance = false;
				}
				SanitaryQrObjectInfo qrObjectInfo = new SanitaryQrObjectInfo(item);
				QrObjectsInfo.Add(qrObjectInfo);
			}
			RefreshView();
		}

		/// <summary>
		/// Applies the thumbnail size chosen for the current mode; RefreshView runs it before every
		/// refill so a mode change takes effect.
		/// </summary>
		private void ChangeImageSizeOfListView(Size imageSizeOfListView)
		{
			m_imageList.Images.Clear();
			m_imageList.ColorDepth = ColorDepth.Depth24Bit;
			m_listView.InitStandardImages();
			m_listView.LargeImgList.ImageSize = imageSizeOfListView;
			m_listView.AllowTextWrapping = true;
		}

		/// <summary>
		/// pageNumber is a zero-based tab index; refreshmTabControl false keeps the existing tabs,
		/// as when only the selected tab changed.
		/// </summary>
		private void RefreshView(int pageNumber = 0, bool refreshmTabControl = true)
		{
			// Blocks re-entry, for example if clearing or rebuilding the tabs raises
			// OnTabIndexChanged while the list is being filled.
			if (m_isDuringRefreshing)
				return;

			if (QrObjectsInfo == null || QrObjectsInfo.Count == 0)
			{
				m_listView.Clear();
				m_listView.Refresh();
				return;
			}

			try
			{
				if (ModuleProperties.Instance.PrintQRcode)
				{
					ChangeImageSizeOfListView(DpiCompensateHelper.CompensateDpi(m_sizeForLargeImageForPollopolyUses));
				}
				else
				{
					ChangeImageSizeOfListView(DpiCompensateHelper.CompensateDpi(m_sizeForLargeImage));
				}

				m_isDuringRefreshing = true;
				m_listView.BeginUpdate();
				m_listView.Clear(); //clear before refresh tabControl control

				if (refreshmTabControl)
				{
					m_tabControl.TabPages.Clear();

					// Rounds up: 450 items with 200 per tab gives (450 + 199) / 200 = 3 tabs; 200
					// items gives exactly 1.
					var tabCount = (QrObjectsInfo.Count + m_eachTabCount - 1) / m_eachTabCount;

					// A single page needs no tabs, so the tab strip is hidden.
					if (tabCount < 2)
					{
						m_tabControl.Visible = false;
					}
					else
					{
						m_tabControl.Visible = true;
						PrepareToRefresh(tabCount, QrObjectsInfo.Count);
					}
				}
				if (pageNumber < 0)
					pageNumber = 0;

				// Tab 2 starts at item 400; the loop stops at 200 items or at the end of the list,
				// whichever comes first.
				int startItemIndex = pageNumber * m_eachTabCount;
				for (int i = startItemIndex; i < startItemIndex + m_eachTabCount; i++)
				{
					if (i > QrObjectsInfo.Count - 1)
						break;

					IQrObjectInfo iqrObject = QrObjectsInfo[i];
					var li = new ImageListViewItemQrCode(iqrObject);
					m_listView.Items.Add(li);
				}
				m_listView.EndUpdate();
				m_listView.ScrollToTop();
				m_listView.Refresh();
			}
			finally
			{
				m_isDuringRefreshing = false;
			}
		}

		/// <summary>
		/// Labels tabs with one-based item ranges; with 450 items they read 1..200, 201..400 and
		/// 401..450, as the last tab ends at count.
		/// </summary>
		private void PrepareToRefresh(int nOfTabs, int count)
		{
			m_tabControl.TabPages.Clear();
			for (int index = 0; index < nOfTabs; index++)
			{
				int startRange = index * m_eachTabCount + 1;
				int endRange = (index + 1) * m_eachTabCount;
				if (index == nOfTabs - 1)
					endRange = count;
				var tabPage = new TabPage(startRange + @".." + endRange) { Tag = index };
				m_tabControl.TabPages.Add(tabPage);
			}
			m_tabControl.Visible = true;
		}

		/// <summary>
		/// m_nextItemIndex is reset before printing so a second print job starts from the first
		/// item again.
		/// </summary>
		private void OnButtonPrintBarcode_Click(object sender, EventArgs e)
		{
			PrintDialog printDialog = new PrintDialog();
			printDialog.Document = m_document;

			if (printDialog.ShowDialog() == DialogResult.OK)
			{
				try
				{
					m_nextItemIndex = 0;
					printDialog.Document.Print();
				}
				catch (Exception ex)
				{
					// Print errors are reported, not thrown, so the dialog stays open.
					ErrorManager.Report("GenerateBarcodeForm::OnButtonPrintBarcode_Click", ex.Message, true, true, "");
				}
			}
		}

		/// <summary>
		/// Runs once per page; the mode sets how many text rows the printer reserves under each
		/// code: the checked fields in QR mode, one line in barcode mode.
		/// </summary>
		private void OnPrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			if (ModuleProperties.Instance.PrintQRcode)
			{
				QrCodeBarcodePrinter.SetCountRowOfText(QRCodeBarcodeSettings.GetCountOfCheckedFields());
				PrintForPollapoly(e);
				return;
			}

			QrCodeBarcodePrinter.SetCountRowOfText(1);
			Print(e);
		}

		/// <summary>
		/// Draws QR codes at the configured print size; a page that fits no item ends the job
		/// instead of looping forever.
		/// </summary>
		private void PrintForPollapoly(System.Drawing.Printing.PrintPageEventArgs e)
		{
			if (QrObjectsInfo.Count == 0)
			{
				e.HasMorePages = false;
				return;
			}
			Rectangle pageBounds = e.PageBounds;
			Size itemSize = QrCodeBarcodePrinter.GetItemSize(ModuleProperties.Instance.PrintQRCodeImageSize, true);
			int countDataOnPage = QrCodeBarcodePrinter.GetCountItemOnPage(pageBounds, itemSize);

			if (countDataOnPage == 0)
			{
				e.HasMorePages = false;
				return;
			}

			for (int i = 0; i < countDataOnPage; i++)
			{
				if (m_nextItemIndex >= QrObjectsInfo.Count)
				{
					e.HasMorePages = false;
					return;
				}
				IQrObjectInfo qrItemInfo = QrObjectsInfo[m_nextItemIndex++];
				Image qrCodeImage = QRBasketManager.GenerateQRCodeImage(qrItemInfo.QrCodeString, false);
				// An item whose QR image is null still uses up its index and its slot on the page,
				// which is left blank.
				if (qrCodeImage != null)
				{
					var posistion = QrCodeBarcodePrinter.GetQRCodeLocation(pageBounds, itemSize, i);
					var scalledQrCodeImage = new Bitmap(qrCodeImage, DpiCompensateHelper.CompensateDpi(ModuleProperties.Instance.PrintQRCodeImageSize));

					QrCodeBarcodePrinter.Print(e.Graphics, scalledQrCodeImage, QRCodeBarcodeSettings.GetItemInfoTextToShow(qrItemInfo), posistion);
				}
			}
			// More pages are requested only while unprinted items remain.
			e.HasMorePages = QrObjectsInfo.Count > m_nextItemIndex;
		}

		/// <summary>
		/// Barcode layout: each cell is the item size plus a margin of 20 px on the sides and 10 px
		/// above and below, so an item of W×H takes (W+40)×(H+20), and the barcode is drawn at the
		/// cell corner plus (20, 10).
		/// </summary>
		private void Print(System.Drawing.Printing.PrintPageEventArgs e)
		{
			if (QrObjectsInfo.Count == 0)
			{
				e.HasMorePages = false;
				return;
			}
			var space = new Point(20, 10);
			Rectangle pageBounds = e.PageBounds;
			Size itemSize = QrCodeBarcodePrinter.GetItemSize(m_sizeForLargeImage, true);
			itemSize = new Size(itemSize.Width + space.X * 2, itemSize.Height + space.Y * 2);
			int countDataOnPage = QrCodeBarcodePrinter.GetCountItemOnPage(pageBounds, itemSize);

			if (countDataOnPage == 0)
			{
				e.HasMorePages = false;
				return;
			}

			for (int i = 0; i < countDataOnPage; i++)
			{
				if (m_nextItemIndex >= QrObjectsInfo.Count)
				{
					e.HasMorePages = false;
					return;
				}

				IQrObjectInfo iqrObject = QrObjectsInfo[m_nextItemIndex++];
				Image image = iqrObject.GetBarcodeImage();
				string text = iqrObject.OrderNumber;
				// Tile labels show the tile id with the order number, as in the list view; other
				// items print the order number only.
				var tileQrObject = iqrObject as TileQrObjectInfo;
				if (tileQrObject != null)
				{
					text = tileQrObject.TileId + " (O/N:" + tileQrObject.OrderNumber + ")";
				}
				// A missing barcode prints a placeholder image so the slot is not left empty.
				if (image == null)
					image = Priteza.Framework.Get.SkinManager.GetImageById("NothingFound.png");

				var posistion = QrCodeBarcodePrinter.GetQRCodeLocation(pageBounds, itemSize, i);
				var barcodeBitmap = new Bitmap(image, DpiCompensateHelper.CompensateDpi(m_sizeForLargeImage));

				//apply padding to posistion
				posistion = new Point(posistion.X + space.X, posistion.Y + space.Y);
				QrCodeBarcodePrinter.Print(e.Graphics, barcodeBitmap, text, posistion);
			}
			e.HasMorePages = QrObjectsInfo.Count > m_nextItemIndex;
		}

		/// <summary>
		/// Opens the print settings of the codes; the page is drawn again when the printed fields changed.
		/// </summary>
		private void OnPrintSettingsButton_Click(object sender, EventArgs e)
		{
			// The shared settings dialog is set up for the current item type before it is shown.
			QRCodeBarcodeSettings settings = SystemDialogController.Instance.QRCodeBarcodeSettings;
			settings.Init(false, m_type == QrItemType.Sanitary);
			if (settings.ShowDialog() == DialogResult.OK && settings.PropertiesChanged())
			{
				// Stays on the selected tab and keeps the tabs, since only the item text and
				// images change.
				RefreshView(m_tabControl.SelectedIndex, false);
			}
		}

		private void OnTabIndexChanged(object sender, EventArgs e)
		{
			RefreshView(m_tabControl.SelectedIndex, false);
		}

		private void ContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Copy is offered only when an item is selected.
			m_menuItemCopy.Enabled = (m_listView.SelectedItem != null);
		}

		private void OnMenuItemCopy_Click(object sender, EventArgs e)
		{
			CopyImageToClipboard();
		}

		private void CopyImageToClipboard()
		{
			if (m_listView.SelectedItem == null)
				return;
			try
			{
				Clipboard.SetImage(m_listView.SelectedItem.GetImage());
			}
			catch (Exception)
			{
			}
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			// Ctrl+C copies the selected image, then the key still goes on to the base handling.
			if ((keyData == (Keys.Control | Keys.C)))
			{
				CopyImageToClipboard();
			}

			return base.ProcessDialogKey(keyData); //prenese opet na :_parrent_
		}

		protected override void Dispose(bool disposing)
		{
			// Removes the handler added in InitForm.
			if (disposing)
				Priteza.Framework.Get.SkinManager.SkinThemeChanged -= OnSkinThemeChanged;
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: the list fills the form above the bottom tab strip, which starts
		/// hidden, and the button panel; Cancel is the form's CancelButton.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_document = new System.Drawing.Printing.PrintDocument();
			this.m_printSettingsButton = new AdvancedButton();
			this.m_pageSetupDialog = new PageSetupDialog();
			this.m_panelBottom = new Panel();
			this.m_buttonCancel = new AdvancedButton();
			this.m_buttonPrint = new AdvancedButton();
			this.m_tabControl = new AdvancedTabControl();
			this.m_listView = new ImageListView();
			this.m_contextMenu = new ContextMenuStrip(this.components);
			this.m_menuItemCopy = new AdvancedToolStripMenuItem();
			this.m_panelBottom.SuspendLayout();
			this.m_contextMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_document
			// 
			this.m_document.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.OnPrintPage);
			// 
			// m_printSettingsButton
			// 
			this.m_printSettingsButton.ActiveTextColor = false;
			this.m_printSettingsButton.AdvancedMode = false;
			this.m_printSettingsButton.AutoCheck = false;
			this.m_printSettingsButton.AutoScaleIcon = false;
			this.m_printSettingsButton.BackColor = Color.Transparent;
			this.m_printSettingsButton.BackColorGradient = Color.White;
			this.m_printSettingsButton.BackgroundImageLayout = ImageLayout.Stretch;
			this.m_printSettingsButton.BorderStyleLeft = BorderStyles.None;
			this.m_printSettingsButton.BorderStyleRight = BorderStyles.None;
			this.m_printSettingsButton.BottomColorGradient = Color.Empty;
			this.m_printSettingsButton.Checked = false;
			this.m_printSettingsButton.DarkShadeColor = Color.FromArgb(168, 155, 140);
			this.m_printSettingsButton.Description = "";
			this.m_printSettingsButton.DisabledIcon = null;
			this.m_printSettingsButton.Dock = DockStyle.Left;
			this.m_printSettingsButton.ForeColorGradient = Color.FromArgb(233, 229, 224);
			this.m_printSettingsButton.Icon = null;
			this.m_printSettingsButton.IconMouseDown = null;
			this.m_printSettingsButton.IconMouseOver = null;
			this.m_printSettingsButton.Id = null;
			this.m_printSettingsButton.IgnoreSkin = false;
			this.m_printSettingsButton.ImageAlign = ContentAlignment.BottomCenter;
			this.m_printSettingsButton.Location = new Point(0, 0);
			this.m_printSettingsButton.Name = "m_printSettingsButton";
			this.m_printSettingsButton.Orientation = Orientation.Horizontal;
			this.m_printSettingsButton.ShowDialogIndicator = false;
			this.m_printSettingsButton.ShowSettingsIndicator = false;
			this.m_printSettingsButton.Size = new Size(90, 84);
			this.m_printSettingsButton.Style = ButtonStyles.Normal;
			this.m_printSettingsButton.TabIndex = 5;
			this.m_printSettingsButton.Text = "Settings";
			this.m_printSettingsButton.TextAlign = ContentAlignment.BottomCenter;
			this.m_printSettingsButton.TextAntiAlias = false;
			this.m_printSettingsButton.TextOffset = 0;
			this.m_printSettingsButton.UseOverline = false;
			this.m_printSettingsButton.UseRightLine = false;
			this.m_printSettingsButton.UseVisualStyleBackColor = false;
			this.m_printSettingsButton.Click += new EventHandler(this.OnPrintSettingsButton_Click);
			// 
			// m_pageSetupDialog
			// 
			this.m_pageSetupDialog.Document = this.m_document;
			// 
			// m_panelBottom
			// 
			this.m_panelBottom.Controls.Add(this.m_printSettingsButton);
			this.m_panelBottom.Controls.Add(this.m_buttonCancel);
			this.m_panelBottom.Controls.Add(this.m_buttonPrint);
			this.m_panelBottom.Dock = DockStyle.Bottom;
			this.m_panelBottom.Location = new Point(0, 501);
			this.m_panelBottom.Name = "m_panelBottom";
			this.m_panelBottom.Size = new Size(941, 84);
			this.m_panelBottom.TabIndex = 18;
			// 
			// m_buttonCancel
			// 
			this.m_buttonCancel.ActiveTextColor = false;
			this.m_buttonCancel.AdvancedMode = false;
			this.m_buttonCancel.AutoCheck = false;
			this.m_buttonCancel.AutoScaleIcon = false;
			this.m_buttonCancel.BackColor = Color.Transparent;
			this.m_buttonCancel.BackColorGradient = Color.White;
			this.m_buttonCancel.BackgroundImageLayout = ImageLayout.Stretch;
			this.m_buttonCancel.BorderStyleLeft = BorderStyles.None;
			this.m_buttonCancel.BorderStyleRight = BorderStyles.None;
			this.m_buttonCancel.BottomColorGradient = Color.Empty;
			this.m_buttonCancel.Checked = false;
			this.m_buttonCancel.DarkShadeColor = Color.FromArgb(168, 155, 140);
			this.m_buttonCancel.Description = "";
			this.m_buttonCancel.DialogResult = DialogResult.Cancel;
			this.m_buttonCancel.DisabledIcon = null;
			this.m_buttonCancel.Dock = DockStyle.Right;
			this.m_buttonCancel.ForeColorGradient = Color.FromArgb(168, 155, 140);
			this.m_buttonCancel.Icon = null;
			this.m_buttonCancel.IconMouseDown = null;
			this.m_buttonCancel.IconMouseOver = null;
			this.m_buttonCancel.Id = null;
			this.m_buttonCancel.IgnoreSkin = false;
			this.m_buttonCancel.ImageAlign = ContentAlignment.BottomCenter;
			this.m_buttonCancel.Location = new Point(779, 0);
			this.m_buttonCancel.Name = "m_buttonCancel";
			this.m_buttonCancel.Orientation = Orientation.Horizontal;
			this.m_buttonCancel.ShowDialogIndicator = false;
			this.m_buttonCancel.ShowSettingsIndicator = false;
			this.m_buttonCancel.Size = new Size(72, 84);
			this.m_buttonCancel.Style = ButtonStyles.Normal;
			this.m_buttonCancel.TabIndex = 1;
			this.m_buttonCancel.Text = "Cancel";
			this.m_buttonCancel.TextAlign = ContentAlignment.BottomCenter;
			this.m_buttonCancel.TextAntiAlias = false;
			this.m_buttonCancel.TextOffset = 0;
			this.m_buttonCancel.UseOverline = false;
			this.m_buttonCancel.UseRightLine = false;
			this.m_buttonCancel.UseVisualStyleBackColor = true;
			// 
			// m_buttonPrint
			// 
			this.m_buttonPrint.ActiveTextColor = false;
			this.m_buttonPrint.AdvancedMode = false;
			this.m_buttonPrint.AutoCheck = false;
			this.m_buttonPrint.AutoScaleIcon = false;
			this.m_buttonPrint.BackColor = Color.Transparent;
			this.m_buttonPrint.BackColorGradient = Color.White;
			this.m_buttonPrint.BackgroundImageLayout = ImageLayout.Stretch;
			this.m_buttonPrint.BorderStyleLeft = BorderStyles.None;
			this.m_buttonPrint.BorderStyleRight = BorderStyles.None;
			this.m_buttonPrint.BottomColorGradient = Color.Empty;
			this.m_buttonPrint.Checked = false;
			this.m_buttonPrint.DarkShadeColor = Color.FromArgb(168, 155, 140);
			this.m_buttonPrint.Description = "";
			this.m_buttonPrint.DisabledIcon = null;
			this.m_buttonPrint.Dock = DockStyle.Right;
			this.m_buttonPrint.ForeColorGradient = Color.FromArgb(168, 155, 140);
			this.m_buttonPrint.Icon = null;
			this.m_buttonPrint.IconMouseDown = null;
			this.m_buttonPrint.IconMouseOver = null;
			this.m_buttonPrint.Id = null;
			this.m_buttonPrint.IgnoreSkin = false;
			this.m_buttonPrint.ImageAlign = ContentAlignment.BottomCenter;
			this.m_buttonPrint.Location = new Point(851, 0);
			this.m_buttonPrint.Name = "m_buttonPrint";
			this.m_buttonPrint.Orientation = Orientation.Horizontal;
			this.m_buttonPrint.ShowDialogIndicator = false;
			this.m_buttonPrint.ShowSettingsIndicator = false;
			this.m_buttonPrint.Size = new Size(90, 84);
			this.m_buttonPrint.Style = ButtonStyles.Normal;
			this.m_buttonPrint.TabIndex = 0;
			this.m_buttonPrint.Text = "Print";
			this.m_buttonPrint.TextAlign = ContentAlignment.BottomCenter;
			this.m_buttonPrint.TextAntiAlias = false;
			this.m_buttonPrint.TextOffset = 0;
			this.m_buttonPrint.UseOverline = false;
			this.m_buttonPrint.UseRightLine = false;
			this.m_buttonPrint.UseVisualStyleBackColor = false;
			this.m_buttonPrint.Click += new EventHandler(this.OnButtonPrintBarcode_Click);
			// 
			// m_tabControl
			// 
			this.m_tabControl.ActiveBackgroundColor = Color.FromArgb(250, 250, 250);
			this.m_tabControl.Alignment = TabAlignment.Bottom;
			this.m_tabControl.BackColorGradient = Color.White;
			this.m_tabControl.BackColorGradientSelected = Color.White;
			this.m_tabControl.BoldFont = false;
			this.m_tabControl.ControlColor = Color.FromArgb(250, 250, 250);
			this.m_tabControl.Dock = DockStyle.Bottom;
			this.m_tabControl.DrawMode = TabDrawMode.OwnerDrawFixed;
			this.m_tabControl.ForeColorGradient = Color.FromArgb(233, 229, 224);
			this.m_tabControl.ForeColorGradientSelected = Color.FromArgb(180, 180, 180);
			this.m_tabControl.HotTrack = true;
			this.m_tabControl.ItemSize = new Size(70, 24);
			this.m_tabControl.LeftActiveLine = false;
			this.m_tabControl.LeftBorder = false;
			this.m_tabControl.LineActiveStatusColor = Color.FromArgb(235, 93, 11);
			this.m_tabControl.LineStatusColor = Color.FromArgb(213, 213, 213);
			this.m_tabControl.Location = new Point(0, 477);
			this.m_tabControl.MouseOverBackgroundColor = Color.FromArgb(222, 222, 222);
			this.m_tabControl.MouseOverLineStatusColor = Color.FromArgb(178, 178, 178);
			this.m_tabControl.Name = "m_tabControl";
			this.m_tabControl.SelectedIndex = 0;
			this.m_tabControl.Size = new Size(941, 24);
			this.m_tabControl.SizeMode = TabSizeMode.Fixed;
			this.m_tabControl.Style = AdvancedTabControlStyle.Default;
			this.m_tabControl.TabButtonBackColor = Color.FromArgb(235, 235, 235);
			this.m_tabControl.TabIndex = 19;
			this.m_tabControl.TextColor = Color.FromArgb(0, 0, 0);
			this.m_tabControl.Visible = false;
			this.m_tabControl.SelectedIndexChanged += new EventHandler(this.OnTabIndexChanged);
			// 
			// m_listView
			// 
			this.m_listView.Alignment = ListViewAlignment.Top;
			this.m_listView.AllowColumnReorder = false;
			this.m_listView.AscendingSortedImg = null;
			this.m_listView.AutoFocusWhileDragItem = false;
			this.m_listView.CellSelectionColor = Color.FromArgb(235, 93, 11);
			this.m_listView.ContextMenuStrip = this.m_contextMenu;
			this.m_listView.CorruptImg = null;
			this.m_listView.DescendingSortedImg = null;
			this.m_listView.Dock = DockStyle.Fill;
			this.m_listView.EditMode = false;
			this.m_listView.FullRowSelect = true;
			this.m_listView.HideSelectionAdvanced = true;
			this.m_listView.IsLastColumnFill = true;
			this.m_listView.LabelEdit = false;
			this.m_listView.LoadingImg = null;
			this.m_listView.Location = new Point(0, 0);
			this.m_listView.MultiSelect = false;
			this.m_listView.NAImg = null;
			this.m_listView.Name = "m_listView";
			this.m_listView.RowSelectionColor = Color.FromArgb(235, 235, 235);
			this.m_listView.ShowProgressBar = true;
			this.m_listView.Size = new Size(941, 477);
			this.m_listView.SizeImageOfBothMode = new Size(60, 60);
			this.m_listView.Sorted = SortOrder.None;
			this.m_listView.SortedColumn = -1;
			this.m_listView.Sorting = SortOrder.None;
			this.m_listView.TabIndex = 20;
			this.m_listView.ViewMode = ImageListViewMode.Thumbnails;
			// 
			// m_contextMenu
			// 
			this.m_contextMenu.Items.AddRange(new ToolStripItem[] { this.m_menuItemCopy });
			this.m_contextMenu.Name = "m_contextMenu";
			this.m_contextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenu_Opening);
			// 
			// m_menuItemCopy
			// 
			this.m_menuItemCopy.Name = "m_menuItemCopy";
			this.m_menuItemCopy.Text = "Copy";
			this.m_menuItemCopy.Click += new EventHandler(this.OnMenuItemCopy_Click);
			// 
			// GenerateQrCodeForm
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.m_buttonCancel;
			this.ClientSize = new Size(941, 585);
			this.Controls.Add(this.m_listView);
			this.Controls.Add(this.m_tabControl);
			this.Controls.Add(this.m_panelBottom);
			this.FormBorderStyle = FormBorderStyle.Sizable;
			this.MinimumSize = new Size(444, 325);
			this.Name = "GenerateQrCodeForm";
			this.Text = "Print QR Code/Barcode";
			this.m_panelBottom.ResumeLayout(false);
			this.m_contextMenu.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}

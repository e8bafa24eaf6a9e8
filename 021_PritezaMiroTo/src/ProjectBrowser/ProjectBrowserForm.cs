#region

#region using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

using Priteza.Datamodel.Document;

using Priteza.Framework;
using Priteza.Framework.Document;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.Util;

using Priteza.MiroTo.BasketBrowser;
using Priteza.MiroTo.OnlineServices;

using ContextMenuRenderer = Priteza.Framework.Skin.Controls.AdvancedMenu.ContextMenuRenderer;

#endregion

#endregion using directives

#region ProjectBrowserForm

namespace Priteza.MiroTo.ProjectBrowser
{
	public partial class ProjectBrowserForm : PritezaDialog
	{
		#region Fields
		private string _currentProjectFile;
		private Image _projectPreviewImage;
		private CustomerInfo _customerInfo;
		private VideoView _videoView;
		private ImageListViewProjectMedia imageListViewProjectPictures;
		private ImageListViewProjectMedia imageListViewProjectVideo;
		private bool _projectOpened;
		private bool _mediaChanged;
		private Form _callerForm;
		private bool _isLoading;
		private bool _foldersChanged;
		private List<FileInfo> _filesToBeDeleted;
		private List<ProjectRecord> _xprojectsToBeDeleted;
		private string _selectedFolder;
#if OTHER_VERSION
		private ElementHost elementHost1;
		private ElementHost elementHost2;
#endif
		private IContainer components;
		private Panel panelLeft;
		private Panel panelRight;
		private AdvancedTabControl tabControl1;
		private AdvancedTabControl tabControlLeftPanel;
		private Splitter splitter1;
		private TabPage tabPageProjectFolders;
		private TabPage tabPageCurrentUser;
		private ImageListView imageListViewProjects;
		private AdvancedButton buttonOpenProject;
		private Panel panelProjects;
		private ProjectFoldersTree _projectFolderTree1;
		private AdvancedButton buttonCancel;
		private AdvancedButton buttonProjectInformation;
		private AdvancedButton buttonViewMode;
		internal ContextMenuStrip contextMenuStripViewMode;
		private ToolStripMenuItem sichtbarkeitAlsNamensangabeToolStripMenuItem;
		private ToolStripMenuItem sichtbarkeitAlsMiniaturbildToolStripMenuItem;
		private ToolStripMenuItem sichtbarkeitBeidesToolStripMenuItem;
		internal ContextMenuStrip contextMenuStripProjects;
		private ToolStripMenuItem deleteToolStripMenuItem;
		private ToolStripMenuItem projektinformationenToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator1;
		private TabPage tabPageMedia;
		private Splitter splitter2;
		private AdvancedButton buttonDeleteProject;
		private AdvancedButton buttonPrintPicture;
		private TabPage tabPageVideo;
		private PictureBox pictureBoxPreview;
		private ImageListViewProjectMedia imageListViewObjects;
		private Panel panelPreview;
		private Splitter splitter3;
		private AdvancedButton buttonSortProjects;
		private ContextMenuStrip contextMenuStripSortProjects;
		private ToolStripMenuItem namenToolStripMenuItem;
		private ToolStripMenuItem datumToolStripMenuItem;
		private AdvancedButton buttonSaveAs;
		private ToolStripMenuItem importiereProjektAusArchivToolStripMenuItem;
		private ToolStripMenuItem exportiereProjektAlsArchivToolStripMenuItem;
		private ToolStripMenuItem exportiereProjektAlsArchivUndSendeAlsMailToolStripMenuItem;
		internal ContextMenuStrip contextMenuStripMedia;
		private ToolStripMenuItem sendByEmailToolStripMenuItem;
		private AdvancedButton buttonSendByEmail;
		private ToolStripMenuItem toolStripSaveAs;
		private ToolStripMenuItem toolStripPrintPicture;
		private ToolStripMenuItem toolStripDeletePictureMedia;
		private AdvancedButton buttonAddWaterMark;
		private AdvancedButton buttonPublishToVisoPolis;
		private ToolStripMenuItem addWatermarkToolStripMenuItem;
		private Panel panelCustomerLogo;
		private PictureBox pictureBoxCustomerLogo;
		private AdvancedPanel panelCustomerInfo;
		private Label label1;
		private Label label2;
		private Label label3;
		private Label label4;
		private Label label5;
		private LinkLabel linkLabel1;
		private Label label6;
		private Label label7;
		private Label label8;
		private PictureBox pictureBox1;
		private Label label9;
		private Label label10;
		private Label label11;
		private Label label12;
		private AdvancedPanel panelCustomerDetails;
		private SeparatedGroupBox groupBoxProjects;
		private Splitter splitter5;
		private SeparatedGroupBox groupBoxMedia;
		private AdvancedButton buttonPublishToBrivaliaPriteza360;
		private AdvancedButton buttonPublishToYouTube;
		private ToolStripMenuItem shareOnlineToolStripMenuItem;
		private AdvancedButton buttonSortMedia;
		private ContextMenuStrip contextMenuStripSortMedia;
		private ToolStripMenuItem namenMediaToolStripMenuItem;
		private ToolStripMenuItem datumMediaToolStripMenuItem;
		private ToolStripMenuItem toolStripCopyMedia;
		private ToolStripMenuItem toolStripPasteMedia;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem renameToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripMenuItem createArchitectLayoutToolStripMenuItem;
		private Splitter splitter6;
		private SeparatedGroupBox groupBoxOnlineMedia;
		private ImageListViewProjectMedia imageListViewOnlineMedia;
		private ToolStripSeparator toolStripSeparator4;
		private ToolStripMenuItem downloadToolStripMenuItem;
		private ToolStripMenuItem toolStripPublishToBrivaliaPriteza;
		private ToolStripMenuItem toolStripPublishToYoutube;
		private ToolStripSeparator toolStripSeparator5;
		private ToolStripSeparator toolStripSeparator6;
		private TabPage tabPageBrivaliaPriteza360;
		private Priteza360ChromiumBrowser onlineProjectBrowser1;
		private ToolStripMenuItem publishProjectsToBrivaliaVisoToolStripMenuItem;
		private ToolStripMenuItem menuShowLocationInBasket;
		private Splitter splitter4;
		private ToolStripSeparator toolStripSeparator7;
		private ToolStripMenuItem toolStripShowFileLocation;
		private AdvancedButton buttonSearch;
		private AdvancedPanel panelSearch;
		private ToolStripMenuItem markAsReadonlyToolStripMenuItem;
		private SearchObjectTextBoxControl projectSearchObjectTextBoxControl;
#if OTHER_VERSION
		private WPFControls.Controls.LoadingSpinner loadingSpinner;
		private ElementHost elementHostLoadingSpinner;
#endif
		private Label labelLoading;
		private AdvancedPanel panelOnlineMedia;
		private AdvancedButton buttonShowPreviousOnlineMedia;
		private AdvancedButton buttonShowNextOnlineMedia;
		private Panel panelSort;
		private AdvancedTabControl allSortTabControl1;
		#endregion

		#region Properties
		/// <summary>
		/// Backing path of the project file currently chosen in the browser; the accessor adds no
		/// checks, so null passes straight through.
		/// </summary>
		private string CurrentProjectFile
		{
			get { return _currentProjectFile; }
			set { _currentProjectFile = value; }
		}

		/// <summary>
		/// Display name of the current projects folder: the last path segment after the final
		/// backslash. For example, "D:\Projects\Kitchen" yields "Kitchen", and a path without a
		/// backslash is returned whole.
		/// </summary>
		public string CurrentProjectsFolderName
		{
			get
			{
				string folderName = Priteza.Framework.Document.DocumentManager.CurrentFolderOfProjects;
				int separatorIndex = folderName.LastIndexOf('\\');
				if (separatorIndex >= 0)
					folderName = folderName.Substring(separatorIndex + 1);

				// An empty segment means the path ended in a backslash or was empty. A label is
				// substituted, "network projects" when the full path counts as a network project
				// and "root" otherwise, so the caption is never blank.
				if (folderName == "")
				{
					folderName = NetworkProjectOperation.IsNetworkProject(Priteza.Framework.Document.DocumentManager.CurrentFolderOfProjects)
						? FrameworkStrings.NETWORK_PROJECTS
						: FrameworkStrings.ROOT;
				}
				return folderName;
			}
		}

		/// <summary>
		/// Mode the dialog was opened in; it is set from outside and is not read by the code here.
		/// </summary>
		internal ProjectBrowserModes BrowserMode { get; set; }

		private Form CallerForm
		{
			get { return _callerForm; }
			set { _callerForm = value; }
		}

		/// <summary>
		/// Static shortcut to the shared cache singleton, so every instance of this form works on
		/// the same project cache.
		/// </summary>
		public static ProjectCacheManager ProjectCacheManager
		{
			get { return ProjectCacheManager.Instance; }
		}
		#endregion

		#region ProjectBrowserForm
		/// <summary>
		/// The lists are created before InitializeComponent, so designer-triggered handlers never
		/// see null collections.
		/// </summary>
		public ProjectBrowserForm()
		{
			_customerInfo = new CustomerInfo();

			_filesToBeDeleted = new List<FileInfo>();

			_xprojectsToBeDeleted = new List<ProjectRecord>();

			InitializeComponent();

			// The form starts fully transparent so it is not drawn while the lists and layout are
			// still being built. ChangeOpacityOnHide lets the base dialog handle opacity when the
			// form is hidden and shown again.
			this.OverrideFullScreenMode = true;

			//Video
			_videoView = new VideoView();
			// The video view is created in code, not by the designer, and fills the whole video
			// tab.
			_videoView.Dock = DockStyle.Fill;
			tabPageVideo.Controls.Add(_videoView);

			_projectFolderTree1.ShowOnlineProjects = true;
			_projectFolderTree1.ShowButtonSetRootFolder = true;

			// The cache is initialised before any list is filled, because later project loading
			// reads from it.
			ProjectCacheManager.Initialize();
			ContextMenuRenderer.SetContextMenuStyle(this.contextMenuStripProjects);
			ContextMenuRenderer.SetContextMenuStyle(this.contextMenuStripMedia);
			ContextMenuRenderer.SetContextMenuStyle(this.contextMenuStripViewMode);
			ContextMenuRenderer.SetContextMenuStyle(this.contextMenuStripSortProjects);
			ContextMenuRenderer.SetContextMenuStyle(this.contextMenuStripSortMedia);

			this.Opacity = 0;
			this.ChangeOpacityOnHide = true;
		}
		#endregion

		#region OnLoad
		/// <summary>
		/// Runs after InitForm has already set this button visible. The final visibility is decided
		/// here: the button is hidden for the Braverex/Welrirel customer group.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			this.Icon = SkinManager.GetIconById("MainApp.ico", 32);

			buttonPublishToBrivaliaPriteza360.Visible = !PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBraverexOrWelrirel();
		}
		#endregion

		#region InitForm
		/// <summary>
		/// Builds every list, menu and layout setting from the stored module properties. Several
		/// steps depend on their order, as noted below.
		/// </summary>
		protected override void InitForm()
		{
			base.InitForm();

			imageListViewObjects.InitStandardImages();
			imageListViewObjects.ShowAdvancedScrollbar = true;

			// Sizes are given in 96-DPI pixels and scaled to the monitor. For example, 160x112
			// becomes 320x224 at 192 DPI.
			imageListViewObjects.ImageSize = DpiCompensateHelper.CompensateDpi(new Size(160, 112));
			imageListViewObjects.MediaTypes = MediaTypes.AllMedia;
			// The combined media list loads its items in pages of 50 instead of all at once.
			imageListViewObjects.CountObjectToShowPerPage = 50;

			imageListViewProjectPictures.InitStandardImages();
			imageListViewProjectPictures.ShowAdvancedScrollbar = true;
			imageListViewProjectPictures.MediaTypes = MediaTypes.Picture;
			imageListViewProjectPictures.ShowTabs = false;
			imageListViewProjectPictures.ImageSize = DpiCompensateHelper.CompensateDpi(new Size(135, 90));


			imageListViewProjectVideo.InitStandardImages();
			imageListViewProjectVideo.ShowAdvancedScrollbar = true;
			imageListViewProjectVideo.MediaTypes = MediaTypes.Video;
			imageListViewProjectVideo.ShowTabs = false;
			imageListViewProjectVideo.ImageSize = DpiCompensateHelper.CompensateDpi(new Size(135, 90));

			imageListViewOnlineMedia.InitStandardImages();
			imageListViewOnlineMedia.ShowAdvancedScrollbar = true;
			imageListViewOnlineMedia.MediaTypes = MediaTypes.Panorama;
			imageListViewOnlineMedia.ShowTabs = false;
			imageListViewOnlineMedia.ImageSize = DpiCompensateHelper.CompensateDpi(new Size(135, 90));

			imageListViewProjects.ViewMode = ImageListViewMode.Thumbnails;
			imageListViewProjects.ShowAdvancedScrollbar = true;
			imageListViewProjects.AutoScroll = false;

			Size s = ModuleProperties.Instance.ProjectThumbnailSize;

			// Stored thumbnail sizes larger than 256 (DPI-scaled) on either side are replaced with
			// a fixed 150x150. This keeps the image list small enough to handle, since very large
			// entries use a lot of memory. Any stored size within the limit is used as it is.
			if (s.Width > DpiCompensateHelper.CompensateDpi(256) || s.Height > DpiCompensateHelper.CompensateDpi(256))
			{
				imageListViewProjects.LargeImgList = new ImageList() { ImageSize = DpiCompensateHelper.CompensateDpi(new Size(150, 150)) };
			}
			else
			{
				imageListViewProjects.LargeImgList = new ImageList { ImageSize = s };
			}
			imageListViewProjects.LargeImgList.ColorDepth = ColorDepth.Depth24Bit;

			imageListViewProjects.SmallImgList = new ImageList() { ImageSize = DpiCompensateHelper.CompensateDpi(new Size(20, 20)) };

			// Runs after both image lists are assigned, so the standard images are created at the
			// final sizes.
			imageListViewProjects.InitStandardImages();

			imageListViewProjects.AllowColumnReorder = false;
			imageListViewProjects.EditMode = true;
			imageListViewProjects.FullRowSelect = true;
			imageListViewProjects.ShowProgressBar = true;

			// The columns are built while ViewMode is still Thumbnails, which was set above. This
			// gives the project-name column its 120 width; the 200 width applies only in Both
			// mode. The stored view mode is applied afterwards.
			InitDataGridViewColumns();
			imageListViewProjects.SetGridlinesVisibility(false);
			imageListViewProjects.SetRowHeadersVisibility(false);

			imageListViewProjects.ViewMode = ModuleProperties.Instance.ViewMode;

			imageListViewProjects.OverrideZoomingOnMouseWheel = true;
			// Must follow the ViewMode assignment so the button caption matches the mode that was
			// restored.
			UpdateViewModeButton();

			imageListViewProjects.BringToFront();

			ApplyProjectsSortOrder(ModuleProperties.Instance.ProjectsSortMode);
			ApplyMediaSortOrder(ModuleProperties.Instance.MediaSortMode);

			buttonSortProjects.Visible = true;
			buttonSortMedia.Visible = false;
			buttonViewMode.Visible = true;
			UpdatePriteZaButtonsContent();
			UpdatePriteZaDalvazaButtonsContent();
			// Checks the context-menu entry for the restored view mode; any mode other than
			// Thumbnails or Both maps to Details.
			if (imageListViewProjects.ViewMode == ImageListViewMode.Thumbnails)
			{
				ChangeSelection(contextMenuStripViewMode, sichtbarkeitAlsMiniaturbildToolStripMenuItem);
			}
			else if (imageListViewProjects.ViewMode == ImageListViewMode.Both)
			{
				ChangeSelection(contextMenuStripViewMode, sichtbarkeitBeidesToolStripMenuItem);
			}
			else
			{
				ChangeSelection(contextMenuStripViewMode, sichtbarkeitAlsNamensangabeToolStripMenuItem);
			}
			// No project is selected yet, so the actions that act on a project start disabled.
			buttonProjectInformation.Enabled = false;
			buttonDeleteProject.Enabled = false;

			buttonPrintPicture.Visible = false;
			buttonSaveAs.Visible = false;

			buttonAddWaterMark.Visible = false;
			buttonPublishToVisoPolis.Visible = false;
			buttonPublishToBrivaliaPriteza360.Visible = true;

			AcceptButton = buttonOpenProject;
			CancelButton = buttonCancel;

			// With no usable saved geometry, the stale setting is cleared and the form is fitted
			// to the screen using a margin value of 20.
			if (!FormPositionSettings.ContainsSettings(ModuleProperties.Instance.OpenProjectFormGeometrySettings))
			{
				ModuleProperties.Instance.OpenProjectFormGeometrySettings = string.Empty;
				Priteza.Framework.UI.UIManager.ResizeFormToScreen(this, 20);
			}

			// In the server product the form nearly fills the working area of its screen, leaving
			// 40 pixels in each dimension.
			if (Application.ProductName == "PriteZa Server")
			{
				Rectangle area = Screen.GetWorkingArea(this);
				this.Size = new Size(area.Width - 40, area.Height - 40);
			}

			// Splitter positions are restored after the form size is final, so they are not
			// clamped against an interim size.
			splitter1.SplitPosition = ModuleProperties.Instance.SplitterLeftRightPosition;
			splitter2.SplitPosition = ModuleProperties.Instance.SplitterProjectFoldersPosition;
			splitter4.SplitPosition = ModuleProperties.Instance.SplitterProjectsRightPosition;
			UpdateLabelCustomerInfo();

			// These customers get no 360/YouTube publishing: the tab is removed rather than
			// hidden, and every related entry point is hidden.
			if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBraverexOrWelrirel())
			{
				tabControlLeftPanel.TabPages.Remove(tabPageBrivaliaPriteza360);
				publishProjectsToBrivaliaVisoToolStripMenuItem.Visible = false;
				toolStripPublishToBrivaliaPriteza.Visible = false;
				buttonPublishToBrivaliaPriteza360.Visible = false;
				buttonPublishToYouTube.Visible = false;
			}

			// The basket-location menu is hidden by default and shown only for the Dalvaza customer.
			// Its status is refreshed at that point.
			menuShowLocationInBasket.Visible = false;
			if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsDalvaza())
			{
				menuShowLocationInBasket.Visible = true;
				UpdateDalvazaBasketLocationStatus();
			}

			// Only non-96-DPI displays get rescaled tab and panel sizes; at 96 DPI the designer
			// values are already correct. When two panelLeft assignments appear in sequence, the
			// second one determines the result.
			if (DpiCompensateHelper.GetDpiFactor() != 1)
			{
				tabControlLeftPanel.ItemSize = DpiCompensateHelper.CompensateDpi(new Size(144, 40));
				panelCustomerInfo.MinimumSize = DpiCompensateHelper.CompensateDpi(new Size(244, 244));
				panelCustomerInfo.Size = DpiCompensateHelper.CompensateDpi(new Size(244, 244));
				tabControl1.ItemSize = DpiCompensateHelper.CompensateDpi(new Size(300, 32));
				panelLeft.Size = DpiCompensateHelper.CompensateDpi(new Size(252, 687));
				panelLeft.Size = DpiCompensateHelper.CompensateDpi(new Size(296, 687));
				allSortTabControl1.Size = new Size(806, DpiCompensateHelper.CompensateDpi(24));
				allSortTabControl1.ItemSize = DpiCompensateHelper.CompensateDpi(new Size(70, 25));
			}
			// Subscribes to skin changes so icons reload when the theme changes; the handler
			// reloads icons only, not texts.
			SkinManager.SkinThemeChanged += SkinManager_SkinThemeChanged;
			projectSearchObjectTextBoxControl.SetHint(Priteza.MiroTo.ControlsStrings.SEARCH_PROJECTS);

			onlineProjectBrowser1.DefaultHomePage = "OnlineProjects";
			// For the Brivalia and Pelvabex customers, the media actions are hidden. This
			// overrides the visibility set earlier in this method.
			if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia() ||
			   PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsPelvabex())
			{
				buttonAddWaterMark.Visible = false;
				buttonSendByEmail.Visible = false;
				buttonSaveAs.Visible = false;
				buttonPublishToYouTube.Visible = false;
				buttonSortMedia.Visible = false;
			}
		}

		/// <summary>
		/// Caption is two lines, "View:" followed by the current mode name. Modes other than
		/// Thumbnails and Both are shown as Details.
		/// </summary>
		private void UpdateViewModeButton()
		{
			string typeString;

			if (imageListViewProjects.ViewMode == ImageListViewMode.Thumbnails)
				typeString = Priteza.MiroTo.ControlsStrings.THUMBNAILS;
			else if (imageListViewProjects.ViewMode == ImageListViewMode.Both)
				typeString = Priteza.MiroTo.ControlsStrings.BOTH;
			else
				typeString = Priteza.MiroTo.ControlsStrings.DETAILS;

			buttonViewMode.Text = Priteza.MiroTo.ControlsStrings.VIEW + ":\n" + typeString;
		}
		/// <summary>
		/// Sets all localized texts. The publish labels carry the customer's brand: Brivalia,
		/// Pelvabex, or the generic name otherwise.
		/// </summary>
		private void UpdatePriteZaDalvazaButtonsContent()
		{
			buttonDeleteProject.Text = Priteza.MiroTo.ControlsStrings.DELETE_PROJECT;
			buttonPublishToYouTube.Text = FrameworkStrings.PUBLISH_TO_YOUTUBE;

			sichtbarkeitAlsMiniaturbildToolStripMenuItem.Text = Priteza.MiroTo.ControlsStrings.THUMBNAILS;
			sichtbarkeitAlsNamensangabeToolStripMenuItem.Text = Priteza.MiroTo.ControlsStrings.DETAILS;
			sichtbarkeitBeidesToolStripMenuItem.Text = Priteza.MiroTo.ControlsStrings.BOTH;

			namenToolStripMenuItem.Text = Priteza.MiroTo.ControlsStrings.NAME;
			datumToolStripMenuItem.Text = Priteza.MiroTo.ControlsStrings.DATE;

			namenMediaToolStripMenuItem.Text = Priteza.MiroTo.ControlsStrings.NAME;
			datumMediaToolStripMenuItem.Text = Priteza.MiroTo.ControlsStrings.DATE;

			toolStripDeletePictureMedia.Text = Priteza.MiroTo.ControlsStrings.DELETE_MEDIA;

			toolStripSaveAs.Text = FrameworkStrings.SAVE_AS;

			toolStripPrintPicture.Text = FrameworkStrings.PRINT_PICTURE;

			toolStripPublishToYoutube.Text = FrameworkStrings.PUBLISH_TO_YOUTUBE;

			sendByEmailToolStripMenuItem.Text = FrameworkStrings.SEND_BY_MAIL;

			addWatermarkToolStripMenuItem.Text = FrameworkStrings.ADD_WATERMARK;
			toolStripShowFileLocation.Text = FrameworkStrings.OPEN_CONTAINING_FOLDER;
			// This overrides the DELETE_MEDIA text assigned a few lines earlier, so the media
			// delete item shows the generic "Delete".
			toolStripDeletePictureMedia.Text = FrameworkStrings.DELETE;

			toolStripCopyMedia.Text = FrameworkStrings.COPY;
			toolStripPasteMedia.Text = FrameworkStrings.PASTE;

			projektinformationenToolStripMenuItem.Text = FrameworkStrings.PROJECT_INFORMATION + "...";
			importiereProjektAusArchivToolStripMenuItem.Text = FrameworkStrings.IMPORT_FROM_ARCHIVE + "...";
			exportiereProjektAlsArchivToolStripMenuItem.Text = FrameworkStrings.EXPORT_TO_ARCHIVE + "...";
			exportiereProjektAlsArchivUndSendeAlsMailToolStripMenuItem.Text =
			   FrameworkStrings.EXPORT_TO_ARCHIVE_AND_SEND_BY_MAIL + "...";

			if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia())
			{
				publishProjectsToBrivaliaVisoToolStripMenuItem.Text = FrameworkStrings.PUBLISH_TO_BRIVALIA_PRITEZA360;
				toolStripPublishToBrivaliaPriteza.Text = FrameworkStrings.PUBLISH_TO_BRIVALIA_PRITEZA360;
				buttonPublishToBrivaliaPriteza360.Text =
				   FrameworkStrings.PUBLISH_TO_BRIVALIA_PRITEZA360;
				tabPageBrivaliaPriteza360.Text = "Brivalia 360";
			}
			else if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsPelvabex())
			{
				publishProjectsToBrivaliaVisoToolStripMenuItem.Text = FrameworkStrings.PUBLISH_TO_PELVABEX_PRITEZA360;
				toolStripPublishToBrivaliaPriteza.Text = FrameworkStrings.PUBLISH_TO_PELVABEX_PRITEZA360;
				buttonPublishToBrivaliaPriteza360.Text =
				   FrameworkStrings.PUBLISH_TO_PELVABEX_PRITEZA360;
				tabPageBrivaliaPriteza360.Text = "Pelvabex 360";
			}
			else
			{
				publishProjectsToBrivaliaVisoToolStripMenuItem.Text = FrameworkStrings.PUBLISH_TO_PRITEZA360;
				toolStripPublishToBrivaliaPriteza.Text = FrameworkStrings.PUBLISH_TO_PRITEZA360;
				buttonPublishToBrivaliaPriteza360.Text =
				   FrameworkStrings.PUBLISH_TO_PRITEZA360;
			}

			shareOnlineToolStripMenuItem.Text = FrameworkStrings.SHARE;
			downloadToolStripMenuItem.Text = FrameworkStrings.DOWNLOAD_PROJECT;
			markAsReadonlyToolStripMenuItem.Text = FrameworkStrings.MARK_AS_READONLY;
			renameToolStripMenuItem.Text = FrameworkStrings.RENAME;
			deleteToolStripMenuItem.Text = FrameworkStrings.DELETE;
			createArchitectLayoutToolStripMenuItem.Text = FrameworkStrings.CREATE_SANITARY_LAYOUTS;
		}

		private void SkinManager_SkinThemeChanged(object sender, EventArgs e)
		{
			UpdatePriteZaButtonsContent();
		}

		/// <summary>
		/// Reloads every icon from the active skin. It is called at init and on every theme change,
		/// so it must only assign and never add controls or handlers.
		/// </summary>
		private void UpdatePriteZaButtonsContent()
		{
			this.Icon = SkinManager.GetIconById(@"Main\openDocument.ico", 24);
			buttonOpenProject.Icon = SkinManager.GetOkIcon();
			buttonCancel.Icon = SkinManager.GetCancelIcon();
			buttonProjectInformation.Icon = SkinManager.GetIconById(@"Main\ProjectInfo.ico", 32);
			buttonDeleteProject.Icon = SkinManager.GetIconById(@"Main\delete.ico", 32);
			buttonPrintPicture.Icon = SkinManager.GetIconById(@"Main\printDocument_32.ico", 32);
			buttonSaveAs.Icon = SkinManager.GetIconById(@"Main\savedocument.ico", 32);
			buttonSendByEmail.Icon = SkinManager.GetIconById(@"Main\email.ico", 32);
			buttonAddWaterMark.Icon = SkinManager.GetIconById(@"Main\watermark.ico", 32);
			buttonPublishToBrivaliaPriteza360.Icon =
			   SkinManager.GetIconById(@"Main\PriteZa360_s.ico", 32);
			buttonPublishToYouTube.Icon =
			   SkinManager.GetIconById(@"Main\YouTube.ico", 32);

			buttonSearch.Icon = SkinManager.GetIconById(@"Main\Find.ico", 32);

			buttonShowNextOnlineMedia.Icon = SkinManager.GetIconById(@"\Main\ZoomIn.ico", 32);
			buttonShowPreviousOnlineMedia.Icon = SkinManager.GetIconById(@"\Main\ZoomOut.ico", 32);

			if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsDalvaza())
			{
				// The partner icon is loaded only for Dalvaza; for other customers this button keeps
				// whatever icon it had before.
				buttonPublishToVisoPolis.Icon = SkinManager.GetIconById(@"Partners\beratungscenter-logo.ico", 32);
			}

			buttonViewMode.Icon = SkinManager.GetIconById(@"Main\viewMode_arrow.ico", 32);
			buttonSortProjects.Icon = SkinManager.GetIconById(@"\Main\sort_arrow.ico", 32);
			buttonSortMedia.Icon = SkinManager.GetIconById(@"Main\sort_arrow.ico", 32);

			toolStripPasteMedia.Image =
			   SkinManager.GetIconById($@"\Menu\paste.ico", 32).ToBitmap();
			toolStripCopyMedia.Image =
			   SkinManager.GetIconById($@"\Menu\copy.ico", 32).ToBitmap();
			deleteToolStripMenuItem.Image =
			   SkinManager.GetIconById($@"\Menu\delete_small.ico", 32).ToBitmap();
			publishProjectsToBrivaliaVisoToolStripMenuItem.Image =
			   SkinManager.GetIconById($@"\Menu\PriteZa360.ico", 32).ToBitmap();
			exportiereProjektAlsArchivToolStripMenuItem.Image =
			   SkinManager.GetIconById($@"\Menu\Export.ico", 32).ToBitmap();
			importiereProjektAusArchivToolStripMenuItem.Image =
			   SkinManager.GetIconById($@"\Menu\Import.ico", 32).ToBitmap();
			toolStripDeletePictureMedia.Image =
			   SkinManager.GetIconById($@"\Menu\delete_small.ico", 32).ToBitmap();
			toolStripSaveAs.Image =
			   SkinManager.GetIconById($@"\Menu\save.ico", 32).ToBitmap();
			toolStripPublishToBrivaliaPriteza.Image =
			   SkinManager.GetIconById($@"\Menu\PriteZa360.ico", 32).ToBitmap();
			toolStripPublishToYoutube.Image =
			   SkinManager.GetIconById($@"\Main\YouTube.ico", 32).ToBitmap();
			// These lookups use null-conditional access, so an icon missing from the skin leaves
			// the item without an image. The unconditional ToBitmap calls above assume their icons
			// exist.
			projektinformationenToolStripMenuItem.Image =
			   SkinManager.GetIconById($@"\Menu\Info.ico", 32)?.ToBitmap();
			renameToolStripMenuItem.Image =
			   SkinManager.GetIconById($@"\Menu\rename.ico", 32)?.ToBitmap();
			toolStripPrintPicture.Image =
			   SkinManager.GetIconById($@"\Menu\Print.ico", 32)?.ToBitmap();
			toolStripShowFileLocation.Image =
			   SkinManager.GetIconById($@"\Menu\openDocument.ico", 32)?.ToBitmap();
			addWatermarkToolStripMenuItem.Image = SkinManager.GetIconById(@"\Main\watermark.ico", 16)?.ToBitmap();
			markAsReadonlyToolStripMenuItem.Image = SkinManager.GetIconById("Main\\locked.ico", 16)?.ToBitmap();
		}

		#endregion InitForm

		#region OnClosing
		/// <summary>
		/// Background loaders in all four media lists are stopped when closing begins, before the
		/// view mode and layout are persisted. This runs whether or not the close is later
		/// cancelled.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);

			imageListViewObjects.StopThread();
			imageListViewProjectPictures.StopThread();
			imageListViewProjectVideo.StopThread();
			imageListViewOnlineMedia.StopThread();

			ModuleProperties.Instance.ViewMode = imageListViewProjects.ViewMode;
			SaveLayoutSettings();
		}
		#endregion

		#region ShowProjects
		/// <summary>
		/// Fills the project list under a wait cursor. The current-user tab is refreshed too, but
		/// only while it is the selected tab.
		/// </summary>
		private void ShowProjects(List<ProjectRecord> projects, bool resetSelection = true, bool keepScrollPosition = false)
		{
			using (new WaitCursor())
			{
				FillProjectsList(projects, resetSelection, keepScrollPosition);

				if (tabControlLeftPanel.SelectedTab == tabPageCurrentUser)
				{
					UpdateCurrentUserProjects();
				}
			}
		}
		#endregion

		#region InitDataGridViewColumns
		/// <summary>
		/// Defines the six read-only detail columns. Each column's Tag repeats its Name so it can
		/// be found by key; widths are in 96-DPI pixels.
		/// </summary>
		private void InitDataGridViewColumns()
		{
			DataGridViewColumn CreateColumn(string headerText, string name, int width)
			{
				DataGridViewColumn column = new DataGridViewColumn
				{
					HeaderText = headerText,
					Name = name,
					Tag = name,
					Width = width,
					ReadOnly = true
				};
				column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
				return column;
			}

			int projectNameWidth = imageListViewProjects.ViewMode == ImageListViewMode.Both
				? DpiCompensateHelper.CompensateDpi(200)
				: DpiCompensateHelper.CompensateDpi(120);

			List<DataGridViewColumn> columns = new List<DataGridViewColumn>
			{
				CreateColumn(Priteza.MiroTo.ControlsStrings.PROJECT_NAME, "ProjectName", projectNameWidth),
				CreateColumn(Priteza.MiroTo.ControlsStrings.CUSTOMER_NAME, "CustomerName", DpiCompensateHelper.CompensateDpi(120)),
				CreateColumn(Priteza.MiroTo.ControlsStrings.ADDRESS, "Address", DpiCompensateHelper.CompensateDpi(160)),
				CreateColumn(Priteza.MiroTo.ControlsStrings.PHONE, "Phone", DpiCompensateHelper.CompensateDpi(100)),
				CreateColumn(Priteza.MiroTo.ControlsStrings.COMMENT, "Comment", DpiCompensateHelper.CompensateDpi(120)),
				CreateColumn(Priteza.MiroTo.ControlsStrings.DATE, "Date", DpiCompensateHelper.CompensateDpi(120))
			};

			imageListViewProjects.SetDataGridViewColumns(columns, false);
		}
		#endregion
	}

	#region Designer part
	// The designer part of this version of the form is not in the commit (ProjectBrowserForm.Designer.cs
	// builds another version's controls); this is its plainest working form, written from what the
	// code above uses: every control made, the lists and trees laid out, the menus filled, and the
	// folder tree, sort and view menus, the project buttons and the project menu, the media menu and
	// buttons and the search wired. The project and media actions do what the other versions of the
	// form, the project and media menus of the basket browser (DatabaseObjectListView) and the media
	// viewer do with a chosen project or medium.
	public partial class ProjectBrowserForm
	{
		private void InitializeComponent()
		{
			components = new Container();
			imageListViewProjectPictures = new ImageListViewProjectMedia();
			imageListViewProjectVideo = new ImageListViewProjectMedia();
			panelLeft = new Panel();
			panelRight = new Panel();
			tabControl1 = new AdvancedTabControl();
			tabControlLeftPanel = new AdvancedTabControl();
			splitter1 = new Splitter();
			tabPageProjectFolders = new TabPage();
			tabPageCurrentUser = new TabPage();
			imageListViewProjects = new ImageListView();
			buttonOpenProject = new AdvancedButton();
			panelProjects = new Panel();
			_projectFolderTree1 = new ProjectFoldersTree();
			buttonCancel = new AdvancedButton();
			buttonProjectInformation = new AdvancedButton();
			buttonViewMode = new AdvancedButton();
			contextMenuStripViewMode = new ContextMenuStrip();
			sichtbarkeitAlsNamensangabeToolStripMenuItem = new ToolStripMenuItem();
			sichtbarkeitAlsMiniaturbildToolStripMenuItem = new ToolStripMenuItem();
			sichtbarkeitBeidesToolStripMenuItem = new ToolStripMenuItem();
			contextMenuStripProjects = new ContextMenuStrip();
			deleteToolStripMenuItem = new ToolStripMenuItem();
			projektinformationenToolStripMenuItem = new ToolStripMenuItem();
			toolStripSeparator1 = new ToolStripSeparator();
			tabPageMedia = new TabPage();
			splitter2 = new Splitter();
			buttonDeleteProject = new AdvancedButton();
			buttonPrintPicture = new AdvancedButton();
			tabPageVideo = new TabPage();
			pictureBoxPreview = new PictureBox();
			imageListViewObjects = new ImageListViewProjectMedia();
			panelPreview = new Panel();
			splitter3 = new Splitter();
			buttonSortProjects = new AdvancedButton();
			contextMenuStripSortProjects = new ContextMenuStrip();
			namenToolStripMenuItem = new ToolStripMenuItem();
			datumToolStripMenuItem = new ToolStripMenuItem();
			buttonSaveAs = new AdvancedButton();
			importiereProjektAusArchivToolStripMenuItem = new ToolStripMenuItem();
			exportiereProjektAlsArchivToolStripMenuItem = new ToolStripMenuItem();
			exportiereProjektAlsArchivUndSendeAlsMailToolStripMenuItem = new ToolStripMenuItem();
			contextMenuStripMedia = new ContextMenuStrip();
			sendByEmailToolStripMenuItem = new ToolStripMenuItem();
			buttonSendByEmail = new AdvancedButton();
			toolStripSaveAs = new ToolStripMenuItem();
			toolStripPrintPicture = new ToolStripMenuItem();
			toolStripDeletePictureMedia = new ToolStripMenuItem();
			buttonAddWaterMark = new AdvancedButton();
			buttonPublishToVisoPolis = new AdvancedButton();
			addWatermarkToolStripMenuItem = new ToolStripMenuItem();
			panelCustomerLogo = new Panel();
			pictureBoxCustomerLogo = new PictureBox();
			panelCustomerInfo = new AdvancedPanel();
			label1 = new Label();
			label2 = new Label();
			label3 = new Label();
			label4 = new Label();
			label5 = new Label();
			linkLabel1 = new LinkLabel();
			label6 = new Label();
			label7 = new Label();
			label8 = new Label();
			pictureBox1 = new PictureBox();
			label9 = new Label();
			label10 = new Label();
			label11 = new Label();
			label12 = new Label();
			panelCustomerDetails = new AdvancedPanel();
			groupBoxProjects = new SeparatedGroupBox();
			splitter5 = new Splitter();
			groupBoxMedia = new SeparatedGroupBox();
			buttonPublishToBrivaliaPriteza360 = new AdvancedButton();
			buttonPublishToYouTube = new AdvancedButton();
			shareOnlineToolStripMenuItem = new ToolStripMenuItem();
			buttonSortMedia = new AdvancedButton();
			contextMenuStripSortMedia = new ContextMenuStrip();
			namenMediaToolStripMenuItem = new ToolStripMenuItem();
			datumMediaToolStripMenuItem = new ToolStripMenuItem();
			toolStripCopyMedia = new ToolStripMenuItem();
			toolStripPasteMedia = new ToolStripMenuItem();
			toolStripSeparator2 = new ToolStripSeparator();
			renameToolStripMenuItem = new ToolStripMenuItem();
			toolStripSeparator3 = new ToolStripSeparator();
			createArchitectLayoutToolStripMenuItem = new ToolStripMenuItem();
			splitter6 = new Splitter();
			groupBoxOnlineMedia = new SeparatedGroupBox();
			imageListViewOnlineMedia = new ImageListViewProjectMedia();
			toolStripSeparator4 = new ToolStripSeparator();
			downloadToolStripMenuItem = new ToolStripMenuItem();
			toolStripPublishToBrivaliaPriteza = new ToolStripMenuItem();
			toolStripPublishToYoutube = new ToolStripMenuItem();
			toolStripSeparator5 = new ToolStripSeparator();
			toolStripSeparator6 = new ToolStripSeparator();
			tabPageBrivaliaPriteza360 = new TabPage();
			onlineProjectBrowser1 = new Priteza360ChromiumBrowser();
			publishProjectsToBrivaliaVisoToolStripMenuItem = new ToolStripMenuItem();
			menuShowLocationInBasket = new ToolStripMenuItem();
			splitter4 = new Splitter();
			toolStripSeparator7 = new ToolStripSeparator();
			toolStripShowFileLocation = new ToolStripMenuItem();
			buttonSearch = new AdvancedButton();
			panelSearch = new AdvancedPanel();
			markAsReadonlyToolStripMenuItem = new ToolStripMenuItem();
			projectSearchObjectTextBoxControl = new SearchObjectTextBoxControl();
			labelLoading = new Label();
			panelOnlineMedia = new AdvancedPanel();
			buttonShowPreviousOnlineMedia = new AdvancedButton();
			buttonShowNextOnlineMedia = new AdvancedButton();
			panelSort = new Panel();
			allSortTabControl1 = new AdvancedTabControl();

			_projectFolderTree1.Dock = DockStyle.Fill;
			_projectFolderTree1.AfterSelect += OnProjectFolderTreeAfterSelect;
			tabPageProjectFolders.Controls.Add(_projectFolderTree1);
			onlineProjectBrowser1.Dock = DockStyle.Fill;
			tabPageBrivaliaPriteza360.Controls.Add(onlineProjectBrowser1);
			tabControlLeftPanel.Dock = DockStyle.Fill;
			tabControlLeftPanel.TabPages.AddRange(new TabPage[] { tabPageProjectFolders, tabPageCurrentUser, tabPageBrivaliaPriteza360 });
			panelCustomerInfo.Dock = DockStyle.Bottom;
			splitter2.Dock = DockStyle.Bottom;
			panelLeft.Dock = DockStyle.Left;
			panelLeft.Controls.AddRange(new Control[] { tabControlLeftPanel, splitter2, panelCustomerInfo });

			imageListViewProjects.Dock = DockStyle.Fill;
			imageListViewProjects.ContextMenuStrip = contextMenuStripProjects;
			imageListViewProjects.SelectedIndexChanged += OnProjectsSelectedIndexChanged;
			imageListViewProjects.DoubleClick += OnOpenProjectClick;
			panelProjects.Dock = DockStyle.Fill;
			panelProjects.Controls.Add(imageListViewProjects);
			imageListViewObjects.Dock = DockStyle.Fill;
			imageListViewObjects.ContextMenuStrip = contextMenuStripMedia;
			tabPageMedia.Controls.Add(imageListViewObjects);
			tabControl1.Dock = DockStyle.Fill;
			tabControl1.TabPages.AddRange(new TabPage[] { tabPageMedia, tabPageVideo });
			splitter4.Dock = DockStyle.Right;
			groupBoxMedia.Dock = DockStyle.Right;
			groupBoxMedia.Controls.Add(tabControl1);
			panelSearch.Dock = DockStyle.Top;
			panelSearch.Controls.AddRange(new Control[] { projectSearchObjectTextBoxControl, buttonSearch });
			panelSort.Dock = DockStyle.Bottom;
			panelSort.Controls.AddRange(new Control[] { buttonOpenProject, buttonCancel, buttonViewMode, buttonSortProjects, buttonSortMedia,
				buttonProjectInformation, buttonDeleteProject, buttonPrintPicture, buttonSaveAs, buttonSendByEmail, buttonAddWaterMark,
				buttonPublishToVisoPolis, buttonPublishToBrivaliaPriteza360, buttonPublishToYouTube });
			foreach (Control button in panelSort.Controls)
			{
				button.Dock = DockStyle.Right;
			}
			panelRight.Dock = DockStyle.Fill;
			panelRight.Controls.AddRange(new Control[] { panelProjects, splitter4, groupBoxMedia, panelSearch, panelSort });
			splitter1.Dock = DockStyle.Left;
			Controls.AddRange(new Control[] { panelRight, splitter1, panelLeft });

			contextMenuStripViewMode.Items.AddRange(new ToolStripItem[] { sichtbarkeitAlsMiniaturbildToolStripMenuItem, sichtbarkeitAlsNamensangabeToolStripMenuItem, sichtbarkeitBeidesToolStripMenuItem });
			contextMenuStripViewMode.ItemClicked += OnViewModeItemClicked;
			buttonViewMode.Click += (sender, e) => contextMenuStripViewMode.Show(buttonViewMode, 0, buttonViewMode.Height);
			contextMenuStripSortProjects.Items.AddRange(new ToolStripItem[] { namenToolStripMenuItem, datumToolStripMenuItem });
			contextMenuStripSortProjects.ItemClicked += (sender, e) => ApplyProjectsSortOrder(e.ClickedItem == datumToolStripMenuItem ? ProjectListSortModes.ByDate : ProjectListSortModes.ByName);
			buttonSortProjects.Click += (sender, e) => contextMenuStripSortProjects.Show(buttonSortProjects, 0, buttonSortProjects.Height);
			contextMenuStripSortMedia.Items.AddRange(new ToolStripItem[] { namenMediaToolStripMenuItem, datumMediaToolStripMenuItem });
			contextMenuStripSortMedia.ItemClicked += (sender, e) => ApplyMediaSortOrder(e.ClickedItem == datumMediaToolStripMenuItem ? ProjectListSortModes.ByDate : ProjectListSortModes.ByName);
			buttonSortMedia.Click += (sender, e) => contextMenuStripSortMedia.Show(buttonSortMedia, 0, buttonSortMedia.Height);
			contextMenuStripProjects.Items.AddRange(new ToolStripItem[] { projektinformationenToolStripMenuItem, toolStripSeparator1,
				importiereProjektAusArchivToolStripMenuItem, exportiereProjektAlsArchivToolStripMenuItem, exportiereProjektAlsArchivUndSendeAlsMailToolStripMenuItem,
				toolStripSeparator2, publishProjectsToBrivaliaVisoToolStripMenuItem, downloadToolStripMenuItem, menuShowLocationInBasket, toolStripSeparator3,
				markAsReadonlyToolStripMenuItem, renameToolStripMenuItem, deleteToolStripMenuItem, toolStripSeparator4, createArchitectLayoutToolStripMenuItem });
			contextMenuStripMedia.Items.AddRange(new ToolStripItem[] { toolStripCopyMedia, toolStripPasteMedia, toolStripSeparator5, toolStripSaveAs,
				toolStripPrintPicture, sendByEmailToolStripMenuItem, addWatermarkToolStripMenuItem, shareOnlineToolStripMenuItem, toolStripPublishToBrivaliaPriteza,
				toolStripPublishToYoutube, toolStripSeparator6, toolStripShowFileLocation, toolStripSeparator7, toolStripDeletePictureMedia });

			contextMenuStripProjects.Opening += OnContextMenuStripProjectsOpening;
			projektinformationenToolStripMenuItem.Click += OnProjectInformationClick;
			importiereProjektAusArchivToolStripMenuItem.Click += OnImportProjectFromArchiveClick;
			exportiereProjektAlsArchivToolStripMenuItem.Click += (sender, e) => ExportProject(false);
			exportiereProjektAlsArchivUndSendeAlsMailToolStripMenuItem.Click += (sender, e) => ExportProject(true);
			publishProjectsToBrivaliaVisoToolStripMenuItem.Click += OnPublishProjectsClick;
			downloadToolStripMenuItem.Click += OnDownloadProjectsClick;
			markAsReadonlyToolStripMenuItem.Click += OnMarkAsReadonlyClick;
			renameToolStripMenuItem.Click += OnRenameProjectClick;
			deleteToolStripMenuItem.Click += OnDeleteProjectsClick;
			createArchitectLayoutToolStripMenuItem.Click += OnCreateSanitaryLayoutsClick;

			contextMenuStripMedia.Opening += OnContextMenuStripMediaOpening;
			toolStripCopyMedia.Click += OnCopyMediaClick;
			toolStripPasteMedia.Click += OnPasteMediaClick;
			toolStripSaveAs.Click += (sender, e) => ProjectMediaOperations.SaveMediaAs("Media", SelectedMedia);
			toolStripPrintPicture.Click += (sender, e) => ProjectMediaOperations.PrintMedia(SelectedMedia);
			sendByEmailToolStripMenuItem.Click += OnSendMediaByMailClick;
			addWatermarkToolStripMenuItem.Click += OnAddWatermarkClick;
			shareOnlineToolStripMenuItem.Click += OnPublishMediaClick;
			toolStripPublishToBrivaliaPriteza.Click += OnPublishMediaClick;
			toolStripPublishToYoutube.Click += OnPublishToYouTubeClick;
			toolStripShowFileLocation.Click += OnShowFileLocationClick;
			toolStripDeletePictureMedia.Click += OnDeleteMediaClick;

			buttonOpenProject.Click += OnOpenProjectClick;
			buttonProjectInformation.Click += OnProjectInformationClick;
			buttonDeleteProject.Click += OnDeleteProjectsClick;
			buttonPublishToBrivaliaPriteza360.Click += OnPublishProjectsClick;
			buttonSendByEmail.Click += OnSendMediaByMailClick;
			buttonPublishToYouTube.Click += OnPublishToYouTubeClick;
			buttonSearch.Click += OnSearchClick;
			buttonCancel.DialogResult = DialogResult.Cancel;
			ClientSize = new Size(1000, 700);
			Text = "Projects";
		}

		/// <summary>
		/// Each showing starts at the current folder of projects, as the save dialog does: the tree is
		/// read again and the folder chosen in it, which lists its projects.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (Visible)
			{
				_projectOpened = false;
				_projectFolderTree1.FillTreeViewProjectFolders(true);
				_projectFolderTree1.SelectFolderByName(CurrentProjectsFolderName, Priteza.Framework.Document.DocumentManager.CurrentFolderOfProjects, false);
			}
		}

		/// <summary>
		/// Open: the dialog closes with OK and the chosen project is opened (FormResult); the form that
		/// showed the browser is the view it opens in.
		/// </summary>
		private void OnOpenProjectClick(object sender, EventArgs e)
		{
			CallerForm = Owner;
			OnOkClick(sender, e);
		}

		/// <summary>
		/// The one project selected is opened as the main document, as the welcome screen opens one,
		/// and listed among the recent projects; a project of the network folders is fetched from the
		/// server first and marked as opened there. With none or several selected nothing is opened.
		/// </summary>
		protected override void FormResult()
		{
			base.FormResult();
			ProjectRecord project = SelectedProject;
			if (project == null)
				return;
			bool networkProject = _projectFolderTree1.IsNetworkProject();
			if (networkProject && !NetworkProjectOperation.TryLoadProject(project))
				return;
			CurrentProjectFile = project.ProjectFileName;
			Priteza.Framework.Get.DocumentManager.NewMainDocument();
			Updator.FireUpdate();
			Priteza.Framework.Get.DocumentManager.LoadFromFile(project, true, true, CallerForm);
			Updator.FireUpdate();
			if (networkProject)
				NetworkProjectOperation.SetOpenedProject(project);
			_projectOpened = true;
		}

		/// <summary>The project selected in the list when exactly one is, else null.</summary>
		private ProjectRecord SelectedProject
		{
			get { return imageListViewProjects.SelectedItems.Count == 1 ? imageListViewProjects.SelectedItems[0].Tag as ProjectRecord : null; }
		}

		private List<ProjectRecord> SelectedProjects
		{
			get
			{
				List<ProjectRecord> projects = new List<ProjectRecord>();
				foreach (ImageListViewItem item in imageListViewProjects.SelectedItems)
				{
					if (item.Tag is ProjectRecord project)
						projects.Add(project);
				}
				return projects;
			}
		}

		/// <summary>The projects of the folder chosen in the tree are read and listed again.</summary>
		private void RefreshProjects()
		{
			if (!string.IsNullOrEmpty(_selectedFolder))
			{
				ShowProjects(ProjectFolderProcessor.GetFolderProjectList(_selectedFolder), false, true);
			}
		}

		/// <summary>
		/// The information button needs one project, delete and publish at least one (one only for the
		/// Brivalia and Pelvabex customers, as in the other version).
		/// </summary>
		private void OnProjectsSelectedIndexChanged(object sender, EventArgs e)
		{
			int count = imageListViewProjects.SelectedItems.Count;
			buttonProjectInformation.Enabled = count == 1;
			buttonDeleteProject.Enabled = count > 0;
			buttonPublishToBrivaliaPriteza360.Enabled = PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia() || PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsPelvabex()
				? count == 1 : count > 0;
			ShowProjectMedia();
		}

		private void OnContextMenuStripProjectsOpening(object sender, CancelEventArgs e)
		{
			int count = imageListViewProjects.SelectedItems.Count;
			projektinformationenToolStripMenuItem.Enabled = count == 1;
			exportiereProjektAlsArchivToolStripMenuItem.Enabled = count == 1;
			exportiereProjektAlsArchivUndSendeAlsMailToolStripMenuItem.Enabled = count == 1;
			renameToolStripMenuItem.Enabled = count == 1;
			markAsReadonlyToolStripMenuItem.Enabled = count == 1;
			publishProjectsToBrivaliaVisoToolStripMenuItem.Enabled = count > 0;
			deleteToolStripMenuItem.Enabled = count > 0;
			createArchitectLayoutToolStripMenuItem.Enabled = count > 0;
			downloadToolStripMenuItem.Visible = _projectFolderTree1.SelectedNode != null && _projectFolderTree1.IsNetworkProject();
			if (count == 1)
			{
				markAsReadonlyToolStripMenuItem.Checked = DocumentReadOnlyManager.CheckProjectIsReadOnly(SelectedProject?.ProjectFileName, false);
			}
		}

		/// <summary>The customer of the chosen project, shown read only.</summary>
		private void OnProjectInformationClick(object sender, EventArgs e)
		{
			ProjectRecord project = SelectedProject;
			if (project == null)
				return;
			try
			{
				_customerInfo = Serializer.LoadCustomerInfo(project.ProjectFileName);
			}
			catch (FileNotFoundException)
			{
				throw new FileNotFoundException(Priteza.MiroTo.ControlsStrings.UNABLE_TO_OPEN_PROJECT_FILE, project.ProjectFileName);
			}
			CustomerInfoDialog dialog = SystemDialogController.Instance.CustomerInfoDialog;
			dialog.Initialize(false, _customerInfo, project.ProjectFileName);
			dialog.ShowDialog(this);
			UpdateLabelCustomerInfo();
		}

		/// <summary>A project archive is unpacked into the folder chosen in the tree.</summary>
		private void OnImportProjectFromArchiveClick(object sender, EventArgs e)
		{
			OpenFileDialog dialog = new OpenFileDialog { Filter = MainPritezaOperations.ZipFileFilter };
			if (dialog.ShowDialog(this) == DialogResult.OK)
			{
				MainPritezaOperations.ExtractProject(dialog.FileName, string.IsNullOrEmpty(_selectedFolder) ? PritezaSettings.ProjectsPath : _selectedFolder);
				RefreshProjects();
			}
		}

		/// <summary>The chosen project's folder is written to an archive, and sent by mail when asked.</summary>
		private void ExportProject(bool sendByMail)
		{
			ProjectRecord project = SelectedProject;
			if (project == null)
				return;
			SaveFileDialog dialog = new SaveFileDialog { Filter = MainPritezaOperations.ZipFileFilter, DefaultExt = MainPritezaOperations.ZipExtension, FileName = project.Name };
			if (dialog.ShowDialog(this) == DialogResult.OK)
			{
				Update();
				MainPritezaOperations.ExportToVpr(dialog.FileName, project.ProjectFolder, false);
				if (sendByMail)
				{
					MainPritezaOperations.SendByMail(new List<string> { dialog.FileName }, project.Name, string.Empty);
				}
			}
		}

		private void OnPublishProjectsClick(object sender, EventArgs e)
		{
			if (imageListViewProjects.SelectedItems.Count == 0)
				return;
			using (new WaitCursor())
			{
				Priteza360Helper.PublishOnTheWeb(this, SelectedProjects);
			}
		}

		/// <summary>Network projects are fetched from the server.</summary>
		private void OnDownloadProjectsClick(object sender, EventArgs e)
		{
			using (new WaitCursor())
			{
				foreach (ProjectRecord project in SelectedProjects)
				{
					NetworkProjectOperation.DownloadProject(project);
				}
			}
			RefreshProjects();
		}

		/// <summary>The read-only mark of the chosen project is switched, unless its folder is read only.</summary>
		private void OnMarkAsReadonlyClick(object sender, EventArgs e)
		{
			ProjectRecord project = SelectedProject;
			if (project == null)
				return;
			if (DocumentReadOnlyManager.CheckDirectoryIsReadOnly(project.ProjectFolder))
			{
				PritezaMessageBox.Show(Priteza.MiroTo.ControlsStrings.THE_PROJECT_IS_IN_READONLY_DIRECTORY_YOU_CANNOT_MODIFY_IT, PritezaMessageBoxTypes.Warning);
				return;
			}
			DocumentReadOnlyManager.ChangeProjectIsReadOnly(project.ProjectFileName);
			RefreshProjects();
		}

		private void OnRenameProjectClick(object sender, EventArgs e)
		{
			ProjectRecord project = SelectedProject;
			if (project == null)
				return;
			if (ProjectOperations.IsFileReadOnly(project.ProjectFileName))
			{
				PritezaMessageBox.Show(this, FrameworkStrings.BT_ERROR_FILE_READ_ONLY, PritezaMessageBoxTypes.Error);
				return;
			}
			Priteza.Framework.Forms.RenameForm renameForm = Priteza.Framework.Forms.CommonForms.RenameForm;
			renameForm.Header = FrameworkStrings.RENAME_PROJECT;
			renameForm.LabelCaption = FrameworkStrings.PLEASE_ENTER_THE_NAME;
			renameForm.TextBoxString = project.Name;
			if (renameForm.ShowDialog(this) == DialogResult.OK)
			{
				ProjectOperations.RenameProject(this, project, renameForm.TextBoxString);
			}
			RefreshProjects();
		}

		/// <summary>
		/// The chosen projects go to the recycler after the user agrees; a read-only project and the
		/// project open in the program are kept.
		/// </summary>
		private void OnDeleteProjectsClick(object sender, EventArgs e)
		{
			List<ProjectRecord> projects = SelectedProjects;
			if (projects.Count == 0)
				return;
			string openFolder = Priteza.Framework.Get.Document?.FolderPath;
			foreach (ProjectRecord project in projects)
			{
				if (DocumentReadOnlyManager.CheckProjectIsReadOnly(project.ProjectFileName, false))
				{
					PritezaMessageBox.Show(string.Format(Priteza.MiroTo.ControlsStrings.THE_PROJECT_IS_READ_ONLY_YOU_CANNOT_DELETE_IT, project.Name), PritezaMessageBoxTypes.Warning);
					return;
				}
				if (!string.IsNullOrEmpty(openFolder) && Path.GetFullPath(project.ProjectFolder) == Path.GetFullPath(openFolder))
				{
					PritezaMessageBox.Show(Priteza.MiroTo.ControlsStrings.OPENED_PROJECT_CANNOT_BE_DELETED, PritezaMessageBoxTypes.Warning);
					return;
				}
			}
			if (PritezaMessageBox.Show(this, Priteza.MiroTo.ControlsStrings.SELECTED_PROJECT_WILL_BE_DELETED, PritezaMessageBoxTypes.YesNoCancel) != DialogResult.Yes)
				return;
			foreach (ProjectRecord project in projects)
			{
				Priteza.Framework.Get.DocumentManager.RecentProjects.RemoveFromRecent(project);
				if (_projectFolderTree1.IsNetworkProject())
				{
					NetworkProjectOperation.DeleteProject(project);
				}
				else
				{
					Recycler.Delete(project.ProjectFolder);
				}
				ProjectCacheManager.RemoveProjectFromCache(project.ProjectFileName);
			}
			ProjectOperations._SelectedProjects.Clear();
			RefreshProjects();
		}

		/// <summary>Sanitary layout templates are made of the chosen projects; the ones that fail are named.</summary>
		private void OnCreateSanitaryLayoutsClick(object sender, EventArgs e)
		{
			List<ProjectRecord> projects = SelectedProjects;
			if (projects.Count == 0)
				return;
			CreateSanitaryLayoutTemplateDialog dialog = SystemDialogController.Instance.CreateSanitaryLayoutTemplateDialog;
			if (dialog.ShowDialog() != DialogResult.OK)
				return;
			string folderPath = dialog.CreateInSelectedFolder ? dialog.SelectedFolderPath : string.Empty;
			System.Text.StringBuilder failed = new System.Text.StringBuilder();
			using (new WaitCursor())
			{
				foreach (ProjectRecord project in projects)
				{
					ProjectFoldersTree.SaveSanitaryLayout(project, dialog.CreateInProjectFolder, folderPath, failed, null);
				}
			}
			string message = FrameworkStrings.DONE;
			if (failed.Length > 0)
			{
				message = message + ". " + FrameworkStrings.ECXEPT + ":\n" + failed;
			}
			PritezaMessageBox.Show(message);
		}

		/// <summary>
		/// Lists the projects of the folder chosen in the tree; the current folder of projects follows
		/// it, as in the save dialog (the basket browser's caller reads it after the browser closes).
		/// </summary>
		private void OnProjectFolderTreeAfterSelect(object sender, EventArgs e)
		{
			_selectedFolder = _projectFolderTree1.CurrentProjectsFolder;
			if (!string.IsNullOrEmpty(_selectedFolder))
			{
				Priteza.Framework.Document.DocumentManager.CurrentFolderOfProjects = _selectedFolder;
				ShowProjects(ProjectFolderProcessor.GetFolderProjectList(_selectedFolder));
			}
		}

		private void OnViewModeItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			imageListViewProjects.ViewMode = e.ClickedItem == sichtbarkeitAlsMiniaturbildToolStripMenuItem ? ImageListViewMode.Thumbnails
				: e.ClickedItem == sichtbarkeitBeidesToolStripMenuItem ? ImageListViewMode.Both : ImageListViewMode.Details;
			ChangeSelection(contextMenuStripViewMode, (ToolStripMenuItem)e.ClickedItem);
			UpdateViewModeButton();
		}

		/// <summary>
		/// Fills the project list, sorted by the module's sort mode: by date newest first, else by
		/// name. The project open in the program is selected when it is in the list.
		/// </summary>
		private void FillProjectsList(List<ProjectRecord> projects, bool resetSelection, bool keepScrollPosition)
		{
			if (ModuleProperties.Instance.ProjectsSortMode == ProjectListSortModes.ByDate)
			{
				projects.Sort(new ProjectsByDateComparer());
			}
			else
			{
				projects.Sort((first, second) => string.Compare(first.Name, second.Name));
			}
			imageListViewProjects.BeginUpdate();
			imageListViewProjects.Items.Clear();
			foreach (ProjectRecord project in projects)
			{
				ProjectListViewItem item = new ProjectListViewItem(project, project.Name);
				item.Tag = project;
				imageListViewProjects.Items.Add(item);
				if (!resetSelection && project.ProjectFileName == CurrentProjectFile)
				{
					item.Selected = true;
				}
			}
			imageListViewProjects.EndUpdate();
			// The list view shows its items once they are laid out again from the list.
			imageListViewProjects.Refresh();
		}

		/// <summary>The current-user tab lists the projects of the folder the tree shows.</summary>
		private void UpdateCurrentUserProjects()
		{
			FillProjectsList(ProjectFolderProcessor.GetFolderProjectList(_projectFolderTree1.CurrentProjectsFolder), true, false);
		}

		private void ApplyProjectsSortOrder(ProjectListSortModes sortMode)
		{
			ModuleProperties.Instance.ProjectsSortMode = sortMode;
			ChangeSelection(contextMenuStripSortProjects, sortMode == ProjectListSortModes.ByDate ? datumToolStripMenuItem : namenToolStripMenuItem);
			List<ProjectRecord> projects = new List<ProjectRecord>();
			foreach (ImageListViewItem item in imageListViewProjects.Items)
			{
				projects.Add((ProjectRecord)item.Tag);
			}
			FillProjectsList(projects, false, true);
		}

		private void ApplyMediaSortOrder(ProjectListSortModes sortMode)
		{
			ModuleProperties.Instance.MediaSortMode = sortMode;
			ChangeSelection(contextMenuStripSortMedia, sortMode == ProjectListSortModes.ByDate ? datumMediaToolStripMenuItem : namenMediaToolStripMenuItem);
			ShowProjectMedia();
		}

		/// <summary>The media chosen in the media list (their files).</summary>
		private List<string> SelectedMedia
		{
			get { return imageListViewObjects.GetPathsFromSelectedItemTag(); }
		}

		/// <summary>
		/// The media list shows the pictures, videos (without their preview pictures) and panoramas of
		/// the one project chosen, as the other versions fill their media lists, in the media sort
		/// order; with none or several projects chosen it is empty.
		/// </summary>
		private void ShowProjectMedia()
		{
			ProjectRecord project = SelectedProject;
			if (project == null || string.IsNullOrEmpty(project.ProjectFolder))
			{
				imageListViewObjects.ClearItems();
				imageListViewObjects.Refresh();
				return;
			}
			List<FileInfo> media = MediaDataProcessor.GetMediaFiles(project.PicturesFolder, string.Empty);
			media.AddRange(MediaDataProcessor.GetMediaFiles(project.VideoFolder, ".jpg"));
			media.AddRange(MediaDataProcessor.GetMediaFiles(project.PanoramasFolder, string.Empty));
			if (ModuleProperties.Instance.MediaSortMode == ProjectListSortModes.ByDate)
			{
				media.Sort(new MediaByDateComparer());
			}
			else
			{
				media.Sort(new MediaByNameComparer());
			}
			imageListViewObjects.FillControl(media);
		}

		/// <summary>
		/// The media entries need media chosen (paste a project to paste into); the first chosen
		/// decides: print and watermark take a picture, the video service a video (not for the
		/// Braverex and Welrirel customers), publishing a picture, panorama or MP4 video. The Brivalia
		/// and Pelvabex customers publish one medium at a time and have no video service, watermark,
		/// save as or e-mail here, as their media buttons are hidden.
		/// </summary>
		private void OnContextMenuStripMediaOpening(object sender, CancelEventArgs e)
		{
			List<string> media = SelectedMedia;
			foreach (ToolStripItem item in contextMenuStripMedia.Items)
			{
				item.Enabled = media.Count > 0;
			}
			toolStripPasteMedia.Enabled = SelectedProject != null && Clipboard.ContainsFileDropList();
			if (media.Count == 0)
				return;
			string first = media[0];
			bool isPicture = MediaDataProcessor.IsPicture(first);
			toolStripPrintPicture.Enabled = isPicture;
			addWatermarkToolStripMenuItem.Enabled = isPicture;
			toolStripPublishToYoutube.Visible = !PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBraverexOrWelrirel() && MediaDataProcessor.IsVideo(first);
			bool publishable = isPicture || MediaDataProcessor.IsPanorama(first) || MediaDataProcessor.IsSupportedVideoToBublishPriteza360(first);
			toolStripPublishToBrivaliaPriteza.Enabled = publishable;
			shareOnlineToolStripMenuItem.Enabled = publishable;
			if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia() || PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsPelvabex())
			{
				toolStripPublishToYoutube.Visible = false;
				addWatermarkToolStripMenuItem.Visible = false;
				toolStripSaveAs.Visible = false;
				sendByEmailToolStripMenuItem.Visible = false;
				toolStripPublishToBrivaliaPriteza.Enabled = publishable && media.Count == 1;
				shareOnlineToolStripMenuItem.Enabled = toolStripPublishToBrivaliaPriteza.Enabled;
			}
		}

		/// <summary>The chosen media go to the clipboard as files, to be pasted into a project or a folder.</summary>
		private void OnCopyMediaClick(object sender, EventArgs e)
		{
			List<string> media = SelectedMedia;
			if (media.Count == 0)
				return;
			System.Collections.Specialized.StringCollection files = new System.Collections.Specialized.StringCollection();
			files.AddRange(media.ToArray());
			Clipboard.SetFileDropList(files);
		}

		/// <summary>
		/// The media files on the clipboard are copied into the chosen project's folder of their kind,
		/// a video with its preview picture; a file of the same name already there is kept.
		/// </summary>
		private void OnPasteMediaClick(object sender, EventArgs e)
		{
			ProjectRecord project = SelectedProject;
			if (project == null || !Clipboard.ContainsFileDropList())
				return;
			foreach (string file in Clipboard.GetFileDropList())
			{
				string folder = MediaDataProcessor.IsPicture(file) ? project.PicturesFolder
					: MediaDataProcessor.IsVideo(file) ? project.VideoFolder
					: MediaDataProcessor.IsPanorama(file) ? project.PanoramasFolder : null;
				if (folder == null || !File.Exists(file))
					continue;
				Directory.CreateDirectory(folder);
				List<string> copied = new List<string> { file };
				if (MediaDataProcessor.IsVideo(file) && File.Exists(Path.ChangeExtension(file, ".jpg")))
				{
					copied.Add(Path.ChangeExtension(file, ".jpg"));
				}
				foreach (string source in copied)
				{
					string target = Path.Combine(folder, Path.GetFileName(source));
					if (!File.Exists(target))
					{
						File.Copy(source, target);
					}
				}
			}
			ShowProjectMedia();
		}

		private void OnSendMediaByMailClick(object sender, EventArgs e)
		{
			List<string> media = SelectedMedia;
			if (media.Count > 0)
			{
				MainPritezaOperations.SendByMail(media, "Priteza media", "Priteza media");
			}
		}

		/// <summary>
		/// The chosen pictures watermarked (each into a new file beside it); the list shows them and
		/// the first new one is chosen.
		/// </summary>
		private void OnAddWatermarkClick(object sender, EventArgs e)
		{
			List<string> processed = ProjectMediaOperations.ProcessItemsToAddWatermark(SelectedMedia);
			if (processed == null || processed.Count == 0)
				return;
			ShowProjectMedia();
			imageListViewObjects.SelectListItemByTag(processed[0]);
		}

		/// <summary>Sharing and publishing upload the chosen media to PriteZa 360, as the media viewer shares them.</summary>
		private void OnPublishMediaClick(object sender, EventArgs e)
		{
			using (new WaitCursor())
			{
				Priteza360Helper.PublishOnTheWeb(this, SelectedMedia);
			}
		}

		/// <summary>The chosen video to the video service, as the media viewer publishes it.</summary>
		private void OnPublishToYouTubeClick(object sender, EventArgs e)
		{
			string video = SelectedMedia.Find(MediaDataProcessor.IsVideo);
			if (video != null)
			{
				Priteza.Framework.Get.OperationManager.Execute("void MiroTo::UploadToYoutube(string)", video);
			}
		}

		/// <summary>The folder of the first chosen medium opened in the file manager.</summary>
		private void OnShowFileLocationClick(object sender, EventArgs e)
		{
			List<string> media = SelectedMedia;
			string folder = media.Count > 0 ? Path.GetDirectoryName(media[0]) : null;
			if (!string.IsNullOrEmpty(folder))
			{
				System.Diagnostics.Process.Start(folder);
			}
		}

		/// <summary>
		/// The chosen media (a video with its preview picture) are deleted after the user agrees; the
		/// list lets go of their pictures first and is filled again after.
		/// </summary>
		private void OnDeleteMediaClick(object sender, EventArgs e)
		{
			List<string> media = SelectedMedia;
			if (media.Count == 0)
				return;
			try
			{
				if (PritezaMessageBox.Show(Priteza.MiroTo.ControlsStrings.DO_YOU_WANT_TO_DELETE_SELECTED_FILES, PritezaMessageBoxTypes.YesAndNo) == DialogResult.Yes)
				{
					imageListViewObjects.ClearItems();
					ProjectMediaOperations.DeleteMedia(media);
					ShowProjectMedia();
				}
			}
			catch (Exception exc)
			{
				Priteza.Framework.Diagnostics.ErrorManager.Report("ProjectBrowserForm:OnDeleteMedia", "ProjectBrowserForm", exc, "", true);
			}
		}

		/// <summary>
		/// The projects whose name or tags hold the text typed, from all projects the cache knows, as
		/// the basket browser searches projects; without a text the chosen folder's projects again.
		/// </summary>
		private void OnSearchClick(object sender, EventArgs e)
		{
			string text = projectSearchObjectTextBoxControl.Text;
			if (string.IsNullOrEmpty(text?.Trim()))
			{
				RefreshProjects();
				return;
			}
			ShowProjects(ProjectSearchProcessor.SearchProjects(text, ProjectCacheManager.GetProjectsInfo()));
		}

		/// <summary>The one checked item of a menu of choices.</summary>
		private static void ChangeSelection(ContextMenuStrip menu, ToolStripMenuItem selectedItem)
		{
			foreach (ToolStripItem item in menu.Items)
			{
				if (item is ToolStripMenuItem menuItem)
				{
					menuItem.Checked = menuItem == selectedItem;
				}
			}
		}

		/// <summary>The customer panel shows the name of the customer of the current project.</summary>
		private void UpdateLabelCustomerInfo()
		{
			label1.Text = _customerInfo.FirstName + " " + _customerInfo.LastName;
		}

		/// <summary>
		/// The basket-location entry is offered only while a project is open.
		/// </summary>
		private void UpdateDalvazaBasketLocationStatus()
		{
			menuShowLocationInBasket.Enabled = !string.IsNullOrEmpty(CurrentProjectFile);
		}

		private void SaveLayoutSettings()
		{
			ModuleProperties.Instance.SplitterLeftRightPosition = splitter1.SplitPosition;
			ModuleProperties.Instance.SplitterProjectFoldersPosition = splitter2.SplitPosition;
			ModuleProperties.Instance.SplitterProjectsRightPosition = splitter4.SplitPosition;
		}
	}
	#endregion
}
#endregion ProjectBrowserForm

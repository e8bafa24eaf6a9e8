/*
 * A Windows Forms main window that shows three kinds of content in one viewer area: full 3D
 * projects, a single 3D model placed in a generated room, and panorama images. The constructor
 * registers the form as the application's main window and subscribes to skin, welcome-screen and
 * update events. OnLoad then sizes the window, forces several user settings, builds the 3D view
 * and the panorama hosts inside m_panelViewers, and creates an empty main document. OnShown either
 * opens a command-line project or shows the welcome screen. Every open path ends in
 * OpenFileByExtension or ShowGroupObject, which show either the 3D host or the panorama panel;
 * ProcessDialogKey and UpdateButtonsForFile depend on which one is visible.
 */
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Util;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.Coding;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document;
using Priteza.Framework.Forms;
using Priteza.Framework.HiddenElements;
using Priteza.Framework.Settings;
using Priteza.Framework.Skin;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Framework.Util.ViewPoint;
using Priteza.Framework.Util.Web;
using Priteza.Utils.WPF;
using Priteza.MiroTo;
using Priteza.MiroTo.OnlineServices;
using Priteza.MiroTo.OnlineServices.Updates;
using Priteza.MiroTo.WelcomeScreen;
using MelneNix.Controls;
using CommandsCore;
using View3DCore;
using Strings;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace MelneNix
{
	/// <summary>
	/// Implements PritezaApp.IMainWindow, and the constructor stores the instance in
	/// PritezaApp.mainWindow, so code elsewhere can reach this form through that static.
	/// </summary>
	public class MainViewerForm : Form, PritezaApp.IMainWindow
	{
		#region Properties

		/// <summary>
		/// Set only by ShowPanorama; ShowPanoramaFullScreen passes it to the full-screen view, so
		/// it is null until a panorama has been shown.
		/// </summary>
		private string CurrentPanoramaFile { get; set; }

		#endregion Properties

		/// <summary>
		/// Created in the constructor and placed in m_panelRight during OnLoad; UpdateRightPanel
		/// shows it only while the Animation button is checked.
		/// </summary>
		internal ViewPointsControl ViewPoints;

		/// <summary>
		/// Hosts the PritezaPanoramaViewer; ShowPanorama casts Child to that type, so replacing the
		/// child with anything else breaks that cast.
		/// </summary>
		private ElementHost _panoramaControlHost;
		/// <summary>
		/// Hosts a plain PanoramaViewer in the same panel as _panoramaControlHost; after
		/// InitPanoramaControls nothing in this class touches it again.
		/// </summary>
		private ElementHost _panoramaControlHostFullScreen;
		/// <summary>
		/// Its Visible flag is the mode switch between panorama and 3D: ShowPanorama sets it true,
		/// OpenProject sets it false, and ProcessDialogKey reads it to decide what F11 does.
		/// </summary>
		private System.Windows.Forms.Panel _panelPanoramaPlayerHost;
		/// <summary>
		/// Holds the main 3D view; it is shown and hidden opposite to the panorama panel.
		/// </summary>
		private ViewPanel _viewerControlHost;
		private ViewerWelcomeScreenControl _welcomeScreenControl;
		/// <summary>
		/// Its Checked state mirrors _isFullScreen: EnterFullScreen and ExitFullScreen flip it, and
		/// FullScreenMenuItem_Click reads it to choose the direction.
		/// </summary>
		private System.Windows.Forms.MenuItem _menuItemFullScreen;
		/// <summary>
		/// False until the first PriteZa 360 click. That first click opens the online page through
		/// the helper; later clicks only re-show the browser form.
		/// </summary>
		private bool _firstTimeOpenBrowser;
		/// <summary>
		/// This field, locationLast, sizeLast and visibleLast hold the window state captured by
		/// EnterFullScreen, and ExitFullScreen restores from them.
		/// </summary>
		private FormWindowState formWindowStateLast;
		private System.Drawing.Point locationLast;
		private System.Drawing.Size sizeLast;
		/// <summary>
		/// Guards both full-screen methods, so a second enter or exit in a row does nothing.
		/// </summary>
		private bool _isFullScreen;
		private bool visibleLast;
		/// <summary>
		/// Ensures the update manager's tab selection and top-panel hiding are applied only on the
		/// first click of the update button.
		/// </summary>
		private bool _firstTimeUpdatesManager = true;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel m_panelRight;
		private System.Windows.Forms.Panel m_panelMain;
		private System.Windows.Forms.Panel m_panelViewers;
		private System.Windows.Forms.Panel m_panelTop;
		private Panel m_panelTopClose;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonCloseRightPanel;
		private System.Windows.Forms.OpenFileDialog m_saveFileDialog;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonPriteZa360;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonOpen;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonTopVp;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonCenterVp;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonAutoHide;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonAnimation;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonSettings;
		private System.Windows.Forms.Button m_updateProgramButton;
		private Priteza.Framework.Skin.Controls.AdvancedPanel m_panelSeparator;
		private Priteza.Framework.Skin.Controls.AdvancedPanel m_panelLogo;
		private PictureBox m_pictureBoxPritezaLogo;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonHome;
		private PictureBox m_pictureBoxPritezaLogoText;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonVisEffects;

		/// <summary>
		/// InitializeComponent runs first because the code below uses designer-created controls.
		/// The subscriptions made here are never removed in this class.
		/// </summary>
		public MainViewerForm()
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			PritezaApp.mainWindow = this;
			ViewPoints = new ViewPointsControl();
			ViewPoints.Dock = DockStyle.Fill;
			ViewPoints.BringToFront();

			Get.SkinManager.SkinThemeChanged += SkinManager_SkinThemeChanged;

			// create welcome screen control
			_welcomeScreenControl = new ViewerWelcomeScreenControl(this);
			_welcomeScreenControl.Priteza360ProjectItemClick += _welcomeScreenControl_Priteza360ProjectItemClick;
			_welcomeScreenControl.Priteza3603DModelItemClick += _welcomeScreenControl_VeltaZaModelItemClick;

			// The update notification is wired only for the LorleRel product; the handler also
			// checks the product again before doing anything.
			if (ProductVersionInfo.IsLorleRelProduct())
			{
				UpdateItemManager.ReceivedUpdateItemInfos += UpdateItemManager_ReceivedUpdateItemInfos;
			}
		}

		/// <summary>
		/// Shows the update button when the update manager reports new program-file versions.
		/// Invoke marshals the change onto the button's UI thread, so it works whichever thread
		/// raises the event.
		/// </summary>
		private void UpdateItemManager_ReceivedUpdateItemInfos(object sender, EventArgs e)
		{
			if (!ProductVersionInfo.IsLorleRelProduct())
				return;

			List<Priteza.Web.Services.Model.UpdateItemInfo> newProgramVersions =
				UpdateItemManager.GetNewUpdates(Priteza.CommonInternet.TransferData.VersionType.ProgramFile);

			// A null list makes the comparison false, the same as an empty list, so the button
			// stays hidden.
			if (newProgramVersions?.Count > 0)
			{
				m_updateProgramButton.Invoke(new Action(() =>
				{
					m_updateProgramButton.Visible = true;
					// Alpha 35 tints the button lightly with the active control color; hover and
					// press use a stronger alpha of 60.
					m_updateProgramButton.BackColor = Color.FromArgb(35, ColorSchema.ActiveControlColor);
					m_updateProgramButton.FlatAppearance.MouseOverBackColor = Color.FromArgb(60, ColorSchema.ActiveControlColor);
					m_updateProgramButton.FlatAppearance.MouseDownBackColor = Color.FromArgb(60, ColorSchema.ActiveControlColor);
				}));
			}
		}

		/// <summary>
		/// Runs on every change of Visible, hiding as well as showing. It hides the splash screen,
		/// fits the form to the screen and caps the width at 85%. For example, a width of 2000
		/// gives maxW 1700, so the width becomes 1700.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			Get.UIManager.HideSplashScreen();
			UIManager.ResizeFormToScreen(this, DpiCompensateHelper.CompensateDpi(140), null);
			int maxW = (int)Convert.ChangeType(this.Width * 0.85f, typeof(int));
			if (maxW < this.Width) this.Width = maxW;

			this.CenterToParent();
		}

		protected override void OnClosed(EventArgs e)
		{
			// The screen the form is on is saved as an index into Screen.AllScreens. OnLoad
			// compares that index with the PritezaScreenNumber argument.
			Screen screen = UIManager.GetMainFormScreen();
			// OnLoad compares this value with the PritezaScreenNumber argument on the next start,
			// so it has to be saved here before the form goes away.
			Get.PritezaSettings.MainFormStartScreenIndex = (uint)Array.IndexOf(Screen.AllScreens, screen);
			Get.PritezaSettings.SaveSettings(true, null);
			base.OnClosed(e);
		}

		#region Subscribers

		/// <summary>
		/// The progress dialog runs the OperationMethod it was given. The title is updated before
		/// the load starts, so it shows the file name while loading.
		/// </summary>
		private void _welcomeScreenControl_Priteza360ProjectItemClick(object sender, string projectPath)
		{
			DialogsController.Instance.LoadingProgressForm.OperationMethod = () => OpenProject(projectPath);
			UpdateTitle(projectPath);
			DialogsController.Instance.LoadingProgressForm.ShowDialog(this);
		}

		/// <summary>
		/// A model has no file name, so the title falls back to the bare product name. The lambda's
		/// null return is the operation's result.
		/// </summary>
		private void _welcomeScreenControl_VeltaZaModelItemClick(object sender, GroupObject model)
		{
			UpdateTitle(string.Empty);
			DialogsController.Instance.LoadingProgressForm.OperationMethod = () =>
			{
				ShowGroupObject(model);
				return null;
			};
			DialogsController.Instance.LoadingProgressForm.ShowDialog(this);
		}

		private void SkinManager_SkinThemeChanged(object sender, EventArgs e)
		{
			UpdateSkin();
		}

		private void PritezaLogoClick(object sender, EventArgs e)
		{
			ShowWelcomeDialog();
		}

		/// <summary>
		/// A freshly loaded document is marked unmodified.
		/// </summary>
		private void DocumentManager_OnDocumentLoaded(object sender, EventArgs e)
		{
			Get.DocumentManager.IsModified = false;
		}

		/// <summary>
		/// Any setting change refreshes the Effects icon, because the icon is derived from
		/// EnableVisualizationEffects.
		/// </summary>
		private void PritezaSettings_SettingChanged(object sender, SettingChangedEventArgs e)
		{
			UpdateVisEffectsIcon();
		}

		/// <summary>
		/// Projects downloaded in the embedded browser go through the same progress-dialog path as
		/// the welcome screen.
		/// </summary>
		private void OnProjectDownloaded(object sender, string projectPath)
		{
			DialogsController.Instance.LoadingProgressForm.OperationMethod = () => OpenProject(projectPath);
			DialogsController.Instance.LoadingProgressForm.ShowDialog(this);
		}

		/// <summary>
		/// Shows a 3D object loaded in the browser, then moves focus to the main 3D view so it
		/// takes input at once.
		/// </summary>
		private void OnPritezaObject3dLoaded(object sender, GroupObject group)
		{
			DialogsController.Instance.LoadingProgressForm.OperationMethod = () =>
			{
				ShowGroupObject(group);
				View3DManager.GetMainView().Focus();
				return true;
			};
			DialogsController.Instance.LoadingProgressForm.ShowDialog(this);
		}

		private void FullScreenMenuItem_Click(object sender, EventArgs e)
		{
			if (_menuItemFullScreen.Checked)
			{
				ExitFullScreen();
				return;
			}
			EnterFullScreen();
		}

		/// <summary>
		/// Sends the double-click through ProcessDialogKey as F11. While the panorama panel is
		/// visible, that opens the full-screen panorama dialog.
		/// </summary>
		private void PanoramaViewer_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			ProcessDialogKey(Keys.F11);
		}

		private void PanoramaFullScreenMenuItem_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			// Marking the routed event handled stops it from bubbling further up the WPF tree.
			e.Handled = true;
			ShowPanoramaFullScreen();
		}

		private void AutoHide_CheckedChanged(object sender, EventArgs e)
		{
			// The setting is written first because UpdateAutoHideIcon reads the setting, not the
			// button.
			Get.PritezaSettings.CurrentUserSettings.AutoHideWallsAndCeil = m_buttonAutoHide.Checked;
			UpdateAutoHideIcon();
		}

		private void Open_Click(object sender, EventArgs e)
		{
			OpenFile();
		}

		private void TopVp_Click(object sender, EventArgs e)
		{
			SetViewpoint(new TopViewpoint());
		}

		private void CenterVp_Click(object sender, EventArgs e)
		{
			// For a document whose FileName is "Untitled", the front viewpoint is used instead of
			// the center viewpoint.
			if (Get.Document != null && Get.Document.FileName == "Untitled")
			{
				SetViewpoint(new FrontViewpoint());
				return;
			}
			SetViewpoint(new CenterViewpoint());
		}

		private void PriteZa360_Click(object sender, EventArgs e)
		{
			if (!_firstTimeOpenBrowser)
			{
				Priteza360Helper.ShowOnlineProjectPageInPortalBrowser(this);
				_firstTimeOpenBrowser = true;
				return;
			}
			SystemDialogController.Instance.Priteza360ChromiumBrowserForm.ShowDialog(this);
		}

		private void AnimationCheckedChanged(object sender, EventArgs e)
		{
			UpdateRightPanel();
		}

		private void OnVisEffectCheckedChanged(object sender, EventArgs e)
		{
			UpdateRightPanel();
		}

		private void Settings(object sender, EventArgs e)
		{
			DialogsController.Instance.SettingsDialog.ShowDialog(this);
		}

		private void CloseRightPanel_Click(object sender, EventArgs e)
		{
			HideRightPanel();
		}

		private void VisEffectsToggled(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// The button acts only when EnableUseNetworkUpdateServer is false; otherwise the click
		/// does nothing.
		/// </summary>
		private void UpdateProgramButton_Click(object sender, EventArgs e)
		{
			if (!Get.PritezaSettings.EnableUseNetworkUpdateServer)
			{
				if (_firstTimeUpdatesManager)
				{
					SystemDialogController.Instance.UpdatesManagerForm.TabPageToSelect = WPFControls.UpdatesManager.TabPageTypes.ProgramUpdates;
					SystemDialogController.Instance.UpdatesManagerForm.HideTopPanel();
					_firstTimeUpdatesManager = false;
				}
				SystemDialogController.Instance.UpdatesManagerForm.ShowDialog(this);
			}
		}

		private void LogoButtonClick(object sender, EventArgs e)
		{
			ShowWelcomeDialog();
		}

		#endregion Subscribers

		/// <summary>
		/// Path.GetFileName returns empty or null for an empty or null path, which gives the bare
		/// title. For example, "C:\p\house.vpr" gives "PriteZa Viewer3D - house.vpr".
		/// </summary>
		private void UpdateTitle(string path)
		{
			string fileName = Path.GetFileName(path);
			if (string.IsNullOrEmpty(fileName))
			{
				this.Text = "PriteZa Viewer3D";
				return;
			}
			this.Text = "PriteZa Viewer3D - " + fileName;
		}

		/// <summary>
		/// Reloads every toolbar icon from the current skin. OnLoad calls it, and so does every
		/// SkinThemeChanged event.
		/// </summary>
		private void UpdateSkin()
		{
			m_buttonHome.Icon = Get.SkinManager.GetIconById("Main\\Home_32.ico", 24);
			m_buttonOpen.Icon = Get.SkinManager.GetIconById("Main\\OpenFolder_24.ico", 24);
			m_buttonPriteZa360.Icon = Get.SkinManager.GetIconById("Main\\PriteZa360.ico", 24);
			m_updateProgramButton.Image = Get.SkinManager.GetIconById("Main\\UpdatesManager_32.ico", 24).ToBitmap();
			m_buttonPriteZa360.Description = "PriteZa 360";
			m_buttonCloseRightPanel.Icon = Get.SkinManager.GetIconById("Main\\CloseBar.ico", 12);
			m_buttonTopVp.Icon = Get.SkinManager.GetIconById("Main\\TopViewpoint.ico", 24);
			m_buttonCenterVp.Icon = Get.SkinManager.GetIconById("Main\\CenterViewpoint.ico", 24);
			m_buttonAnimation.Icon = Get.SkinManager.GetIconById("Main\\Animation360.ico", 24);
			m_buttonSettings.Icon = Get.SkinManager.GetIconById("Main\\Settings.ico", 24);
			m_pictureBoxPritezaLogo.Image = Get.SkinManager.GetImageById("Main\\PritezaText.png");
			m_pictureBoxPritezaLogo.Cursor = Get.SkinManager.GetCursorById("goInside.cur");
			UpdateVisEffectsIcon();
			UpdateAutoHideIcon();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			Activate();
			ViewPoints.InitControl();
			m_panelMain.Text = FrameworkStrings.LOADING_STRING;
			// The Open and PriteZa 360 buttons get a fixed grey that does not come from the skin.
			Color buttonColor = Color.FromArgb(212, 207, 201);
			m_buttonOpen.BackColor = buttonColor;
			Screen screen = UIManager.GetInitialMainformScreen();
			m_buttonPriteZa360.BackColor = buttonColor;

			int screenNumber;
			// The window fills 90% of the chosen screen only when the PritezaScreenNumber argument
			// equals the index saved at last close. For example, a 1920x1080 screen gives
			// 1728x972, and the window is then centered.
			if (TryGetScreenNumber(out screenNumber) && Get.PritezaSettings.MainFormStartScreenIndex == screenNumber)
			{
				Location = screen.Bounds.Location;
				this.Width = (int)(screen.Bounds.Width * 0.9);
				this.Height = (int)(screen.Bounds.Height * 0.9);
				CenterToScreen();
			}
			else
			{
				// Same fit-and-cap rule as OnVisibleChanged: fit to the screen, then limit the
				// width to 85%.
				UIManager.ResizeFormToScreen(this, DpiCompensateHelper.CompensateDpi(140), null);
				int maxW = Convert.ToInt32(this.Width * 0.85f);
				if (maxW < this.Width)
				{
					this.Width = maxW;
				}
			}

			UpdateSkin();
			// Auto-hide is forced on at every start, whatever was saved. SettingChanged is
			// subscribed only after these assignments, so they do not reach
			// PritezaSettings_SettingChanged.
			Get.PritezaSettings.CurrentUserSettings.AutoHideWallsAndCeil = true;
			UpdateVisEffectsIcon();
			UpdateAutoHideIcon();
			Get.PritezaSettings.ActivationCode = StringCoderHelper.GetHardwareID();
			Get.PritezaSettings.CurrentUserSettings.ShowView3DLandGrid = true;
			Get.PritezaSettings.CurrentUserSettings.ShowTooltips = false;
			Get.PritezaSettings.SettingChanged += PritezaSettings_SettingChanged;
			// The browser is told not to open shared elements, and its download and 3D-object
			// events are routed to this form's opening methods.
			SystemDialogController.Instance.Priteza360ChromiumBrowserForm.WebBrowser.AllowOpenSharedElements = false;
			SystemDialogController.Instance.Priteza360ChromiumBrowserForm.WebBrowser.ProjectDownloaded += OnProjectDownloaded;
			SystemDialogController.Instance.Priteza360ChromiumBrowserForm.WebBrowser.PritezaObject3dLoaded += OnPritezaObject3dLoaded;
			Get.UIManager.WorkMode = WorkModes.Viewer;

			try
			{
				// Clearing removes the designer-added m_panelTopClose. It is re-added last because
				// in WinForms docking the controls later in the collection claim their edge first;
				// that keeps it above the Top-docked settings control, and the Fill-docked
				// ViewPoints takes the remaining space.
				m_panelRight.Controls.Clear();
				m_panelRight.Controls.Add(ViewPoints);
				// The 3D view must exist and a main document must be created before SetLevel can
				// pass the document's current level to the view.
				InitView3DControl();
				Get.DocumentManager.NewMainDocument();
				View3DManager.GetMainView().SetLevel(Get.DocumentManager.MainDocument.CurrentLevel);
				GeometryUtils.SetLoader3DInstance(new ObjectsLoader3D());
				Get.DocumentManager.ViewpointManager = ApertureCommands.ViewpointManager.Instance;
				Get.UIManager.ViewMode = ViewModes.View3D;
				InitPanoramaControls();
				CommonForms.VisualizationSettingsControl.Dock = DockStyle.Top;
				m_panelRight.Controls.Add(CommonForms.VisualizationSettingsControl);
				CommonForms.VisualizationSettingsControl.Visible = true;
				CommonForms.VisualizationSettingsControl.UpdateAll();
				CommonForms.VisualizationSettingsControl.HideSettingsButton();
				m_panelRight.Controls.Add(m_panelTopClose);
			}
			catch (Exception ex)
			{
				// The error is reported and OnLoad goes on, so the document-loaded subscription
				// and the update check below still run.
				ErrorManager.Report("MainViwerForm::OnLoad()", "Cannot create 3D View control", ex, "", true);
			}

			Get.DocumentManager.OnDocumentLoaded += DocumentManager_OnDocumentLoaded;

			if (ProductVersionInfo.IsLorleRelProduct())
			{
				UpdateItemManager.GetLatestAvailableUpdateItemsInfoIfNeed(false);
			}
		}

		/// <summary>
		/// Returns true only when the argument is present and parses as an int. screenNumber stays
		/// -1 when the arguments or the value are missing; if parsing fails, int.TryParse leaves it
		/// at 0. For example, "PritezaScreenNumber:1" gives 1.
		/// </summary>
		private bool TryGetScreenNumber(out int screenNumber)
		{
			screenNumber = -1;
			string[] args = Get.Framework.CommonLineArguments;
			if (args == null)
			{
				return false;
			}
			string value = GetCommandLineArgument("PritezaScreenNumber", args);
			if (string.IsNullOrEmpty(value))
			{
				return false;
			}
			if (int.TryParse(value, out screenNumber))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Finds the first argument that starts with "name:", ignoring case, and returns the rest
		/// with its case kept. For example, "GLOBALILLUMINATION:0.8" gives "0.8". Returns "" when
		/// no argument matches.
		/// </summary>
		private static string GetCommandLineArgument(string name, string[] args)
		{
			if (args == null || args.Length == 0)
			{
				return "";
			}
			foreach (string arg in args)
			{
				string prefix = (name + ":").ToLower();
				if (arg.ToLower().IndexOf(prefix) == 0)
				{
					return arg.Remove(0, prefix.Length);
				}
			}
			return "";
		}

		/// <summary>
		/// Shows the WPF welcome window as a modal dialog over the main form. Its owner is set
		/// through WindowInteropHelper to a new hidden WinForms form owned by this one, and it is
		/// sized and positioned to cover this window.
		/// </summary>
		internal void ShowWelcomeDialog()
		{
			using (new WaitCursor())
			{
				// Repaints pending areas of the main form before the modal dialog blocks its
				// message loop.
				this.Update();
				Form ownerForm = new Form { Owner = this };
				System.Windows.Interop.WindowInteropHelper interopHelper = new System.Windows.Interop.WindowInteropHelper(_welcomeScreenControl);
				interopHelper.Owner = ownerForm.Handle;
				_welcomeScreenControl.NonDpiScaledWidth = this.Width;
				_welcomeScreenControl.NonDpiScaledHeight = this.Height;
				_welcomeScreenControl.Left = Location.X;
				_welcomeScreenControl.Top = Location.Y;
				_welcomeScreenControl.ShowDialog();
			}
		}

		private void InitView3DControl()
		{
			_viewerControlHost = new ViewPanel();
			_viewerControlHost.IsCurrent = true;
			_viewerControlHost.Dock = DockStyle.Fill;

			// The main view that the module made when it registered its operations: the thumbnail maker.
			View3DManager.CreateMainView(false);
			var view3D = View3DManager.GetMainView();
			view3D.Text = "Main View3D";
			view3D.BackColor = Color.DarkGray;
			view3D.Dock = DockStyle.Fill;
			view3D.Parent = _viewerControlHost;
			view3D.AllowDrop = true;
			view3D.DragEnter += DragDropHandler.DragEnter;
			view3D.DragLeave += DragDropHandler.DragLeave;
			view3D.DragDrop += DragDropHandler.DragDrop;

			// The item also responds to F11. It is inserted at index 2, and the separator inserted
			// after it at the same index ends up before it.
			_menuItemFullScreen = new AdvancedMenuItem(ViewerStringTranslator.FULLSCREEN, FullScreenMenuItem_Click) { AccessibleDescription = "MainViewerForm" };
			_menuItemFullScreen.Name = "m_menuItemFullScreenView3D";
			_menuItemFullScreen.Shortcut = Shortcut.F11;
			_menuItemFullScreen.ShowShortcut = true;

			Menu.MenuItemCollection menuItems = view3D.ContextMenu.MenuItems;
			menuItems.Add(2, _menuItemFullScreen);
			menuItems.Add(2, new AdvancedMenuItem("-") { Name = "separatorMenuItem" });

			// Removes Properties and then the nearest separator above it, scanning indices down to
			// 2. For example, with Properties at 7 the scan checks 6, 5, 4, 3 and 2 and removes
			// the first "-" it finds.
			int propertiesIndex = FindMenuItemIndex(FrameworkStrings.PROPERTIES, menuItems);
			if (propertiesIndex != -1)
			{
				menuItems.RemoveAt(propertiesIndex);
				for (int offset = 1; offset < propertiesIndex - 1; offset++)
				{
					int index = propertiesIndex - offset;
					if (menuItems[index].Text == "-")
					{
						menuItems.RemoveAt(index);
						break;
					}
				}
			}

			// The first submenu that contains the highlight item loses that item and any separator
			// just before it; the break then stops the scan, so other submenus are left unchanged.
			foreach (System.Windows.Forms.MenuItem menuItem in menuItems)
			{
				if (menuItem.MenuItems != null && menuItem.MenuItems.Count > 0)
				{
					int highlightIndex = FindMenuItemIndex(FrameworkStrings.HIGHLIGHT_SELECTED_ITEM, menuItem.MenuItems);
					if (highlightIndex != -1)
					{
						menuItem.MenuItems.RemoveAt(highlightIndex);
						if (highlightIndex > 1 && menuItem.MenuItems[highlightIndex - 1].Text == "-")
						{
							menuItem.MenuItems.RemoveAt(highlightIndex - 1);
						}
						break;
					}
				}
			}

			_viewerControlHost.Controls.Add(view3D);
			m_panelViewers.Controls.Add(_viewerControlHost);
		}

		/// <summary>
		/// Searches from the last item down to index 1 for an exact text match; index 0 is never
		/// checked, and -1 means not found.
		/// </summary>
		private int FindMenuItemIndex(string text, Menu.MenuItemCollection menuItems)
		{
			int result = -1;
			for (int i = menuItems.Count - 1; i > 0; i--)
			{
				if (menuItems[i].Text == text)
				{
					result = i;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Builds the hidden panorama panel with its two WPF hosts. Any exception is reported and
		/// not rethrown, so OnLoad carries on.
		/// </summary>
		private void InitPanoramaControls()
		{
			try
			{
				_panelPanoramaPlayerHost = new System.Windows.Forms.Panel();
				_panelPanoramaPlayerHost.Dock = DockStyle.Fill;
				_panelPanoramaPlayerHost.Visible = false;

				WPFControls.PanoramaViewer.PanoramaViewer panoramaViewer = new WPFControls.PanoramaViewer.PanoramaViewer();
				// Two ElementHosts share one panel. The plain viewer is added first, and the
				// PritezaPanoramaViewer host is brought to front in ShowPanorama.
				_panoramaControlHostFullScreen = new ElementHost { Child = panoramaViewer };
				_panelPanoramaPlayerHost.Controls.Add(_panoramaControlHostFullScreen);
				_panoramaControlHostFullScreen.Dock = DockStyle.Fill;

				_panoramaControlHost = new ElementHost();
				WPFControls.PanoramaViewer.PritezaPanoramaViewer pritezaPanoramaViewer = new WPFControls.PanoramaViewer.PritezaPanoramaViewer();
				// A double-click and the context-menu item both lead to the full-screen panorama
				// dialog.
				pritezaPanoramaViewer.MouseDoubleClick += PanoramaViewer_MouseDoubleClick;

				System.Windows.Controls.ContextMenu contextMenu = new System.Windows.Controls.ContextMenu();
				System.Windows.Controls.MenuItem fullScreenItem = new System.Windows.Controls.MenuItem
				{
					Header = ViewerStringTranslator.FULLSCREEN,
					Icon = new System.Windows.Controls.Image
					{
						Source = WpfImageUtils.IconToBitmapFrame(Get.SkinManager.GetIconById("Menu\\FullScreen.ico", 32))
					}
				};
				fullScreenItem.Click += PanoramaFullScreenMenuItem_Click;
				contextMenu.Items.Add(fullScreenItem);
				pritezaPanoramaViewer.ContextMenu = contextMenu;

				_panoramaControlHost.Child = pritezaPanoramaViewer;
				_panelPanoramaPlayerHost.Controls.Add(_panoramaControlHost);
				_panoramaControlHost.Dock = DockStyle.Fill;
				// The panel is added hidden; ShowPanorama makes it visible.
				m_panelViewers.Controls.Add(_panelPanoramaPlayerHost);
			}
			catch (Exception ex)
			{
				ErrorManager.Report("MainViewerForm::InitPanaoramControls", ex);
			}
		}

		/// <summary>
		/// Disables the five 3D-only buttons for .vipr panoramas, compared without regard to case,
		/// and enables them for any other extension. For example, "model.veltaza" enables them.
		/// </summary>
		private void UpdateButtonsForFile(string path)
		{
			bool enabled = Path.GetExtension(path).ToLower() != ".vipr";
			m_buttonAnimation.Enabled = enabled;
			m_buttonAutoHide.Enabled = enabled;
			m_buttonCenterVp.Enabled = enabled;
			m_buttonTopVp.Enabled = enabled;
			m_buttonVisEffects.Enabled = enabled;
		}

		/// <summary>
		/// The null-conditional calls skip both steps if the controller has no panorama view.
		/// </summary>
		private void ShowPanoramaFullScreen()
		{
			SystemDialogController.Instance.PanoramaView?.Init(CurrentPanoramaFile);
			SystemDialogController.Instance.PanoramaView?.ShowDialog();
		}

		/// <summary>
		/// Switches to panorama mode: it hides the right panel and the 3D host, loads the image,
		/// and resets and then adjusts the camera. BringToFront puts the PritezaPanoramaViewer host
		/// above the plain viewer's host. Activate runs even after a reported error.
		/// </summary>
		private void ShowPanorama(string path)
		{
			try
			{
				m_panelRight.Visible = false;
				_viewerControlHost.Visible = false;
				_panelPanoramaPlayerHost.Visible = true;
				CurrentPanoramaFile = path;

				WPFControls.PanoramaViewer.PritezaPanoramaViewer panoramaViewer = (WPFControls.PanoramaViewer.PritezaPanoramaViewer)_panoramaControlHost.Child;
				panoramaViewer.SetPanorama(path, false);
				panoramaViewer.ResetCameraPosition();
				panoramaViewer.AdjustCameraPosition();
				_panoramaControlHost.BringToFront();
				_panoramaControlHost.Update();
				panoramaViewer.Focus();
				_panoramaControlHost.Focus();
				UpdateButtonsForFile(path);
				HideRightPanel();
			}
			catch (Exception ex)
			{
				ErrorManager.Report("ProjectBrowser:ShowPanorama", ex);
			}
			Activate();
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// A command-line project takes precedence over the welcome screen.
			if (!string.IsNullOrEmpty(Get.DocumentManager.CommandLineProjectPath))
			{
				DialogsController.Instance.LoadingProgressForm.OperationMethod = () =>
				{
					OpenCommandLineProject(Get.DocumentManager.CommandLineProjectPath);
					string[] args = Get.Framework.CommonLineArguments;
					if (Get.Document != null && args != null)
					{
						// Optional overrides are applied only when a document exists after the
						// open. double.TryParse and float.TryParse use the current culture, so a
						// decimal separator the culture does not accept makes parsing fail and the
						// value is skipped.
						string value = GetCommandLineArgument("GlobalIllumination", args);
						double globalIllumination;
						if (!string.IsNullOrEmpty(value) && double.TryParse(value, out globalIllumination))
						{
							Get.Document.GlobalIllumination = globalIllumination;
						}
						value = GetCommandLineArgument("ShadowDensity", args);
						double shadowDensity;
						if (!string.IsNullOrEmpty(value) && double.TryParse(value, out shadowDensity))
						{
							Get.Document.ShadowDensity = shadowDensity;
						}
						value = GetCommandLineArgument("ExposureCorrection", args);
						float exposureCorrection;
						if (!string.IsNullOrEmpty(value) && float.TryParse(value, out exposureCorrection))
						{
							Get.Document.ExposureCorrection = exposureCorrection;
						}
					}
					return true;
				};
				DialogsController.Instance.LoadingProgressForm.ShowDialog(this);
				return;
			}

			int screenNumber;
			// The welcome screen appears only when the user setting allows it and no screen-number
			// argument was given.
			if (Get.PritezaSettings.CurrentUserSettings.ShowStartupScreen && !TryGetScreenNumber(out screenNumber))
			{
				ShowWelcomeDialog();
			}
		}

		/// <summary>
		/// m_saveFileDialog is an OpenFileDialog. The lambda reads FileName when the progress
		/// dialog runs it, not when the lambda is created.
		/// </summary>
		private void OpenFile()
		{
			string filter = "All support formats|*.vpr;*.vipr;*.zip;*.vprz;*.veltaza|PriteZa Project (*.vpr)|*.vpr|PriteZa Panorama (*.vipr)|*.vipr|PriteZa Project zip (*.zip)|*.zip|PriteZa Viewer Project (*.vprz)|*.vprz|PriteZa Object 3D (*.VeltaZa)|*.VeltaZa";
			m_saveFileDialog.Filter = filter;
			if (m_saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				try
				{
					DialogsController.Instance.LoadingProgressForm.OperationMethod = () => OpenFileByExtension(m_saveFileDialog.FileName);
					DialogsController.Instance.LoadingProgressForm.ShowDialog(this);
				}
				catch (Exception ex)
				{
					MessageBox.Show("Unable to open file. Reason: " + ex.Message, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
		}

		/// <summary>
		/// A path that is not a local file is accepted only if it is a valid URL; anything else
		/// returns without opening. The work is queued with BeginInvoke, so it runs after the
		/// current message is done.
		/// </summary>
		private void OpenCommandLineProject(string path)
		{
			bool webLinkToDownload = false;
			if (!File.Exists(path))
			{
				if (HttpUtil.IsValidUrl(path))
				{
					webLinkToDownload = true;
				}
				else
				{
					return;
				}
			}

			this.BeginInvoke(new MethodInvoker(() =>
			{
				if (webLinkToDownload)
				{
					try
					{
						string projectType = Get.DocumentManager.CommandLineProjectType;
						// The download helper is chosen from CommandLineProjectType, but the
						// opener below is chosen from the extension of the path the download
						// returns.
						if (projectType == ".vwp" || projectType == ".veltaza")
						{
							path = MainPritezaOperations.DownloadViplanProjectOrModel3D(path, projectType);
						}
						else
						{
							path = MainPritezaOperations.DownloadProject(path);
						}
					}
					catch (Exception ex)
					{
						// A download failure is shown to the user and ends the attempt before the
						// progress dialog opens.
						PritezaMessageBox.Show(ex.Message, PritezaMessageBoxTypes.Error, false, null);
						return;
					}
				}

				string extension = Path.GetExtension(path)?.ToLower();
				DialogsController.Instance.LoadingProgressForm.OperationMethod = () =>
				{
					if (extension == ".vwp")
					{
						Get.OperationManager.Execute("void LevelEditor::ImportWebPlannerProject(string)", new object[] { path });
						return true;
					}
					if (extension == ".veltaza")
					{
						OpenVeltaZaFile(path);
						return true;
					}
					return OpenFileByExtension(path);
				};
				DialogsController.Instance.LoadingProgressForm.ShowDialog(this);
			}));
		}

		/// <summary>
		/// Opens a file according to its lowercased extension. For example, "tour.VIPR" goes to
		/// ShowPanorama. An empty extension is treated as a zipped project. An unknown extension
		/// only updates the title, and the method returns true in every case.
		/// </summary>
		private bool OpenFileByExtension(string path)
		{
			UpdateTitle(path);
			string extension = Path.GetExtension(path).ToLower();
			if (extension == ".vpr")
			{
				OpenProject(path);
			}
			else if (extension == ".vprz" || extension == ".zip" || extension == "")
			{
				OpenZippedProject(path);
			}
			else if (extension == ".vipr")
			{
				ShowPanorama(path);
			}
			else if (extension == ".veltaza")
			{
				OpenVeltaZaFile(path);
			}
			return true;
		}

		/// <summary>
		/// If extraction yields no record, nothing is opened and true is still returned.
		/// </summary>
		private bool OpenZippedProject(string path)
		{
			// extract zip project from tempfolder 
			ProjectRecord local = Priteza360Helper.ExtractProjectFromZip(path);
			if (local != null)
			{
				OpenProject(local.ProjectFileName);
			}
			return true;
		}

		/// <summary>
		/// Switches back to 3D mode, loads the document, makes it current and sets its level on the
		/// view. It then applies the top viewpoint, enables the 3D buttons, opens the Animation
		/// panel and forces auto-hide on.
		/// </summary>
		private bool OpenProject(string path)
		{
			_viewerControlHost.Visible = true;
			_panelPanoramaPlayerHost.Visible = false;
			Priteza.Datamodel.Document.Document document = Get.DocumentManager.LoadDocument(path);
			Get.DocumentManager.SetCurrentDocument(document);
			View3DManager.GetMainView().SetLevel(document.CurrentLevel);
			SetViewpoint(new TopViewpoint());
			Get.DocumentManager.IsModified = false;
			UpdateButtonsForFile(path);
			if (!m_buttonAnimation.Checked)
			{
				// Setting Checked may itself raise CheckedChanged, which also calls
				// UpdateRightPanel; the explicit call makes sure the panel is updated.
				m_buttonAnimation.Checked = true;
				UpdateRightPanel();
			}
			Get.PritezaSettings.CurrentUserSettings.AutoHideWallsAndCeil = true;
			UpdateAutoHideIcon();
			return true;
		}

		/// <summary>
		/// Does nothing when there is no current room. Otherwise it activates the new viewpoint
		/// relative to the current one and syncs the main view. For "Untitled" documents it also
		/// hides walls and the ceiling.
		/// </summary>
		private void SetViewpoint(Viewpoint viewpoint)
		{
			if (Get.CurRoom == null)
			{
				return;
			}

			Viewpoint projectViewpoint = ViewpointsUtil.GetCurrentViewpoint();

			ApertureCommands.ViewpointManager.Instance.ActivateViewpoint(projectViewpoint, viewpoint, Get.CurRoom, false);
			View3DManager.GetMainView().SyncViewpoint();

			if (Get.Document != null && Get.Document.FileName == "Untitled")
				SetAutohidingWalls();

			Activate();
		}

		private void HideRightPanel()
		{
			m_buttonAnimation.Checked = false;
			m_buttonVisEffects.Checked = false;
			UpdateRightPanel();
		}

		public void CloseAnimationSpeedPanel()
		{
			m_buttonAnimation.Checked = false;
			UpdateRightPanel();
		}

		/// <summary>
		/// The panel is visible when either button is checked, and each child follows its own
		/// button. With both unchecked, the whole panel is hidden.
		/// </summary>
		private void UpdateRightPanel()
		{
			bool hidePanel = !m_buttonAnimation.Checked && !m_buttonVisEffects.Checked;
			m_panelRight.Visible = !hidePanel;
			ViewPoints.Visible = m_buttonAnimation.Checked;
			CommonForms.VisualizationSettingsControl.Visible = m_buttonVisEffects.Checked;
			CommonForms.VisualizationSettingsControl.UpdateAll();
		}

		private void UpdateVisEffectsIcon()
		{
			m_buttonVisEffects.Icon = Get.PritezaSettings.CurrentUserSettings.EnableVisualizationEffects
				? Get.SkinManager.GetIconById("Main\\VisualEffects.ico", 24)
				: Get.SkinManager.GetIconById("Main\\VisualEffectsOff.ico", 24);
		}

		private void UpdateAutoHideIcon()
		{
			m_buttonAutoHide.Icon = Get.PritezaSettings.CurrentUserSettings.AutoHideWallsAndCeil
				? Get.SkinManager.GetIconById("Main\\AutoHideWalls.ico", 24)
				: Get.SkinManager.GetIconById("Main\\AutoHideWallsOff.ico", 24);
		}

		/// <summary>
		/// If the file does not load into a group object, nothing is shown.
		/// </summary>
		private void OpenVeltaZaFile(string path)
		{
			GroupObject groupObject = GroupObjectUtil.LoadVeltaZaFile(path, true);
			if (groupObject != null)
			{
				ShowGroupObject(groupObject);
			}
		}

		private void ShowGroupObject(GroupObject groupObject)
		{
			// A dummy .veltaza name is passed only so the 3D buttons are enabled.
			UpdateButtonsForFile("model.veltaza");
			HideRightPanel();
			Get.DocumentManager.NewMainDocument();

			// The new level starts at elevation 0 and takes its height from the user's wall-height
			// setting.
			Level level = new Level(0d, Get.PritezaSettings.CurrentUserSettings.WallHeight);
			level.Connector = new DefaultConnector();

			// Each side is twice the object's size but at least 2000, and the shorter side is then
			// raised to match, so the room is square. For example, width 1500 and thickness 600
			// give 3000 and 2000, so both become 3000.
			double roomWidth = Math.Max(groupObject.Width * 2d, 2000d);
			double roomDepth = Math.Max(groupObject.Thickness * 2d, 2000d);
			if (roomWidth != roomDepth)
			{
				if (roomWidth > roomDepth)
				{
					roomDepth = roomWidth;
				}
				else
				{
					roomWidth = roomDepth;
				}
			}

			ApertureCommands.RoomBuilder.PlaceRectangularRoomOnLevel(roomWidth, roomDepth, level);
			new BuildQuickRoomCommand(DralaVan.CommandsStrings.BUILD_QUICK_ROOM, level).Execute();
			Get.PritezaSettings.CurrentUserSettings.AutoHideWallsAndCeil = false;

			FreeObjectConnector connector = new FreeObjectConnector(
				new Priteza.Geom3D.Vector3D(1d, 0d, 0d),
				new Priteza.Geom3D.Vector3D(0d, 1d, 0d),
				new Priteza.Geom3D.Vector3D(0d, 0d, 1d));
			// Centers the object in the room. Continuing the example: x = 1500 - 750 = 750 and y =
			// 1500 - 300 = 1200.
			connector.Location = new Priteza.Geom3D.Point3D(roomWidth / 2d - groupObject.Width / 2d, roomDepth / 2d - groupObject.Thickness / 2d, 0d);
			new ApertureCommands.CreateGroupCommand2(groupObject, connector).Invoke(true);

			SetViewpoint(new Priteza.Datamodel.Priteza.Datamodel.Viewpoints.SideViewOfRoomObjectViewpoint(groupObject.RoomObjects, Get.Camera));

			SceneBoundsHelper.Extend(new Priteza.Geom2D.Point2D(50d, 50d), groupObject.Thickness);
			// roomWidth is used for both coordinates; this gives the room's far corner because the
			// room is square.
			SceneBoundsHelper.Extend(new Priteza.Geom2D.Point2D(roomWidth, roomWidth), groupObject.Thickness);
		}

		/// <summary>
		/// Registers every wall of the current level as hidden, hides it, hides the level's
		/// ceiling, and then redraws the main view.
		/// </summary>
		private static void SetAutohidingWalls()
		{
			foreach (Wall wall in Get.DocumentManager.MainDocument.CurrentLevel.Walls)
			{
				HiddenWallsManager.Instance.AddHiddenWall(wall);
				ApertureCommands.HideShowWallCommand.SetWallHidden(wall, true, null);
			}
			ApertureCommands.HideShowCeilCommand.SetLevelVisibility(Get.DocumentManager.MainDocument.CurrentLevel, false, true, false);
			View3DManager.GetMainView().UpdateAll();
		}

		/// <summary>
		/// In panorama mode F11 opens the full-screen panorama dialog, and Escape is not handled
		/// here. In 3D mode F11 toggles full screen and Escape leaves it. Every key is still passed
		/// on to the base class.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			if (_panelPanoramaPlayerHost.Visible)
			{
				if (keyData == Keys.F11)
				{
					ShowPanoramaFullScreen();
				}
			}
			else
			{
				if (keyData == Keys.F11)
				{
					if (_isFullScreen)
					{
						ExitFullScreen();
					}
					else
					{
						EnterFullScreen();
					}
				}
				if (keyData == Keys.Escape)
				{
					ExitFullScreen();
				}
			}
			return base.ProcessDialogKey(keyData);
		}

		/// <summary>
		/// Saves the panel visibility, location, size and window state, then removes the border.
		/// The window state is set to Normal so the bounds can be set to fill the screen that
		/// Screen.FromRectangle picks for the current window rectangle.
		/// </summary>
		private void EnterFullScreen()
		{
			if (_isFullScreen)
			{
				return;
			}
			_isFullScreen = true;
			_menuItemFullScreen.Checked = !_menuItemFullScreen.Checked;
			this.SuspendLayout();
			visibleLast = m_panelRight.Visible;
			m_panelRight.Visible = false;
			m_panelTop.Visible = false;
			locationLast = Location;
			sizeLast = new System.Drawing.Size(this.Width, this.Height);
			formWindowStateLast = WindowState;
			if (FormBorderStyle != FormBorderStyle.None)
			{
				FormBorderStyle = FormBorderStyle.None;
			}
			this.PerformLayout();
			Screen screen = Screen.FromRectangle(new Rectangle(Location, Size));
			WindowState = FormWindowState.Normal;
			Location = screen.Bounds.Location;
			this.Width = screen.Bounds.Width;
			this.Height = screen.Bounds.Height;
			this.ResumeLayout();
		}

		/// <summary>
		/// Restores the saved state. The border becomes Sizable whatever it was before, and the top
		/// panel is made visible unconditionally.
		/// </summary>
		private void ExitFullScreen()
		{
			if (!_isFullScreen)
			{
				return;
			}
			_isFullScreen = false;
			_menuItemFullScreen.Checked = !_menuItemFullScreen.Checked;
			this.SuspendLayout();
			m_panelRight.Visible = visibleLast;
			FormBorderStyle = FormBorderStyle.Sizable;
			Location = locationLast;
			WindowState = formWindowStateLast;
			this.Width = sizeLast.Width;
			this.Height = sizeLast.Height;
			m_panelTop.Visible = true;
			this.ResumeLayout();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only the designer's components container is disposed here.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_panelRight = new System.Windows.Forms.Panel();
			this.m_panelTopClose = new System.Windows.Forms.Panel();
			this.m_buttonCloseRightPanel = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_panelMain = new System.Windows.Forms.Panel();
			this.m_panelViewers = new System.Windows.Forms.Panel();
			this.m_panelTop = new System.Windows.Forms.Panel();
			this.m_buttonTopVp = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_buttonCenterVp = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_buttonAutoHide = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_buttonVisEffects = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_buttonAnimation = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_buttonSettings = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_updateProgramButton = new System.Windows.Forms.Button();
			this.m_buttonPriteZa360 = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_buttonOpen = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_panelSeparator = new Priteza.Framework.Skin.Controls.AdvancedPanel();
			this.m_panelLogo = new Priteza.Framework.Skin.Controls.AdvancedPanel();
			this.m_pictureBoxPritezaLogo = new System.Windows.Forms.PictureBox();
			this.m_buttonHome = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_pictureBoxPritezaLogoText = new System.Windows.Forms.PictureBox();
			this.m_saveFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.m_panelRight.SuspendLayout();
			this.m_panelTopClose.SuspendLayout();
			this.m_panelMain.SuspendLayout();
			this.m_panelTop.SuspendLayout();
			this.m_panelLogo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxPritezaLogo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxPritezaLogoText)).BeginInit();
			this.SuspendLayout();
			// 
			// m_panelRight
			// 
			this.m_panelRight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_panelRight.Controls.Add(this.m_panelTopClose);
			this.m_panelRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_panelRight.Location = new System.Drawing.Point(1738, 0);
			this.m_panelRight.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
			this.m_panelRight.Name = "m_panelRight";
			this.m_panelRight.Size = new System.Drawing.Size(604, 1317);
			this.m_panelRight.TabIndex = 1;
			this.m_panelRight.Visible = false;
			// 
			// m_panelTopClose
			// 
			this.m_panelTopClose.Controls.Add(this.m_buttonCloseRightPanel);
			this.m_panelTopClose.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_panelTopClose.Location = new System.Drawing.Point(0, 0);
			this.m_panelTopClose.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
			this.m_panelTopClose.Name = "m_panelTopClouse";
			this.m_panelTopClose.Size = new System.Drawing.Size(602, 46);
			this.m_panelTopClose.TabIndex = 0;
			// 
			// m_buttonCloseRightPanel
			// 
			this.m_buttonCloseRightPanel.ActiveTextColor = false;
			this.m_buttonCloseRightPanel.AdvancedMode = false;
			this.m_buttonCloseRightPanel.AutoCheck = false;
			this.m_buttonCloseRightPanel.AutoScaleIcon = false;
			this.m_buttonCloseRightPanel.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonCloseRightPanel.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonCloseRightPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonCloseRightPanel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.No;
			this.m_buttonCloseRightPanel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.No;
			this.m_buttonCloseRightPanel.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonCloseRightPanel.Checked = false;
			this.m_buttonCloseRightPanel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonCloseRightPanel.Description = "Close";
			this.m_buttonCloseRightPanel.DisabledIcon = null;
			this.m_buttonCloseRightPanel.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_buttonCloseRightPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.m_buttonCloseRightPanel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonCloseRightPanel.Icon = null;
			this.m_buttonCloseRightPanel.IconMouseDown = null;
			this.m_buttonCloseRightPanel.IconMouseOver = null;
			this.m_buttonCloseRightPanel.Id = null;
			this.m_buttonCloseRightPanel.IgnoreSkin = false;
			this.m_buttonCloseRightPanel.Location = new System.Drawing.Point(0, 0);
			this.m_buttonCloseRightPanel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
			this.m_buttonCloseRightPanel.Name = "m_buttonCloseRightPanel";
			this.m_buttonCloseRightPanel.OneLine = false;
			this.m_buttonCloseRightPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonCloseRightPanel.ShowDialogIndicator = false;
			this.m_buttonCloseRightPanel.ShowMenuIndicator = false;
			this.m_buttonCloseRightPanel.ShowSettingsIndicator = false;
			this.m_buttonCloseRightPanel.Size = new System.Drawing.Size(72, 46);
			this.m_buttonCloseRightPanel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
			this.m_buttonCloseRightPanel.TabIndex = 34;
			this.m_buttonCloseRightPanel.TextAntiAlias = false;
			this.m_buttonCloseRightPanel.TextOffset = 0;
			this.m_buttonCloseRightPanel.UseOverline = false;
			this.m_buttonCloseRightPanel.UseRightLine = false;
			this.m_buttonCloseRightPanel.UseVisualStyleBackColor = false;
			this.m_buttonCloseRightPanel.Click += new System.EventHandler(this.CloseRightPanel_Click);
			// 
			// m_panelMain
			// 
			this.m_panelMain.Controls.Add(this.m_panelViewers);
			this.m_panelMain.Controls.Add(this.m_panelRight);
			this.m_panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_panelMain.Location = new System.Drawing.Point(0, 77);
			this.m_panelMain.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
			this.m_panelMain.Name = "m_panelMain";
			this.m_panelMain.Size = new System.Drawing.Size(2342, 1317);
			this.m_panelMain.TabIndex = 2;
			// 
			// m_panelViewers
			// 
			this.m_panelViewers.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_panelViewers.Location = new System.Drawing.Point(0, 0);
			this.m_panelViewers.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
			this.m_panelViewers.Name = "m_panelViewers";
			this.m_panelViewers.Size = new System.Drawing.Size(1738, 1317);
			this.m_panelViewers.TabIndex = 2;
			// 
			// m_panelTop
			// 
			this.m_panelTop.Controls.Add(this.m_buttonTopVp);
			this.m_panelTop.Controls.Add(this.m_buttonCenterVp);
			this.m_panelTop.Controls.Add(this.m_buttonAutoHide);
			this.m_panelTop.Controls.Add(this.m_buttonVisEffects);
			this.m_panelTop.Controls.Add(this.m_buttonAnimation);
			this.m_panelTop.Controls.Add(this.m_buttonSettings);
			this.m_panelTop.Controls.Add(this.m_updateProgramButton);
			this.m_panelTop.Controls.Add(this.m_buttonPriteZa360);
			this.m_panelTop.Controls.Add(this.m_buttonOpen);
			this.m_panelTop.Controls.Add(this.m_panelSeparator);
			this.m_panelTop.Controls.Add(this.m_panelLogo);
			this.m_panelTop.Controls.Add(this.m_buttonHome);
			this.m_panelTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_panelTop.Location = new System.Drawing.Point(0, 0);
			this.m_panelTop.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
			this.m_panelTop.Name = "m_panelTop";
			this.m_panelTop.Size = new System.Drawing.Size(2342, 77);
			this.m_panelTop.TabIndex = 1;
			// 
			// m_buttonPriteZa360
			// 
			this.m_buttonPriteZa360.ActiveTextColor = false;
			this.m_buttonPriteZa360.AdvancedMode = true;
			this.m_buttonPriteZa360.AutoCheck = false;
			this.m_buttonPriteZa360.AutoScaleIcon = false;
			this.m_buttonPriteZa360.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonPriteZa360.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonPriteZa360.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonPriteZa360.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.No;
			this.m_buttonPriteZa360.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.No;
			this.m_buttonPriteZa360.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonPriteZa360.Checked = false;
			this.m_buttonPriteZa360.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonPriteZa360.Description = "PriteZa 360";
			this.m_buttonPriteZa360.DisabledIcon = null;
			this.m_buttonPriteZa360.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_buttonPriteZa360.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.m_buttonPriteZa360.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonPriteZa360.Icon = null;
			this.m_buttonPriteZa360.IconMouseDown = null;
			this.m_buttonPriteZa360.IconMouseOver = null;
			this.m_buttonPriteZa360.Id = null;
			this.m_buttonPriteZa360.IgnoreSkin = false;
			this.m_buttonPriteZa360.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_buttonPriteZa360.Location = new System.Drawing.Point(595, 0);
			this.m_buttonPriteZa360.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
			this.m_buttonPriteZa360.Name = "m_buttonPriteZa360";
			this.m_buttonPriteZa360.OneLine = false;
			this.m_buttonPriteZa360.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonPriteZa360.ShowDialogIndicator = false;
			this.m_buttonPriteZa360.ShowMenuIndicator = false;
			this.m_buttonPriteZa360.ShowSettingsIndicator = false;
			this.m_buttonPriteZa360.Size = new System.Drawing.Size(206, 77);
			this.m_buttonPriteZa360.Style = Priteza.Framework.Skin.Controls.ButtonStyles.TopMenuReverted;
			this.m_buttonPriteZa360.TabIndex = 10;
			this.m_buttonPriteZa360.TabStop = false;
			this.m_buttonPriteZa360.Text = "PriteZa 360";
			this.m_buttonPriteZa360.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_buttonPriteZa360.TextAntiAlias = false;
			this.m_buttonPriteZa360.TextOffset = 0;
			this.m_buttonPriteZa360.UseOverline = false;
			this.m_buttonPriteZa360.UseRightLine = false;
			this.m_buttonPriteZa360.UseVisualStyleBackColor = false;
			this.m_buttonPriteZa360.Click += new System.EventHandler(this.PriteZa360_Click);
			// 
			// m_buttonTopVp
			// 
			this.m_buttonTopVp.ActiveTextColor = false;
			this.m_buttonTopVp.AdvancedMode = false;
			this.m_buttonTopVp.AutoCheck = false;
			this.m_buttonTopVp.AutoScaleIcon = false;
			this.m_buttonTopVp.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonTopVp.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonTopVp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonTopVp.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.No;
			this.m_buttonTopVp.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.No;
			this.m_buttonTopVp.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonTopVp.Checked = false;
			this.m_buttonTopVp.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonTopVp.Description = "Top viewpoint";
			this.m_buttonTopVp.DisabledIcon = null;
			this.m_buttonTopVp.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_buttonTopVp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.m_buttonTopVp.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonTopVp.Icon = null;
			this.m_buttonTopVp.IconMouseDown = null;
			this.m_buttonTopVp.IconMouseOver = null;
			this.m_buttonTopVp.Id = null;
			this.m_buttonTopVp.IgnoreSkin = false;
			this.m_buttonTopVp.Location = new System.Drawing.Point(1220, 0);
			this.m_buttonTopVp.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
			this.m_buttonTopVp.Name = "m_buttonTopVp";
			this.m_buttonTopVp.OneLine = false;
			this.m_buttonTopVp.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonTopVp.ShowDialogIndicator = false;
			this.m_buttonTopVp.ShowMenuIndicator = false;
			this.m_buttonTopVp.ShowSettingsIndicator = false;
			this.m_buttonTopVp.Size = new System.Drawing.Size(202, 77);
			this.m_buttonTopVp.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
			this.m_buttonTopVp.TabIndex = 33;
			this.m_buttonTopVp.Text = "Top";
			this.m_buttonTopVp.TextAntiAlias = false;
			this.m_buttonTopVp.TextOffset = 0;
			this.m_buttonTopVp.UseOverline = false;
			this.m_buttonTopVp.UseRightLine = false;
			this.m_buttonTopVp.UseVisualStyleBackColor = false;
			this.m_buttonTopVp.Click += new System.EventHandler(this.TopVp_Click);
			// 
			// m_buttonCenterVp
			// 
			this.m_buttonCenterVp.ActiveTextColor = false;
			this.m_buttonCenterVp.AdvancedMode = false;
			this.m_buttonCenterVp.AutoCheck = false;
			this.m_buttonCenterVp.AutoScaleIcon = false;
			this.m_buttonCenterVp.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonCenterVp.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonCenterVp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonCenterVp.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.No;
			this.m_buttonCenterVp.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.No;
			this.m_buttonCenterVp.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonCenterVp.Checked = false;
			this.m_buttonCenterVp.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonCenterVp.Description = "Center viewpoint";
			this.m_buttonCenterVp.DisabledIcon = null;
			this.m_buttonCenterVp.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_buttonCenterVp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.m_buttonCenterVp.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonCenterVp.Icon = null;
			this.m_buttonCenterVp.IconMouseDown = null;
			this.m_buttonCenterVp.IconMouseOver = null;
			this.m_buttonCenterVp.Id = null;
			this.m_buttonCenterVp.IgnoreSkin = false;
			this.m_buttonCenterVp.Location = new System.Drawing.Point(1422, 0);
			this.m_buttonCenterVp.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
			this.m_buttonCenterVp.Name = "m_buttonCenterVp";
			this.m_buttonCenterVp.OneLine = false;
			this.m_buttonCenterVp.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonCenterVp.ShowDialogIndicator = false;
			this.m_buttonCenterVp.ShowMenuIndicator = false;
			this.m_buttonCenterVp.ShowSettingsIndicator = false;
			this.m_buttonCenterVp.Size = new System.Drawing.Size(202, 77);
			this.m_buttonCenterVp.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
			this.m_buttonCenterVp.TabIndex = 34;
			this.m_buttonCenterVp.TabStop = false;
			this.m_buttonCenterVp.Text = "Center";
			this.m_buttonCenterVp.TextAntiAlias = false;
			this.m_buttonCenterVp.TextOffset = 0;
			this.m_buttonCenterVp.UseOverline = false;
			this.m_buttonCenterVp.UseRightLine = false;
			this.m_buttonCenterVp.UseVisualStyleBackColor = false;
			this.m_buttonCenterVp.Click += new System.EventHandler(this.CenterVp_Click);
			// 
			// m_buttonAutoHide
			// 
			this.m_buttonAutoHide.ActiveTextColor = false;
			this.m_buttonAutoHide.AdvancedMode = false;
			this.m_buttonAutoHide.AutoCheck = true;
			this.m_buttonAutoHide.AutoScaleIcon = false;
			this.m_buttonAutoHide.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonAutoHide.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonAutoHide.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonAutoHide.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.No;
			this.m_buttonAutoHide.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.No;
			this.m_buttonAutoHide.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonAutoHide.Checked = true;
			this.m_buttonAutoHide.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonAutoHide.Description = "Auto Hide Walls";
			this.m_buttonAutoHide.DisabledIcon = null;
			this.m_buttonAutoHide.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_buttonAutoHide.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.m_buttonAutoHide.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonAutoHide.Icon = null;
			this.m_buttonAutoHide.IconMouseDown = null;
			this.m_buttonAutoHide.IconMouseOver = null;
			this.m_buttonAutoHide.Id = null;
			this.m_buttonAutoHide.IgnoreSkin = false;
			this.m_buttonAutoHide.Location = new System.Drawing.Point(1624, 0);
			this.m_buttonAutoHide.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
			this.m_buttonAutoHide.Name = "m_buttonAutoHide";
			this.m_buttonAutoHide.OneLine = false;
			this.m_buttonAutoHide.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonAutoHide.ShowDialogIndicator = false;
			this.m_buttonAutoHide.ShowMenuIndicator = false;
			this.m_buttonAutoHide.ShowSettingsIndicator = false;
			this.m_buttonAutoHide.Size = new System.Drawing.Size(202, 77);
			this.m_buttonAutoHide.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
			this.m_buttonAutoHide.TabIndex = 31;
			this.m_buttonAutoHide.Text = "Auto hide";
			this.m_buttonAutoHide.TextAntiAlias = false;
			this.m_buttonAutoHide.TextOffset = 0;
			this.m_buttonAutoHide.UseOverline = false;
			this.m_buttonAutoHide.UseRightLine = false;
			this.m_buttonAutoHide.UseVisualStyleBackColor = false;
			this.m_buttonAutoHide.CheckedChanged += new System.EventHandler(this.AutoHide_CheckedChanged);
			// 
			// m_buttonVisEffects
			// 
			this.m_buttonVisEffects.ActiveTextColor = false;
			this.m_buttonVisEffects.AdvancedMode = false;
			this.m_buttonVisEffects.AutoCheck = true;
			this.m_buttonVisEffects.AutoScaleIcon = false;
			this.m_buttonVisEffects.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonVisEffects.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonVisEffects.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonVisEffects.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.No;
			this.m_buttonVisEffects.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.No;
			this.m_buttonVisEffects.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonVisEffects.Checked = false;
			this.m_buttonVisEffects.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonVisEffects.Description = "Visual Effects";
			this.m_buttonVisEffects.DisabledIcon = null;
			this.m_buttonVisEffects.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_buttonVisEffects.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.m_buttonVisEffects.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonVisEffects.Icon = null;
			this.m_buttonVisEffects.IconMouseDown = null;
			this.m_buttonVisEffects.IconMouseOver = null;
			this.m_buttonVisEffects.Id = null;
			this.m_buttonVisEffects.IgnoreSkin = false;
			this.m_buttonVisEffects.Location = new System.Drawing.Point(1826, 0);
			this.m_buttonVisEffects.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
			this.m_buttonVisEffects.Name = "m_buttonVisEffects";
			this.m_buttonVisEffects.OneLine = false;
			this.m_buttonVisEffects.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonVisEffects.ShowDialogIndicator = false;
			this.m_buttonVisEffects.ShowMenuIndicator = false;
			this.m_buttonVisEffects.ShowSettingsIndicator = false;
			this.m_buttonVisEffects.Size = new System.Drawing.Size(202, 77);
			this.m_buttonVisEffects.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
			this.m_buttonVisEffects.TabIndex = 38;
			this.m_buttonVisEffects.Text = "Effects";
			this.m_buttonVisEffects.TextAntiAlias = false;
			this.m_buttonVisEffects.TextOffset = 0;
			this.m_buttonVisEffects.UseOverline = false;
			this.m_buttonVisEffects.UseRightLine = false;
			this.m_buttonVisEffects.UseVisualStyleBackColor = false;
			this.m_buttonVisEffects.CheckedChanged += new System.EventHandler(this.OnVisEffectCheckedChanged);
			this.m_buttonVisEffects.Click += new System.EventHandler(this.VisEffectsToggled);
			// 
			// m_buttonAnimation
			// 
			this.m_buttonAnimation.ActiveTextColor = false;
			this.m_buttonAnimation.AdvancedMode = false;
			this.m_buttonAnimation.AutoCheck = true;
			this.m_buttonAnimation.AutoScaleIcon = false;
			this.m_buttonAnimation.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonAnimation.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonAnimation.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonAnimation.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.No;
			this.m_buttonAnimation.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.No;
			this.m_buttonAnimation.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonAnimation.Checked = false;
			this.m_buttonAnimation.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonAnimation.Description = "Animation properties";
			this.m_buttonAnimation.DisabledIcon = null;
			this.m_buttonAnimation.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_buttonAnimation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.m_buttonAnimation.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonAnimation.Icon = null;
			this.m_buttonAnimation.IconMouseDown = null;
			this.m_buttonAnimation.IconMouseOver = null;
			this.m_buttonAnimation.Id = null;
			this.m_buttonAnimation.IgnoreSkin = false;
			this.m_buttonAnimation.Location = new System.Drawing.Point(2028, 0);
			this.m_buttonAnimation.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
			this.m_buttonAnimation.Name = "m_buttonAnimation";
			this.m_buttonAnimation.OneLine = false;
			this.m_buttonAnimation.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonAnimation.ShowDialogIndicator = false;
			this.m_buttonAnimation.ShowMenuIndicator = false;
			this.m_buttonAnimation.ShowSettingsIndicator = false;
			this.m_buttonAnimation.Size = new System.Drawing.Size(202, 77);
			this.m_buttonAnimation.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
			this.m_buttonAnimation.TabIndex = 35;
			this.m_buttonAnimation.Text = "Animation";
			this.m_buttonAnimation.TextAntiAlias = false;
			this.m_buttonAnimation.TextOffset = 0;
			this.m_buttonAnimation.UseOverline = false;
			this.m_buttonAnimation.UseRightLine = false;
			this.m_buttonAnimation.UseVisualStyleBackColor = false;
			this.m_buttonAnimation.CheckedChanged += new System.EventHandler(this.AnimationCheckedChanged);
			// 
			// m_buttonSettings
			// 
			this.m_buttonSettings.ActiveTextColor = false;
			this.m_buttonSettings.AdvancedMode = false;
			this.m_buttonSettings.AutoCheck = false;
			this.m_buttonSettings.AutoScaleIcon = false;
			this.m_buttonSettings.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonSettings.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonSettings.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonSettings.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.No;
			this.m_buttonSettings.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.No;
			this.m_buttonSettings.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonSettings.Checked = false;
			this.m_buttonSettings.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonSettings.Description = "Settings";
			this.m_buttonSettings.DisabledIcon = null;
			this.m_buttonSettings.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_buttonSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.m_buttonSettings.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonSettings.Icon = null;
			this.m_buttonSettings.IconMouseDown = null;
			this.m_buttonSettings.IconMouseOver = null;
			this.m_buttonSettings.Id = null;
			this.m_buttonSettings.IgnoreSkin = false;
			this.m_buttonSettings.Location = new System.Drawing.Point(2230, 0);
			this.m_buttonSettings.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
			this.m_buttonSettings.Name = "m_buttonSettings";
			this.m_buttonSettings.OneLine = false;
			this.m_buttonSettings.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonSettings.ShowDialogIndicator = false;
			this.m_buttonSettings.ShowMenuIndicator = false;
			this.m_buttonSettings.ShowSettingsIndicator = false;
			this.m_buttonSettings.Size = new System.Drawing.Size(112, 77);
			this.m_buttonSettings.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
			this.m_buttonSettings.TabIndex = 36;
			this.m_buttonSettings.TabStop = false;
			this.m_buttonSettings.TextAntiAlias = false;
			this.m_buttonSettings.TextOffset = 0;
			this.m_buttonSettings.UseOverline = false;
			this.m_buttonSettings.UseRightLine = false;
			this.m_buttonSettings.UseVisualStyleBackColor = false;
			this.m_buttonSettings.Click += new System.EventHandler(this.Settings);
			// 
			// m_updateProgramButton
			// 
			this.m_updateProgramButton.BackColor = System.Drawing.Color.Transparent;
			this.m_updateProgramButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_updateProgramButton.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_updateProgramButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.m_updateProgramButton.FlatAppearance.BorderSize = 0;
			this.m_updateProgramButton.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.m_updateProgramButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.m_updateProgramButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.m_updateProgramButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_updateProgramButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.m_updateProgramButton.Location = new System.Drawing.Point(801, 0);
			this.m_updateProgramButton.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
			this.m_updateProgramButton.Name = "m_updateProgramButton";
			this.m_updateProgramButton.Size = new System.Drawing.Size(90, 77);
			this.m_updateProgramButton.TabIndex = 69;
			this.m_updateProgramButton.TabStop = false;
			this.m_updateProgramButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_updateProgramButton.UseVisualStyleBackColor = false;
			this.m_updateProgramButton.Visible = false;
			this.m_updateProgramButton.Click += new System.EventHandler(this.UpdateProgramButton_Click);
			// 
			// m_buttonOpen
			// 
			this.m_buttonOpen.ActiveTextColor = false;
			this.m_buttonOpen.AdvancedMode = true;
			this.m_buttonOpen.AutoCheck = false;
			this.m_buttonOpen.AutoScaleIcon = false;
			this.m_buttonOpen.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonOpen.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonOpen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonOpen.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.No;
			this.m_buttonOpen.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.No;
			this.m_buttonOpen.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonOpen.Checked = false;
			this.m_buttonOpen.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonOpen.Description = "Open project";
			this.m_buttonOpen.DisabledIcon = null;
			this.m_buttonOpen.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_buttonOpen.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.m_buttonOpen.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonOpen.Icon = null;
			this.m_buttonOpen.IconMouseDown = null;
			this.m_buttonOpen.IconMouseOver = null;
			this.m_buttonOpen.Id = null;
			this.m_buttonOpen.IgnoreSkin = false;
			this.m_buttonOpen.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_buttonOpen.Location = new System.Drawing.Point(389, 0);
			this.m_buttonOpen.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
			this.m_buttonOpen.Name = "m_buttonOpen";
			this.m_buttonOpen.OneLine = false;
			this.m_buttonOpen.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonOpen.ShowDialogIndicator = false;
			this.m_buttonOpen.ShowMenuIndicator = false;
			this.m_buttonOpen.ShowSettingsIndicator = false;
			this.m_buttonOpen.Size = new System.Drawing.Size(206, 77);
			this.m_buttonOpen.Style = Priteza.Framework.Skin.Controls.ButtonStyles.TopMenuReverted;
			this.m_buttonOpen.TabIndex = 1;
			this.m_buttonOpen.TabStop = false;
			this.m_buttonOpen.Text = "Open";
			this.m_buttonOpen.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_buttonOpen.TextAntiAlias = false;
			this.m_buttonOpen.TextOffset = 0;
			this.m_buttonOpen.UseOverline = false;
			this.m_buttonOpen.UseRightLine = false;
			this.m_buttonOpen.UseVisualStyleBackColor = false;
			this.m_buttonOpen.Click += new System.EventHandler(this.Open_Click);
			// 
			// m_panelSeparator
			// 
			this.m_panelSeparator.Advanced3DBorder = false;
			this.m_panelSeparator.BackColorGradient = System.Drawing.Color.White;
			this.m_panelSeparator.BottomBorder = false;
			this.m_panelSeparator.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_panelSeparator.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_panelSeparator.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_panelSeparator.IgnoreSkin = false;
			this.m_panelSeparator.IsCurrent = false;
			this.m_panelSeparator.Location = new System.Drawing.Point(311, 0);
			this.m_panelSeparator.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.m_panelSeparator.Name = "m_panelSeparator";
			this.m_panelSeparator.NeedPaintDeepness = false;
			this.m_panelSeparator.Size = new System.Drawing.Size(78, 77);
			this.m_panelSeparator.TabIndex = 71;
			this.m_panelSeparator.TopBorder = false;
			this.m_panelSeparator.UseGradient = false;
			// 
			// m_panelLogo
			// 
			this.m_panelLogo.Advanced3DBorder = false;
			this.m_panelLogo.BackColorGradient = System.Drawing.Color.White;
			this.m_panelLogo.BottomBorder = false;
			this.m_panelLogo.Controls.Add(this.m_pictureBoxPritezaLogo);
			this.m_panelLogo.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_panelLogo.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_panelLogo.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_panelLogo.IgnoreSkin = false;
			this.m_panelLogo.IsCurrent = false;
			this.m_panelLogo.Location = new System.Drawing.Point(101, 0);
			this.m_panelLogo.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.m_panelLogo.Name = "m_panelLogo";
			this.m_panelLogo.NeedPaintDeepness = false;
			this.m_panelLogo.Size = new System.Drawing.Size(210, 77);
			this.m_panelLogo.TabIndex = 68;
			this.m_panelLogo.TopBorder = false;
			this.m_panelLogo.UseGradient = false;
			// 
			// m_pictureBoxPritezaLogo
			// 
			this.m_pictureBoxPritezaLogo.BackColor = System.Drawing.Color.Transparent;
			this.m_pictureBoxPritezaLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.m_pictureBoxPritezaLogo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_pictureBoxPritezaLogo.Location = new System.Drawing.Point(0, 0);
			this.m_pictureBoxPritezaLogo.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.m_pictureBoxPritezaLogo.Name = "m_pictureBoxPritezaLogo";
			this.m_pictureBoxPritezaLogo.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
			this.m_pictureBoxPritezaLogo.Size = new System.Drawing.Size(210, 77);
			this.m_pictureBoxPritezaLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.m_pictureBoxPritezaLogo.TabIndex = 8;
			this.m_pictureBoxPritezaLogo.TabStop = false;
			this.m_pictureBoxPritezaLogo.Click += new System.EventHandler(this.PritezaLogoClick);
			// 
			// m_buttonHome
			// 
			this.m_buttonHome.ActiveTextColor = false;
			this.m_buttonHome.AdvancedMode = true;
			this.m_buttonHome.AutoCheck = false;
			this.m_buttonHome.AutoScaleIcon = false;
			this.m_buttonHome.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonHome.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonHome.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonHome.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.No;
			this.m_buttonHome.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.No;
			this.m_buttonHome.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonHome.Checked = false;
			this.m_buttonHome.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonHome.Description = "Open project";
			this.m_buttonHome.DisabledIcon = null;
			this.m_buttonHome.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_buttonHome.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.m_buttonHome.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonHome.Icon = null;
			this.m_buttonHome.IconMouseDown = null;
			this.m_buttonHome.IconMouseOver = null;
			this.m_buttonHome.Id = null;
			this.m_buttonHome.IgnoreSkin = false;
			this.m_buttonHome.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_buttonHome.Location = new System.Drawing.Point(0, 0);
			this.m_buttonHome.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
			this.m_buttonHome.Name = "m_buttonHome";
			this.m_buttonHome.OneLine = false;
			this.m_buttonHome.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonHome.ShowDialogIndicator = false;
			this.m_buttonHome.ShowMenuIndicator = false;
			this.m_buttonHome.ShowSettingsIndicator = false;
			this.m_buttonHome.Size = new System.Drawing.Size(101, 77);
			this.m_buttonHome.Style = Priteza.Framework.Skin.Controls.ButtonStyles.TopMenuReverted;
			this.m_buttonHome.TabIndex = 70;
			this.m_buttonHome.TabStop = false;
			this.m_buttonHome.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_buttonHome.TextAntiAlias = false;
			this.m_buttonHome.TextOffset = 0;
			this.m_buttonHome.UseOverline = false;
			this.m_buttonHome.UseRightLine = false;
			this.m_buttonHome.UseVisualStyleBackColor = false;
			this.m_buttonHome.Click += new System.EventHandler(this.LogoButtonClick);
			// 
			// m_pictureBoxPritezaLogoText
			// 
			this.m_pictureBoxPritezaLogoText.BackColor = System.Drawing.Color.Transparent;
			this.m_pictureBoxPritezaLogoText.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_pictureBoxPritezaLogoText.Location = new System.Drawing.Point(0, 0);
			this.m_pictureBoxPritezaLogoText.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.m_pictureBoxPritezaLogoText.Name = "m_pictureBoxPritezaLogoText";
			this.m_pictureBoxPritezaLogoText.Size = new System.Drawing.Size(148, 52);
			this.m_pictureBoxPritezaLogoText.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.m_pictureBoxPritezaLogoText.TabIndex = 36;
			this.m_pictureBoxPritezaLogoText.TabStop = false;
			// 
			// m_saveFileDialog
			// 
			this.m_saveFileDialog.FileName = "filename";
			// 
			// MainViewerForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(2342, 1394);
			this.Controls.Add(this.m_panelMain);
			this.Controls.Add(this.m_panelTop);
			this.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
			this.MinimumSize = new System.Drawing.Size(1200, 900);
			this.Name = "MainViewerForm";
			this.Text = "PriteZa Viewer3D";
			this.m_panelRight.ResumeLayout(false);
			this.m_panelTopClose.ResumeLayout(false);
			this.m_panelMain.ResumeLayout(false);
			this.m_panelTop.ResumeLayout(false);
			this.m_panelLogo.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxPritezaLogo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxPritezaLogoText)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}

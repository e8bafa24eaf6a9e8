using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Document.Basket;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document;
using Priteza.Framework.Rendering;
using Priteza.Framework.Settings;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Skin.Controls.AdvancedMenu;
using Priteza.Framework.Util;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Messages;
using Priteza.Framework.UI.ToolBars;
using Priteza.MiroTo.BasketBrowser;
using Priteza.MiroTo.Explorers;
using Priteza.MiroTo.CalleRen3ComunicationForms;
using Priteza.MiroTo.OnlineServices;

namespace Priteza.MiroTo
{
	public partial class MainPritezaForm : Form
	{
		private void UpdateActiveModeLabel(string basketName = "")
		{
			if (m_splitterSidePanel.BrowserIsActive)
			{
				m_labelBasketTitle.Text = ControlsStrings.DATABASE_BROWSER + " ▾ ";
			}
			else if (m_splitterSidePanel.ExplorerIsActive)
			{
				m_labelBasketTitle.Text = ControlsStrings.OBJECT_EXPLORER + " ▾ ";
			}
			else
			{
				m_labelBasketTitle.Text = ControlsStrings.BASKET + ": " + basketName + " ▾ ";
			}
		}

		private void OnMouseEnter(object sender, EventArgs e)
		{
			m_labelBasketTitle.ForeColor = ColorSchema.ActiveControlColor;
		}

		private void OnMouseLeave(object sender, EventArgs e)
		{
			m_labelBasketTitle.ForeColor = ColorSchema.ForeColor;
		}

		private void OnMouseClick(object sender, EventArgs e)
		{
			if (startDownMenu == null)
			{
				startDownMenu = new ContextMenuStrip();
				browserOpenMenuItem = new AdvancedToolStripMenuItem(FrameworkStrings.DEFAULT_BROWSER);
				browserOpenMenuItem.Click += OnOpenBrowser;
				startDownMenu.Items.Add(browserOpenMenuItem);
				explorerOpenMenuItem = new AdvancedToolStripMenuItem(FrameworkStrings.DEFAULT_EXPLORER);
				explorerOpenMenuItem.Click += OnExplorerOpen;
				startDownMenu.Items.Add(explorerOpenMenuItem);
				basketOpenMenuItem = new AdvancedToolStripMenuItem(FrameworkStrings.BASKET);
				basketOpenMenuItem.Click += OnOpenBasketMenuItemClick;
				startDownMenu.Items.Add(basketOpenMenuItem);
				ContextMenuRenderer.SetContextMenuStyle(startDownMenu);
			}

			if (m_splitterSidePanel.BrowserIsActive)
			{
				browserOpenMenuItem.Visible = false;
				explorerOpenMenuItem.Visible = true;
				basketOpenMenuItem.Visible = true;
			}
			else if (m_splitterSidePanel.ExplorerIsActive)
			{
				browserOpenMenuItem.Visible = true;
				explorerOpenMenuItem.Visible = false;
				basketOpenMenuItem.Visible = true;
			}
			else
			{
				browserOpenMenuItem.Visible = true;
				explorerOpenMenuItem.Visible = true;
				basketOpenMenuItem.Visible = false;
			}

			startDownMenu.Show(m_labelBasketTitle, new System.Drawing.Point(0, m_labelBasketTitle.Height));
		}

		private void OnExplorerOpen(object sender, EventArgs e)
		{
			m_splitterSidePanel.ShowExplorer();
		}

		private void OnOpenBrowser(object sender, EventArgs e)
		{
			m_splitterSidePanel.ShowOpenedSideBrowser();
		}

		private void OnOpenBasketMenuItemClick(object sender, EventArgs e)
		{
			SelectionBasketItems item = SelectionBasketManager.Instance.ActiveBasket;
			if (item == null && Get.Document != null)
			{
				item = Get.Document.ProjectSelectionBasketItems;
			}
			m_splitterSidePanel.SetActiveBasket(item);
		}

		private void SetViewVisibleForTabs(bool show)
		{
			SuspendLayout();
			if (m_panelBasketTabCtrl.Visible != show)
			{
				m_panelBasketTabCtrl.Visible = show;
			}
			if (basketControl.Visible != show)
			{
				basketControl.Visible = show;
			}
			if (m_splitterSidePanel.Visible != show)
			{
				m_splitterSidePanel.Visible = show;
			}
			if (basketSplitterAdv.Visible != show)
			{
				basketSplitterAdv.Visible = show;
			}
			ResumeLayout();
		}

		private void OnSwitchButtonClicked()
		{
			m_splitterSidePanel.SwitchMode();
		}

		private void OnSplitterMoved(object sender, SplitterEventArgs e)
		{
			ModuleProperties.Instance.ShowSelectionBasket = m_splitterSidePanel.SplitPosition > m_splitterSidePanel.MinSize;
			if (ModuleProperties.Instance.ShowSelectionBasket)
			{
				if (!m_splitterSidePanel.ExplorerIsActive)
				{
					SystemDialogController.Instance.ExplorerControl.IsExplorerActiveInLeftPanel = false;
				}
				else
				{
					SystemDialogController.Instance.ExplorerControl.IsExplorerActiveInLeftPanel = true;
					SystemDialogController.Instance.ExplorerControl.UpdateExplorerControl();
				}
				ModuleProperties.Instance.SelectionBasketWidth = m_splitterSidePanel.SplitPosition;
				return;
			}
			SystemDialogController.Instance.ExplorerControl.IsExplorerActiveInLeftPanel = false;
			SystemDialogController.Instance.ExplorerControl.DeactivateExplorer();
		}

		private void OnBasketActivated(object sender, EventArgs e)
		{
			basketControl.UpdateContentAllTabs();
			basketControl.HideQRBasketConnectionControl();
			basketItemsTabControl.Visible = m_splitterSidePanel.BrowserIsActive || m_splitterSidePanel.ExplorerIsActive;
			string itemName = string.Empty;
			SelectionBasketItems selectionBasket = null;
			if (sender is AdvancedButton)
			{
				selectionBasket = ((AdvancedButton)sender).Tag as SelectionBasketItems;
			}
			else if (sender is SelectionBasketItems)
			{
				selectionBasket = sender as SelectionBasketItems;
			}
			if (selectionBasket != null)
			{
				itemName = selectionBasket.Name;
				if (selectionBasket.IsQrBasket)
				{
					basketControl.ShowQRBasketConnectionControl();
				}
			}
			UpdateGoWebButtonVisibility();
			UpdateActiveModeLabel(itemName);
		}

		private void basketControl_OnActivateBasket(object sender, EventArgs e)
		{
			basketControl.OnActivateBasket -= basketControl_OnActivateBasket;
			basketControl.OnDeactivateBasket -= basketControl_OnDeactivateBasket;
			m_panelBasketTabCtrl.Controls.Clear();
			extendedBasketControl.Controls.Clear();
			extendedBasketControl.Controls.Add(basketControl);
			basketControl.OnActivateBasket += basketControl_OnActivateBasket;
			basketControl.OnDeactivateBasket += basketControl_OnDeactivateBasket;
			basketControl.BringToFront();
			if (extendedBasketControl.Visible)
			{
				extendedBasketControl.BringToFront();
				return;
			}
			extendedBasketControl.Parent = null;
			extendedBasketControl.ShowInTaskbar = false;
			extendedBasketControl.TopMost = true;
			extendedBasketControl.StartPosition = FormStartPosition.Manual;
			extendedBasketControl.FormBorderStyle = FormBorderStyle.None;
			extendedBasketControl.Size = new System.Drawing.Size(ModuleProperties.Instance.SelectionBasketWidth, m_panelBasketTabCtrl.Height);
			extendedBasketControl.Location = PointToScreen(m_panelBasketTabCtrl.Location);
			extendedBasketControl.Show(this);
			extendedBasketControl.Invalidate(true);
			extendedBasketControl.Refresh();
		}

		private void basketControl_OnDeactivateBasket(object sender, EventArgs e)
		{
			if (extendedBasketControl.Visible)
			{
				DockBasketControl();
			}
		}

		private void DockBasketControl()
		{
			if (extendedBasketControl.Visible)
			{
				extendedBasketControl.Hide();
			}
			basketControl.OnActivateBasket -= basketControl_OnActivateBasket;
			basketControl.OnDeactivateBasket -= basketControl_OnDeactivateBasket;
			extendedBasketControl.Controls.Clear();
			m_panelBasketTabCtrl.Controls.Clear();
			m_panelBasketTabCtrl.Controls.Add(basketControl);
			basketControl.OnActivateBasket += basketControl_OnActivateBasket;
			basketControl.OnDeactivateBasket += basketControl_OnDeactivateBasket;
		}

		private void SetObjectExplorerBrowserBasket()
		{
			basketControl.Dock = DockStyle.Fill;
			extendedBasketControl.Controls.Clear();
			m_panelBasketTabCtrl.Controls.Clear();
			m_panelBasketTabCtrl.Controls.Add(basketControl);
			basketControl.OnActivateBasket += basketControl_OnActivateBasket;
			basketControl.OnDeactivateBasket += basketControl_OnDeactivateBasket;
			if (extendedBasketControl.Visible)
			{
				extendedBasketControl.Hide();
			}
			SystemDialogController.Instance.ExplorerControl.WpfDragEnter += OnObjectExplorerWpfDragEnter;
			SystemDialogController.Instance.ExplorerControl.ExplorerDragEnter += OnObjectExplorerDragEnter;
			SystemDialogController.Instance.BasketBrowserControl.BrowserDragEnter += OnBasketDragEnter;
		}

		internal void ShowObjectExplorerOnLeft()
		{
			MainPritezaOperations.MoveExplorerToLeftPanel();
			if (!SystemDialogController.Instance.ExplorerControl.IsExplorerActiveInLeftPanel)
			{
				SystemDialogController.Instance.ExplorerControl.IsExplorerActiveInLeftPanel = true;
				SystemDialogController.Instance.ExplorerControl.UpdateExplorerControl();
			}
		}

		public bool ContainExplorer(Control explorer)
		{
			return m_panelBasketTabCtrl.Controls.Contains(explorer);
		}

		public void RemoveExplorerFromBasketControl(Control explorer)
		{
			if (m_panelBasketTabCtrl.Controls.Contains(explorer))
			{
				m_panelBasketTabCtrl.Controls.Remove(explorer);
				m_splitterSidePanel.MarkExplorerButtonIsDeactive();
			}
		}

		public void AddExplorerToBasketControl(ExplorerControl explorer)
		{
			MainPritezaOperations.HideExplorerForm();
			if (!m_panelBasketTabCtrl.Controls.Contains(explorer))
			{
				explorer.Dock = DockStyle.Fill;
				m_panelBasketTabCtrl.Controls.Add(explorer);
			}
			explorer.BringToFront();
			extendedBasketControl.Hide();
			if (!explorer.IsExplorerActiveInLeftPanel)
			{
				explorer.IsExplorerActiveInLeftPanel = false;
				explorer.IsExplorerInForm = false;
				explorer.DeactivateExplorer();
			}
			else
			{
				explorer.UpdateExplorerControl();
			}
			explorer.SetExplorerInForm(false);
			m_splitterSidePanel.MarkExplorerButtonIsActive();
			basketItemsTabControl.Visible = true;
			selectBasketTabPage.Visible = false;
		}

		private void OnObjectExplorerWpfDragEnter(object sender, System.Windows.DragEventArgs e)
		{
			if (!ContainExplorer(SystemDialogController.Instance.ExplorerControl))
			{
				return;
			}
			var data = new DataObject();
			foreach (var format in e.Data.GetFormats())
			{
				data.SetData(format, e.Data.GetData(format));
			}
			var ee = new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.All);
			basketControl.PerformDragEnter(sender, ee);
		}

		private void OnObjectExplorerDragEnter(object sender, DragEventArgs e)
		{
			if (!ContainExplorer(SystemDialogController.Instance.ExplorerControl))
			{
				return;
			}
			basketControl.PerformDragEnter(sender, e);
		}

		private void OnBasketDragEnter(object sender, DragEventArgs e)
		{
			if (!ContainExplorer(SystemDialogController.Instance.BasketBrowserControl))
			{
				return;
			}
			basketControl.PerformDragEnter(sender, e);
		}

		public bool ContainBasketBrowser(Control basketBrowser)
		{
			return m_panelBasketTabCtrl.Controls.Contains(basketBrowser);
		}

		public void RemoveBasketBrowserFromBasketControl(Control basketBrowser)
		{
			if (m_panelBasketTabCtrl.Controls.Contains(basketBrowser))
			{
				m_panelBasketTabCtrl.Controls.Remove(basketBrowser);
				m_splitterSidePanel.MarkBrowserButtonIsDeactive();
			}
		}

		public void AddBasketBrowserToBasketControl(BasketBrowserControl browser)
		{
			if (!m_panelBasketTabCtrl.Controls.Contains(browser) && !Get.UIManager.ConsultationMode)
			{
				browser.Dock = DockStyle.Fill;
				m_panelBasketTabCtrl.Controls.Add(browser);
			}
			browser.BringToFront();
			extendedBasketControl.Hide();
			browser.PerformChangedVisibility();
			m_splitterSidePanel.MarkBrowserButtonIsActive();
			basketItemsTabControl.Visible = true;
			selectBasketTabPage.Visible = true;
		}

		internal void SetBasketOnLeft()
		{
			basketControl.BringToFront();
			SystemDialogController.Instance.ExplorerControl.IsExplorerActiveInLeftPanel = false;
		}

		private void OnImportWallDataWpfDragEnter(object sender, DragEventArgs e)
		{
			basketControl.PerformDragEnter(sender, e);
		}

		private void OnBasketMouseEnter(object sender, EventArgs e)
		{
			basketControl.PerformMouseEnter(sender, e);
		}

		public Control GetCurrentView()
		{
			ViewPanel currentViewPanel = multipleViewsPanel.CurrentViewPanel;
			if (currentViewPanel == null)
			{
				return null;
			}
			if (currentViewPanel.Controls.Count > 0)
			{
				return currentViewPanel.GetInnerView();
			}
			return null;
		}

		public void SetToolBar()
		{
			standardToolBar3DLite.Visible = false;
			if (Get.UIManager.StandardToolBar.Owner == null)
			{
				return;
			}
			var standardToolBar = Get.UIManager.StandardToolBar;
			var standardToolBar3D = Get.UIManager.StandardToolBar3D;
			bool showCameraTutorial = cameraTutorialForm != null && cameraTutorialForm.IsVisible;
			bool showToolBars = !Get.UIManager.FullscreenView && !Get.UIManager.ConsultationMode && Get.UIManager.WorkMode != WorkModes.FullScreen3D && !showCameraTutorial;
			if (!showToolBars)
			{
				standardToolBar3D.Visible = false;
				standardToolBar.Visible = false;
				return;
			}
			Control view = GetCurrentView();
			if (view is PritezaView)
			{
				var pritezaView = (PritezaView)view;
				standardToolBar.SetWorkView(pritezaView);
				pritezaView.PerformUpdateToolBar();
				standardToolBar.Visible = true;
				standardToolBar.BringToFront();
				standardToolBar3D.SetWorkViewFor2D(pritezaView);
				standardToolBar3D.Visible = !standardToolBar.Visible;
			}
			else if (multipleViewsPanel.Panels.CurrentName == "3DVIEW")
			{
				standardToolBar3D.Visible = true;
				standardToolBar3D.BringToFront();
				standardToolBar.Visible = !standardToolBar3D.Visible;
				if (standardToolBar3D.Visible)
				{
					standardToolBar3D.UpdateToolBar();
				}
			}
			else
			{
				standardToolBar3D.Visible = false;
				standardToolBar.Visible = true;
				standardToolBar3DLite.Visible = false;
			}
		}

		public void SetUltimateToolBar()
		{
			var standardToolBarUltimate = Get.UIManager.StandardToolBarUltimate;
			if (Get.UIManager.FastUltimateMode)
			{
				standardToolBarUltimate.Visible = true;
				standardToolBarUltimate.BringToFront();
			}
			else
			{
				standardToolBarUltimate.Visible = false;
			}
		}

		public List<IListBoxDescription> GetMenuButtons
		{
			get
			{
				var result = new List<IListBoxDescription>();
				AppendMenuButtonFrom(GetMenuPanel, result);
				result.Reverse();
				return result;
			}
		}

		private void AppendMenuButtonFrom(Control control, List<IListBoxDescription> result)
		{
			if (control is IListBoxDescription)
			{
				result.Add(control as IListBoxDescription);
			}
			else
			{
				if (control.Controls.Count > 0)
				{
					foreach (Control child in control.Controls)
					{
						AppendMenuButtonFrom(child, result);
					}
				}
			}
		}

		public AdvancedPanel GetMenuPanel => buttonsPanel;

		public void UpdateMenuButtons()
		{
			List<string> orders = Get.PritezaSettings.CurrentUserSettings.MenuButtonsOrder;
			int index;
			int width = 0;
			int deltaIndex = 0;
			if (GetMenuPanel.Controls.Count > orders.Count)
			{
				deltaIndex = GetMenuPanel.Controls.Count - orders.Count;
			}
			for (int i = orders.Count - 1; i >= 0; i--)
			{
				index = orders.Count - 1 - i + deltaIndex;
				var parts = orders[i].Split(',');
				if (parts.Length >= 2)
				{
					Control control = FindControl(GetMenuPanel.Controls, parts[0]);
					if (control != null)
					{
						GetMenuPanel.Controls.SetChildIndex(control, index);
						control.Visible = Convert.ToBoolean(parts[1]);
						if (!CustomerEnvironmentHelper.ShowVariations() && parts[0] == "Variations")
						{
							control.Visible = false;
						}
						if (control.Visible)
						{
							width += control.Width;
						}
					}
				}
			}
			int pluginWidth = DpiCompensateHelper.CompensateDpi(70);
			width += pluginWidth;
			buttonsPanel.Width = width;
			pricePluginButton.Visible = Get.PritezaSettings.CurrentUserSettings.ShowPriceButton;
			if (Get.PritezaSettings.CurrentUserSettings.ShowPriceButton)
			{
				UpdatePriceSummaryForm();
			}
		}

		private Control FindControl(Control.ControlCollection controls, string name)
		{
			foreach (Control control in controls)
			{
				var ctrll = control as IListBoxDescription;
				if (ctrll != null && ctrll.Id == name)
				{
					return control;
				}
			}
			return null;
		}

		private bool IsControl(string name)
		{
			List<string> orders = Get.PritezaSettings.CurrentUserSettings.MenuButtonsOrder;
			for (int i = 0; i < orders.Count; i++)
			{
				var parts = orders[i].Split(',');
				if (parts[0].Contains(name))
				{
					return Convert.ToBoolean(parts[1]);
				}
			}
			return false;
		}

		private void OnCloseClick(object sender, EventArgs e)
		{
			MainPritezaOperations.NewProject(this);
			UpdateProjectNameLabel();
		}

		private void LoadHistoryDocument(object sender, EventArgs e)
		{
			MainPritezaOperations.LoadRecentlyUsedDocuments(this);
			UpdateProjectNameLabel();
		}

		private void OnOpenClick(object sender, EventArgs e)
		{
			MainPritezaOperations.ShowProjectBrowser(this);
			UpdateProjectNameLabel();
		}

		private void OnSaveAsClick(object sender, EventArgs e)
		{
			if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsDalvaza())
			{
				MainPritezaOperations.SaveProjectAs(this);
			}
			else
			{
				MainPritezaOperations.SaveProjectAs(this);
			}
		}

		private void OnSetSelectionBasketBG(object sender, EventArgs e)
		{
			Get.UIManager.SendMessage(new ChangeUIModeMessage(null, WorkModes.VirtualInternetAssistant));
		}

		private void ShowFloorPlanInPriteZaClick(object sender, EventArgs e)
		{
			Get.OperationManager.Execute("void Output::ShowCurrentViewInOutput()");
		}

		private void RestoreDeleted(object sender, EventArgs e)
		{
			MainPritezaOperations.RestoreDeleted();
		}

		private void OnCloseDocument(object sender, EventArgs e)
		{
			Close();
		}

#if OTHER_VERSION // another version's checklist plug-in; no menu item wires it
		private void OnOpenChecklistEditor(object sender, EventArgs e)
		{
			checkListPluginForm.ShowDialog();
		}
#endif

		private void OnShowSuppliersCatalog(object sender, EventArgs e)
		{
			Get.OperationManager.Execute("DialogResult MiroTo::ShowMediaBrowser(Form form)", FindForm());
		}

		private void SavePictureMenuItem_Click(object sender, EventArgs e)
		{
			if (Get.UIManager.IsLiteMode)
			{
				Get.OperationManager.Execute("void SavePictureWithoutDialog(void)");
			}
			else
			{
				Get.OperationManager.Execute("void SavePictureWithDialog(void)");
			}
		}

		private void SaveVideoMenuItem_Click(object sender, EventArgs e)
		{
			Get.OperationManager.Execute("View3D.Controls::void SaveVideo()", this);
		}

		private void SavePanoramaMenuItem_Click(object sender, EventArgs e)
		{
			Get.OperationManager.Execute("DialogResult ShowPanoramaRenderForm()", new object[2]);
		}

		private void OnShowPhototuningForm(object sender, EventArgs e)
		{
			if (Get.PritezaSettings.ActivePhotoTuningRenderer == PhotoTuningRendererTypes.Vray)
			{
				Get.OperationManager.Execute("void VraySceneRenderer::ShowVRayPreviewForm(void)");
			}
			else if (Get.PritezaSettings.ActivePhotoTuningRenderer == PhotoTuningRendererTypes.Mental)
			{
				Get.OperationManager.Execute("void MiroTo::ShowMentalRayPreviewForm(void)", null);
			}
		}

		private void OnPhototuningFastClick(object sender, EventArgs e)
		{
			using (new WaitCursor())
			{
				var size = Get.PritezaSettings.CurrentUserSettings.PhototuningFastSize;
				Get.OperationManager.Execute("void VraySceneRenderer::StartSuperFastRendering(int, int)", size.Width, size.Height);
			}
		}

		private void OnShowPhototuningRenderQueue(object sender, EventArgs e)
		{
			if (Get.PritezaSettings.ActivePhotoTuningRenderer == PhotoTuningRendererTypes.Vray)
			{
				Get.OperationManager.Execute("void VraySceneRenderer::ShowVRayRenderingQueueForm(void)");
			}
			else if (Get.PritezaSettings.ActivePhotoTuningRenderer == PhotoTuningRendererTypes.Mental)
			{
				Get.OperationManager.Execute("void MentalRayExporter::ToggleRenderingQueueDialogVisibility()", new object[2]);
			}
		}

		private void OnClusterRenderingMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				Process.Start(Get.PritezaSettings.PritezaPath + @"\ClusterRendering.exe");
			}
			catch (Exception ex)
			{
				ErrorManager.Report("OnClusterRenderingMenuItem_Click", ex);
			}
		}

		private void OnPublishVirtualExhibitionMenuItemClick(object sender, EventArgs e)
		{
			using (new WaitCursor())
			{
				MainPritezaOperations.Publish3DProjectToPriteZa360(this);
			}
		}

		private void OnManageExhibitionsMenuItemClick(object sender, EventArgs e)
		{
			ManageOnlineProjects();
		}

		private void ManageOnlineProjects()
		{
			if (!MainPritezaOperations.CheckIfCurrentProjectAllowToPublish(this))
			{
				return;
			}
			using (new WaitCursor())
			{
				var item = new ProjectRecord(Path.GetFileName(Get.DocumentManager.CurrentProjectFolder));
				item.ProjectFolder = Get.DocumentManager.CurrentProjectFolder;
				Priteza360Helper.PublishOnTheWeb(this, item);
			}
		}

		private void OpensslMenuItem_Click(object sender, EventArgs e)
		{
			MainPritezaOperations.ShowPreferences(-1);
		}

#if OTHER_VERSION // another version's File menu (basket background, exhibitions); nothing calls it
		private void UpdateFileMenuState()
		{
			WorkModes modes = Get.UIManager.WorkMode;
			var viewMode = Get.UIManager.ViewMode;
			deleteProjectElementMenuItem.Enabled = modes != WorkModes.ConsultationMode &&
													modes != WorkModes.VirtualInternetAssistant &&
													modes != WorkModes.ConfiguratorMode2D &&
													modes != WorkModes.ConfiguratorMode3D &&
													modes != WorkModes.PhototuningMode &&
													modes != WorkModes.None &&
													modes != WorkModes.FullScreen2D &&
													modes != WorkModes.FullScreen3D &&
													modes != WorkModes.FullScreenConsultation &&
													modes != WorkModes.PresentationMode &&
													viewMode != ViewModes.Preview;
			bool canPrint = (Get.Document != null) && (Get.CurRoom != null);
			m_menuItemPrint.Enabled = canPrint;
			m_menuItemPrintCurView.Enabled = canPrint;
			SetSelectionBasketBGMenuItem(backgroundMenuItem);
			SetSelectionBasketBGMenuItem(backgroundMenuItemInOptionsMenu);
			setSelectionBasketBackgroundVirtalInternetAssistant.Enabled = modes == WorkModes.BasketBackgroundMode ||
																		  modes == WorkModes.Mode3DWalkthrough ||
																		  modes == WorkModes.Mode3D ||
																		  modes == WorkModes.Mode2D;
			clearSelectionBasketBackgroundVirtalInternetAssistant.Enabled = SelectionBasketBackgroundHelper.HasBackground();
			hideSelectionBasketBackgroundVirtalInternetAssistant.Enabled = modes == WorkModes.BasketBackgroundMode;
			showfloorplaninvisoftMenuItem.Enabled = Get.CurRoom != null;
			publishVirtualExhibitionMenuItem.Enabled = modes != WorkModes.VirtualInternetAssistant;
			complexProjectMenuItem.Enabled = modes != WorkModes.VirtualInternetAssistant && modes != WorkModes.FullScreen3D &&
											 modes != WorkModes.FullScreen2D;
			manageExhibitionsMenuItem.Enabled = !Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia();
		}
#endif

		private void OnExportGAEBMenuItem(object sender, EventArgs e)
		{
			MainPritezaOperations.SaveAndExport(this, false, Get.PritezaSettings.CurrentUserSettings.AddGaebToProjectArchive);
			UpdateProjectNameLabel();
		}

		private void OnExportASRCMenuItem(object sender, EventArgs e)
		{
			MainPritezaOperations.SaveAndExport(this, true, Get.PritezaSettings.CurrentUserSettings.AddGaebToProjectArchive);
		}

		private void OnOpenLibraryMenuItem(object sender, EventArgs e)
		{
			MainPritezaOperations.ImportDrawing(this);
		}

		private void OnCreateProject(object sender, EventArgs e)
		{
			MainPritezaOperations.CreateProjectFromTemplate(this);
		}

		private void partListsMenuItem_Click(object sender, EventArgs e)
		{
			Get.OperationManager.Execute("void Output::ExportPartLists");
		}

		private void exportWPFExcelMenuItem_Click(object sender, EventArgs e)
		{
			Get.OperationManager.Execute("void Output::ExcelExporter", Get.Document?.FileName);
		}

		private void ExportVideoMenuItem_Click(object sender, EventArgs e)
		{
			Get.OperationManager.Execute("void ExportViewerFile()");
		}

		private void OnTestExportMenuItem(object sender, EventArgs e)
		{
			MainPritezaOperations.SaveAndExport(this);
			MainPritezaOperations.StartLorleRel();
		}

		private void PritezaUnrealLocalViewerMenutItem_Click(object sender, EventArgs e)
		{
			using (new WaitCursor())
			{
				MainPritezaOperations.StartPriteZaUnrealViewer(this);
			}
		}

		private void OnExportPartList(object sender, EventArgs e)
		{
			Get.OperationManager.Execute("void Output::GAEBExport(void)");
		}

		private void OnUploadBeratungCenterPopUpMenuItemClick(object sender, EventArgs e)
		{
			SystemDialogController.Instance.UploadingDataToBriraLixCenterForm.ShowDialog(this);
		}

		private void OnComplexProjectMenuItemClick(object sender, EventArgs e)
		{
			ShowComplexProject();
		}

		private void ShowComplexProject()
		{
			if ((Get.Document == null) || (Get.CurRoom == null))
			{
				return;
			}

			DialogResult result = MainPritezaOperations.SaveAndExport(this);
			bool saved = result != DialogResult.Cancel;
			if (result == DialogResult.No && Get.Document.FileName == "Untitled")
			{
				saved = false;
			}
			if (!saved)
			{
				PritezaMessageBox.Show(this, "Для перехода в Комплексную продажу необходимо сохранить проект", PritezaMessageBoxTypes.Information, false, false, null);
				return;
			}

			UpdateProjectNameLabel();
			using (new WaitCursor())
			{
				MainPritezaOperations.UploadProjectItemsInfoToBraverex(this);
			}

			bool visible = ShowFormByWindowHeders(Get.Document?.ProjectInfo?.Id);
			if (!visible)
			{
				visible = ShowFormByWindowHeders(string.Empty);
			}
			if (!visible)
			{
				ShowFormByWindowHeders(string.Empty);
			}
		}

		private static bool ShowFormByWindowHeders(string text, int expectedCount = 1)
		{
			if (string.IsNullOrEmpty(text))
			{
				return false;
			}

			IEnumerable<IntPtr> browserWindow = WindowHelper.FindWindowsWithText(text);

			if (browserWindow == null || browserWindow.Count() != expectedCount)
			{
				return false;
			}

			var form = browserWindow.First();
			WindowHelper.Restore(form);
			WindowHelper.SetForegroundWindow(form);

			return true;
		}
	}
}

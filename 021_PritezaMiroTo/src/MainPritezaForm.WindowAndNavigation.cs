/*
 * Builds the main form's nested function-panel tabs and handles window chrome, full-screen
 * switching, undo/redo, keyboard-shortcut dispatch and placement of the floating navigation panel.
 * InitializeFunctionPanels registers each tab control with the view panel manager under
 * slash-separated paths such as "FUNCPANEL/TILE/PLACE", so a child path only resolves once its
 * parent is registered. Full-screen state is shared between ToggleFullScreenMode, EnterFullScreen
 * and RestoreWindowedMode through the border style, the saved windowed location and size, and the
 * MainFormFullScreenMode setting. Undo, redo and the button state prefer the active tool's own
 * history and otherwise use Processor's undo and redo stacks. OnResizeBegin and OnResize cooperate
 * through m_navigationPanelMisplaced to keep the navigation panel docked to the bottom-right
 * corner.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using static Priteza.Framework.Command.Command;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Forms;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Messages;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;
using Priteza.MiroTo.Explorers;


namespace Priteza.MiroTo
{
	public partial class MainPritezaForm : Form
	{
		/// <summary>
		/// Creates the top-level function tab control and one child tab control per area, registers
		/// each under its path, and hooks the ShowPanel handlers that switch work areas. The
		/// primary row is 34 and the secondary rows are 28 before DPI compensation. Lite mode drops
		/// the Edges, Advanced and Picture Print buttons, and the matching SetButtonSize counts
		/// shrink by one, so the buttons still fill the row.
		/// </summary>
		private void InitializeFunctionPanels()
		{
			int primaryButtonHeight = Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(34);
			int secondaryButtonHeight = Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(28);
			
			// The work area is registered as "MAINVIEW" before any function panel, so views have a
			// container to be shown in.
			Get.ViewPanelManager.RegisterViewPanelContainer("MAINVIEW", m_panelWorkArea);

			m_functionTabControl = new ViewPanelTabControl();
			m_functionTabControl.Name = "m_functpanel";
			m_functionTabControl.TabIndex = 0;
			m_functionTabControl.Width = m_panelFunctional.Width;
			m_panelFunctional.Controls.Add(m_functionTabControl);
			m_functionTabControl.Buttons.Add(new AdvancedTabButton("ROOM", "Room") { IsPrimary = true });
			m_functionTabControl.Buttons.Add(new AdvancedTabButton("TILE", "Tile") { IsPrimary = true });
			m_functionTabControl.Buttons.Add(new AdvancedTabButton("SANI", "Object") { IsPrimary = true });
			m_functionTabControl.Buttons.Add(new AdvancedTabButton("VIEW", "View") { IsPrimary = true });

			// shouldShowOutput is always true here, so the Output tab button is created enabled.
			bool shouldShowOutput = true;
			AdvancedTabButton outputButton = new AdvancedTabButton("OUTPUT", "Output") { IsPrimary = true, Enabled = shouldShowOutput } ;
			m_functionTabControl.Buttons.Add(outputButton);
			// The first argument of SetButtonSize is the button count used to divide the width.
			// Every sub-panel passes m_functionTabControl.Width, so all tab rows line up.
			m_functionTabControl.SetButtonSize(5, primaryButtonHeight, m_functionTabControl.Width);
			Get.ViewPanelManager.RegisterViewPanelContainer("FUNCPANEL", m_functionTabControl);

			// The Room, Tile and Sani tab controls each raise their own switch handler on
			// ShowPanel. Each handler calls into MainPritezaOperations and then refreshes the
			// project name label.
			m_roomTabControl = new ViewPanelTabControl();
			m_roomTabControl.Name = "FuRoomTabControl";
			m_roomTabControl.Buttons.Add(new AdvancedTabButton("WALL", "Wall"));
			m_roomTabControl.Buttons.Add(new AdvancedTabButton("DW", "Door/Win"));
			m_roomTabControl.Buttons.Add(new AdvancedTabButton("MURAL", "Mural"));
			m_roomTabControl.Buttons.Add(new AdvancedTabButton("ROOF", "Roof"));
			m_roomTabControl.Buttons.Add(new AdvancedTabButton("ROOFDORMER", "Dormer"));
			m_roomTabControl.SetButtonSize(5, secondaryButtonHeight, m_functionTabControl.Width);
			m_roomTabControl.ShowPanel += new ViewPanelEvent(this.OnSwitchToRoom);   
			Get.ViewPanelManager.RegisterViewPanelContainer("FUNCPANEL/ROOM", m_roomTabControl);

			m_tileTabControl = new ViewPanelTabControl();
			m_tileTabControl.Name = "FuTileTabControl";
			m_tileTabControl.Buttons.Add(new AdvancedTabButton("FAST", "Fast"));
			m_tileTabControl.Buttons.Add(new AdvancedTabButton("REGION", "Region"));
			m_tileTabControl.Buttons.Add(new AdvancedTabButton("PLACE", "Place"));
			m_tileTabControl.Buttons.Add(new AdvancedTabButton("BORDER", "Borders"));
			if (!Get.UIManager.IsLiteMode)
			{
				m_tileTabControl.Buttons.Add(new AdvancedTabButton("EDGES", "Edges"));
			}
			// Matches the Tile row's button count: 4 without the Edges button in lite mode, 5 with
			// it.
			int tileWorkModeButtonCountOffest = Get.UIManager.IsLiteMode ? 4 : 5;
			m_tileTabControl.SetButtonSize(tileWorkModeButtonCountOffest, secondaryButtonHeight, m_functionTabControl.Width);
			m_tileTabControl.ShowPanel += new ViewPanelEvent(this.OnSwitchToTile);
			Get.ViewPanelManager.RegisterViewPanelContainer("FUNCPANEL/TILE", m_tileTabControl);

			// The Fast and Place sub-rows reuse OnSwitchToTile, so showing any panel beneath the
			// Tile tab goes through the same switch as the Tile row itself.
			m_tileFastTabControl = new ViewPanelTabControl();
			m_tileFastTabControl.Name = "FuTileFastTabControl";
			m_tileFastTabControl.Buttons.Add(new AdvancedTabButton("TILEFAST", "Board"));
			m_tileFastTabControl.Buttons.Add(new AdvancedTabButton("COMPOSITION", "Composition"));
			m_tileFastTabControl.SetButtonSize(2, secondaryButtonHeight, m_functionTabControl.Width);
			m_tileFastTabControl.ShowPanel += new ViewPanelEvent(this.OnSwitchToTile);
			Get.ViewPanelManager.RegisterViewPanelContainer("FUNCPANEL/TILE/FAST", m_tileFastTabControl);

			m_tilePlaceTabControl = new ViewPanelTabControl();
			m_tilePlaceTabControl.Name = "FuTilePlaceTabControl";
			m_tilePlaceTabControl.Buttons.Add(new AdvancedTabButton("TILES", "Tiles") { IsLowLevel = true });
			m_tilePlaceTabControl.Buttons.Add(new AdvancedTabButton("TEXTURE", "Material"));
			m_tilePlaceTabControl.Buttons.Add(new AdvancedTabButton("DECO", "Decor"));
			AdvancedTabButton parquetButton = new AdvancedTabButton("PARQUET", "Parquet");
			m_tilePlaceTabControl.Buttons.Add(parquetButton);
			m_tilePlaceTabControl.SetButtonSize(4, secondaryButtonHeight, m_functionTabControl.Width);
			m_tilePlaceTabControl.ShowPanel += new ViewPanelEvent(this.OnSwitchToTile);
			Get.ViewPanelManager.RegisterViewPanelContainer("FUNCPANEL/TILE/PLACE", m_tilePlaceTabControl);

			// Kitchen is added after the first SetButtonSize call. The second call, with a count
			// of 3, gives the final layout for the three Sani buttons.
			m_saniTabControl = new ViewPanelTabControl();
			m_saniTabControl.Name = "SANI";
			m_saniTabControl.Buttons.Add(new AdvancedTabButton("SANI", "Sanitary"));
			m_saniTabControl.Buttons.Add(new AdvancedTabButton("FAST", "Fast Layout"));
			m_saniTabControl.SetButtonSize(2, secondaryButtonHeight, m_functionTabControl.Width);

			m_saniTabControl.Buttons.Add(new AdvancedTabButton("KITCHEN", "Kitchen"));
			m_saniTabControl.SetButtonSize(3, secondaryButtonHeight, m_functionTabControl.Width);

			m_saniTabControl.ShowPanel += new ViewPanelEvent(this.OnSwitchToSani);
			Get.ViewPanelManager.RegisterViewPanelContainer("FUNCPANEL/SANI", m_saniTabControl);

			// Always active ViewPanelContainer. When mode is switched then this container switches its current
			// view panel  only and the parent view panel container is not changed.
			ViewPanelContainerAllActive sanitaryObjectsContainer = new ViewPanelContainerAllActive();
			sanitaryObjectsContainer.Name = "FuSaniTabControl";
			Get.ViewPanelManager.RegisterViewPanelContainer("FUNCPANEL/SANI/SANI", sanitaryObjectsContainer);
			
			m_viewTabControl = new ViewPanelTabControl();
			m_viewTabControl.Name = "FuViewTabControl";
			m_viewTabControl.Buttons.Add(new AdvancedTabButton("VIEW", "Camera"));
			m_viewTabControl.Buttons.Add(new AdvancedTabButton("LIGHT", "Light"));
			m_viewTabControl.Buttons.Add(new AdvancedTabButton("MATERIAL", "Material"));
			if (!Get.UIManager.IsLiteMode)
			{
				m_viewTabControl.Buttons.Add(new AdvancedTabButton("ADVANCED", "Advanced"));
			}
			m_viewTabControl.Buttons.Add(new AdvancedTabButton("RT3DDIAGNOSTICS", "RT 3D"));
			// m_viewTabControl's buttons are sized inside this call, after all of its buttons have been added.
			this.UpdateDiagnosticsTabButton();

			// The View, inner Light and Output rows share OnFunctionPanelShown. The Material
			// container instead raises FunctionArea_SelectedViewPanelGroupChanged.
			m_viewTabControl.ShowPanel += new ViewPanelEvent(this.OnFunctionPanelShown);

			Get.ViewPanelManager.RegisterViewPanelContainer("FUNCPANEL/VIEW", m_viewTabControl);

			// Always active ViewPanelContainer. When mode is switched then this container switches its current
			// view panel  only and the parent view panel container is not changed.
			ViewPanelContainerAllActive lightTabControl = new ViewPanelContainerAllActive();
			lightTabControl.Name = "FuLightTabControl";
			Get.ViewPanelManager.RegisterViewPanelContainer("FUNCPANEL/VIEW/LIGHT", lightTabControl);

			m_innerLightTabControl = new ViewPanelTabControl();
			m_innerLightTabControl.Name = "m_innerLightPanel";
			m_innerLightTabControl.Buttons.Add(new AdvancedTabButton("INSIDELIGHT", "Lights"));
			m_innerLightTabControl.Buttons.Add(new AdvancedTabButton("SUNSKY", "Sun & Sky"));
			m_innerLightTabControl.SetButtonSize(2, secondaryButtonHeight, m_functionTabControl.Width);
			m_innerLightTabControl.ShowPanel += new ViewPanelEvent(this.OnFunctionPanelShown);
			Get.ViewPanelManager.RegisterViewPanelContainer("FUNCPANEL/VIEW/LIGHT/INNER", m_innerLightTabControl);

			// Always active ViewPanelContainer. When mode is switched then this container switches its current
			// view panel  only and the parent view panel container is not changed.
			ViewPanelContainerAllActive materialContainer = new ViewPanelContainerAllActive();
			materialContainer.ShowPanel += new ViewPanelEvent(this.FunctionArea_SelectedViewPanelGroupChanged);
			Get.ViewPanelManager.RegisterViewPanelContainer("FUNCPANEL/VIEW/MATERIAL", materialContainer);

			m_outputTabControl = new ViewPanelTabControl();
			m_outputTabControl.Name = "OUTPUT";
			m_outputTabControl.Buttons.Add(new AdvancedTabButton("PLAN", "Plan"));
			m_outputTabControl.Buttons.Add(new AdvancedTabButton("PARTLIST", "Part List"));
			if (!Get.UIManager.IsLiteMode)
			{
				m_outputTabControl.Buttons.Add(new AdvancedTabButton("PICTURE", "Picture Print"));
			}

			// Equals the number of Output buttons: Plan and Part List, plus Picture Print outside
			// lite mode, giving 2 or 3.
			int fourthButtonPosition = Get.UIManager.IsLiteMode ? 2 : 3;
			m_outputTabControl.SetButtonSize(fourthButtonPosition, secondaryButtonHeight, m_functionTabControl.Width);
			m_outputTabControl.ShowPanel += new ViewPanelEvent(this.OnFunctionPanelShown);
			Get.ViewPanelManager.RegisterViewPanelContainer("FUNCPANEL/OUTPUT", m_outputTabControl);
		}

		/// <summary>
		/// Shows the RT 3D tab button only in developer mode and re-sizes the View row to the
		/// number of visible buttons. It returns without change if no button has the ViewPanelName
		/// "RT3DDIAGNOSTICS".
		/// </summary>
		private void UpdateDiagnosticsTabButton()
		{
			bool developerMode = Get.PritezaSettings.CurrentUserSettings.DevelopersMode;
			AdvancedTabButton rt3dButton = null;
            foreach (AdvancedTabButton atb in m_viewTabControl.Buttons)
            {
                if (atb.ViewPanelName == "RT3DDIAGNOSTICS")
                {
                    rt3dButton = atb;
                    break;
                }
            }
            
			if (rt3dButton == null)
				return;

			// If the RT 3D panel is the one currently shown, Camera is shown first, so the View
			// row never stays on a panel whose button is about to be hidden.
			if (m_viewTabControl.Panels.CurrentName == "RT3DDIAGNOSTICS")
				Get.ViewPanelManager.ShowViewPanel("FUNCPANEL/VIEW/VIEW");
			rt3dButton.Visible = developerMode;
			// Five is the full set: Camera, Light, Material, Advanced and RT 3D. For example, lite
			// mode without developer mode gives 5 - 1 - 1 = 3, matching Camera, Light and
			// Material.
			const int maxButtonCount = 5;
			int virtualButtonCount = maxButtonCount;
			if (!developerMode)
				virtualButtonCount--;
			if (Get.UIManager.IsLiteMode)
				virtualButtonCount--;

			int buttonHeight = Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(28);
			m_viewTabControl.SetButtonSize(virtualButtonCount, buttonHeight, m_functionTabControl.Width);
			m_viewTabControl.Update();
		}


		/// <summary>
		/// ExitToolStripMenuItem click.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event argument.</param>
		private void OnExitClick(object sender, EventArgs e)
		{
			this.Close();
		}

        /// <summary>
        /// Stops the animator through the operation manager before minimizing, then notifies
        /// UIManager listeners that the application was minimized.
        /// </summary>
        private void OnMinimizeClick(object sender, EventArgs e)
        {
            Get.OperationManager.Execute("void StopAnimator(void)");
            WindowState = FormWindowState.Minimized;
            Get.UIManager.RaiseApplicationMinimizedEvent();
        }

        private void OnMaximizeRestoreClick(object sender, EventArgs e)
        {
            ToggleFullScreenMode();
        }

		private void OnSwitchToRoom(object sender, EventArgs e)
		{
			MainPritezaOperations.SwithcFunctPanelToRoom(this);
			this.UpdateProjectNameLabel();			
		}

     
		private void OnSwitchToTile(object sender, EventArgs e)
		{
			MainPritezaOperations.SwitchFunctPanelToTile(this);
			this.UpdateProjectNameLabel();			
		}
 
        private void OnSwitchToSani(object sender, EventArgs e)
        {
            MainPritezaOperations.SwitchFunctPanelToSani(this);
            this.UpdateProjectNameLabel();
        }

		private void OnUndoClick(object sender, EventArgs e)
		{
			Undo();
		}

		/// <summary>
		/// Handles redo click.
		/// </summary>
		private void OnRedoClick(object sender, EventArgs e)
		{
			Redo();
		}
		
        /// <summary>
        /// Does nothing unless UIManager allows undo or redo at all. The active tool's own undo
        /// history wins when it can undo. If there is no such tool, or it cannot undo, the command
        /// Processor's stack is tried next, and a message box is shown when neither can undo.
        /// </summary>
        internal void Undo()
        {
            if (!Get.UIManager.CanUndoRedo())
                return;
            
            IUndoRedoSupportable tool2d = Get.UIManager.GetToolUndoRedoSupportable();
            if (tool2d != null && tool2d.CanUndo())
            {
                // Returns right after the tool's undo, so a single click never also pops
                // Processor's stack.
                tool2d.Undo();
                return;
            }
            
            if( Processor.CanUndo() )
            {
                Processor.Undo(true);
            }
            else
            {
                PritezaMessageBox.Show(ControlsStrings.CANNOT_EXECUTE_UNDO_COMMAND);
            }
        }

        /// <summary>
        /// Executes redo command.
        /// </summary>
        internal void Redo()
        {
            // Same order as Undo: the UIManager gate, then the active tool's redo, then
            // Processor's redo stack, and finally a message box when nothing can be redone.
            if (!Get.UIManager.CanUndoRedo())
                return;

            IUndoRedoSupportable tool2dForRedo = Get.UIManager.GetToolUndoRedoSupportable();
            if (tool2dForRedo != null && tool2dForRedo.CanRedo())
            {
                tool2dForRedo.Redo();
                return;
            }
            
	        if (Processor.CanRedo() )
            {
                Processor.Redo(true);
            }
            else
            {
                PritezaMessageBox.Show(ControlsStrings.CANNOT_EXECUTE_REDO_COMMAND);
            }
        }

		private void OnCommandProcessorStackChanged(bool changed)
		{
			UpdateUndoRedoState();
		}
		
		/// <summary>
		/// Recomputes the enabled state and tooltip text of the toolbar undo and redo buttons and
		/// the Edit menu items. OnCommandProcessorStackChanged calls it on every change to the
		/// processor stack.
		/// </summary>
		private void UpdateUndoRedoState()
        {
            bool canUndo = false;
            bool canRedo = false;
            string undoDescription = string.Empty;
            string redoDescription = string.Empty;

            // When the active tool has its own undo and redo, only the tool's state and
            // descriptions are shown, even if Processor's stacks are not empty. The processor
            // branches below run only when no such tool is active.
            bool isActiveToolImplementsUndoRedo = Get.UIManager.IsActiveToolImplementsUndoRedo();   
            if (isActiveToolImplementsUndoRedo)
            {
                var tool = Get.UIManager.GetToolUndoRedoSupportable();
                canUndo = tool.CanUndo();
                canRedo = tool.CanRedo();
                undoDescription = tool.GetUndoDescription();
                redoDescription = tool.GetRedoDescription();
            }

            if (!isActiveToolImplementsUndoRedo && Processor.CanUndo())
            {
                canUndo = true;
                // Peek reads the description of the command that would be undone next without
                // removing it from the stack.
                undoDescription = Processor.UndoStack.Peek().Description;
            }
            if (!isActiveToolImplementsUndoRedo && Processor.CanRedo())
            {
                canRedo = true;
                redoDescription = Processor.RedoStack.Peek().Description;
            }
            
            m_buttonUndo.Enabled = canUndo;
			m_buttonUndo.Description = undoDescription;
            m_buttonRedo.Enabled = canRedo;
			m_buttonRedo.Description = redoDescription;

            m_menuItemEditUndo.Enabled = canUndo;
            m_menuItemEditRedo.Enabled = canRedo;
        }

		/// <summary>
		/// Shows the welcome screen as a modal dialog laid over the main form's size and position.
		/// It returns at once while the activation code form is visible.
		/// </summary>
		internal void ShowStartupScreen(bool force = false)
		{
			if (CommonForms.ActivationCodeForm.Visible)
				return;
			try
			{
				using (new WaitCursor())
				{
					// Update repaints the main form before the modal dialog opens.
					Update();
					
					if (this.m_welcomeScreen != null)
					{
						// The non-DPI-scaled width and height are set from the form's own Width
						// and Height, and the position from its Location, so the welcome screen
						// exactly covers the main form.
						this.m_welcomeScreen.NonDpiScaledWidth = Width; // Unscale to the Old Width Screen 
						this.m_welcomeScreen.NonDpiScaledHeight = Height; // Unscale to the Old Height Screen  
						this.m_welcomeScreen.Left = Location.X;
						this.m_welcomeScreen.Top = Location.Y;
						this.m_welcomeScreen.ShowDialog();
					}
				}
			}
			catch(Exception ex)
			{
				// Exceptions while showing the dialog are reported and not rethrown.
				ErrorManager.Report("MainPritezaForm::ShowStartupScreenNew()", ex);
			}
			finally
			{
				// Runs in finally, so the form ends fully opaque whether the dialog was shown,
				// skipped because m_welcomeScreen is null, or threw.
				if (this.Opacity != 1)
				{
					Opacity = 1;
				}
			}
		}

		/// <summary>
		/// Gets the view mode of the application.
		/// </summary>
		private ViewModes CurrentViewMode
		{
			// Neither mode property keeps state on the form; both read and write UIManager.
			get { return Get.UIManager.ViewMode; }
			set { Get.UIManager.ViewMode = value; }
		}

		/// <summary>
		/// Gets the work mode of the application.
		/// </summary>
		private WorkModes CurrentWorkMode
		{
			get { return Get.UIManager.WorkMode; }
			set { Get.UIManager.WorkMode = value; }
		}

		/// <summary>
		/// Handles two kinds of UI mode message. The checks are independent, so a message matching
		/// both types runs both branches.
		/// </summary>
		private void OnUIModeMessage(IMessage message)
		{
			if (message is ChangeUIModeMessage changeWorkModeMessage)
			{
				// Messages sent by this form itself are ignored, so a mode switch this form
				// started is not applied a second time.
				if (changeWorkModeMessage.Sender != this)
				{
					Get.UIManager.SwitchWorkMode(changeWorkModeMessage.WorkMode);
				}
			}

			if (message is ChangeUIModeExMessage changeViewModeMessage)
			{
				MainPritezaOperations.SwitchViewMode(changeViewModeMessage.ViewName, changeViewModeMessage.AssociatedMode);
				// This call is absolutely necessary after the above statement.
				// Because MainMenuPanel listener may happen not to be raised 
				// at the moment of switching the view mode by the above statement.
				this.SetToolBar();
			}
		}

		/// <summary>
		/// Refreshes the project name label, the price summary and the project label, then
		/// invalidates the navigation controls panel so it repaints with the new values.
		/// </summary>
		internal void ShowProjectInfo()
		{
			UpdateProjectNameLabel();
			UpdatePriceSummaryForm();
			UpdateProjectLabel();
			
			m_panelNavigationCotrols.Invalidate();
		}

		private void OnPrimaryActionClick(object sender, EventArgs e)
		{
			ShowComplexProject();
		}
		
		private void OnSecondaryActionClick(object sender, EventArgs e)
		{
			// The dialog is shown modally and owned by this form.
			SystemDialogController.Instance.CysaRoDocumentForm.ShowDialog(this);
		}
		
		/// <summary>
		/// An event occures after the view mode is switched.
		/// We have to resize the main priteza window.
		/// </summary>
		public void OnSwitchToFullscreenView()
		{
			SetToolBar();

			// Entering full-screen view turns consultation mode off first. The form is then made
			// borderless over its screen, and the work area is undocked and stretched over the
			// whole main screen.
			if (Get.UIManager.FullscreenView)
			{
				if (Get.UIManager.ConsultationMode)
					Get.UIManager.ConsultationMode = false;

				// Layout of the form and the work area is suspended while bounds and docking
				// change, so layout runs once at ResumeLayout instead of after each step.
				this.SuspendLayout();
				EnterFullScreen();
				m_panelWorkArea.SuspendLayout();
				StretchViewToScreen();
				m_panelWorkArea.ResumeLayout();
				this.ResumeLayout();
			}
			else
			{
				this.SuspendLayout();
				// Leaving full-screen view restores the windowed frame only when the user's
				// form-level full-screen setting is off. Otherwise the form stays borderless and
				// only the work area is re-docked to fill it.
				if (!Get.PritezaSettings.MainFormFullScreenMode)
				{
					RestoreWindowedMode();
				}

				m_panelWorkArea.SuspendLayout();
				m_panelWorkArea.Dock = DockStyle.Fill;
				m_panelWorkArea.ResumeLayout();

				this.ResumeLayout();
			}

			UpdateProjectLabel();
		}

		/// <summary>
		/// Undocks the work area and sets its bounds to the screen reported by
		/// UIManager.GetMainFormScreen.
		/// </summary>
		private void StretchViewToScreen()
		{
			m_panelWorkArea.Dock = DockStyle.None;
			Screen mainScreen = UIManager.GetMainFormScreen();
			// PointToClient converts the screen's top-left corner from screen coordinates to this
			// form's client coordinates. This places the work area over the whole screen even
			// where the client area begins at a different point.
			m_panelWorkArea.Location = PointToClient(mainScreen.Bounds.Location);
			m_panelWorkArea.Size = new Size(mainScreen.Bounds.Width, mainScreen.Bounds.Height);
		}

		/// <summary>
		/// Without an open document and a current room, the configurator cannot open, so the
		/// welcome screen is shown with its Ultimate tab selected. Otherwise the configurator is
		/// opened through the operation manager, passing this form.
		/// </summary>
		private void ShowConfigurator()
		{
			if (Get.Document == null || Get.CurRoom == null)
			{
				m_welcomeScreen?.SelectUltimateTab();
				this.ShowStartupScreen();
			}
			else
			{
                Get.OperationManager.Execute("void MiroTo::ShowConfiguratorForm(form, string)", this);
			}
		}

		private void DebugSurfaceCorners()
		{
			if (Get.CurRegion == null)
				return;

			// Runs only when a current region exists and a debugger is attached. It transforms the
			// outline points and bounding-box corners of the region's surface into 3D.
			if (!Debugger.IsAttached)
				return;

			Surface surface = Get.CurRegion.Surface;
			Line2DCollection lines = ShapeTools.CreateLinesFromShape(surface.MainRegion.FullArea, null, double.NaN);
			foreach (Line2D line in lines)
			{
				Point3D p1 = surface.TransformTo3D(line.GetP1());
			}

			Rectangle2D rect = surface.MainRegion.FullArea.GetBounds();
			Point3D p11 = surface.TransformTo3D(rect.Min);
			Point3D p22 = surface.TransformTo3D(new Point2D(rect.MinX, rect.MaxY));
			Point3D p33 = surface.TransformTo3D(rect.Max);
			Point3D p44 = surface.TransformTo3D(new Point2D(rect.MaxX, rect.MinY));
		}

		/// <summary>
		/// Follows ActiveControl down through nested ContainerControls. It returns the innermost
		/// control if it is a TextBox, and null otherwise or when the chain ends in null.
		/// </summary>
		private TextBox FindActiveTextBox(Control control)
		{
			if (control == null)
				return null;

			if (control is ContainerControl container)
			{
				return FindActiveTextBox(container.ActiveControl);
			}

			return control as TextBox;
		}

		/// <summary>
		/// The form counts as full screen when FormBorderStyle is None. Each call flips between
		/// full screen and a sizable window, and stores the choice in MainFormFullScreenMode.
		/// </summary>
		internal void ToggleFullScreenMode()
		{
			if (FormBorderStyle == FormBorderStyle.None)
			{
				Get.PritezaSettings.MainFormFullScreenMode = false;
				ya.Visible = false;

				m_buttonWindowMode.Icon = Get.SkinManager.GetIconById("Main\\maximizeWindow.ico", 16);
				m_buttonWindowMode.Description = ControlsStrings.MAXIMIZE;

				//Do not remove this line of code.
				this.MinimumSize = new Size(1024, 768);
				// MinimumSize is set before the form becomes sizable again.
				FormBorderStyle = FormBorderStyle.Sizable;
				
				// m_hasWindowedGeometry is true once a windowed geometry exists. The first time the window leaves
				// full screen there is none, so the form is sized to the screen with a margin of
				// 30 instead.
				if (m_hasWindowedGeometry)
				{
					Location = m_windowedLocation;
					this.Width = m_windowedSize.Width;
					this.Height = m_windowedSize.Height;
				}
				else
				{
					UIManager.ResizeFormToScreen(this, 30);
					m_hasWindowedGeometry = true;
				}
			}
			else
			{
				Get.PritezaSettings.MainFormFullScreenMode = true;
				ya.Visible = true;

                m_buttonWindowMode.Icon = Get.SkinManager.GetIconById("Main\\minimizeWindow.ico", 16);
				m_buttonWindowMode.Description = ControlsStrings.RESTORE_DOWN;
				// EnterFullScreen records the current location and size as the windowed geometry
				// before taking over the screen bounds.
				EnterFullScreen();
			}
		}

		/// <summary>
		/// Gives the form a sizable frame and the maximize button again, then applies saved
		/// geometry.
		/// </summary>
		private void RestoreWindowedMode()
		{
			ya.Visible = false;

			m_buttonWindowMode.Icon = Get.SkinManager.GetIconById("Main\\maximizeWindow.ico", 16);
			m_buttonWindowMode.Description = ControlsStrings.MAXIMIZE;

			FormBorderStyle = FormBorderStyle.Sizable;

			// The geometry settings string is applied only when it is not empty. Otherwise the
			// form keeps its current bounds.
			if (!string.IsNullOrEmpty(Get.PritezaSettings.MainFormGeometrySettings))
			{
				FormPositionSettings.ApplyFormSettings(Get.PritezaSettings.MainFormGeometrySettings, this);
			}

			// If the form ends up off every screen, for example after saved geometry from a
			// monitor that is no longer attached, it is resized to its screen with a margin of 30.
			if (!UIManager.IsOnScreen(this))
			{
				UIManager.ResizeFormToScreen(this, 30);
			}
		}

		/// <summary>
		/// Saves the current bounds for a later return to windowed mode, removes the border and
		/// sets the bounds to one screen. Screen.FromRectangle picks the screen that holds the
		/// largest part of the form, so a form lying mostly on a second monitor fills that monitor.
		/// </summary>
		private void EnterFullScreen()
		{
			// The bounds are read before the border is removed, so they describe the windowed
			// frame.
			m_windowedLocation = Location;
			m_windowedSize = new Size(Width, Height);

			if (FormBorderStyle != FormBorderStyle.None)
			{
				FormBorderStyle = FormBorderStyle.None;
			}

			// PerformLayout applies the layout for the borderless frame before the screen is
			// chosen from Location and Size.
			this.PerformLayout();
			Screen screen = Screen.FromRectangle(new Rectangle(Location, Size));
			Location = screen.Bounds.Location;
			Width = screen.Bounds.Width;
			Height = screen.Bounds.Height;
		}

		/// <summary>
		/// Mirrors WindowState so changes can be detected. OnResize writes it on every resize, but
		/// the setter acts only on a real change, for example Normal to Maximized.
		/// </summary>
		private FormWindowState TrackedWindowState
		{
			get { return m_trackedWindowState; }
			set
			{
				// Setting the same value again is ignored, so MainForm_PositionRepairNavigationPanel and the event do not fire again
				// on every resize.
				if (value == m_trackedWindowState)
					return;

				m_trackedWindowState = value;
				MainForm_PositionRepairNavigationPanel();

				Get.UIManager.RaiseWindowFormStateChanged(m_trackedWindowState);
			}
		}

		/// <summary>
		/// After the base handling, re-docks the navigation panel when needed, updates the tracked
		/// window state, refreshes the project label only while visible, and raises the
		/// size-changed event on every resize.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			
			if (m_navigationViewPanel != null)
			{
				// The panel is moved when OnResizeBegin flagged it, or when it looks misplaced at
				// the new client size.
				if (m_navigationPanelMisplaced || IsNavigationPanelMisplaced(m_navigationViewPanel.Size))
				{
					MoveNavigationPanel(m_navigationViewPanel.Size);
				}

			}
			TrackedWindowState = WindowState;
			if (this.Visible)
			{
				UpdateProjectNameLabel();
			}
			
			// Raise UIManager.WindowFormSizeChanged event.
			Get.UIManager.RaiseWindowFormSizeChanged();
		}

		protected override void OnResizeBegin(EventArgs e)
		{
			base.OnResizeBegin(e);

			if (m_navigationViewPanel != null)
			{
				// The misplacement state is captured when resizing starts. While m_navigationPanelMisplaced stays true,
				// every resize during the drag keeps re-docking the panel, even once the
				// intermediate sizes no longer look misplaced.
				m_navigationPanelMisplaced = IsNavigationPanelMisplaced(m_navigationViewPanel.Size);
			}
		}

		/// <summary>
		/// Clicks the item when it is enabled and its Shortcut enum name equals the given string,
		/// for example Shortcut.CtrlZ and "CtrlZ". It returns true only when it clicked.
		/// </summary>
		private bool TryPerformShortcut(MenuItem menuItem, string shortcut)
		{
			if (!menuItem.Enabled)
				return false;

			if (menuItem.Shortcut.ToString() == shortcut)
			{
				menuItem.PerformClick();
				return true;
			}

			return false;
		}

		/// <summary>
		/// Searches the menu tree depth-first and stops at the first item that handles the
		/// shortcut.
		/// </summary>
		private bool ProcessMenuShortcut(MenuItem menuItem, string shortcut)
		{
			if (menuItem.MenuItems.Count == 0)
			{
				if (menuItem.Tag != null)
				{
					// A leaf's enabled state and shortcut are refreshed from its
					// ElementStateHandler tag before matching, so a stale menu state cannot
					// trigger a disabled command.
					if (menuItem.Tag is ElementStateHandler handler)
					{
						menuItem.Enabled = handler.IsEnabled();
						menuItem.Shortcut = handler.GetShortcut();
					}
				}

				if (menuItem.Enabled)
				{
					return TryPerformShortcut(menuItem, shortcut);
				}
			}
			else
			{
				// Children are tried in menu order, and the first match returns true without
				// visiting the remaining items.
				foreach (MenuItem childItem in menuItem.MenuItems)
				{
					if (ProcessMenuShortcut(childItem, shortcut))
						return true;
				}
			}
			return false;
		}


		/// <summary>
		/// Method checks if active control allows to send hotkeys.
		/// </summary>
		/// <returns>True if control allows to send hotkeys, otherwise FALSE.</returns>
		public bool IsSuitableFocus()
		{
			// Hotkeys are refused when another form is active, or when the innermost focused
			// control is one that takes typed input itself.
			if (ActiveForm != this)
				return false;

			// Issue #BY000849
			Control activeContro = GetInnermostActiveControl();
			// && binds tighter than ||, so a TreeView blocks hotkeys only while LabelEdit is on.
			// The other listed types always block them.
			if (activeContro is TextBoxBase ||
			    activeContro is ListControl ||
			    activeContro is ComboBox ||
			    activeContro is ListView ||
			    activeContro is ImageListView ||
			    activeContro is TreeView && ((TreeView)activeContro).LabelEdit)
				return false;

			// For a hosted WPF element, keyboard focus on a WPF TextBox inside it also blocks
			// hotkeys.
			ElementHostNotBlinking host = activeContro as ElementHostNotBlinking;
			if (host?.Child != null)
			{
				System.Windows.IInputElement focusedElement = System.Windows.Input.Keyboard.FocusedElement;
				if (focusedElement != null && focusedElement is System.Windows.Controls.TextBox)
					return false;
			}

			return true;
		}

		/// <summary>
		/// Walks the ActiveControl chain through every IContainerControl and returns the first
		/// control that is not a container. It returns null when nothing is active, or when a
		/// container in the chain has no active control.
		/// </summary>
		private Control GetInnermostActiveControl()
		{
			Control activeControl = this.ActiveControl;
			if (activeControl == null)
				return null;

			while (true)
			{
				IContainerControl container = activeControl as IContainerControl;
				if (container == null)
					return activeControl;

				activeControl = container.ActiveControl;
			}
		}

		/// <summary>
		/// Forces a collection of all generations, then waits for pending finalizers.
		/// </summary>
		private static void CollectGarbage()
		{
			long memoryUsedBefore = GC.GetTotalMemory(false);
            GC.Collect(GC.MaxGeneration);
			GC.WaitForPendingFinalizers();

			long memoryUsedAfter = GC.GetTotalMemory(true);
		}

		/// <summary>
		/// Gets or sets if the navigation view is shown. This view applies in
		/// 2D and 3D modes.
		/// </summary>
		public bool ShowNavigationPanelIn2DView
		{
			// Both navigation panel flags are stored in ModuleProperties.Instance. The form keeps
			// no copy of them.
			get
			{
				return ModuleProperties.Instance.ShowNavigationPanelIn2DView;
			}
			set
			{
                ModuleProperties.Instance.ShowNavigationPanelIn2DView = value;
			}
		}

		/// <summary>
		/// Gets or sets if the navigation view is shown in 3D mode.
		/// </summary>
		public bool ShowNavigationPanelIn3DView
		{
			get
			{
				return ModuleProperties.Instance.ShowNavigationPanelIn3DView;
			}
			set
			{
				ModuleProperties.Instance.ShowNavigationPanelIn3DView = value;
			}
		}

		/// <summary>
		/// Sets the navigation panel's location to the docked position from
		/// GetNavigationPanelLocation. It does nothing when there is no panel.
		/// </summary>
		private void MoveNavigationPanel(Size panelSize)
		{
			if (m_navigationViewPanel == null)
				return;

			m_navigationViewPanel.Location = GetNavigationPanelLocation(panelSize);
		}

		/// <summary>
		/// Returns true when the navigation panel should be re-docked for the given size, and false
		/// when there is no panel. The checks run in order and stop at the first hit.
		/// </summary>
		private bool IsNavigationPanelMisplaced(Size panelSize)
		{
			if (m_navigationViewPanel == null)
				return false;

			int clientWidth = ClientSize.Width;
			int clientHeight = ClientSize.Height;

			// Panel is overlaped on client area
			if (m_navigationViewPanel.Location.X < 0)
			{
				// The panel counts as misplaced when both X and Y are negative.
				if (m_navigationViewPanel.Location.Y < 0)
				{
					return true;
				}
			}

			// A little part of panel is out of client area
			Point nextPanelLocation = GetNavigationPanelLocation(panelSize);
			// True when the panel's X or Y is at or past the docked coordinate. For example, a
			// docked X of 1000 and a current X of 1000 give 1000 - 1000 - 1 = -1.
			if (nextPanelLocation.X - m_navigationViewPanel.Location.X - 1 < 0 || nextPanelLocation.Y - m_navigationViewPanel.Location.Y - 1 < 0)
			{
				return true;
			}

			// Count anchor position
			if (clientWidth - m_navigationViewPanel.Location.X < 10 || clientHeight - m_navigationViewPanel.Location.Y < 10)
			{
				// True when fewer than 10 pixels of client area remain to the right of or below
				// the panel's top-left corner.
				return true;
			}

			// True when the panel's right edge lies fewer than 10 pixels right of the client
			// area's left edge.
			if (m_navigationViewPanel.Location.X + m_navigationViewPanel.Width < 10)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Computes the docked top-left point that both IsNavigationPanelMisplaced and
		/// MoveNavigationPanel use.
		/// </summary>
		private Point GetNavigationPanelLocation(Size panelSize)
		{
			// The panel is docked to the bottom-right of the client area, above m_panelNavigationCotrols. Using the
			// smaller of the current and requested size keeps the panel from being pushed off the
			// left or top edge. For example, in a 1200x800 client area with a 200x150 panel and a
			// m_panelNavigationCotrols height of 30, the location is (1000, 620).
			return new Point(
				ClientSize.Width - Math.Min(m_navigationViewPanel.Width, panelSize.Width),
				ClientSize.Height - Math.Min(m_navigationViewPanel.Height, panelSize.Height) - m_panelNavigationCotrols.Height
				);
		}
	}
}

/*
 * Edits one DoorWindow element inside a door leaf through a WinForms panel, and reacts to the
 * shared aperture panel-update event. When a GeneralApertureControl reports an update, the window
 * shape's bounds are copied into the width and height boxes, which are then made read-only.
 * Thickness and transparency edits are written straight back to the element. Materials and shape
 * files are picked through dialogs whose completion callbacks update the element and then call
 * RaisePropertiesChanged. The static OnPanelUpdated subscription made in the constructor is
 * removed in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Datamodel.Materials;
using static Priteza.Framework.Get;
using Priteza.Framework.Materials;
using Priteza.Framework.Skin.Controls;
using static Priteza.Framework.Forms.CommonForms;
using Priteza.Geom2D.Shapes;
using Priteza.Framework.UI;
using Priteza.Framework.Diagnostics;
using Priteza.LevelEditor;
using App.Apertures;
using ApertureMaterialTools;

namespace ApertureControls
{
	public class DoorWindowControl:AperturePartControl
	{
		/// <summary>
		/// Designer container for components; Dispose releases it when it is non-null.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private AdvancedPictureBox m_pictureBoxWindowMaterial;
		private NumericUpDownEx m_numericWindowThickness;
        private Label m_labelWindowMaterial;
        private Label m_labelWindowThickness;
		private AdvancedPictureBox m_pictureBoxProfileMaterial;
		private Label m_labelProfileMaterial;
		private AdvancedPictureBox m_pictureBoxWindowShape;
		private AdvancedPictureBox m_pictureBoxProfileShape;
		private NumericUpDownEx m_numericWindowTransparency;
		private Label m_labelWindowShape;
		private Label m_labelProfileShape;
		private Label m_labelTransparency;
		private Label m_labelAnchorMargin;
		private AdvancedButton m_buttonRightAnchor;
		private AdvancedButton m_buttonLeftAnchor;
		private AdvancedButton m_buttonBottomAnchor;
		private NumericUpDownEx m_numericLeftMargin;
		private NumericUpDownEx m_numericTopMargin;
		private NumericUpDownEx m_numericRightMargin;
		private NumericUpDownEx m_numericBottomMargin;
		private Label m_labelWidth;
		private NumericUpDownEx m_numericWindowHeight;
		private NumericUpDownEx m_numericWindowWidth;
		private Label m_labelHeight;
		private AdvancedButton m_buttonTopAnchor;

		public DoorWindowControl()
		{
			// Runs first because every statement below uses controls that InitializeComponent
			// creates.
			InitializeComponent();

			ControlButton.Visible = true;
			ControlButton.Text = LevelStrings.REMOVE_DOOR_WINDOW;
			ControlButton.Click += new System.EventHandler(RemoveDoorWindowButton_OnClick);

			// Replaces the Hand cursor the designer sets on the four picture boxes, so they all
			// show the skin's cursor.
			m_pictureBoxWindowShape.Cursor = SkinManager.GetCursorById("goInside.cur");
			m_pictureBoxProfileShape.Cursor = SkinManager.GetCursorById("goInside.cur");
			m_pictureBoxProfileMaterial.Cursor = SkinManager.GetCursorById("goInside.cur");
			m_pictureBoxWindowMaterial.Cursor = SkinManager.GetCursorById("goInside.cur");

			// OnPanelUpdated is static, so it keeps a reference to this control until Dispose
			// removes the handler.
			AperturePartControl.OnPanelUpdated += new AperturePartControl.PanelUpdatedHandler(DoorWindowController_UpdatePanelInfo);
		}

		private void DoorWindowController_UpdatePanelInfo(AperturePartControl sp)
		{
			// Updates from other panel types are ignored; only a GeneralApertureControl update
			// refreshes the size boxes.
			if (sp is GeneralApertureControl)
			{
				DoorWindowPropertiesUpdate((Element as DoorWindow));
			}
		}

		/// <summary>
		/// Sets only the caption, so single and multiple selections look the same here.
		/// </summary>
		protected override void InitializeApertureProperties(bool multiSelectedElement)
		{
			SetCaptionText(LevelStrings.DOOR_WINDOW_CONTROL, false);
		}

		/// <summary>
		/// Replaces the designer's English texts with LevelStrings values for the labels and anchor
		/// buttons.
		/// </summary>
		protected override void UpdateCaptions()
		{
			m_labelProfileMaterial.Text = LevelStrings.DOOR_WINDOW_CONTROL_PROFILE_MATERIAL;
			m_labelProfileShape.Text = LevelStrings.DOOR_WINDOW_CONTROL_PROFILE_SHAPE;
			m_labelWindowShape.Text = LevelStrings.DOOR_WINDOW_CONTROL_WINDOW_SHAPE;
			m_labelWindowMaterial.Text = LevelStrings.DOOR_WINDOW_CONTROL_WINDOW_MATERIAL;
			m_labelTransparency.Text = LevelStrings.DOOR_WINDOW_CONTROL_WINDOW_TRANSPARENCY;
			m_labelWindowThickness.Text = LevelStrings.DOOR_WINDOW_CONTROL_WINDOW_THICKNESS;
			m_labelAnchorMargin.Text = LevelStrings.DOOR_WINDOW_CONTROL_ANCHORS_MARGINS;
			m_buttonLeftAnchor.Text = LevelStrings.DOOR_WINDOW_CONTROL_LEFT_ANCHOR;
			m_buttonTopAnchor.Text = LevelStrings.DOOR_WINDOW_CONTROL_TOP_ANCHOR;
			m_buttonRightAnchor.Text = LevelStrings.DOOR_WINDOW_CONTROL_RIGHT_ANCHOR;
			m_buttonBottomAnchor.Text = LevelStrings.DOOR_WINDOW_CONTROL_BOTTOM_ANCHOR;
			m_labelWidth.Text = LevelStrings.APERTURE_CONTROL_WIDTH;
			m_labelHeight.Text = LevelStrings.APERTURE_CONTROL_HEIGHT;
		}

		protected override void LoadValues()
		{
		}

        private void DoorWindowPropertiesUpdate(DoorWindow doorWindow)
        {
			if(doorWindow == null)
				return;
            
			// Width and height come from the bounding rectangle of the window shape, not from the
			// shape itself, so a non-rectangular shape shows its enclosing box.
			Rectangle2D windowBounds = doorWindow.GetWindowShape().GetBounds();
            // Setting Value raises ValueChanged, which runs windowSizechanged. That handler is
            // detached while the values are set here.
            m_numericWindowHeight.ValueChanged -= new System.EventHandler(this.windowSizechanged);
            // Both handlers must be detached before either Value is set, because setting one box
            // would otherwise fire windowSizechanged.
            m_numericWindowWidth.ValueChanged -= new System.EventHandler(this.windowSizechanged);
            m_numericWindowHeight.Value = Convert.ToDecimal(windowBounds.Height);
            m_numericWindowWidth.Value = Convert.ToDecimal(windowBounds.Width);
            m_numericWindowHeight.ValueChanged += new System.EventHandler(this.windowSizechanged);
            m_numericWindowWidth.ValueChanged += new System.EventHandler(this.windowSizechanged);

			// The boxes show the shape's size but do not accept typed changes.
			m_numericWindowWidth.ReadOnly = true;
			m_numericWindowHeight.ReadOnly = true;
		}

		private Image LoadWindowShapeImage(DoorWindow doorWindow)
		{
			// Builds a preview path under the Default folder from the stored name by cutting six
			// characters and adding "jpg". For example, "arch.window" becomes "arch.jpg".
			string imageShapePath = PritezaSettings.DoorWindowShapesPath + @"\Default\" + doorWindow.WindowShapeFileName.Substring(0, doorWindow.WindowShapeFileName.Length - 6) + @"jpg";
			Image image = null;
			try
			{
				image = Image.FromFile(imageShapePath);
			}
			catch (Exception ex)
			{
				// A missing or unreadable file is reported and then falls through to the NA image.
				ErrorManager.Report("DoorWindowControl::LoadWindowShapeImage", ex);
			}
			if (image != null)
				return Priteza.Framework.Util.ImageUtil.FitImageToScale(image, m_pictureBoxWindowShape.Size, BackColor, true);
			else
				return Priteza.Framework.Document.TextureImageManager.NAImage;
		}

		private Image LoadProfileShapeImage(DoorWindow doorWindow)
		{
			// Cuts seven characters instead of six. For example, "frame.profile" becomes
			// "frame.jpg".
			string imageShapePath = PritezaSettings.ProfileShapesPath + @"\Default\" + doorWindow.ProfileShapeFileName.Substring(0, doorWindow.ProfileShapeFileName.Length - 7) + @"jpg";
			Image image = null;
			try
			{
				image = Image.FromFile(imageShapePath);
			}
			catch (Exception ex)
			{
				ErrorManager.Report("DoorWindowControl::LoadProfileShapeImage", ex);
			}
			if (image != null)
				return Priteza.Framework.Util.ImageUtil.FitImageToScale(image, m_pictureBoxProfileShape.Size, BackColor, true);
			else
				return Priteza.Framework.Document.TextureImageManager.NAImage;
		}

		private void UpdateControlDims()
		{
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			UpdateControlDims();
		}

		private void RemoveDoorWindowButton_OnClick(object sender, EventArgs e)
		{
			// UpdatingControls blocks handler work while the base class is filling the controls.
			if(UpdatingControls)
				return;

			DoorWindow doorWindow = Element as DoorWindow;
			if (doorWindow == null) 
				return;

			// The element can only be removed when its parent is a Doorleaf; any other parent
			// leaves it in place.
			Doorleaf doorleaf = doorWindow.ParentElement as Doorleaf;
			if (doorleaf == null)
				return;

			// The element is detached first, so the change notification and the parent propagation
			// both see the updated child list.
			doorleaf.ChildElements.Remove(doorWindow);
			RaisePropertiesChanged();
			PropagateToParent();
      }

		private void windowShapeChanged(object sender, System.EventArgs e)
		{
		}

		private void windowMarginChanged(object sender, System.EventArgs e)
		{
		}

		private void windowSizechanged(object sender, System.EventArgs e)
		{
			// windowSizechanged is also attached to the thickness and transparency boxes, so it
			// runs for all four numeric inputs.
			if(UpdatingControls)
				return;

			DoorWindow doorWindow = Element as DoorWindow;
			if (doorWindow == null)
				return;

			// Thickness is copied from its box on every call, whichever box raised the event.
			doorWindow.WindowThickness = (double)m_numericWindowThickness.Value;
			if (doorWindow.WindowMaterial != null)
				doorWindow.WindowMaterial.Transparency = (float)decimal.ToInt16(m_numericWindowTransparency.Value) / 100f;
				// This line is outside the if, so it runs even when there is no window material.
				RaisePropertiesChanged();
        }

		private void WindowMatButton_Click(object sender, System.EventArgs e)
		{
			DoorWindow doorWindow = Element as DoorWindow;
			// The dialog returns at once and reports through the callback. The current material is
			// passed in, or null when the element is not a DoorWindow.
			MaterialLibraryBrowser.ShowDialog(new System.EventHandler(WindowMatButton_OnCompletion), (null == doorWindow) ? null : doorWindow.WindowMaterial, MaterialTypeManager.Instance.GetWoodCategory());
		}

		private void ProfileMatButton_Click(object sender, System.EventArgs e)
		{
			DoorWindow doorWindow = Element as DoorWindow;
			MaterialLibraryBrowser.ShowDialog(new System.EventHandler(ProfileMatButton_OnCompletion), (null == doorWindow) ? null : doorWindow.ProfileMaterial, MaterialTypeManager.Instance.GetWoodCategory());
		}

		private void WindowMatButton_OnCompletion(object sender, System.EventArgs e)
		{
			DoorWindow doorWindow = Element as DoorWindow;
			if (doorWindow != null)
			{
				// A null result is treated as no selection, and the handler returns before any
				// refresh or notification.
				Material resultMaterial = MaterialLibraryBrowser.GetResultRegionMaterial();
				if (null == resultMaterial)
					return;

				// Assign copies the picked material into the window's existing material object
				// rather than replacing the reference; a window without one takes the pick.
				if (doorWindow.WindowMaterial == null)
					doorWindow.WindowMaterial = resultMaterial;
				else
					doorWindow.WindowMaterial.Assign(resultMaterial);
			}
            LoadValues();
			RaisePropertiesChanged();
		}

		private void ProfileMatButton_OnCompletion(object sender, System.EventArgs e)
		{
			DoorWindow doorWindow = Element as DoorWindow;
			if (doorWindow != null)
			{
				Material resultMaterial = MaterialLibraryBrowser.GetResultRegionMaterial();
				if (null == resultMaterial)
					return;

				// Copies the picked material into the existing profile material object instead of
				// replacing the reference.
				doorWindow.ProfileMaterial.Assign(resultMaterial);
			}
            LoadValues();
			RaisePropertiesChanged();
		}

		private void m_pictureBoxWindowShape_Click(object sender, System.EventArgs e)
		{
			// The shared data-source dialog is told which shape kind to list before it is shown.
			// Its completion callback receives the selected path.
			ViewInstances.DataSourceInstance.ShapeKind = ViewMode2.Window;
			((PritezaDialog)ViewInstances.DataSourceInstance).ShowDialog(new System.EventHandler(WindowShapeButton_OnCompletion));
		}

		private void m_pictureBoxProfileShape_Click(object sender, System.EventArgs e)
		{
			ViewInstances.DataSourceInstance.ShapeKind = ViewMode2.Profile;
			((PritezaDialog)ViewInstances.DataSourceInstance).ShowDialog(new System.EventHandler(ProfileShapeButton_OnCompletion));
		}

		private void WindowShapeButton_OnCompletion(object sender, System.EventArgs e)
		{
			// determine the shape file name
			string fileName = ViewInstances.DataSourceInstance.GetSelectedFilePath();
			if (String.IsNullOrEmpty(fileName))
				return;

			// The last three characters of the picked path are replaced with "window". For
			// example, "...\arch.xyz" becomes "...\arch.window", and that file is loaded as the
			// area.
			string areaName = (fileName.Substring(0, fileName.Length - 3)) + @"window";

			// load new shape
			Area windowShape = LoadShape(areaName);
			if (null == windowShape)
				return;

			DoorWindow doorWindow = Element as DoorWindow;
			if (doorWindow == null)
				return;

			doorWindow.WindowShape = windowShape;
			// Only the file name is stored; LoadWindowShapeImage later rebuilds the preview path
			// from it.
			doorWindow.WindowShapeFileName = System.IO.Path.GetFileName(areaName);

            LoadValues();
			RaisePropertiesChanged();
        }

		private void ProfileShapeButton_OnCompletion(object sender, System.EventArgs e)
		{
			// determine the shape file name
			string fileName = ViewInstances.DataSourceInstance.GetSelectedFilePath();
			if (String.IsNullOrEmpty(fileName))
				return;

			// Same rule as the window shape, with a "profile" suffix.
			string areaName = (fileName.Substring(0, fileName.Length - 3)) + @"profile";

			// load new shape
			Area profileShape = LoadShape(areaName);
			if (null == profileShape)
				return;

			DoorWindow doorWindow = Element as DoorWindow;
			if (doorWindow == null) 
				return;

			doorWindow.ProfileShape = profileShape;
			doorWindow.ProfileShapeFileName = System.IO.Path.GetFileName(areaName);

            LoadValues();
			RaisePropertiesChanged();
		}

		/// <summary>
		/// load contour from file
		/// </summary>
		private static Area LoadShape(string shapeFileName)
		{
			// Any load exception is reported and turns into a null result, which both callers
			// treat as "keep the current shape".
			Area newShape = null;
			try
			{
				newShape = AreaLoader.LoadArea(shapeFileName);
			}
			catch (Exception ex)
			{
				ErrorManager.Report("DoorWindowControl::LoadShape", ex);
			}

			return newShape;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Managed cleanup runs only when called from Dispose(). Removing the handler through a
			// new delegate works because delegates with the same target and method compare equal.
			if (disposing)
			{
				AperturePartControl.OnPanelUpdated -= new AperturePartControl.PanelUpdatedHandler(DoorWindowController_UpdatePanelInfo);
				if(components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.m_pictureBoxWindowMaterial = new AdvancedPictureBox();
			this.m_numericWindowThickness = new NumericUpDownEx();
			this.m_labelWindowMaterial = new Label();
			this.m_labelWindowThickness = new Label();
			this.m_labelProfileMaterial = new Label();
			this.m_pictureBoxProfileMaterial = new AdvancedPictureBox();
			this.m_labelWindowShape = new Label();
			this.m_pictureBoxWindowShape = new AdvancedPictureBox();
			this.m_labelTransparency = new Label();
			this.m_numericWindowTransparency = new NumericUpDownEx();
			this.m_labelProfileShape = new Label();
			this.m_pictureBoxProfileShape = new AdvancedPictureBox();
			this.m_labelAnchorMargin = new Label();
			this.m_buttonLeftAnchor = new AdvancedButton();
			this.m_buttonRightAnchor = new AdvancedButton();
			this.m_buttonBottomAnchor = new AdvancedButton();
			this.m_numericLeftMargin = new NumericUpDownEx();
			this.m_numericRightMargin = new NumericUpDownEx();
			this.m_numericTopMargin = new NumericUpDownEx();
			this.m_numericBottomMargin = new NumericUpDownEx();
			this.m_labelWidth = new Label();
			this.m_numericWindowWidth = new NumericUpDownEx();
			this.m_labelHeight = new Label();
			this.m_numericWindowHeight = new NumericUpDownEx();
			this.m_buttonTopAnchor = new AdvancedButton();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxWindowMaterial)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxProfileMaterial)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxProfileShape)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxWindowShape)).BeginInit();
			this.m_contentPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_contentPanel
			// 
			this.m_contentPanel.Controls.Add(this.m_numericBottomMargin);
			this.m_contentPanel.Controls.Add(this.m_numericTopMargin);
			this.m_contentPanel.Controls.Add(this.m_numericRightMargin);
			this.m_contentPanel.Controls.Add(this.m_numericLeftMargin);
			this.m_contentPanel.Controls.Add(this.m_buttonRightAnchor);
			this.m_contentPanel.Controls.Add(this.m_buttonBottomAnchor);
			this.m_contentPanel.Controls.Add(this.m_buttonTopAnchor);
			this.m_contentPanel.Controls.Add(this.m_buttonLeftAnchor);
			this.m_contentPanel.Controls.Add(this.m_pictureBoxWindowShape);
			this.m_contentPanel.Controls.Add(this.m_pictureBoxProfileShape);
			this.m_contentPanel.Controls.Add(this.m_pictureBoxWindowMaterial);
			this.m_contentPanel.Controls.Add(this.m_pictureBoxProfileMaterial);
			this.m_contentPanel.Controls.Add(this.m_numericWindowTransparency);
			this.m_contentPanel.Controls.Add(this.m_numericWindowHeight);
			this.m_contentPanel.Controls.Add(this.m_numericWindowWidth);
			this.m_contentPanel.Controls.Add(this.m_numericWindowThickness);
			this.m_contentPanel.Controls.Add(this.m_labelWindowShape);
			this.m_contentPanel.Controls.Add(this.m_labelProfileShape);
			this.m_contentPanel.Controls.Add(this.m_labelHeight);
			this.m_contentPanel.Controls.Add(this.m_labelWidth);
			this.m_contentPanel.Controls.Add(this.m_labelAnchorMargin);
			this.m_contentPanel.Controls.Add(this.m_labelProfileMaterial);
			this.m_contentPanel.Controls.Add(this.m_labelWindowMaterial);
			this.m_contentPanel.Controls.Add(this.m_labelTransparency);
			this.m_contentPanel.Controls.Add(this.m_labelWindowThickness);
			this.m_contentPanel.Size = new System.Drawing.Size(428, 323);
			// 
			// RemoveDoorWindowButton
			// 
			this.ControlButton.Size = new System.Drawing.Size(313, 38);
			// 
			// m_pictureBoxWindowMaterial
			// 
			this.m_pictureBoxWindowMaterial.Cursor = System.Windows.Forms.Cursors.Hand;
			this.m_pictureBoxWindowMaterial.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_pictureBoxWindowMaterial.Location = new System.Drawing.Point(13, 97);
			this.m_pictureBoxWindowMaterial.Name = "m_pictureBoxWindowMaterial";
			this.m_pictureBoxWindowMaterial.ShowDialogIndicator = false;
			this.m_pictureBoxWindowMaterial.ShowSettingsIndicator = false;
			this.m_pictureBoxWindowMaterial.Size = new System.Drawing.Size(120, 78);
			this.m_pictureBoxWindowMaterial.Style = ((AdvancedPictureBoxStyle)(2));
			this.m_pictureBoxWindowMaterial.TabIndex = 11;
			this.m_pictureBoxWindowMaterial.TabStop = false;
			this.m_pictureBoxWindowMaterial.Click += new System.EventHandler(this.WindowMatButton_Click);
			// 
			// m_numericWindowThickness
			// 
			this.m_numericWindowThickness.BackColor = System.Drawing.Color.White;
			this.m_numericWindowThickness.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_numericWindowThickness.DecimalPlaces = 1;
			this.m_numericWindowThickness.Empty = false;
			this.m_numericWindowThickness.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.m_numericWindowThickness.ListIncrement = new decimal[] {
        new decimal(new int[] {
                    1,
                    0,
                    0,
                    65536}),
        new decimal(new int[] {
                    5,
                    0,
                    0,
                    65536}),
        new decimal(new int[] {
                    1,
                    0,
                    0,
                    0}),
        new decimal(new int[] {
                    5,
                    0,
                    0,
                    0}),
        new decimal(new int[] {
                    10,
                    0,
                    0,
                    0}),
        new decimal(new int[] {
                    50,
                    0,
                    0,
                    0}),
        new decimal(new int[] {
                    100,
                    0,
                    0,
                    0})};
			this.m_numericWindowThickness.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
			this.m_numericWindowThickness.Location = new System.Drawing.Point(13, 35);
			this.m_numericWindowThickness.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
			this.m_numericWindowThickness.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
			this.m_numericWindowThickness.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.m_numericWindowThickness.MinimumSize = new System.Drawing.Size(0, 20);
			this.m_numericWindowThickness.Name = "m_numericWindowThickness";
			this.m_numericWindowThickness.QuickMode = false;
			this.m_numericWindowThickness.ReadOnly = false;
			this.m_numericWindowThickness.Size = new System.Drawing.Size(120, 20);
			this.m_numericWindowThickness.SizeButtons = new System.Drawing.Size(20, 18);
			this.m_numericWindowThickness.TabIndex = 10;
			this.m_numericWindowThickness.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.m_numericWindowThickness.UnitID = Priteza.Framework.Unit.UnitID.Centimeter;
			this.m_numericWindowThickness.UseUnitsFromSettings = true;
			this.m_numericWindowThickness.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.m_numericWindowThickness.VisibleButtons = true;
			this.m_numericWindowThickness.VisibleIncrementButton = true;
			this.m_numericWindowThickness.VisibleUnit = true;
			this.m_numericWindowThickness.ValueChanged += new System.EventHandler(this.windowSizechanged);
			// 
			// m_labelWindowMaterial
			// 
			this.m_labelWindowMaterial.Location = new System.Drawing.Point(10, 67);
			this.m_labelWindowMaterial.Name = "m_labelWindowMaterial";
			this.m_labelWindowMaterial.Size = new System.Drawing.Size(123, 20);
			this.m_labelWindowMaterial.TabIndex = 8;
			this.m_labelWindowMaterial.Text = "Window Material";
			this.m_labelWindowMaterial.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_labelWindowThickness
			// 
			this.m_labelWindowThickness.Location = new System.Drawing.Point(10, 12);
			this.m_labelWindowThickness.Name = "m_labelWindowThickness";
			this.m_labelWindowThickness.Size = new System.Drawing.Size(123, 20);
			this.m_labelWindowThickness.TabIndex = 9;
			this.m_labelWindowThickness.Text = "Window Thickness";
			this.m_labelWindowThickness.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_labelProfileMaterial
			// 
			this.m_labelProfileMaterial.Location = new System.Drawing.Point(13, 201);
			this.m_labelProfileMaterial.Name = "m_labelProfileMaterial";
			this.m_labelProfileMaterial.Size = new System.Drawing.Size(120, 20);
			this.m_labelProfileMaterial.TabIndex = 8;
			this.m_labelProfileMaterial.Text = "Profile Material";
			this.m_labelProfileMaterial.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_pictureBoxProfileMaterial
			// 
			this.m_pictureBoxProfileMaterial.Cursor = System.Windows.Forms.Cursors.Hand;
			this.m_pictureBoxProfileMaterial.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_pictureBoxProfileMaterial.Location = new System.Drawing.Point(13, 228);
			this.m_pictureBoxProfileMaterial.Name = "m_pictureBoxProfileMaterial";
			this.m_pictureBoxProfileMaterial.ShowDialogIndicator = false;
			this.m_pictureBoxProfileMaterial.ShowSettingsIndicator = false;
			this.m_pictureBoxProfileMaterial.Size = new System.Drawing.Size(120, 78);
			this.m_pictureBoxProfileMaterial.Style = ((AdvancedPictureBoxStyle)(2));
			this.m_pictureBoxProfileMaterial.TabIndex = 11;
			this.m_pictureBoxProfileMaterial.TabStop = false;
			this.m_pictureBoxProfileMaterial.Click += new System.EventHandler(this.ProfileMatButton_Click);
			// 
			// m_labelWindowShape
			// 
			this.m_labelWindowShape.Location = new System.Drawing.Point(139, 67);
			this.m_labelWindowShape.Name = "m_labelWindowShape";
			this.m_labelWindowShape.Size = new System.Drawing.Size(124, 20);
			this.m_labelWindowShape.TabIndex = 8;
			this.m_labelWindowShape.Text = "Window Shape";
			this.m_labelWindowShape.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_pictureBoxWindowShape
			// 
			this.m_pictureBoxWindowShape.Cursor = System.Windows.Forms.Cursors.Hand;
			this.m_pictureBoxWindowShape.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_pictureBoxWindowShape.Location = new System.Drawing.Point(139, 97);
			this.m_pictureBoxWindowShape.Name = "m_pictureBoxWindowShape";
			this.m_pictureBoxWindowShape.ShowDialogIndicator = false;
			this.m_pictureBoxWindowShape.ShowSettingsIndicator = false;
			this.m_pictureBoxWindowShape.Size = new System.Drawing.Size(124, 78);
			this.m_pictureBoxWindowShape.Style = ((AdvancedPictureBoxStyle)(2));
			this.m_pictureBoxWindowShape.TabIndex = 11;
			this.m_pictureBoxWindowShape.TabStop = false;
			this.m_pictureBoxWindowShape.Click += new System.EventHandler(this.m_pictureBoxWindowShape_Click);
			// 
			// m_labelTransparency
			// 
			this.m_labelTransparency.Location = new System.Drawing.Point(142, 12);
			this.m_labelTransparency.Name = "m_labelTransparency";
			this.m_labelTransparency.Size = new System.Drawing.Size(121, 20);
			this.m_labelTransparency.TabIndex = 9;
			this.m_labelTransparency.Text = "Transparency";
			this.m_labelTransparency.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_numericWindowTransparency
			// 
			this.m_numericWindowTransparency.BackColor = System.Drawing.Color.White;
			this.m_numericWindowTransparency.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_numericWindowTransparency.DecimalPlaces = 0;
			this.m_numericWindowTransparency.Empty = false;
			this.m_numericWindowTransparency.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.m_numericWindowTransparency.ListIncrement = new decimal[] {
        new decimal(new int[] {
                    1,
                    0,
                    0,
                    65536}),
        new decimal(new int[] {
                    5,
                    0,
                    0,
                    65536}),
        new decimal(new int[] {
                    1,
                    0,
                    0,
                    0}),
        new decimal(new int[] {
                    5,
                    0,
                    0,
                    0}),
        new decimal(new int[] {
                    10,
                    0,
                    0,
                    0}),
        new decimal(new int[] {
                    50,
                    0,
                    0,
                    0}),
        new decimal(new int[] {
                    100,
                    0,
                    0,
                    0})};
			this.m_numericWindowTransparency.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
			this.m_numericWindowTransparency.Location = new System.Drawing.Point(139, 35);
			this.m_numericWindowTransparency.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
			this.m_numericWindowTransparency.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
			this.m_numericWindowTransparency.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.m_numericWindowTransparency.MinimumSize = new System.Drawing.Size(0, 20);
			this.m_numericWindowTransparency.Name = "m_numericWindowTransparency";
			this.m_numericWindowTransparency.QuickMode = false;
			this.m_numericWindowTransparency.ReadOnly = false;
			this.m_numericWindowTransparency.Size = new System.Drawing.Size(124, 20);
			this.m_numericWindowTransparency.SizeButtons = new System.Drawing.Size(20, 18);
			this.m_numericWindowTransparency.TabIndex = 10;
			this.m_numericWindowTransparency.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.m_numericWindowTransparency.UnitID = Priteza.Framework.Unit.UnitID.Centimeter;
			this.m_numericWindowTransparency.UseUnitsFromSettings = false;
			this.m_numericWindowTransparency.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.m_numericWindowTransparency.VisibleButtons = true;
			this.m_numericWindowTransparency.VisibleIncrementButton = false;
			this.m_numericWindowTransparency.VisibleUnit = false;
			this.m_numericWindowTransparency.ValueChanged += new System.EventHandler(this.windowSizechanged);
			// 
			// m_labelProfileShape
			// 
			this.m_labelProfileShape.Location = new System.Drawing.Point(150, 201);
			this.m_labelProfileShape.Name = "m_labelProfileShape";
			this.m_labelProfileShape.Size = new System.Drawing.Size(113, 20);
			this.m_labelProfileShape.TabIndex = 8;
			this.m_labelProfileShape.Text = "Profile Shape";
			this.m_labelProfileShape.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_pictureBoxProfileShape
			// 
			this.m_pictureBoxProfileShape.Cursor = System.Windows.Forms.Cursors.Hand;
			this.m_pictureBoxProfileShape.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_pictureBoxProfileShape.Location = new System.Drawing.Point(139, 228);
			this.m_pictureBoxProfileShape.Name = "m_pictureBoxProfileShape";
			this.m_pictureBoxProfileShape.ShowDialogIndicator = false;
			this.m_pictureBoxProfileShape.ShowSettingsIndicator = false;
			this.m_pictureBoxProfileShape.Size = new System.Drawing.Size(124, 78);
			this.m_pictureBoxProfileShape.Style = ((AdvancedPictureBoxStyle)(2));
			this.m_pictureBoxProfileShape.TabIndex = 11;
			this.m_pictureBoxProfileShape.TabStop = false;
			this.m_pictureBoxProfileShape.Click += new System.EventHandler(this.m_pictureBoxProfileShape_Click);
			// 
			// m_labelAnchorMargin
			// 
			this.m_labelAnchorMargin.Location = new System.Drawing.Point(268, 67);
			this.m_labelAnchorMargin.Name = "m_labelAnchorMargin";
			this.m_labelAnchorMargin.Size = new System.Drawing.Size(130, 20);
			this.m_labelAnchorMargin.TabIndex = 8;
			this.m_labelAnchorMargin.Text = "Anchors / Margins";
			this.m_labelAnchorMargin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_buttonLeftAnchor
			// 
			this.m_buttonLeftAnchor.AdvancedMode = false;
			this.m_buttonLeftAnchor.AutoCheck = true;
			this.m_buttonLeftAnchor.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonLeftAnchor.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonLeftAnchor.BorderStyleLeft = BorderStyles.None;
			this.m_buttonLeftAnchor.BorderStyleRight = BorderStyles.None;
			this.m_buttonLeftAnchor.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonLeftAnchor.Checked = true;
			this.m_buttonLeftAnchor.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonLeftAnchor.Description = "";
			this.m_buttonLeftAnchor.DisabledIcon = null;
			this.m_buttonLeftAnchor.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonLeftAnchor.Icon = null;
			this.m_buttonLeftAnchor.IconMouseDown = null;
			this.m_buttonLeftAnchor.IconMouseOver = null;
			this.m_buttonLeftAnchor.Location = new System.Drawing.Point(273, 153);
			this.m_buttonLeftAnchor.Name = "m_buttonLeftAnchor";
			this.m_buttonLeftAnchor.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonLeftAnchor.ShowDialogIndicator = false;
			this.m_buttonLeftAnchor.ShowSettingsIndicator = false;
			this.m_buttonLeftAnchor.Size = new System.Drawing.Size(131, 22);
			this.m_buttonLeftAnchor.Style = ((ButtonStyles)(1));
			this.m_buttonLeftAnchor.TabIndex = 12;
			this.m_buttonLeftAnchor.Text = "Left";
			this.m_buttonLeftAnchor.TextOffset = 0;
			this.m_buttonLeftAnchor.UseVisualStyleBackColor = false;
			this.m_buttonLeftAnchor.CheckedChanged += new System.EventHandler(this.windowShapeChanged);
			// 
			// m_buttonRightAnchor
			// 
			this.m_buttonRightAnchor.AdvancedMode = false;
			this.m_buttonRightAnchor.AutoCheck = true;
			this.m_buttonRightAnchor.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonRightAnchor.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonRightAnchor.BorderStyleLeft = BorderStyles.None;
			this.m_buttonRightAnchor.BorderStyleRight = BorderStyles.None;
			this.m_buttonRightAnchor.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonRightAnchor.Checked = true;
			this.m_buttonRightAnchor.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonRightAnchor.Description = "";
			this.m_buttonRightAnchor.DisabledIcon = null;
			this.m_buttonRightAnchor.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonRightAnchor.Icon = null;
			this.m_buttonRightAnchor.IconMouseDown = null;
			this.m_buttonRightAnchor.IconMouseOver = null;
			this.m_buttonRightAnchor.Location = new System.Drawing.Point(273, 208);
			this.m_buttonRightAnchor.Name = "m_buttonRightAnchor";
			this.m_buttonRightAnchor.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonRightAnchor.ShowDialogIndicator = false;
			this.m_buttonRightAnchor.ShowSettingsIndicator = false;
			this.m_buttonRightAnchor.Size = new System.Drawing.Size(131, 22);
			this.m_buttonRightAnchor.Style = ((ButtonStyles)(1));
			this.m_buttonRightAnchor.TabIndex = 12;
			this.m_buttonRightAnchor.Text = "Right";
			this.m_buttonRightAnchor.TextOffset = 0;
			this.m_buttonRightAnchor.UseVisualStyleBackColor = false;
			this.m_buttonRightAnchor.CheckedChanged += new System.EventHandler(this.windowShapeChanged);
			// 
			// m_buttonBottomAnchor
			// 
			this.m_buttonBottomAnchor.AdvancedMode = false;
			this.m_buttonBottomAnchor.AutoCheck = true;
			this.m_buttonBottomAnchor.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonBottomAnchor.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonBottomAnchor.BorderStyleLeft = BorderStyles.None;
			this.m_buttonBottomAnchor.BorderStyleRight = BorderStyles.None;
			this.m_buttonBottomAnchor.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonBottomAnchor.Checked = true;
			this.m_buttonBottomAnchor.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonBottomAnchor.Description = "";
			this.m_buttonBottomAnchor.DisabledIcon = null;
			this.m_buttonBottomAnchor.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonBottomAnchor.Icon = null;
			this.m_buttonBottomAnchor.IconMouseDown = null;
			this.m_buttonBottomAnchor.IconMouseOver = null;
			this.m_buttonBottomAnchor.Location = new System.Drawing.Point(273, 264);
			this.m_buttonBottomAnchor.Name = "m_buttonBottomAnchor";
			this.m_buttonBottomAnchor.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonBottomAnchor.ShowDialogIndicator = false;
			this.m_buttonBottomAnchor.ShowSettingsIndicator = false;
			this.m_buttonBottomAnchor.Size = new System.Drawing.Size(131, 26);
			this.m_buttonBottomAnchor.Style = ((ButtonStyles)(1));
			this.m_buttonBottomAnchor.TabIndex = 12;
			this.m_buttonBottomAnchor.Text = "Bottom";
			this.m_buttonBottomAnchor.TextOffset = 0;
			this.m_buttonBottomAnchor.UseVisualStyleBackColor = false;
			this.m_buttonBottomAnchor.CheckedChanged += new System.EventHandler(this.windowShapeChanged);
			// 
			// m_numericLeftMargin
			// 
			this.m_numericLeftMargin.BackColor = System.Drawing.Color.White;
			this.m_numericLeftMargin.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_numericLeftMargin.DecimalPlaces = 1;
			this.m_numericLeftMargin.Empty = false;
			this.m_numericLeftMargin.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.m_numericLeftMargin.ListIncrement = new decimal[] {
        new decimal(new int[] {
                    1,
                    0,
                    0,
                    65536}),
        new decimal(new int[] {
                    5,
                    0,
                    0,
                    65536}),
        new decimal(new int[] {
                    1,
                    0,
                    0,
                    0}),
        new decimal(new int[] {
                    5,
                    0,
                    0,
                    0}),
        new decimal(new int[] {
                    10,
                    0,
                    0,
                    0}),
        new decimal(new int[] {
                    50,
                    0,
                    0,
                    0}),
        new decimal(new int[] {
                    100,
                    0,
                    0,
                    0})};
			this.m_numericLeftMargin.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
			this.m_numericLeftMargin.Location = new System.Drawing.Point(273, 176);
			this.m_numericLeftMargin.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
			this.m_numericLeftMargin.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
			this.m_numericLeftMargin.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.m_numericLeftMargin.MinimumSize = new System.Drawing.Size(0, 20);
			this.m_numericLeftMargin.Name = "m_numericLeftMargin";
			this.m_numericLeftMargin.QuickMode = false;
			this.m_numericLeftMargin.ReadOnly = false;
			this.m_numericLeftMargin.Size = new System.Drawing.Size(131, 20);
			this.m_numericLeftMargin.SizeButtons = new System.Drawing.Size(20, 16);
			this.m_numericLeftMargin.TabIndex = 13;
			this.m_numericLeftMargin.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.m_numericLeftMargin.UnitID = Priteza.Framework.Unit.UnitID.Centimeter;
			this.m_numericLeftMargin.UseUnitsFromSettings = true;
			this.m_numericLeftMargin.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.m_numericLeftMargin.VisibleButtons = true;
			this.m_numericLeftMargin.VisibleIncrementButton = true;
			this.m_numericLeftMargin.VisibleUnit = true;
			this.m_numericLeftMargin.ValueChanged += new System.EventHandler(this.windowMarginChanged);
			// 
			// m_numericRightMargin
			// 
			this.m_numericRightMargin.BackColor = System.Drawing.Color.White;
			this.m_numericRightMargin.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_numericRightMargin.DecimalPlaces = 1;
			this.m_numericRightMargin.Empty = false;
			this.m_numericRightMargin.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.m_numericRightMargin.ListIncrement = new decimal[] {
        new decimal(new int[] {
                    1,
                    0,
                    0,
                    65536}),
        new decimal(new int[] {
                    5,
                    0,
                    0,
                    65536}),
        new decimal(new int[] {
                    1,
                    0,
                    0,
                    0}),
        new decimal(new int[] {
                    5,
                    0,
                    0,
                    0}),
        new decimal(new int[] {
                    10,
                    0,
                    0,
                    0}),
        new decimal(new int[] {
                    50,
                    0,
                    0,
                    0}),
        new decimal(new int[] {
                    100,
                    0,
                    0,
                    0})};
			this.m_numericRightMargin.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
			this.m_numericRightMargin.Location = new System.Drawing.Point(273, 231);
			this.m_numericRightMargin.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
			this.m_numericRightMargin.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
			this.m_numericRightMargin.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.m_numericRightMargin.MinimumSize = new System.Drawing.Size(0, 20);
			this.m_numericRightMargin.Name = "m_numericRightMargin";
			this.m_numericRightMargin.QuickMode = false;
			this.m_numericRightMargin.ReadOnly = false;
			this.m_numericRightMargin.Size = new System.Drawing.Size(131, 20);
			this.m_numericRightMargin.SizeButtons = new System.Drawing.Size(20, 16);
			this.m_numericRightMargin.TabIndex = 13;
			this.m_numericRightMargin.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.m_numericRightMargin.UnitID = Priteza.Framework.Unit.UnitID.Centimeter;
			this.m_numericRightMargin.UseUnitsFromSettings = true;
			this.m_numericRightMargin.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.m_numericRightMargin.VisibleButtons = true;
			this.m_numericRightMargin.VisibleIncrementButton = true;
			this.m_numericRightMargin.VisibleUnit = true;
			this.m_numericRightMargin.ValueChanged += new System.EventHandler(this.windowMarginChanged);
			// 
			// m_numericTopMargin
			// 
			this.m_numericTopMargin.BackColor = System.Drawing.Color.White;
			this.m_numericTopMargin.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_numericTopMargin.DecimalPlaces = 1;
			this.m_numericTopMargin.Empty = false;
			this.m_numericTopMargin.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.m_numericTopMargin.ListIncrement = new decimal[] {
        new decimal(new int[] {
                    1,
                    0,
                    0,
                    65536}),
        new decimal(new int[] {
                    5,
                    0,
                    0,
                    65536}),
        new decimal(new int[] {
                    1,
                    0,
                    0,
                    0}),
        new decimal(new int[] {
                    5,
                    0,
                    0,
                    0}),
        new decimal(new int[] {
                    10,
                    0,
                    0,
                    0}),
        new decimal(new int[] {
                    50,
                    0,
                    0,
                    0}),
        new decimal(new int[] {
                    100,
                    0,
                    0,
                    0})};
			this.m_numericTopMargin.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
			this.m_numericTopMargin.Location = new System.Drawing.Point(273, 121);
			this.m_numericTopMargin.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
			this.m_numericTopMargin.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
			this.m_numericTopMargin.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.m_numericTopMargin.MinimumSize = new System.Drawing.Size(0, 20);
			this.m_numericTopMargin.Name = "m_numericTopMargin";
			this.m_numericTopMargin.QuickMode = false;
			this.m_numericTopMargin.ReadOnly = false;
			this.m_numericTopMargin.Size = new System.Drawing.Size(131, 20);
			this.m_numericTopMargin.SizeButtons = new System.Drawing.Size(20, 16);
			this.m_numericTopMargin.TabIndex = 13;
			this.m_numericTopMargin.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.m_numericTopMargin.UnitID = Priteza.Framework.Unit.UnitID.Centimeter;
			this.m_numericTopMargin.UseUnitsFromSettings = true;
			this.m_numericTopMargin.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.m_numericTopMargin.VisibleButtons = true;
			this.m_numericTopMargin.VisibleIncrementButton = true;
			this.m_numericTopMargin.VisibleUnit = true;
			this.m_numericTopMargin.ValueChanged += new System.EventHandler(this.windowMarginChanged);
			// 
			// m_numericBottomMargin
			// 
			this.m_numericBottomMargin.BackColor = System.Drawing.Color.White;
			this.m_numericBottomMargin.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_numericBottomMargin.DecimalPlaces = 1;
			this.m_numericBottomMargin.Empty = false;
			this.m_numericBottomMargin.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.m_numericBottomMargin.ListIncrement = new decimal[] {
        new decimal(new int[] {
                    1,
                    0,
                    0,
                    65536}),
        new decimal(new int[] {
                    5,
                    0,
                    0,
                    65536}),
        new decimal(new int[] {
                    1,
                    0,
                    0,
                    0}),
        new decimal(new int[] {
                    5,
                    0,
                    0,
                    0}),
        new decimal(new int[] {
                    10,
                    0,
                    0,
                    0}),
        new decimal(new int[] {
                    50,
                    0,
                    0,
                    0}),
        new decimal(new int[] {
                    100,
                    0,
                    0,
                    0})};
			this.m_numericBottomMargin.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
			this.m_numericBottomMargin.Location = new System.Drawing.Point(273, 291);
			this.m_numericBottomMargin.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
			this.m_numericBottomMargin.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
			this.m_numericBottomMargin.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.m_numericBottomMargin.MinimumSize = new System.Drawing.Size(0, 20);
			this.m_numericBottomMargin.Name = "m_numericBottomMargin";
			this.m_numericBottomMargin.QuickMode = false;
			this.m_numericBottomMargin.ReadOnly = false;
			this.m_numericBottomMargin.Size = new System.Drawing.Size(130, 20);
			this.m_numericBottomMargin.SizeButtons = new System.Drawing.Size(20, 16);
			this.m_numericBottomMargin.TabIndex = 13;
			this.m_numericBottomMargin.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.m_numericBottomMargin.UnitID = Priteza.Framework.Unit.UnitID.Centimeter;
			this.m_numericBottomMargin.UseUnitsFromSettings = true;
			this.m_numericBottomMargin.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.m_numericBottomMargin.VisibleButtons = true;
			this.m_numericBottomMargin.VisibleIncrementButton = true;
			this.m_numericBottomMargin.VisibleUnit = true;
			this.m_numericBottomMargin.ValueChanged += new System.EventHandler(this.windowMarginChanged);
			// 
			// m_labelWidth
			// 
			this.m_labelWidth.Location = new System.Drawing.Point(277, 12);
			this.m_labelWidth.Name = "m_labelWidth";
			this.m_labelWidth.Size = new System.Drawing.Size(76, 20);
			this.m_labelWidth.TabIndex = 8;
			this.m_labelWidth.Text = "Width";
			this.m_labelWidth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_numericWindowWidth
			// 
			this.m_numericWindowWidth.BackColor = System.Drawing.Color.White;
			this.m_numericWindowWidth.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_numericWindowWidth.DecimalPlaces = 1;
			this.m_numericWindowWidth.Empty = false;
			this.m_numericWindowWidth.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.m_numericWindowWidth.ListIncrement = new decimal[] {
        new decimal(new int[] {
                    1,
                    0,
                    0,
                    65536}),
        new decimal(new int[] {
                    5,
                    0,
                    0,
                    65536}),
        new decimal(new int[] {
                    1,
                    0,
                    0,
                    0}),
        new decimal(new int[] {
                    5,
                    0,
                    0,
                    0}),
        new decimal(new int[] {
                    10,
                    0,
                    0,
                    0}),
        new decimal(new int[] {
                    50,
                    0,
                    0,
                    0}),
        new decimal(new int[] {
                    100,
                    0,
                    0,
                    0})};
			this.m_numericWindowWidth.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
			this.m_numericWindowWidth.Location = new System.Drawing.Point(359, 12);
			this.m_numericWindowWidth.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
			this.m_numericWindowWidth.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
			this.m_numericWindowWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.m_numericWindowWidth.MinimumSize = new System.Drawing.Size(0, 20);
			this.m_numericWindowWidth.Name = "m_numericWindowWidth";
			this.m_numericWindowWidth.QuickMode = false;
			this.m_numericWindowWidth.ReadOnly = false;
			this.m_numericWindowWidth.Size = new System.Drawing.Size(45, 20);
			this.m_numericWindowWidth.SizeButtons = new System.Drawing.Size(20, 18);
			this.m_numericWindowWidth.TabIndex = 10;
			this.m_numericWindowWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.m_numericWindowWidth.UnitID = Priteza.Framework.Unit.UnitID.Centimeter;
			this.m_numericWindowWidth.UseUnitsFromSettings = true;
			this.m_numericWindowWidth.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.m_numericWindowWidth.VisibleButtons = false;
			this.m_numericWindowWidth.VisibleIncrementButton = false;
			this.m_numericWindowWidth.VisibleUnit = true;
			this.m_numericWindowWidth.ValueChanged += new System.EventHandler(this.windowSizechanged);
			// 
			// m_labelHeight
			// 
			this.m_labelHeight.Location = new System.Drawing.Point(279, 32);
			this.m_labelHeight.Name = "m_labelHeight";
			this.m_labelHeight.Size = new System.Drawing.Size(74, 20);
			this.m_labelHeight.TabIndex = 8;
			this.m_labelHeight.Text = "Height";
			this.m_labelHeight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_numericWindowHeight
			// 
			this.m_numericWindowHeight.BackColor = System.Drawing.Color.White;
			this.m_numericWindowHeight.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_numericWindowHeight.DecimalPlaces = 1;
			this.m_numericWindowHeight.Empty = false;
			this.m_numericWindowHeight.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
			this.m_numericWindowHeight.ListIncrement = new decimal[] {
        new decimal(new int[] {
                    1,
                    0,
                    0,
                    65536}),
        new decimal(new int[] {
                    5,
                    0,
                    0,
                    65536}),
        new decimal(new int[] {
                    1,
                    0,
                    0,
                    0}),
        new decimal(new int[] {
                    5,
                    0,
                    0,
                    0}),
        new decimal(new int[] {
                    10,
                    0,
                    0,
                    0}),
        new decimal(new int[] {
                    50,
                    0,
                    0,
                    0}),
        new decimal(new int[] {
                    100,
                    0,
                    0,
                    0})};
			this.m_numericWindowHeight.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
			this.m_numericWindowHeight.Location = new System.Drawing.Point(359, 38);
			this.m_numericWindowHeight.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
			this.m_numericWindowHeight.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
			this.m_numericWindowHeight.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.m_numericWindowHeight.MinimumSize = new System.Drawing.Size(0, 20);
			this.m_numericWindowHeight.Name = "m_numericWindowHeight";
			this.m_numericWindowHeight.QuickMode = false;
			this.m_numericWindowHeight.ReadOnly = false;
			this.m_numericWindowHeight.Size = new System.Drawing.Size(45, 20);
			this.m_numericWindowHeight.SizeButtons = new System.Drawing.Size(20, 18);
			this.m_numericWindowHeight.TabIndex = 10;
			this.m_numericWindowHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.m_numericWindowHeight.UnitID = Priteza.Framework.Unit.UnitID.Centimeter;
			this.m_numericWindowHeight.UseUnitsFromSettings = true;
			this.m_numericWindowHeight.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.m_numericWindowHeight.VisibleButtons = false;
			this.m_numericWindowHeight.VisibleIncrementButton = false;
			this.m_numericWindowHeight.VisibleUnit = true;
			this.m_numericWindowHeight.ValueChanged += new System.EventHandler(this.windowSizechanged);
			// 
			// m_buttonTopAnchor
			// 
			this.m_buttonTopAnchor.AdvancedMode = false;
			this.m_buttonTopAnchor.AutoCheck = true;
			this.m_buttonTopAnchor.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonTopAnchor.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonTopAnchor.BorderStyleLeft = BorderStyles.None;
			this.m_buttonTopAnchor.BorderStyleRight = BorderStyles.None;
			this.m_buttonTopAnchor.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonTopAnchor.Checked = true;
			this.m_buttonTopAnchor.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonTopAnchor.Description = "";
			this.m_buttonTopAnchor.DisabledIcon = null;
			this.m_buttonTopAnchor.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonTopAnchor.Icon = null;
			this.m_buttonTopAnchor.IconMouseDown = null;
			this.m_buttonTopAnchor.IconMouseOver = null;
			this.m_buttonTopAnchor.Location = new System.Drawing.Point(273, 97);
			this.m_buttonTopAnchor.Name = "m_buttonTopAnchor";
			this.m_buttonTopAnchor.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonTopAnchor.ShowDialogIndicator = false;
			this.m_buttonTopAnchor.ShowSettingsIndicator = false;
			this.m_buttonTopAnchor.Size = new System.Drawing.Size(131, 23);
			this.m_buttonTopAnchor.Style = ((ButtonStyles)(1));
			this.m_buttonTopAnchor.TabIndex = 12;
			this.m_buttonTopAnchor.Text = "Top";
			this.m_buttonTopAnchor.TextOffset = 0;
			this.m_buttonTopAnchor.UseVisualStyleBackColor = false;
			this.m_buttonTopAnchor.CheckedChanged += new System.EventHandler(this.windowShapeChanged);
			// 
			// DoorWindowControl
			// 
			this.Name = "DoorWindowControl";
			this.Size = new System.Drawing.Size(428, 363);
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxWindowMaterial)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxProfileMaterial)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxProfileShape)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxWindowShape)).EndInit();
			this.m_contentPanel.ResumeLayout(false);
			this.ResumeLayout(false);
        }
        #endregion
    }
}

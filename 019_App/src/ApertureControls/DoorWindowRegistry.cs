/*
 * Edits a Doorleaf element through three inputs. A transparency spinner runs 0–100 and maps to the
 * leaf material's Transparency fraction. A picture box opens the wood-category material browser.
 * The base ControlButton adds a DoorWindow to the leaf. LoadValues fills the controls under the
 * base's UpdatingControls guard, and UpdateImageSize shrinks the material thumbnail when it is
 * larger than the picture box. OnAddDoorWindow prepares the profile material in
 * ApertureConstructor before building the window, adds the window as a child of the leaf,
 * propagates to the parent and raises the static DoorWindowAdded event.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using static Priteza.Framework.Unit;
using Priteza.Framework.Document;
using Priteza.Framework.Util;
using static Priteza.Framework.Forms.CommonForms;
using static Priteza.Framework.Get;
using Priteza.Framework.Materials;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Datamodel.Architect.Apertures;

using Priteza.LevelEditor;

using System.Windows.Media.Media3D;

namespace ApertureControls
{
	/// <summary>
	/// Displays settings for the door leaf in Apertures Form.
	/// </summary>
	public class DoorWindowRegistry:AperturePartControl
	{
		/// <summary>
		/// Static, so a subscriber hears additions from every instance, with the adding panel as
		/// sender; raised only after the window is attached and the parent updated.
		/// </summary>
		public static event EventHandler DoorWindowAdded;

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Unscaled material thumbnail, kept so each resize fits from the full image rather than
		/// from an already shrunk copy.
		/// </summary>
		protected Image m_imageMaterial;
		private AdvancedPictureBox m_pictureBoxMaterial;
		private NumericUpDownEx m_numericTransparency;
		private System.Windows.Forms.Label m_labelMaterial;
		private System.Windows.Forms.Label m_labelTransparency;

		/// <summary>
		/// Constructor. Initializes component
		/// </summary>
		public DoorWindowRegistry()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The base button is hidden unless shown here; this panel labels it and routes its
			// clicks to OnAddDoorWindow.
			ControlButton.Visible = true;
			ControlButton.Text = LevelStrings.ADD_DOOR_WINDOW;
			ControlButton.Click += new System.EventHandler(OnAddDoorWindow);
		}

		/// <summary>
		/// Do custom initialization
		/// </summary>
		protected override void InitializeApertureProperties( bool firstInitialization )
		{
			// Display correct caption
			SetCaptionText( LevelStrings.DOOR_LEAF_CONTROL, true );

			// Cursor
			m_pictureBoxMaterial.Cursor = Priteza.Framework.Get.SkinManager.GetCursorById("goInside.cur");
		}

		/// <summary>
		/// Update texts
		/// </summary>
		protected override void UpdateCaptions()
		{
			// Texts
			m_labelTransparency.Text = LevelStrings.TRANSPARENCY;
			m_labelMaterial.Text = LevelStrings.MATERIAL;
		}

		/// <summary>
		/// Updates controls due to changes in Door leaf
		/// </summary>
		protected override void LoadValues()
		{
			// Cast
			Doorleaf doorleaf = Element as Doorleaf;
			// Null or non-Doorleaf elements leave the controls unchanged.
			if( doorleaf == null ) { 
				return;
			}

			// Update transparency and material image
			if( doorleaf.Material != null ) {
				// Transparency is a fraction shown as a percentage truncated to an integer, e.g.
				// 0.357 × 100 = 35.7 → 35. A leaf without a material leaves the spinner at its
				// previous value.
				m_numericTransparency.Value = ( int ) ( doorleaf.Material.Transparency * 100 );
			}
            // NAImage stands in when the leaf has no material, so the picture box is never left on
            // a stale texture.
            m_imageMaterial = doorleaf.Material != null ? TextureImageManager.GetTextureImage(doorleaf.Material) : TextureImageManager.NAImage;
			// Update image
			UpdateImageSize();
		}

		/// <summary>
		/// Update image sizes
		/// </summary>
		private void UpdateImageSize()
		{
			// Update image size
			if ( m_imageMaterial != null ) {
				// Get size
				Size size = m_pictureBoxMaterial.Size;
				// The image is scaled if either side is too large, e.g. a 128×128 texture in the
				// 126×93 box is fitted. A smaller image is assigned as-is and centred by the
				// CenterImage size mode.
				if ( size.Width < m_imageMaterial.Width || size.Height < m_imageMaterial.Height ) {
					m_pictureBoxMaterial.Image = ImageUtil.FitImageToScale( m_imageMaterial, m_pictureBoxMaterial.Size, m_pictureBoxMaterial.BackColor, true );
				}
				else {
					m_pictureBoxMaterial.Image = m_imageMaterial;
				}
			}
		}

		/// <summary>
		/// Resizes components
		/// </summary>
		protected override void OnResize( EventArgs e )
		{
			// Run base method
			base.OnResize( e );
			// Update image
			UpdateImageSize();
		}
		
		/// <summary>
		/// Transparency has been changed
		/// </summary>
		private void OnTransparencyChanged( object obj, EventArgs e )
		{
			// Check if updating
			if(UpdatingControls) {
				return;
			}
			// Cast
			Doorleaf doorleaf = Element as Doorleaf;
			// Without a material there is nothing to store, yet the change is still raised.
			if( doorleaf != null && doorleaf.Material != null ) {
				// Inverse of the load mapping: spinner 35 → 35f / 100 = 0.35.
				doorleaf.Material.Transparency = ( float ) m_numericTransparency.Value / 100;
			}
			// Update
			RaisePropertiesChanged();
		}

		/// <summary>
		/// Material button has been clicked
		/// </summary>
		private void OnMaterialChanged( object obj, EventArgs e )
		{
			// Cast
			Doorleaf doorleaf = Element as Doorleaf;
			// Open material browser
			MaterialLibraryBrowser.ShowDialog( OnMaterialBrowserClosed, doorleaf == null ? null : doorleaf.Material, MaterialTypeManager.Instance.GetWoodCategory() );
		}

		/// <summary>
		/// Material browser has been closed
		/// </summary>
		private void OnMaterialBrowserClosed( object obj, EventArgs e )
		{
			// Cast
			Doorleaf doorleaf = Element as Doorleaf;
			Priteza.Datamodel.Materials.Material m = MaterialLibraryBrowser.GetResultRegionMaterial();
			if( m == null ) {
				return;
			}
			// The first pick stores the browser's material object itself. Later picks call Assign
			// on the leaf's existing material.
			if( doorleaf.Material == null ) {
				doorleaf.Material = m;
			}
			else {
				doorleaf.Material.Assign( m );
			}
			// Ambient is forced to 0.5 on every pick, matching the frame panel.
			doorleaf.Material.SetParameter("Ambient", 0.5f );
			// Update
			LoadValues();
			RaisePropertiesChanged();
		}

		/// <summary>
		/// Collapses door window child panels
		/// </summary>
		public void CollapseAllChildPanels()
		{
			// Get child panels to be collapsed
			List<AperturePartControl> toCollapse = new List<AperturePartControl>();
			// Only DoorWindowControl children are collected, so other child panels keep their
			// collapsed or expanded state.
			foreach( AperturePartControl panel in ChildPanels ) {
				if( panel is DoorWindowControl ) {
					toCollapse.Add( panel );
				}
			}
			// Collapse
			foreach( AperturePartControl panel in toCollapse ) {
				panel.State = Priteza.Framework.Skin.Controls.CollapsiblePanel.CollapsiblePanelState.Collapsed;
			}
		}

		/// <summary>
		/// Add a new door window
		/// </summary>
		private void OnAddDoorWindow( object sender, EventArgs e )
		{
			// Check for door
			DoorAperture door = Aperture as DoorAperture;
			// Adding works only for a door aperture whose element is a door leaf; otherwise the
			// button click does nothing.
			if( door == null ) {
				return;
			}
			// Door leaf
			Doorleaf doorleaf = Element as Doorleaf;
			if( doorleaf == null ) {
				return;
			}
			// Get door leaf material
			Priteza.Datamodel.Materials.Material mat = Aperture.GetMainMaterial();
			if( mat != null ) {
				// The static ApertureConstructor.DoorWindowProfileMaterial must be set before the
				// DoorWindow is built. Without a main material, the value left by an earlier call
				// stays in place.
				ApertureConstructor.DoorWindowProfileMaterial = mat.Copy();
			}

			// Get window shape and window profile
			Priteza.Geom2D.Shapes.Area shape = ApertureConstructor.DefaultDoorWindowShape;
			// Window
			DoorWindow w = new DoorWindow( door, doorleaf, shape, ApertureConstructor.WindowProfileShape );
			// Attaching the window to the leaf must come before RaisePropertiesChanged and
			// PropagateToParent so both see the new child.
			doorleaf.AddChildElement( w );
			// Update data
			RaisePropertiesChanged();
			// Update parent
			PropagateToParent();
			// Launch event
			if( DoorWindowAdded != null ) {
				// The null check skips raising when no handler is subscribed.
				DoorWindowAdded( this, EventArgs.Empty );
			}
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed children are released only on an explicit Dispose call, not on the finalizer
			// path.
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_pictureBoxMaterial = new AdvancedPictureBox();
			this.m_numericTransparency = new NumericUpDownEx();
			this.m_labelMaterial = new System.Windows.Forms.Label();
			this.m_labelTransparency = new System.Windows.Forms.Label();
			this.m_contentPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxMaterial)).BeginInit();
			this.SuspendLayout();
			// 
			// contentPanel
			// 
			this.m_contentPanel.Controls.Add( this.m_pictureBoxMaterial );
			this.m_contentPanel.Controls.Add( this.m_numericTransparency );
			this.m_contentPanel.Controls.Add( this.m_labelMaterial );
			this.m_contentPanel.Controls.Add( this.m_labelTransparency );
			this.m_contentPanel.Size = new System.Drawing.Size( 306, 144 );
			this.ControlButton.Size = new System.Drawing.Size(182, 38);
			// 
            // m_pictureBoxMaterial
            // 
            this.m_pictureBoxMaterial.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pictureBoxMaterial.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_pictureBoxMaterial.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_pictureBoxMaterial.Location = new System.Drawing.Point(117, 41);
            this.m_pictureBoxMaterial.Name = "m_pictureBoxFrameMaterial";
            this.m_pictureBoxMaterial.ShowDialogIndicator = false;
            this.m_pictureBoxMaterial.ShowSettingsIndicator = false;
            this.m_pictureBoxMaterial.Size = new System.Drawing.Size( 126, 93 );
            this.m_pictureBoxMaterial.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.m_pictureBoxMaterial.Style = Priteza.Framework.Skin.Controls.AdvancedPictureBoxStyle.Inset;
            this.m_pictureBoxMaterial.TabIndex = 7;
            this.m_pictureBoxMaterial.TabStop = false;
            this.m_pictureBoxMaterial.Click += new EventHandler( OnMaterialChanged );
			// 
			// m_numericTransparency
			// 
			this.m_numericTransparency.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.m_numericTransparency.BackColor = System.Drawing.Color.White;
			this.m_numericTransparency.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_numericTransparency.DecimalPlaces = 0;
			this.m_numericTransparency.Empty = false;
			this.m_numericTransparency.Increment = new decimal(new int[] {
																			 10,
																			 0,
																			 0,
																			 0});
			this.m_numericTransparency.ListIncrement = new decimal[] {
				new decimal(new int[] {
										  1,
										  0,
										  0,
										  0}),
				new decimal(new int[] {
										  2,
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
										  15,
										  0,
										  0,
										  0}),
				new decimal(new int[] {
										  20,
										  0,
										  0,
										  0}),
				new decimal(new int[] {
										  50,
										  0,
										  0,
										  0})};
			this.m_numericTransparency.ListIncrementForImperialSystem = new string[] {
																						 "1/16\"",
																						 "1/4\"",
																						 "3/8\"",
																						 "1/2\"",
																						 "1\"",
																						 "5\"",
																						 "25\"",
																						 "50\""};
			this.m_numericTransparency.Location = new System.Drawing.Point( 117, 12 );
			this.m_numericTransparency.Maximum = new decimal(new int[] {
																		   100,
																		   0,
																		   0,
																		   0});
			this.m_numericTransparency.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
			this.m_numericTransparency.Minimum = new decimal(new int[] {
																		   0,
																		   0,
																		   0,
																		   0});
			this.m_numericTransparency.MinimumSize = new System.Drawing.Size(0, 20);
			this.m_numericTransparency.Name = "m_numericTransparency";
			this.m_numericTransparency.QuickMode = false;
			this.m_numericTransparency.ReadOnly = false;
			this.m_numericTransparency.Size = new System.Drawing.Size( 126, 20 );
			this.m_numericTransparency.SizeButtons = new System.Drawing.Size(20, 18);
			this.m_numericTransparency.TabIndex = 6;
			this.m_numericTransparency.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.m_numericTransparency.UnitID = Priteza.Framework.Unit.UnitID.None;
			this.m_numericTransparency.UseUnitsFromSettings = false;
			this.m_numericTransparency.Value = new decimal(new int[] {
																		 0,
																		 0,
																		 0,
																		 0});
			this.m_numericTransparency.VisibleButtons = true;
			this.m_numericTransparency.VisibleIncrementButton = false;
			this.m_numericTransparency.VisibleUnit = false;
			this.m_numericTransparency.ValueChanged += new EventHandler( OnTransparencyChanged );
			// 
			// m_labelMaterial
			// 
			this.m_labelMaterial.Location = new System.Drawing.Point( 10, 41 );
			this.m_labelMaterial.Name = "m_labelMaterial";
			this.m_labelMaterial.Size = new System.Drawing.Size( 100, 20 );
			this.m_labelMaterial.TabIndex = 4;
			this.m_labelMaterial.Text = "Material";
			this.m_labelMaterial.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_labelTransparency
			// 
			this.m_labelTransparency.Location = new System.Drawing.Point( 10, 12 );
			this.m_labelTransparency.Name = "m_labelTransparency";
			this.m_labelTransparency.Size = new System.Drawing.Size( 100, 20 );
			this.m_labelTransparency.TabIndex = 5;
			this.m_labelTransparency.Text = "Transparency";
			this.m_labelTransparency.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// DoorleafControl
			// 
			this.Name = "DoorleafControl";
			this.Size = new System.Drawing.Size( 306, 184 );
			this.m_contentPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxMaterial)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}

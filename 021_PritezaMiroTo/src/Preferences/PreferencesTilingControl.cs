/*
 * Shows the user's default tiling, wallboard, edge and glue settings on a WinForms preferences
 * page and copies edits back into Get.PritezaSettings.CurrentUserSettings. The host first fills
 * the three combo boxes with translated items, then loads saved values into the controls, and
 * later calls the save method to write control values back. Combo items are mapped to and from
 * enum values by comparing their text with the same FrameworkStrings in both directions. Clicking
 * the edge thumbnail opens an edge browser through the operation manager. Choosing the profile
 * edge type shows and refreshes the profile preview, and any other type hides it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework;
using Priteza.Datamodel.Tiling;
using Priteza.Framework.Settings;
using Priteza.Framework.Diagnostics;
using static Priteza.Framework.Unit;
using Priteza.Datamodel.Architect.Edges;

namespace Priteza.MiroTo.Preferences
{
	/// <summary>
	/// Preferences page for the default tiling options. It reads from and writes to
	/// Get.PritezaSettings.CurrentUserSettings. It holds no state of its own apart from the
	/// control values.
	/// </summary>
	public class PreferencesTilingControl : UserControl
	{
		#region Constructors

		/// <summary>
		/// After construction the combo boxes have no items and the controls hold the designer
		/// defaults until the two internal load methods run.
		/// </summary>
		public PreferencesTilingControl()
		{
			InitializeComponent();
		}
		
		#endregion
		
		#region Methods

		/// <summary>
		/// Copies the current user settings into the controls. The combo boxes must already be
		/// filled by LoadPritezaIncludedTranslation, otherwise there is no item to select.
		/// </summary>
		internal void LoadUserSavedPreferences()
		{
			// The stored setting is a "disable" flag while the check box means "enable", so the
			// value is inverted here and again when saving.
			m_checkBoxEnableSaniPreview.Checked = !Get.PritezaSettings.CurrentUserSettings.DisableSaniPreviewInDynamic;
			m_checkBoxUseRandomForMultitile.Checked = Get.PritezaSettings.CurrentUserSettings.UseRandomOrientationForMultitiles;
			m_checkBoxUseTileHollowAfterCreation.Checked = Get.PritezaSettings.CurrentUserSettings.TileHollowAfterCreation;
			m_numericDefaultWallboardBottomOffset.SetValue( Get.PritezaSettings.CurrentUserSettings.DefaultWallboardBottomOffset );
			m_checkBoxOptimizeTiling.Checked = Get.PritezaSettings.CurrentUserSettings.AutoOptimizeTiling;

			// A value outside these three leaves the combo's current selection untouched.
			TilesOrientationPattern orientation = Get.PritezaSettings.CurrentUserSettings.DefaultTilesOrientation;
			if ( orientation == TilesOrientationPattern.Standard )
				m_comboBoxDefaultTilesOrientation.SelectedItem = FrameworkStrings.STANDARD;
			else if ( orientation == TilesOrientationPattern.Random )
				m_comboBoxDefaultTilesOrientation.SelectedItem = FrameworkStrings.RANDOM;
			else if ( orientation == TilesOrientationPattern.Quad )
				m_comboBoxDefaultTilesOrientation.SelectedItem = FrameworkStrings.QUAD;

			// As with orientation, an unmatched criterion leaves the selection as it was.
			TileStartingPointsSortingCriterion sortingCriterion = Get.PritezaSettings.CurrentUserSettings.TileStartingPointsSortingCriteria;
			if ( sortingCriterion == TileStartingPointsSortingCriterion.AmountOfTilesToOrder )
				m_comboBoxStartingPointsSortingCriterion.SelectedItem = FrameworkStrings.TILE_STARTING_POINT_SORTING_CRIERIA_AMOUNT_TO_ORDER;
			else if ( sortingCriterion == TileStartingPointsSortingCriterion.RedTilesAmount )
				m_comboBoxStartingPointsSortingCriterion.SelectedItem = FrameworkStrings.TILE_STARTING_POINT_SORTING_CRIERIA_RED_TILES_AMOUNT;
			else if ( sortingCriterion == TileStartingPointsSortingCriterion.CutTilesArea )
				m_comboBoxStartingPointsSortingCriterion.SelectedItem = FrameworkStrings.TILE_STARTING_POINT_SORTING_CRIERIA_CUT_TILES_AREA;
			else if ( sortingCriterion == TileStartingPointsSortingCriterion.RegionMiddleMiddle )
				m_comboBoxStartingPointsSortingCriterion.SelectedItem = FrameworkStrings.TILE_STARTING_POINT_SORTING_CRIERIA_MIDDLE_MIDDLE;
			else if ( sortingCriterion == TileStartingPointsSortingCriterion.ShowerJointCenter )
				m_comboBoxStartingPointsSortingCriterion.SelectedItem = FrameworkStrings.TILE_STARTING_POINT_SORTING_CRIERIA_SHOWER_JOINT_CENTER;

			m_checkBoxTileCustomMuralsWithBoards.Checked = Get.PritezaSettings.CurrentUserSettings.TileCustomMuralsWithBoard;			
			m_checkBoxTileRoofDormers.Checked = Get.PritezaSettings.CurrentUserSettings.TileRoofDormersWithBoard;
			m_checkBoxPlaceBordersIntoHollows.Checked = Get.PritezaSettings.CurrentUserSettings.PlaceBordersOnHollowsAndApertures;

			// Kept in its own helper so the fixed-size check box and the enabled state of its
			// inputs are set together.
			LoadDefaultWallboardsFixedSize();

			m_checkBoxAutocreateEdges.Checked = Get.PritezaSettings.CurrentUserSettings.AutocreateEdges;

			// Setting SelectedItem below can raise m_comboBoxEdgeType_SelectedIndexChanged, which
			// may already toggle the preview. The lines after the branches then set the final
			// state: Profile shows the edge looked up by EdgeProfileId, while Overlap and
			// TileCut45 pass null, which clears and hides the preview.
			EdgeTypes defaultEdgeType = Get.PritezaSettings.CurrentUserSettings.DefaultEdgeType;
			EdgeObject profileEdge = null;
			bool profileIsVisible = false;
			if ( defaultEdgeType == EdgeTypes.Profile )
			{
				m_comboBoxEdgeType.SelectedItem = FrameworkStrings.EDGE_PROFILE;
				profileEdge = Get.EdgeDBManager.GetEdgeObjectByID( Get.PritezaSettings.CurrentUserSettings.EdgeProfileId );
				profileIsVisible = true;
			}
			else if ( defaultEdgeType == EdgeTypes.Overlap )
			{
				m_comboBoxEdgeType.SelectedItem = FrameworkStrings.EDGE_OVERLAP;
			}
			else if ( defaultEdgeType == EdgeTypes.TileCut45 )
			{
				m_comboBoxEdgeType.SelectedItem = FrameworkStrings.EDGE_TILE_CUT45;
			}
			
			ShowProfileEdge( profileEdge );
			m_labelProfileInfo.Visible = profileIsVisible;
			m_pictureBoxProfileThumbnail.Visible = profileIsVisible;

			m_glueConsunptionNumeric.SetValue( Get.PritezaSettings.CurrentUserSettings.GlueConsumptionFixed );
		}

		/// <summary>
		/// Fills the thumbnail and caption from an edge, or clears both when given null. For
		/// example, brand "B", series "S" and order number "123" give "B, S, 123", and an empty
		/// order number gives "B, S".
		/// </summary>
		void ShowProfileEdge( EdgeObject profileEdge )
		{
			if ( profileEdge != null )
			{
				m_pictureBoxProfileThumbnail.Image = Priteza.Framework.Forms.LightTemplatePropertiesForm.GetEdgeObjectImage( profileEdge, m_pictureBoxProfileThumbnail.Size );
				String edgeText = profileEdge.Series.Brand.Name + ", " + profileEdge.Series.Name;
				String orderNumberString = Get.EdgeDBManager.BuildEdgeObjectOrderNumber( profileEdge );
				if ( ! String.IsNullOrEmpty( orderNumberString ) )
					edgeText += ", " + orderNumberString;
				m_labelProfileInfo.Text = edgeText;
			}
			else
			{
				m_pictureBoxProfileThumbnail.Image = null;
				m_labelProfileInfo.Text = String.Empty;
			}	
		}

		/// <summary>
		/// Runs the edge browser as a named operation. A null result, or one that is not an
		/// EdgeObject, leaves everything unchanged. A chosen edge writes its id into
		/// CurrentUserSettings at once rather than in SaveUserPreferences, although the edge type
		/// itself is only stored on save.
		/// </summary>
		private void m_pictureBoxProfileThumbnail_MouseDown(object sender, MouseEventArgs e)
		{
			const string cmdEdgeBrowser = "EdgeObject RegionMaterialHelper::ShowEdgeBrowser()";
			
			EdgeObject edgeObject = Get.OperationManager.Execute( cmdEdgeBrowser ) as EdgeObject;
			if ( edgeObject != null )
			{				
				Get.PritezaSettings.CurrentUserSettings.EdgeProfileId = edgeObject.EdgeObjectID;
				ShowProfileEdge( edgeObject );
			}
		}

		/// <summary>
		/// Fires both on user changes and when LoadUserSavedPreferences sets SelectedItem. It
		/// expects an item to be selected.
		/// </summary>
		private void m_comboBoxEdgeType_SelectedIndexChanged(object sender, EventArgs e)
		{
			if ( m_comboBoxEdgeType.SelectedItem.ToString() == FrameworkStrings.EDGE_PROFILE )
			{
				m_labelProfileInfo.Visible = true;
				m_pictureBoxProfileThumbnail.Visible = true;
			}
			else
			{
				m_labelProfileInfo.Visible = false;
				m_pictureBoxProfileThumbnail.Visible = false;
				// Only a profile edge has a profile to look up, as TileRegionCommand looks one up.
				return;
			}

			// When the edges adapter is not initialised, the preview panel is shown but keeps its
			// previous image and text.
			if ( !Get.Framework.InitConfiguration.DB_EdgesAdapter_Init )
				return;

			// Reloads the stored profile every time Profile is selected.
			EdgeObject profileEdge = Get.EdgeDBManager.GetEdgeObjectByID( Get.PritezaSettings.CurrentUserSettings.EdgeProfileId );
			ShowProfileEdge( profileEdge );
		}

		/// <summary>
		/// Adds each item as a delegate that returns the framework string, and the load and save
		/// methods compare against those same strings, so the items and the comparisons must stay
		/// in step. Only the sorting combo is cleared first, so a second call adds the orientation
		/// and edge items again.
		/// </summary>
		internal void LoadPritezaIncludedTranslation()
		{
			m_comboBoxDefaultTilesOrientation.Items.Add( new TranslatedStringObject( delegate { return FrameworkStrings.STANDARD; } ) );
			m_comboBoxDefaultTilesOrientation.Items.Add( new TranslatedStringObject( delegate { return FrameworkStrings.RANDOM; } ) );
			m_comboBoxDefaultTilesOrientation.Items.Add( new TranslatedStringObject( delegate { return FrameworkStrings.QUAD; } ) );

			m_comboBoxStartingPointsSortingCriterion.Items.Clear();
			m_comboBoxStartingPointsSortingCriterion.Items.Add( new TranslatedStringObject( delegate { return FrameworkStrings.TILE_STARTING_POINT_SORTING_CRIERIA_AMOUNT_TO_ORDER; } ) );
			m_comboBoxStartingPointsSortingCriterion.Items.Add( new TranslatedStringObject( delegate { return FrameworkStrings.TILE_STARTING_POINT_SORTING_CRIERIA_RED_TILES_AMOUNT; } ) );
			m_comboBoxStartingPointsSortingCriterion.Items.Add( new TranslatedStringObject( delegate { return FrameworkStrings.TILE_STARTING_POINT_SORTING_CRIERIA_CUT_TILES_AREA; } ) );
			m_comboBoxStartingPointsSortingCriterion.Items.Add( new TranslatedStringObject( delegate { return FrameworkStrings.TILE_STARTING_POINT_SORTING_CRIERIA_MIDDLE_MIDDLE; } ) );
			m_comboBoxStartingPointsSortingCriterion.Items.Add( new TranslatedStringObject( delegate { return FrameworkStrings.TILE_STARTING_POINT_SORTING_CRIERIA_SHOWER_JOINT_CENTER; } ) );
		
			m_comboBoxEdgeType.Items.Add( new TranslatedStringObject( delegate { return FrameworkStrings.EDGE_PROFILE; } ) );
			m_comboBoxEdgeType.Items.Add( new TranslatedStringObject( delegate { return FrameworkStrings.EDGE_OVERLAP; } ) );
			m_comboBoxEdgeType.Items.Add( new TranslatedStringObject( delegate { return FrameworkStrings.EDGE_TILE_CUT45; } ) );
		}

		/// <summary>
		/// Each combo must have a selected item, because SelectedItem.ToString() is read without a
		/// check.
		/// </summary>
		internal void SaveUserPreferences(  )
		{
			Get.PritezaSettings.CurrentUserSettings.DisableSaniPreviewInDynamic = !m_checkBoxEnableSaniPreview.Checked;
			Get.PritezaSettings.CurrentUserSettings.UseRandomOrientationForMultitiles = m_checkBoxUseRandomForMultitile.Checked;
			Get.PritezaSettings.CurrentUserSettings.TileHollowAfterCreation = m_checkBoxUseTileHollowAfterCreation.Checked;
			Get.PritezaSettings.CurrentUserSettings.AutoOptimizeTiling = m_checkBoxOptimizeTiling.Checked;
			Get.PritezaSettings.CurrentUserSettings.DefaultWallboardBottomOffset = (double)m_numericDefaultWallboardBottomOffset.Value;

			Get.PritezaSettings.CurrentUserSettings.PlaceBordersOnHollowsAndApertures = m_checkBoxPlaceBordersIntoHollows.Checked;

			Get.PritezaSettings.CurrentUserSettings.TileCustomMuralsWithBoard = m_checkBoxTileCustomMuralsWithBoards.Checked;			
			Get.PritezaSettings.CurrentUserSettings.TileRoofDormersWithBoard = m_checkBoxTileRoofDormers.Checked;			
			
			// Standard is the fallback when the selected text matches none of the three strings.
			TilesOrientationPattern orientation = TilesOrientationPattern.Standard;
			if ( m_comboBoxDefaultTilesOrientation.SelectedItem.ToString() == FrameworkStrings.STANDARD ) 
				orientation = TilesOrientationPattern.Standard;
			else if ( m_comboBoxDefaultTilesOrientation.SelectedItem.ToString() == FrameworkStrings.RANDOM )
				orientation = TilesOrientationPattern.Random;
			else if ( m_comboBoxDefaultTilesOrientation.SelectedItem.ToString() == FrameworkStrings.QUAD )
				orientation = TilesOrientationPattern.Quad;

			Get.PritezaSettings.CurrentUserSettings.DefaultTilesOrientation = orientation;
			
			// An unmatched sorting text is reported through ErrorManager, and the stored criterion
			// is left unchanged.
			SaveDefaultTileStartingPointsSortingCriteria();

			Get.PritezaSettings.CurrentUserSettings.AutocreateEdges = m_checkBoxAutocreateEdges.Checked;

			// Overlap is the fallback when no edge-type text matches.
			EdgeTypes edgeType = EdgeTypes.Overlap;
            if (m_comboBoxEdgeType.SelectedItem.ToString() == FrameworkStrings.EDGE_PROFILE)
                edgeType = EdgeTypes.Profile;
            else if (m_comboBoxEdgeType.SelectedItem.ToString() == FrameworkStrings.EDGE_TILE_CUT45)
                edgeType = EdgeTypes.TileCut45;
            else if (m_comboBoxEdgeType.SelectedItem.ToString() == FrameworkStrings.EDGE_OVERLAP)
                edgeType = EdgeTypes.Overlap;
			Get.PritezaSettings.CurrentUserSettings.DefaultEdgeType = edgeType;
			
			// Width and height are saved even when the fixed-size box is unchecked and their
			// inputs are disabled.
			SaveDefaultWallboardsFixedSize();

			Get.PritezaSettings.CurrentUserSettings.GlueConsumptionFixed = (double)m_glueConsunptionNumeric.Value;
		}

		/// <summary>
		/// Setting Checked in code does not go through the Click handler wired in
		/// InitializeComponent, so the enabled state is synced here before the values are set.
		/// </summary>
		private void LoadDefaultWallboardsFixedSize()
		{
			m_checkBoxWallboardFixedSize.Checked = Get.PritezaSettings.CurrentUserSettings.DefaultUseWallboardFixedSize;
			OnWallboardsFixedSizeChanged();
			m_numericWallboardWidth.SetValue( Get.PritezaSettings.CurrentUserSettings.DefaultWallboardFixedWidth );
			m_numericWallboardHeight.SetValue( Get.PritezaSettings.CurrentUserSettings.DefaultWallboardFixedHeight );
		}

		private void m_checkBoxWallboardFixedSize_Click(object sender, EventArgs e)
		{
			OnWallboardsFixedSizeChanged();
		}

		/// <summary>
		/// The width and height labels and inputs are enabled exactly when the fixed-size box is
		/// checked.
		/// </summary>
		private void OnWallboardsFixedSizeChanged()
		{
			bool isWallboardFixedSizeChecked =  m_checkBoxWallboardFixedSize.Checked;
			m_labelWallboardWidth.Enabled = isWallboardFixedSizeChecked;
			m_labelWallboardHeight.Enabled = isWallboardFixedSizeChecked;
			m_numericWallboardWidth.Enabled = isWallboardFixedSizeChecked;
			m_numericWallboardHeight.Enabled = isWallboardFixedSizeChecked;
		}

		/// <summary>
		/// The settings reference is read once and reused for all three writes.
		/// </summary>
		private void SaveDefaultWallboardsFixedSize()
		{
			UserSettings settings = Get.PritezaSettings.CurrentUserSettings;
			settings.DefaultUseWallboardFixedSize = m_checkBoxWallboardFixedSize.Checked;
			settings.DefaultWallboardFixedWidth = m_numericWallboardWidth.GetValue();
			settings.DefaultWallboardFixedHeight = m_numericWallboardHeight.GetValue();
		}

		/// <summary>
		/// Maps the selected text back to the enum by comparing it with the same strings that
		/// LoadPritezaIncludedTranslation put into the combo.
		/// </summary>
		private void SaveDefaultTileStartingPointsSortingCriteria()
		{
			String selectedString = m_comboBoxStartingPointsSortingCriterion.SelectedItem.ToString();
			if ( selectedString == FrameworkStrings.TILE_STARTING_POINT_SORTING_CRIERIA_AMOUNT_TO_ORDER )
				Get.PritezaSettings.CurrentUserSettings.TileStartingPointsSortingCriteria =  TileStartingPointsSortingCriterion.AmountOfTilesToOrder;
			else if ( selectedString == FrameworkStrings.TILE_STARTING_POINT_SORTING_CRIERIA_RED_TILES_AMOUNT )
				Get.PritezaSettings.CurrentUserSettings.TileStartingPointsSortingCriteria =  TileStartingPointsSortingCriterion.RedTilesAmount;
			else if ( selectedString == FrameworkStrings.TILE_STARTING_POINT_SORTING_CRIERIA_CUT_TILES_AREA )
				Get.PritezaSettings.CurrentUserSettings.TileStartingPointsSortingCriteria =  TileStartingPointsSortingCriterion.CutTilesArea;
			else if ( selectedString == FrameworkStrings.TILE_STARTING_POINT_SORTING_CRIERIA_MIDDLE_MIDDLE )
				Get.PritezaSettings.CurrentUserSettings.TileStartingPointsSortingCriteria =  TileStartingPointsSortingCriterion.RegionMiddleMiddle;
			else if ( selectedString == FrameworkStrings.TILE_STARTING_POINT_SORTING_CRIERIA_SHOWER_JOINT_CENTER )
				Get.PritezaSettings.CurrentUserSettings.TileStartingPointsSortingCriteria =  TileStartingPointsSortingCriterion.ShowerJointCenter;
			else ErrorManager.Report( "SaveDefaultTileStartingPointsSortingCriteria", "Selected value = " + selectedString, true, true, "" );
		}
		
		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Container passed to each SeparatedGroupBox constructor and disposed in Dispose.
		/// </summary>
		private IContainer components;
		private SeparatedGroupBox m_groupBoxTilingGeneral;
		private AdvancedCheckBox m_checkBoxPlaceBordersIntoHollows;
		private AdvancedCheckBox m_checkBoxUseRandomForMultitile;
		private AdvancedCheckBox m_checkBoxUseTileHollowAfterCreation;
		private AdvancedCheckBox m_checkBoxEnableSaniPreview;
		private AdvancedLabel m_labelTilingDefaultOrientation;
		private AdvancedComboBox m_comboBoxDefaultTilesOrientation;
		private SeparatedGroupBox m_groupBoxTiling;
		private AdvancedLabel m_labelSortStartingPointsBy;
		private AdvancedComboBox m_comboBoxStartingPointsSortingCriterion;
		private AdvancedCheckBox m_checkBoxOptimizeTiling;
		private SeparatedGroupBox m_groupBoxTileFast;
		private AdvancedCheckBox m_checkBoxTileRoofDormers;
		private AdvancedCheckBox m_checkBoxTileCustomMuralsWithBoards;
		private SeparatedGroupBox m_groupBoxWallboard;
		private AdvancedLabel m_labelWallboardHeight;
		private NumericUpDownEx m_numericWallboardHeight;
		private AdvancedLabel m_labelWallboardWidth;
		private NumericUpDownEx m_numericDefaultWallboardBottomOffset;
		private NumericUpDownEx m_numericWallboardWidth;
		private AdvancedLabel m_labelDefaultWallboardBottomOffset;
		private AdvancedCheckBox m_checkBoxWallboardFixedSize;
		private SeparatedGroupBox m_groupBoxEdges;
		private AdvancedLabel m_labelProfileInfo;
		private AdvancedPictureBox m_pictureBoxProfileThumbnail;
		private AdvancedComboBox m_comboBoxEdgeType;
		private AdvancedCheckBox m_checkBoxAutocreateEdges;
		/// <summary>
		/// Caption for the glue consumption input beneath it.
		/// </summary>
		private AdvancedLabel advancedLabel1;
		private NumericUpDownEx m_glueConsunptionNumeric;

		/// <summary>
		/// Disposes the component container, and base.Dispose then disposes the child controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// The group boxes are added to the page in reverse order because docked controls are laid
		/// out from the last one added. With DockStyle.Top this puts Tiling General on top,
		/// followed by Tiling Optimization, Tile Fast, Wall Board and Edges. In the decimal
		/// constructors, the fourth int's 65536 sets scale 1, so {1,0,0,65536} is 0.1 and
		/// {5,0,0,65536} is 0.5. The width and height inputs are limited to 100 to 10000.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_groupBoxTilingGeneral = new SeparatedGroupBox(this.components);
			this.advancedLabel1 = new AdvancedLabel();
			this.m_glueConsunptionNumeric = new NumericUpDownEx();
			this.m_checkBoxPlaceBordersIntoHollows = new AdvancedCheckBox();
			this.m_checkBoxUseRandomForMultitile = new AdvancedCheckBox();
			this.m_checkBoxUseTileHollowAfterCreation = new AdvancedCheckBox();
			this.m_checkBoxEnableSaniPreview = new AdvancedCheckBox();
			this.m_labelTilingDefaultOrientation = new AdvancedLabel();
			this.m_comboBoxDefaultTilesOrientation = new AdvancedComboBox();
			this.m_groupBoxTiling = new SeparatedGroupBox(this.components);
			this.m_labelSortStartingPointsBy = new AdvancedLabel();
			this.m_comboBoxStartingPointsSortingCriterion = new AdvancedComboBox();
			this.m_checkBoxOptimizeTiling = new AdvancedCheckBox();
			this.m_groupBoxTileFast = new SeparatedGroupBox(this.components);
			this.m_checkBoxTileRoofDormers = new AdvancedCheckBox();
			this.m_checkBoxTileCustomMuralsWithBoards = new AdvancedCheckBox();
			this.m_groupBoxWallboard = new SeparatedGroupBox(this.components);
			this.m_labelWallboardHeight = new AdvancedLabel();
			this.m_numericWallboardHeight = new NumericUpDownEx();
			this.m_labelWallboardWidth = new AdvancedLabel();
			this.m_numericDefaultWallboardBottomOffset = new NumericUpDownEx();
			this.m_numericWallboardWidth = new NumericUpDownEx();
			this.m_labelDefaultWallboardBottomOffset = new AdvancedLabel();
			this.m_checkBoxWallboardFixedSize = new AdvancedCheckBox();
			this.m_groupBoxEdges = new SeparatedGroupBox(this.components);
			this.m_labelProfileInfo = new AdvancedLabel();
			this.m_pictureBoxProfileThumbnail = new AdvancedPictureBox();
			this.m_comboBoxEdgeType = new AdvancedComboBox();
			this.m_checkBoxAutocreateEdges = new AdvancedCheckBox();
			this.m_groupBoxTilingGeneral.SuspendLayout();
			this.m_groupBoxTiling.SuspendLayout();
			this.m_groupBoxTileFast.SuspendLayout();
			this.m_groupBoxWallboard.SuspendLayout();
			this.m_groupBoxEdges.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxProfileThumbnail)).BeginInit();
			this.SuspendLayout();
			// 
			// m_groupBoxTilingGeneral
			// 
			this.m_groupBoxTilingGeneral.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.m_groupBoxTilingGeneral.BoldHeader = true;
			this.m_groupBoxTilingGeneral.BottomBorderImage = null;
			this.m_groupBoxTilingGeneral.BottomBorderType = SeparatedGroupBoxBorderTypes.Line;
			this.m_groupBoxTilingGeneral.Checked = false;
			this.m_groupBoxTilingGeneral.Controls.Add(this.advancedLabel1);
			this.m_groupBoxTilingGeneral.Controls.Add(this.m_glueConsunptionNumeric);
			this.m_groupBoxTilingGeneral.Controls.Add(this.m_checkBoxPlaceBordersIntoHollows);
			this.m_groupBoxTilingGeneral.Controls.Add(this.m_checkBoxUseRandomForMultitile);
			this.m_groupBoxTilingGeneral.Controls.Add(this.m_checkBoxUseTileHollowAfterCreation);
			this.m_groupBoxTilingGeneral.Controls.Add(this.m_checkBoxEnableSaniPreview);
			this.m_groupBoxTilingGeneral.Controls.Add(this.m_labelTilingDefaultOrientation);
			this.m_groupBoxTilingGeneral.Controls.Add(this.m_comboBoxDefaultTilesOrientation);
			this.m_groupBoxTilingGeneral.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_groupBoxTilingGeneral.DrawLeftLine = false;
			this.m_groupBoxTilingGeneral.Location = new System.Drawing.Point(0, 0);
			this.m_groupBoxTilingGeneral.Name = "m_groupBoxTilingGeneral";
			this.m_groupBoxTilingGeneral.Size = new System.Drawing.Size(565, 234);
			this.m_groupBoxTilingGeneral.TabIndex = 1;
			this.m_groupBoxTilingGeneral.TabStop = false;
			this.m_groupBoxTilingGeneral.Text = "Tiling General";
			this.m_groupBoxTilingGeneral.TextLocationX = 16;
			this.m_groupBoxTilingGeneral.TextLocationY = 10;
			this.m_groupBoxTilingGeneral.TopBorderImage = null;
			this.m_groupBoxTilingGeneral.TopBorderType = SeparatedGroupBoxBorderTypes.None;
			this.m_groupBoxTilingGeneral.VisibleCheckbox = false;
			// 
			// advancedLabel1
			// 
			this.advancedLabel1.Location = new System.Drawing.Point(174, 183);
			this.advancedLabel1.Name = "advancedLabel1";
			this.advancedLabel1.Size = new System.Drawing.Size(210, 18);
			this.advancedLabel1.TabIndex = 5;
			this.advancedLabel1.Text = "Glue consumption (kg/m2):";
			this.advancedLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_glueConsunptionNumeric
			// 
			this.m_glueConsunptionNumeric.BackColor = System.Drawing.Color.White;
			this.m_glueConsunptionNumeric.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_glueConsunptionNumeric.DecimalPlaces = 2;
			this.m_glueConsunptionNumeric.Empty = false;
			this.m_glueConsunptionNumeric.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			this.m_glueConsunptionNumeric.IncrementImperial = new decimal(new int[] { 1, 0, 0, 0 });
			this.m_glueConsunptionNumeric.IsIncrementOnMouseWheel = true;
			this.m_glueConsunptionNumeric.ListIncrement = new decimal[] {
				new decimal(new int[] { 1, 0, 0, 65536 }),
				new decimal(new int[] { 5, 0, 0, 65536 }),
				new decimal(new int[] { 1, 0, 0, 0 }),
				new decimal(new int[] { 5, 0, 0, 0 }),
				new decimal(new int[] { 10, 0, 0, 0 })};
			this.m_glueConsunptionNumeric.ListIncrementForImperialSystem = new string[] {
				"1/16\"",
				"1/8\"",
				"1/4\"",
				"1/2\"",
				"1\"",
				"4\"",
				"12\"",
				"48\""};
			this.m_glueConsunptionNumeric.Location = new System.Drawing.Point(177, 204);
			this.m_glueConsunptionNumeric.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
			this.m_glueConsunptionNumeric.MeasurementSystem = MeasurementSystem.Metric;
			this.m_glueConsunptionNumeric.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
			this.m_glueConsunptionNumeric.MinimumSize = new System.Drawing.Size(0, 20);
			this.m_glueConsunptionNumeric.Name = "m_glueConsunptionNumeric";
			this.m_glueConsunptionNumeric.QuickMode = false;
			this.m_glueConsunptionNumeric.ReadOnly = false;
			this.m_glueConsunptionNumeric.Size = new System.Drawing.Size(207, 20);
			this.m_glueConsunptionNumeric.SizeButtons = new System.Drawing.Size(20, 20);
			this.m_glueConsunptionNumeric.TabIndex = 6;
			this.m_glueConsunptionNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.m_glueConsunptionNumeric.UnitID = UnitID.Millimeter;
			this.m_glueConsunptionNumeric.UseUnitsFromSettings = false;
			this.m_glueConsunptionNumeric.Value = new decimal(new int[] { 0, 0, 0, 0 });
			this.m_glueConsunptionNumeric.ValueHidden = false;
			this.m_glueConsunptionNumeric.VisibleButtons = true;
			this.m_glueConsunptionNumeric.VisibleIncrementButton = true;
			this.m_glueConsunptionNumeric.VisibleUnit = false;
			// 
			// m_checkBoxPlaceBordersIntoHollows
			// 
			this.m_checkBoxPlaceBordersIntoHollows.AutoSize = true;
			this.m_checkBoxPlaceBordersIntoHollows.BackColor = System.Drawing.Color.Transparent;
			this.m_checkBoxPlaceBordersIntoHollows.Location = new System.Drawing.Point(174, 102);
			this.m_checkBoxPlaceBordersIntoHollows.Name = "m_checkBoxPlaceBordersIntoHollows";
			this.m_checkBoxPlaceBordersIntoHollows.Size = new System.Drawing.Size(276, 17);
			this.m_checkBoxPlaceBordersIntoHollows.TabIndex = 3;
			this.m_checkBoxPlaceBordersIntoHollows.Text = "Place borders automatically on hollows and apertures";
			this.m_checkBoxPlaceBordersIntoHollows.UseVisualStyleBackColor = false;
			// 
			// m_checkBoxUseRandomForMultitile
			// 
			this.m_checkBoxUseRandomForMultitile.AutoSize = true;
			this.m_checkBoxUseRandomForMultitile.BackColor = System.Drawing.Color.Transparent;
			this.m_checkBoxUseRandomForMultitile.Location = new System.Drawing.Point(174, 75);
			this.m_checkBoxUseRandomForMultitile.Name = "m_checkBoxUseRandomForMultitile";
			this.m_checkBoxUseRandomForMultitile.Size = new System.Drawing.Size(267, 17);
			this.m_checkBoxUseRandomForMultitile.TabIndex = 2;
			this.m_checkBoxUseRandomForMultitile.Text = "Use random orientation for tiles with multiple images";
			this.m_checkBoxUseRandomForMultitile.UseVisualStyleBackColor = false;
			// 
			// m_checkBoxUseTileHollowAfterCreation
			// 
			this.m_checkBoxUseTileHollowAfterCreation.AutoSize = true;
			this.m_checkBoxUseTileHollowAfterCreation.BackColor = System.Drawing.Color.Transparent;
			this.m_checkBoxUseTileHollowAfterCreation.Location = new System.Drawing.Point(174, 129);
			this.m_checkBoxUseTileHollowAfterCreation.Name = "m_checkBoxUseTileHollowAfterCreation";
			this.m_checkBoxUseTileHollowAfterCreation.Size = new System.Drawing.Size(267, 17);
			this.m_checkBoxUseTileHollowAfterCreation.TabIndex = 2;
			this.m_checkBoxUseTileHollowAfterCreation.Text = "Tile niches after creation";
			this.m_checkBoxUseTileHollowAfterCreation.UseVisualStyleBackColor = false;
			// 
			// m_checkBoxEnableSaniPreview
			// 
			this.m_checkBoxEnableSaniPreview.AutoSize = true;
			this.m_checkBoxEnableSaniPreview.BackColor = System.Drawing.Color.Transparent;
			this.m_checkBoxEnableSaniPreview.Location = new System.Drawing.Point(174, 156);
			this.m_checkBoxEnableSaniPreview.Name = "m_checkBoxEnableSaniPreview";
			this.m_checkBoxEnableSaniPreview.Size = new System.Drawing.Size(219, 17);
			this.m_checkBoxEnableSaniPreview.TabIndex = 4;
			this.m_checkBoxEnableSaniPreview.Text = "Show sanitary while moving starting point";
			this.m_checkBoxEnableSaniPreview.UseVisualStyleBackColor = false;
			// 
			// m_labelTilingDefaultOrientation
			// 
			this.m_labelTilingDefaultOrientation.BackColor = System.Drawing.Color.Transparent;
			this.m_labelTilingDefaultOrientation.Location = new System.Drawing.Point(171, 16);
			this.m_labelTilingDefaultOrientation.Name = "m_labelTilingDefaultOrientation";
			this.m_labelTilingDefaultOrientation.Size = new System.Drawing.Size(181, 25);
			this.m_labelTilingDefaultOrientation.TabIndex = 0;
			this.m_labelTilingDefaultOrientation.Text = "Default tile orientation:";
			this.m_labelTilingDefaultOrientation.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_comboBoxDefaultTilesOrientation
			// 
			this.m_comboBoxDefaultTilesOrientation.BackColor = System.Drawing.Color.FromArgb(215, 215, 215);
			this.m_comboBoxDefaultTilesOrientation.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.m_comboBoxDefaultTilesOrientation.DrawText = true;
			this.m_comboBoxDefaultTilesOrientation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_comboBoxDefaultTilesOrientation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_comboBoxDefaultTilesOrientation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.m_comboBoxDefaultTilesOrientation.ItemImageShift = 0;
			this.m_comboBoxDefaultTilesOrientation.ItemTextShift = 0F;
			this.m_comboBoxDefaultTilesOrientation.Location = new System.Drawing.Point(174, 44);
			this.m_comboBoxDefaultTilesOrientation.Name = "m_comboBoxDefaultTilesOrientation";
			this.m_comboBoxDefaultTilesOrientation.Size = new System.Drawing.Size(210, 21);
			this.m_comboBoxDefaultTilesOrientation.TabIndex = 1;
			// 
			// m_groupBoxTiling
			// 
			this.m_groupBoxTiling.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.m_groupBoxTiling.BoldHeader = true;
			this.m_groupBoxTiling.BottomBorderImage = null;
			this.m_groupBoxTiling.BottomBorderType = SeparatedGroupBoxBorderTypes.Line;
			this.m_groupBoxTiling.Checked = false;
			this.m_groupBoxTiling.Controls.Add(this.m_labelSortStartingPointsBy);
			this.m_groupBoxTiling.Controls.Add(this.m_comboBoxStartingPointsSortingCriterion);
			this.m_groupBoxTiling.Controls.Add(this.m_checkBoxOptimizeTiling);
			this.m_groupBoxTiling.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_groupBoxTiling.DrawLeftLine = false;
			this.m_groupBoxTiling.Location = new System.Drawing.Point(0, 207);
			this.m_groupBoxTiling.Name = "m_groupBoxTiling";
			this.m_groupBoxTiling.Size = new System.Drawing.Size(565, 103);
			this.m_groupBoxTiling.TabIndex = 2;
			this.m_groupBoxTiling.TabStop = false;
			this.m_groupBoxTiling.Text = "Tiling Optimization";
			this.m_groupBoxTiling.TextLocationX = 16;
			this.m_groupBoxTiling.TextLocationY = 10;
			this.m_groupBoxTiling.TopBorderImage = null;
			this.m_groupBoxTiling.TopBorderType = SeparatedGroupBoxBorderTypes.None;
			this.m_groupBoxTiling.VisibleCheckbox = false;
			// 
			// m_labelSortStartingPointsBy
			// 
			this.m_labelSortStartingPointsBy.BackColor = System.Drawing.Color.Transparent;
			this.m_labelSortStartingPointsBy.Location = new System.Drawing.Point(169, 51);
			this.m_labelSortStartingPointsBy.Name = "m_labelSortStartingPointsBy";
			this.m_labelSortStartingPointsBy.Size = new System.Drawing.Size(352, 18);
			this.m_labelSortStartingPointsBy.TabIndex = 1;
			this.m_labelSortStartingPointsBy.Text = "Sort starting points by:";
			this.m_labelSortStartingPointsBy.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_comboBoxStartingPointsSortingCriterion
			// 
			this.m_comboBoxStartingPointsSortingCriterion.BackColor = System.Drawing.Color.FromArgb(215, 215, 215);
			this.m_comboBoxStartingPointsSortingCriterion.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.m_comboBoxStartingPointsSortingCriterion.DrawText = true;
			this.m_comboBoxStartingPointsSortingCriterion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_comboBoxStartingPointsSortingCriterion.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_comboBoxStartingPointsSortingCriterion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.m_comboBoxStartingPointsSortingCriterion.ItemImageShift = 0;
			this.m_comboBoxStartingPointsSortingCriterion.ItemTextShift = 0F;
			this.m_comboBoxStartingPointsSortingCriterion.Location = new System.Drawing.Point(172, 72);
			this.m_comboBoxStartingPointsSortingCriterion.Name = "m_comboBoxStartingPointsSortingCriterion";
			this.m_comboBoxStartingPointsSortingCriterion.Size = new System.Drawing.Size(212, 21);
			this.m_comboBoxStartingPointsSortingCriterion.TabIndex = 2;
			// 
			// m_checkBoxOptimizeTiling
			// 
			this.m_checkBoxOptimizeTiling.AutoSize = true;
			this.m_checkBoxOptimizeTiling.BackColor = System.Drawing.Color.Transparent;
			this.m_checkBoxOptimizeTiling.Location = new System.Drawing.Point(174, 24);
			this.m_checkBoxOptimizeTiling.Name = "m_checkBoxOptimizeTiling";
			this.m_checkBoxOptimizeTiling.Size = new System.Drawing.Size(159, 17);
			this.m_checkBoxOptimizeTiling.TabIndex = 0;
			this.m_checkBoxOptimizeTiling.Text = "Optimize tile grid before tiling";
			this.m_checkBoxOptimizeTiling.UseVisualStyleBackColor = false;
			// 
			// m_groupBoxTileFast
			// 
			this.m_groupBoxTileFast.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.m_groupBoxTileFast.BoldHeader = true;
			this.m_groupBoxTileFast.BottomBorderImage = null;
			this.m_groupBoxTileFast.BottomBorderType = SeparatedGroupBoxBorderTypes.Line;
			this.m_groupBoxTileFast.Checked = false;
			this.m_groupBoxTileFast.Controls.Add(this.m_checkBoxTileRoofDormers);
			this.m_groupBoxTileFast.Controls.Add(this.m_checkBoxTileCustomMuralsWithBoards);
			this.m_groupBoxTileFast.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_groupBoxTileFast.DrawLeftLine = false;
			this.m_groupBoxTileFast.Location = new System.Drawing.Point(0, 310);
			this.m_groupBoxTileFast.Name = "m_groupBoxTileFast";
			this.m_groupBoxTileFast.Size = new System.Drawing.Size(565, 78);
			this.m_groupBoxTileFast.TabIndex = 3;
			this.m_groupBoxTileFast.TabStop = false;
			this.m_groupBoxTileFast.Text = "Tile Fast";
			this.m_groupBoxTileFast.TextLocationX = 16;
			this.m_groupBoxTileFast.TextLocationY = 10;
			this.m_groupBoxTileFast.TopBorderImage = null;
			this.m_groupBoxTileFast.TopBorderType = SeparatedGroupBoxBorderTypes.None;
			this.m_groupBoxTileFast.VisibleCheckbox = false;
			// 
			// m_checkBoxTileRoofDormers
			// 
			this.m_checkBoxTileRoofDormers.AutoSize = true;
			this.m_checkBoxTileRoofDormers.BackColor = System.Drawing.Color.Transparent;
			this.m_checkBoxTileRoofDormers.Location = new System.Drawing.Point(174, 51);
			this.m_checkBoxTileRoofDormers.Name = "m_checkBoxTileRoofDormers";
			this.m_checkBoxTileRoofDormers.Size = new System.Drawing.Size(215, 17);
			this.m_checkBoxTileRoofDormers.TabIndex = 1;
			this.m_checkBoxTileRoofDormers.Text = "Apply tiling on Roof Bevels and Dormers";
			this.m_checkBoxTileRoofDormers.UseVisualStyleBackColor = false;
			// 
			// m_checkBoxTileCustomMuralsWithBoards
			// 
			this.m_checkBoxTileCustomMuralsWithBoards.AutoSize = true;
			this.m_checkBoxTileCustomMuralsWithBoards.BackColor = System.Drawing.Color.Transparent;
			this.m_checkBoxTileCustomMuralsWithBoards.Location = new System.Drawing.Point(174, 24);
			this.m_checkBoxTileCustomMuralsWithBoards.Name = "m_checkBoxTileCustomMuralsWithBoards";
			this.m_checkBoxTileCustomMuralsWithBoards.Size = new System.Drawing.Size(163, 17);
			this.m_checkBoxTileCustomMuralsWithBoards.TabIndex = 0;
			this.m_checkBoxTileCustomMuralsWithBoards.Text = "Apply tiling on Custom Murals";
			this.m_checkBoxTileCustomMuralsWithBoards.UseVisualStyleBackColor = false;
			// 
			// m_groupBoxWallboard
			// 
			this.m_groupBoxWallboard.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.m_groupBoxWallboard.BoldHeader = true;
			this.m_groupBoxWallboard.BottomBorderImage = null;
			this.m_groupBoxWallboard.BottomBorderType = SeparatedGroupBoxBorderTypes.Line;
			this.m_groupBoxWallboard.Checked = false;
			this.m_groupBoxWallboard.Controls.Add(this.m_labelWallboardHeight);
			this.m_groupBoxWallboard.Controls.Add(this.m_numericWallboardHeight);
			this.m_groupBoxWallboard.Controls.Add(this.m_labelWallboardWidth);
			this.m_groupBoxWallboard.Controls.Add(this.m_numericDefaultWallboardBottomOffset);
			this.m_groupBoxWallboard.Controls.Add(this.m_numericWallboardWidth);
			this.m_groupBoxWallboard.Controls.Add(this.m_labelDefaultWallboardBottomOffset);
			this.m_groupBoxWallboard.Controls.Add(this.m_checkBoxWallboardFixedSize);
			this.m_groupBoxWallboard.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_groupBoxWallboard.DrawLeftLine = false;
			this.m_groupBoxWallboard.Location = new System.Drawing.Point(0, 388);
			this.m_groupBoxWallboard.Name = "m_groupBoxWallboard";
			this.m_groupBoxWallboard.Size = new System.Drawing.Size(565, 129);
			this.m_groupBoxWallboard.TabIndex = 4;
			this.m_groupBoxWallboard.TabStop = false;
			this.m_groupBoxWallboard.Text = "Wall Board";
			this.m_groupBoxWallboard.TextLocationX = 16;
			this.m_groupBoxWallboard.TextLocationY = 10;
			this.m_groupBoxWallboard.TopBorderImage = null;
			this.m_groupBoxWallboard.TopBorderType = SeparatedGroupBoxBorderTypes.None;
			this.m_groupBoxWallboard.VisibleCheckbox = false;
			// 
			// m_labelWallboardHeight
			// 
			this.m_labelWallboardHeight.Location = new System.Drawing.Point(305, 51);
			this.m_labelWallboardHeight.Name = "m_labelWallboardHeight";
			this.m_labelWallboardHeight.Size = new System.Drawing.Size(100, 18);
			this.m_labelWallboardHeight.TabIndex = 3;
			this.m_labelWallboardHeight.Text = "Height:";
			this.m_labelWallboardHeight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_numericWallboardHeight
			// 
			this.m_numericWallboardHeight.BackColor = System.Drawing.Color.White;
			this.m_numericWallboardHeight.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_numericWallboardHeight.DecimalPlaces = 1;
			this.m_numericWallboardHeight.Empty = false;
			this.m_numericWallboardHeight.Increment = new decimal(new int[] { 10, 0, 0, 0 });
			this.m_numericWallboardHeight.IncrementImperial = new decimal(new int[] { 1, 0, 0, 0 });
			this.m_numericWallboardHeight.IsIncrementOnMouseWheel = true;
			this.m_numericWallboardHeight.ListIncrement = new decimal[] {
				new decimal(new int[] { 1, 0, 0, 65536 }),
				new decimal(new int[] { 5, 0, 0, 65536 }),
				new decimal(new int[] { 1, 0, 0, 0 }),
				new decimal(new int[] { 5, 0, 0, 0 }),
				new decimal(new int[] { 10, 0, 0, 0 }),
				new decimal(new int[] { 50, 0, 0, 0 }),
				new decimal(new int[] { 100, 0, 0, 0 })};
			this.m_numericWallboardHeight.ListIncrementForImperialSystem = new string[] {
				"1/16\"",
				"1/8\"",
				"1/4\"",
				"1/2\"",
				"1\"",
				"4\"",
				"12\"",
				"48\""};
			this.m_numericWallboardHeight.Location = new System.Drawing.Point(308, 69);
			this.m_numericWallboardHeight.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
			this.m_numericWallboardHeight.MeasurementSystem = MeasurementSystem.Metric;
			this.m_numericWallboardHeight.Minimum = new decimal(new int[] { 100, 0, 0, 0 });
			this.m_numericWallboardHeight.MinimumSize = new System.Drawing.Size(0, 20);
			this.m_numericWallboardHeight.Name = "m_numericWallboardHeight";
			this.m_numericWallboardHeight.QuickMode = false;
			this.m_numericWallboardHeight.ReadOnly = false;
			this.m_numericWallboardHeight.Size = new System.Drawing.Size(120, 20);
			this.m_numericWallboardHeight.SizeButtons = new System.Drawing.Size(20, 20);
			this.m_numericWallboardHeight.TabIndex = 4;
			this.m_numericWallboardHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.m_numericWallboardHeight.UnitID = UnitID.Millimeter;
			this.m_numericWallboardHeight.UseUnitsFromSettings = true;
			this.m_numericWallboardHeight.Value = new decimal(new int[] { 0, 0, 0, 0 });
			this.m_numericWallboardHeight.ValueHidden = false;
			this.m_numericWallboardHeight.VisibleButtons = true;
			this.m_numericWallboardHeight.VisibleIncrementButton = true;
			this.m_numericWallboardHeight.VisibleUnit = true;
			// 
			// m_labelWallboardWidth
			// 
			this.m_labelWallboardWidth.Location = new System.Drawing.Point(169, 51);
			this.m_labelWallboardWidth.Name = "m_labelWallboardWidth";
			this.m_labelWallboardWidth.Size = new System.Drawing.Size(100, 18);
			this.m_labelWallboardWidth.TabIndex = 1;
			this.m_labelWallboardWidth.Text = "Width:";
			this.m_labelWallboardWidth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_numericDefaultWallboardBottomOffset
			// 
			this.m_numericDefaultWallboardBottomOffset.BackColor = System.Drawing.Color.White;
			this.m_numericDefaultWallboardBottomOffset.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_numericDefaultWallboardBottomOffset.DecimalPlaces = 0;
			this.m_numericDefaultWallboardBottomOffset.Empty = false;
			this.m_numericDefaultWallboardBottomOffset.Increment = new decimal(new int[] { 1, 0, 0, 0 });
			this.m_numericDefaultWallboardBottomOffset.IncrementImperial = new decimal(new int[] { 1, 0, 0, 0 });
			this.m_numericDefaultWallboardBottomOffset.IsIncrementOnMouseWheel = true;
			this.m_numericDefaultWallboardBottomOffset.ListIncrement = new decimal[] {
				new decimal(new int[] { 1, 0, 0, 65536 }),
				new decimal(new int[] { 5, 0, 0, 65536 }),
				new decimal(new int[] { 1, 0, 0, 0 }),
				new decimal(new int[] { 5, 0, 0, 0 }),
				new decimal(new int[] { 10, 0, 0, 0 }),
				new decimal(new int[] { 50, 0, 0, 0 }),
				new decimal(new int[] { 100, 0, 0, 0 })};
			this.m_numericDefaultWallboardBottomOffset.ListIncrementForImperialSystem = new string[] {
				"1/16\"",
				"1/4\"",
				"3/8\"",
				"1/2\"",
				"1\"",
				"5\"",
				"25\"",
				"50\""};
			this.m_numericDefaultWallboardBottomOffset.Location = new System.Drawing.Point(308, 99);
			this.m_numericDefaultWallboardBottomOffset.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
			this.m_numericDefaultWallboardBottomOffset.MeasurementSystem = MeasurementSystem.Metric;
			this.m_numericDefaultWallboardBottomOffset.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.m_numericDefaultWallboardBottomOffset.MinimumSize = new System.Drawing.Size(0, 20);
			this.m_numericDefaultWallboardBottomOffset.Name = "m_numericDefaultWallboardBottomOffset";
			this.m_numericDefaultWallboardBottomOffset.QuickMode = false;
			this.m_numericDefaultWallboardBottomOffset.ReadOnly = false;
			this.m_numericDefaultWallboardBottomOffset.Size = new System.Drawing.Size(60, 20);
			this.m_numericDefaultWallboardBottomOffset.SizeButtons = new System.Drawing.Size(20, 20);
			this.m_numericDefaultWallboardBottomOffset.TabIndex = 6;
			this.m_numericDefaultWallboardBottomOffset.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.m_numericDefaultWallboardBottomOffset.UnitID = UnitID.Centimeter;
			this.m_numericDefaultWallboardBottomOffset.UseUnitsFromSettings = true;
			this.m_numericDefaultWallboardBottomOffset.Value = new decimal(new int[] { 0, 0, 0, 0 });
			this.m_numericDefaultWallboardBottomOffset.ValueHidden = false;
			this.m_numericDefaultWallboardBottomOffset.VisibleButtons = false;
			this.m_numericDefaultWallboardBottomOffset.VisibleIncrementButton = false;
			this.m_numericDefaultWallboardBottomOffset.VisibleUnit = true;
			// 
			// m_numericWallboardWidth
			// 
			this.m_numericWallboardWidth.BackColor = System.Drawing.Color.White;
			this.m_numericWallboardWidth.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_numericWallboardWidth.DecimalPlaces = 1;
			this.m_numericWallboardWidth.Empty = false;
			this.m_numericWallboardWidth.Increment = new decimal(new int[] { 10, 0, 0, 0 });
			this.m_numericWallboardWidth.IncrementImperial = new decimal(new int[] { 1, 0, 0, 0 });
			this.m_numericWallboardWidth.IsIncrementOnMouseWheel = true;
			this.m_numericWallboardWidth.ListIncrement = new decimal[] {
				new decimal(new int[] { 1, 0, 0, 65536 }),
				new decimal(new int[] { 5, 0, 0, 65536 }),
				new decimal(new int[] { 1, 0, 0, 0 }),
				new decimal(new int[] { 5, 0, 0, 0 }),
				new decimal(new int[] { 10, 0, 0, 0 }),
				new decimal(new int[] { 50, 0, 0, 0 }),
				new decimal(new int[] { 100, 0, 0, 0 })};
			this.m_numericWallboardWidth.ListIncrementForImperialSystem = new string[] {
				"1/16\"",
				"1/8\"",
				"1/4\"",
				"1/2\"",
				"1\"",
				"4\"",
				"12\"",
				"48\""};
			this.m_numericWallboardWidth.Location = new System.Drawing.Point(172, 69);
			this.m_numericWallboardWidth.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
			this.m_numericWallboardWidth.MeasurementSystem = MeasurementSystem.Metric;
			this.m_numericWallboardWidth.Minimum = new decimal(new int[] { 100, 0, 0, 0 });
			this.m_numericWallboardWidth.MinimumSize = new System.Drawing.Size(0, 20);
			this.m_numericWallboardWidth.Name = "m_numericWallboardWidth";
			this.m_numericWallboardWidth.QuickMode = false;
			this.m_numericWallboardWidth.ReadOnly = false;
			this.m_numericWallboardWidth.Size = new System.Drawing.Size(120, 20);
			this.m_numericWallboardWidth.SizeButtons = new System.Drawing.Size(20, 20);
			this.m_numericWallboardWidth.TabIndex = 2;
			this.m_numericWallboardWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.m_numericWallboardWidth.UnitID = UnitID.Millimeter;
			this.m_numericWallboardWidth.UseUnitsFromSettings = true;
			this.m_numericWallboardWidth.Value = new decimal(new int[] { 0, 0, 0, 0 });
			this.m_numericWallboardWidth.ValueHidden = false;
			this.m_numericWallboardWidth.VisibleButtons = true;
			this.m_numericWallboardWidth.VisibleIncrementButton = true;
			this.m_numericWallboardWidth.VisibleUnit = true;
			// 
			// m_labelDefaultWallboardBottomOffset
			// 
			this.m_labelDefaultWallboardBottomOffset.BackColor = System.Drawing.Color.Transparent;
			this.m_labelDefaultWallboardBottomOffset.Location = new System.Drawing.Point(46, 99);
			this.m_labelDefaultWallboardBottomOffset.Name = "m_labelDefaultWallboardBottomOffset";
			this.m_labelDefaultWallboardBottomOffset.Size = new System.Drawing.Size(246, 20);
			this.m_labelDefaultWallboardBottomOffset.TabIndex = 5;
			this.m_labelDefaultWallboardBottomOffset.Text = "Wall board bottom offset:";
			this.m_labelDefaultWallboardBottomOffset.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_checkBoxWallboardFixedSize
			// 
			this.m_checkBoxWallboardFixedSize.AutoSize = true;
			this.m_checkBoxWallboardFixedSize.BackColor = System.Drawing.Color.Transparent;
			this.m_checkBoxWallboardFixedSize.Location = new System.Drawing.Point(174, 24);
			this.m_checkBoxWallboardFixedSize.Name = "m_checkBoxWallboardFixedSize";
			this.m_checkBoxWallboardFixedSize.Size = new System.Drawing.Size(173, 17);
			this.m_checkBoxWallboardFixedSize.TabIndex = 0;
			this.m_checkBoxWallboardFixedSize.Text = "Default Wall Board's Fixed Size";
			this.m_checkBoxWallboardFixedSize.UseVisualStyleBackColor = false;
			this.m_checkBoxWallboardFixedSize.Click += new System.EventHandler(this.m_checkBoxWallboardFixedSize_Click);
			// 
			// m_groupBoxEdges
			// 
			this.m_groupBoxEdges.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.m_groupBoxEdges.BoldHeader = true;
			this.m_groupBoxEdges.BottomBorderImage = null;
			this.m_groupBoxEdges.BottomBorderType = SeparatedGroupBoxBorderTypes.Line;
			this.m_groupBoxEdges.Checked = false;
			this.m_groupBoxEdges.Controls.Add(this.m_labelProfileInfo);
			this.m_groupBoxEdges.Controls.Add(this.m_pictureBoxProfileThumbnail);
			this.m_groupBoxEdges.Controls.Add(this.m_comboBoxEdgeType);
			this.m_groupBoxEdges.Controls.Add(this.m_checkBoxAutocreateEdges);
			this.m_groupBoxEdges.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_groupBoxEdges.DrawLeftLine = false;
			this.m_groupBoxEdges.Location = new System.Drawing.Point(0, 517);
			this.m_groupBoxEdges.Name = "m_groupBoxEdges";
			this.m_groupBoxEdges.Size = new System.Drawing.Size(565, 142);
			this.m_groupBoxEdges.TabIndex = 5;
			this.m_groupBoxEdges.TabStop = false;
			this.m_groupBoxEdges.Text = "Edges";
			this.m_groupBoxEdges.TextLocationX = 16;
			this.m_groupBoxEdges.TextLocationY = 10;
			this.m_groupBoxEdges.TopBorderImage = null;
			this.m_groupBoxEdges.TopBorderType = SeparatedGroupBoxBorderTypes.None;
			this.m_groupBoxEdges.VisibleCheckbox = false;
			// 
			// m_labelProfileInfo
			// 
			this.m_labelProfileInfo.Location = new System.Drawing.Point(246, 85);
			this.m_labelProfileInfo.Name = "m_labelProfileInfo";
			this.m_labelProfileInfo.Size = new System.Drawing.Size(296, 36);
			this.m_labelProfileInfo.TabIndex = 2;
			this.m_labelProfileInfo.Text = "Info";
			this.m_labelProfileInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_pictureBoxProfileThumbnail
			// 
			this.m_pictureBoxProfileThumbnail.Cursor = System.Windows.Forms.Cursors.Hand;
			this.m_pictureBoxProfileThumbnail.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_pictureBoxProfileThumbnail.IsMouseEnter = false;
			this.m_pictureBoxProfileThumbnail.Location = new System.Drawing.Point(172, 67);
			this.m_pictureBoxProfileThumbnail.Name = "m_pictureBoxProfileThumbnail";
			this.m_pictureBoxProfileThumbnail.ShowDialogIndicator = false;
			this.m_pictureBoxProfileThumbnail.ShowSettingsIndicator = false;
			this.m_pictureBoxProfileThumbnail.Size = new System.Drawing.Size(72, 72);
			this.m_pictureBoxProfileThumbnail.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.m_pictureBoxProfileThumbnail.Style = AdvancedPictureBoxStyle.Frame;
			this.m_pictureBoxProfileThumbnail.TabIndex = 4;
			this.m_pictureBoxProfileThumbnail.TabStop = false;
			this.m_pictureBoxProfileThumbnail.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_pictureBoxProfileThumbnail_MouseDown);
			// 
			// m_comboBoxEdgeType
			// 
			this.m_comboBoxEdgeType.BackColor = System.Drawing.Color.FromArgb(215, 215, 215);
			this.m_comboBoxEdgeType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.m_comboBoxEdgeType.DrawText = true;
			this.m_comboBoxEdgeType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_comboBoxEdgeType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_comboBoxEdgeType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.m_comboBoxEdgeType.ItemImageShift = 0;
			this.m_comboBoxEdgeType.ItemTextShift = 0F;
			this.m_comboBoxEdgeType.Location = new System.Drawing.Point(172, 44);
			this.m_comboBoxEdgeType.Name = "m_comboBoxEdgeType";
			this.m_comboBoxEdgeType.Size = new System.Drawing.Size(196, 21);
			this.m_comboBoxEdgeType.TabIndex = 3;
			this.m_comboBoxEdgeType.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxEdgeType_SelectedIndexChanged);
			// 
			// m_checkBoxAutocreateEdges
			// 
			this.m_checkBoxAutocreateEdges.AutoSize = true;
			this.m_checkBoxAutocreateEdges.BackColor = System.Drawing.Color.Transparent;
			this.m_checkBoxAutocreateEdges.Location = new System.Drawing.Point(172, 24);
			this.m_checkBoxAutocreateEdges.Name = "m_checkBoxAutocreateEdges";
			this.m_checkBoxAutocreateEdges.Size = new System.Drawing.Size(111, 17);
			this.m_checkBoxAutocreateEdges.TabIndex = 1;
			this.m_checkBoxAutocreateEdges.Text = "Autocreate Edges";
			this.m_checkBoxAutocreateEdges.UseVisualStyleBackColor = false;
			// 
			// PreferencesTilingControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_groupBoxEdges);
			this.Controls.Add(this.m_groupBoxWallboard);
			this.Controls.Add(this.m_groupBoxTileFast);
			this.Controls.Add(this.m_groupBoxTiling);
			this.Controls.Add(this.m_groupBoxTilingGeneral);
			this.Name = "PreferencesTilingControl";
			this.Size = new System.Drawing.Size(565, 772);
			this.m_groupBoxTilingGeneral.ResumeLayout(false);
			this.m_groupBoxTilingGeneral.PerformLayout();
			this.m_groupBoxTiling.ResumeLayout(false);
			this.m_groupBoxTiling.PerformLayout();
			this.m_groupBoxTileFast.ResumeLayout(false);
			this.m_groupBoxTileFast.PerformLayout();
			this.m_groupBoxWallboard.ResumeLayout(false);
			this.m_groupBoxWallboard.PerformLayout();
			this.m_groupBoxEdges.ResumeLayout(false);
			this.m_groupBoxEdges.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxProfileThumbnail)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}

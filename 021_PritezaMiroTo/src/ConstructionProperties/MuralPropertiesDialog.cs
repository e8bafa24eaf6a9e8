/*
 * Edits the properties of one or more murals in a dialog. SetMural loads the selection and decides
 * whether the covering layer is shown, and OnLoad then calls FillData to set every control from
 * the murals. Bevel angles, connect, optimize-height, 3D-tile and resize-to-grid changes are
 * written to all selected murals as soon as the user makes them. The material and the two output
 * checkboxes are written only in FormResult or by the apply-to-all button. The
 * m_bSettingUIControls flag keeps the fill step from echoing its own values back into the murals.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials;
using Priteza.Framework;
using Priteza.Framework.Util;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using ApertureCommands;
using ModuleCommunications = Priteza.Framework.ModuleCommunications;

namespace Priteza.MiroTo.ConstructionProperties
{
    public class MuralPropertiesDialog : StandardDialog
    {
        
        /// <summary>
        /// The murals being edited. It is filled by SetMural and set to null by FormResult and
        /// OnClosing, so SetMural must run again before each load.
        /// </summary>
        private Datamodel.Architect.Murals.MuralCollection m_muralList;
        
        /// <summary>
        /// True only while FillData sets the controls, so the change handlers ignore events raised
        /// by that programmatic filling.
        /// </summary>
        private bool m_bSettingUIControls;
        
        private IContainer components = null;
        
        private BuildingMaterialPropertiesControl m_buildingMaterialControl;
        private SeparatedGroupBox m_groupBoxAdvancedProperties;
        private NumericUpDownEx m_numericTopBevelAngle;
        private Label m_label1;
        private NumericUpDownEx m_numericBottomBevelAngle;
        private Label m_label2;
        private AdvancedCheckBox m_checkBoxOptimizeHeight;
        private AdvancedCheckBox m_checkBoxDisable3DTiles;
        private AdvancedButton m_buttonOptimizeMuralToTiling;
        private AdvancedCheckBox m_checkBoxCanConnect;
        private PictureBox m_pictureBoxBevelAngles;
        private SeparatedGroupBox m_checkBoxMuralEngageToGridAndSkipInTilingPlans;
        private AdvancedCheckBox m_checkBoxShowDimensions;
        private AdvancedCheckBox m_checkBoxSkipInTilingPlans;
        private AdvancedButton m_buttonCopyAllOptionsToOtherMurals;

        /// <summary>
        /// The copy button is not added to the form's controls in InitializeComponent, so it is
        /// placed in the base dialog's bottom panel here.
        /// </summary>
        public MuralPropertiesDialog() 
        {
            
            InitializeComponent();
            
            BottomPanel.Controls.Add(m_buttonCopyAllOptionsToOtherMurals);
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            
            // FillData reads m_muralList, so SetMural must have been called before the dialog
            // loads.
            FillData();
            
            // VisibleCoveringLayer was set by SetMural. A line above the advanced group is drawn
            // only when the covering layer is hidden.
            m_groupBoxAdvancedProperties.TopBorderType = m_buildingMaterialControl.VisibleCoveringLayer ? SeparatedGroupBoxBorderTypes.None : SeparatedGroupBoxBorderTypes.Line;
            
            // Resizes the dialog to fit its docked content, which depends on whether the covering
            // layer is visible.
            Height = PreferredSize.Height;
        }

        
        /// <summary>
        /// The argument must be a List of Mural, or the cast throws. The murals are copied into a
        /// new collection, which replaces any earlier selection.
        /// </summary>
        public void SetMural(object murals)
        {
            m_muralList = new Datamodel.Architect.Murals.MuralCollection();

            
            m_muralList.AddRange(( List<Datamodel.Architect.Murals.Mural>)murals);

            
            m_buildingMaterialControl.VisibleCoveringLayer = HaveMuralsUsingMainMaterial();
        }

        
        private void FillData()
        {
            
            m_bSettingUIControls = true;

            
            m_buildingMaterialControl.SetMaterials(GetMuralMaterial(), null);

            
            FillMuralBevel();
            
            FillMuralOptions();

            
            m_pictureBoxBevelAngles.BackColor = Color.Transparent;
            
            m_bSettingUIControls = false;
        }
        
        protected override void InitSkinResources()
        {
            base.InitSkinResources();
            
            m_pictureBoxBevelAngles.Image = Get.SkinManager.GetImageById("RoomEditor\\Mural_Bevels.png");
            
            m_buttonOptimizeMuralToTiling.Icon = Get.SkinManager.GetIconById("Main\\FitMuralSize48.ico", 32);
            
            m_buttonCopyAllOptionsToOtherMurals.Icon = Get.SkinManager.GetIconById("Main\\apply_all_32.ico", 24);
        }

        
        /// <summary>
        /// Returns true when the list holds no mural of the six listed kinds, so an empty list
        /// gives true. A null list gives false.
        /// </summary>
        private bool HaveMuralsUsingMainMaterial()
        {
            if (m_muralList == null) return false;
            foreach (Datamodel.Architect.Murals.Mural mural in m_muralList)
            {
                if (mural is Datamodel.Architect.Murals.VerticalMural ||
                    mural is Datamodel.Priteza.Datamodel.Architect.Murals.CounterTopMural||
                    mural is Datamodel.Architect.Murals.RoofCornerMural ||
                    mural is Datamodel.Architect.Murals.GeometryMural ||
                    mural is Datamodel.Priteza.Datamodel.Architect.Murals.ConceptBoardMural ||
                    mural is Datamodel.Architect.Murals.ColumnMural)
                    return false;
            }
            return true;
        }
        
        /// <summary>
        /// With no murals, dimensions are shown and skipping is off. When murals disagree,
        /// show-dimensions falls back to checked and skip-in-tiling to unchecked. For example, skip
        /// flags of true, false give an unchecked skip box.
        /// </summary>
        private void FillMuralOptions()
        {
            if (m_muralList.Count == 0)
            {
                
                m_checkBoxShowDimensions.Checked = true;
                m_checkBoxSkipInTilingPlans.Checked = false;
                return;
            }

            var showDimensions = m_muralList[0].ShowDimensionsInOutput;
            var skipInTiling = m_muralList[0].SkipTilingPlans;
            if (m_muralList.Count > 1)
            {
                for (var i = 1; i < m_muralList.Count; i++)
                {
                    if(showDimensions != m_muralList[i].ShowDimensionsInOutput) 
                    {
                        showDimensions = true;
                        break;
                    }
                }
                for (var i = 1; i < m_muralList.Count; i++)
                {
                    if (skipInTiling != m_muralList[i].SkipTilingPlans)
                    {
                        skipInTiling = false;
                        break;
                    }
                }
            }
            
            m_checkBoxShowDimensions.Checked = showDimensions;
            m_checkBoxSkipInTilingPlans.Checked = skipInTiling;
        }
        
        /// <summary>
        /// Both bevel spinners are disabled if any selected mural is a countertop or roof-corner
        /// mural. The five fill steps still run either way.
        /// </summary>
        private void FillMuralBevel()
        {
            if (m_muralList.Any(m => m is Datamodel.Priteza.Datamodel.Architect.Murals.CounterTopMural ||
                                     m is Datamodel.Architect.Murals.RoofCornerMural))
            {
                SetUIForBevelFalse(false);
            }
            else
            {
                SetUIForBevelFalse(true);
            }

            FillTopBevelAngle();
            FillBottomBevelAngle();
            FillCanConnect();
            FillOptimizeHeight();
            FillDisable3DTiles();
        }
        
        /// <summary>
        /// With one mural, its angle is shown, and its inverted EnableBevel flag is passed as the
        /// second SetValue argument. With several, any NaN angle or disabled bevel gives NaN.
        /// Otherwise, mixed angles (say 10, 10, 20) hide the value, show 0 and disable the
        /// increment buttons, while equal angles show the common value.
        /// </summary>
        private void FillTopBevelAngle()
        {

            m_numericTopBevelAngle.ValueHidden = false;
            m_numericTopBevelAngle.EnableIncrementButtons();
            
            if (m_muralList.Count == 1)
            {
                m_numericTopBevelAngle.SetValue(m_muralList[0].TopBevelAngle, !m_muralList[0].EnableBevel);
            }
            else
            {

                if (m_muralList.Any(m => Util.IsNan(m.TopBevelAngle) || !m.EnableBevel))
                {
                    m_numericTopBevelAngle.SetValue(Double.NaN, true);
                }
                else
                {
                    var commonTopBevelAngle = m_muralList[0].TopBevelAngle;

                    if (m_muralList.Any(m => m.TopBevelAngle != commonTopBevelAngle))
                    {
                        m_numericTopBevelAngle.ValueHidden = true;
                        m_numericTopBevelAngle.SetValue(0);
                        m_numericTopBevelAngle.DisableIncrementButtons();
                    }
                    else
                    {
                        m_numericTopBevelAngle.SetValue(m_muralList[0].TopBevelAngle, !m_muralList[0].EnableBevel);
                    }
                }
            }
        }
        
        /// <summary>
        /// Same rules as FillTopBevelAngle, applied to the bottom angle.
        /// </summary>
        private void FillBottomBevelAngle()
        {

            m_numericBottomBevelAngle.ValueHidden = false;
            m_numericBottomBevelAngle.EnableIncrementButtons();
            
            if (m_muralList.Count == 1)
            {
                m_numericBottomBevelAngle.SetValue(m_muralList[0].BottomBevelAngle, !m_muralList[0].EnableBevel);
            }
            else
            {

                if (m_muralList.Any(m => Util.IsNan(m.BottomBevelAngle) || !m.EnableBevel))
                {
                    m_numericBottomBevelAngle.SetValue(Double.NaN, true);
                }
                else
                {
                    var commonBottomBevelAngle = m_muralList[0].BottomBevelAngle;

                    if (m_muralList.Any(m => m.BottomBevelAngle != commonBottomBevelAngle))
                    {
                        m_numericBottomBevelAngle.ValueHidden = true;
                        m_numericBottomBevelAngle.SetValue(0);
                        m_numericBottomBevelAngle.DisableIncrementButtons();
                    }
                    else
                    {
                        m_numericBottomBevelAngle.SetValue(m_muralList[0].BottomBevelAngle, !m_muralList[0].EnableBevel);
                    }
                }
            }
        }
        
        /// <summary>
        /// The first mural's result decides the checked state (optLoc) and the enabled state
        /// (optRange).
        /// </summary>
        private void FillOptimizeHeight()
        {
            bool optLoc, optRange;
            m_muralList[0].CanOptimizeHeight(out optLoc, out optRange);
                
                
                
            if (m_muralList.Count == 1)
            {


                m_checkBoxOptimizeHeight.Checked = optLoc; 
                m_checkBoxOptimizeHeight.Enabled = optRange;
                

            }
            else
            {

                // The loop also visits the first mural. The box is enabled only if every mural
                // reports the range flag, and it turns indeterminate if any mural's location flag
                // differs from the first one's.
                var optimizeHeight = true; 
                foreach (Datamodel.Architect.Murals.Mural mural in m_muralList)
                {
                    bool optLoc2, optRange2;
                    mural.CanOptimizeHeight(out optLoc2, out optRange2);

                    if (!optRange2)
                    {
                        optRange = false;
                    }

                    if (optLoc2 != optLoc)
                    {
                        optimizeHeight = false;
                    }
                }

                if (!optimizeHeight)
                {
                    m_checkBoxOptimizeHeight.CheckState = CheckState.Indeterminate; 
                }
                else
                {
                    m_checkBoxOptimizeHeight.Checked = optLoc; 
                }

                m_checkBoxOptimizeHeight.Enabled = optRange;

            }
        }

        
        /// <summary>
        /// One mural gives a plain checked state. For several murals, any disagreement with the
        /// first mural's value makes the box indeterminate.
        /// </summary>
        private void FillCanConnect()
        {

            if (m_muralList.Count == 1)
            {

                m_checkBoxCanConnect.Checked = m_muralList[0].CanConnect;
            }
            else
            {
                var commonCanConnect = m_muralList[0].CanConnect;

                if (m_muralList.Any(m => m.CanConnect != commonCanConnect))
                {
                    m_checkBoxCanConnect.CheckState = CheckState.Indeterminate;
                }
                else
                {

                    m_checkBoxCanConnect.Checked = commonCanConnect;
                }
            }
        }
        
        /// <summary>
        /// Uses the same single or shared or indeterminate rule as FillCanConnect, for the 3D-tile
        /// flag.
        /// </summary>
        private void FillDisable3DTiles()
        {
            if (m_muralList.Count == 1)
            {

                m_checkBoxDisable3DTiles.Checked = m_muralList[0].Disable3DTilesForMurals;
            }
            else
            {
                var disable = m_muralList[0].Disable3DTilesForMurals;

                if (m_muralList.Any(m => m.Disable3DTilesForMurals != disable))
                {
                    m_checkBoxDisable3DTiles.CheckState = CheckState.Indeterminate;
                }
                else
                {

                    m_checkBoxDisable3DTiles.Checked = disable;
                }
            }
        }
        
        /// <summary>
        /// A true flag enables both bevel spinners, and false disables them.
        /// </summary>
        private void SetUIForBevelFalse(bool flag)
        {
            m_numericBottomBevelAngle.Enabled = flag;
            m_numericTopBevelAngle.Enabled = flag;
        }
        
        /// <summary>
        /// The material is read from the control once and passed with each mural's own material to
        /// CopyParameters. The output flags are then set, and ChangeManager is told that the
        /// mural's UI aspect changed. Bevel and other advanced options are not written here,
        /// because their handlers already wrote them.
        /// </summary>
        protected override void FormResult()
        {
            base.FormResult();

            var buildingMaterial = m_buildingMaterialControl.GetBuildingMaterial();
            foreach (Datamodel.Architect.Murals.Mural mural in m_muralList)
            {
                
                buildingMaterial.CopyParameters(mural.BuildingMaterial, true);

                
                mural.ShowDimensionsInOutput = m_checkBoxShowDimensions.Checked;
                mural.SkipTilingPlans = m_checkBoxSkipInTilingPlans.Checked;
                
                ModuleCommunications.ChangeManager.Invalidate(mural, ModuleCommunications.ChangeAspect.UI);
            }

            // After this the dialog no longer holds the murals, so a later handler call would have
            // no list to act on.
            m_buildingMaterialControl.ClearControl();
            m_muralList = null;
        }
        
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            m_muralList = null;
        }

        
        /// <summary>
        /// A single mural's own material object is edited directly. Several murals are combined
        /// through ConstructionBuildingMaterialWrapper, and its Material is shown instead.
        /// </summary>
        private ConstructionBuildingMaterial GetMuralMaterial()
        {
            if (m_muralList.Count == 1)
            {

                return m_muralList[0].BuildingMaterial;
            }
            return new ConstructionBuildingMaterialWrapper(new List<Datamodel.Architect.Construction>(m_muralList)).Material;
        }

        
        /// <summary>
        /// A user edit unhides a value that mixed angles had hidden and turns the increment buttons
        /// back on. It then writes the angle to every selected mural at once.
        /// </summary>
        private void m_numericTopBevelAngle_ValueChanged(object sender, EventArgs e)
        {
            if (m_bSettingUIControls) return;

            m_numericTopBevelAngle.ValueHidden = false;

            m_numericTopBevelAngle.EnableIncrementButtons();

            var value = (double)m_numericTopBevelAngle.Value;
            m_muralList.SetTopBevelAngle(value);
        }

        
        private void m_numericBottomBevelAngle_ValueChanged(object sender, EventArgs e)
        {
            if (m_bSettingUIControls) return;

            m_numericBottomBevelAngle.ValueHidden = false;

            m_numericBottomBevelAngle.EnableIncrementButtons();

            var value = (double)m_numericBottomBevelAngle.Value;
            m_muralList.SetBottomBevelAngle(value);
        }

        
        /// <summary>
        /// A check box left indeterminate reads as unchecked here, so clicking it writes a definite
        /// value to all murals.
        /// </summary>
        private void m_checkBoxOptimizeHeight_CheckedChanged(object sender, EventArgs e)
        {
            if (m_bSettingUIControls) return;
            
            m_muralList.SetOptimizeHeightToTilesGrid(m_checkBoxOptimizeHeight.Checked);
        }

        
        private void m_checkBoxDisable3DTiles_CheckedChanged(object sender, EventArgs e)
        {
            if (m_bSettingUIControls) return;
            
            m_muralList.SetDisable3DTilesForMurals(m_checkBoxDisable3DTiles.Checked);
        }

        
        private void m_buttonOptimizeMuralToTiling_Click(object sender, EventArgs e)
        {
            if (m_bSettingUIControls) return;

            m_muralList.OptimizeMuralToTiling();
        }

                
        /// <summary>
        /// Unlike FormResult, this acts on every mural of the current room, then finishes the
        /// dialog as if OK were pressed.
        /// </summary>
        private void m_buttonCopyAllOptionsToOtherMurals_Click(object sender, EventArgs e)
        {
            if (m_bSettingUIControls) return;
            var murals = Get.Document.DraftElements.FindAll(draft => draft is Datamodel.DraftElements.Dimensions.Dimension d && d.Category == Datamodel.DraftElements.Dimensions.DimensionCategories.BuildingMaterialStandAloneMuralApplyHeightToAllDimension);


            
            // The material and the output options are copied here, and they go to every mural in
            // the current room, not just the selected ones.
            var buildingMaterial = m_buildingMaterialControl.GetBuildingMaterial();

            
            foreach (Datamodel.Architect.Murals.Mural mural in Get.CurRoom.Murals)
            {
                
                buildingMaterial.CopyParameters(mural.BuildingMaterial, true);
                
                mural.ShowDimensionsInOutput = m_checkBoxShowDimensions.Checked;
                mural.SkipTilingPlans = m_checkBoxSkipInTilingPlans.Checked;
                ModuleCommunications.ChangeManager.Invalidate(mural, ModuleCommunications.ChangeAspect.UI);
            }
            
            PerformOkButtonClick();
        }

        
        private void m_checkBoxCanConnect_CheckedChanged(object sender, EventArgs e)
        {
            if (m_bSettingUIControls) return;
            
            m_muralList.SetCanConnect(m_checkBoxCanConnect.Checked);
        }
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region Windows Form Designer generated code
        /// <summary>
        /// Docked-top children stack in reverse child order. The SetChildIndex calls therefore
        /// place the material control at the top, the output group below it and the advanced group
        /// last. Both bevel spinners accept -85 to 85 with one decimal place, and their step list
        /// starts at 0.1 and 0.5.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            m_groupBoxAdvancedProperties = new SeparatedGroupBox(components);
            m_pictureBoxBevelAngles = new PictureBox();
            m_checkBoxCanConnect = new AdvancedCheckBox();
            m_buttonOptimizeMuralToTiling = new AdvancedButton();
            m_checkBoxOptimizeHeight = new AdvancedCheckBox();
            m_checkBoxDisable3DTiles = new AdvancedCheckBox();
            m_numericBottomBevelAngle = new NumericUpDownEx();
            m_label2 = new Label();
            m_numericTopBevelAngle = new NumericUpDownEx();
            m_label1 = new Label();
            m_buildingMaterialControl = new BuildingMaterialPropertiesControl();
            m_checkBoxMuralEngageToGridAndSkipInTilingPlans = new SeparatedGroupBox(components);
            m_checkBoxShowDimensions = new AdvancedCheckBox();
            m_checkBoxSkipInTilingPlans = new AdvancedCheckBox();
            m_buttonCopyAllOptionsToOtherMurals = new AdvancedButton();
            m_groupBoxAdvancedProperties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(m_pictureBoxBevelAngles)).BeginInit();
            m_checkBoxMuralEngageToGridAndSkipInTilingPlans.SuspendLayout();
            SuspendLayout();
            
            m_groupBoxAdvancedProperties.BoldHeader = true;
            m_groupBoxAdvancedProperties.BottomBorderImage = null;
            m_groupBoxAdvancedProperties.BottomBorderType = SeparatedGroupBoxBorderTypes.None;
            m_groupBoxAdvancedProperties.Controls.Add(m_pictureBoxBevelAngles);
            m_groupBoxAdvancedProperties.Controls.Add(m_checkBoxCanConnect);
            m_groupBoxAdvancedProperties.Controls.Add(m_buttonOptimizeMuralToTiling);
            m_groupBoxAdvancedProperties.Controls.Add(m_checkBoxOptimizeHeight);
            m_groupBoxAdvancedProperties.Controls.Add(m_checkBoxDisable3DTiles);
            m_groupBoxAdvancedProperties.Controls.Add(m_numericBottomBevelAngle);
            m_groupBoxAdvancedProperties.Controls.Add(m_label2);
            m_groupBoxAdvancedProperties.Controls.Add(m_numericTopBevelAngle);
            m_groupBoxAdvancedProperties.Controls.Add(m_label1);
            m_groupBoxAdvancedProperties.Dock = DockStyle.Top;
            m_groupBoxAdvancedProperties.DrawLeftLine = false;
            m_groupBoxAdvancedProperties.Location = new System.Drawing.Point(0, 335);
            m_groupBoxAdvancedProperties.Name = "m_groupBoxAdvancedProperties";
            m_groupBoxAdvancedProperties.Size = new System.Drawing.Size(548, 248);
            m_groupBoxAdvancedProperties.TabIndex = 1;
            m_groupBoxAdvancedProperties.TabStop = false;
            m_groupBoxAdvancedProperties.Text = "Advanced Properties";
            m_groupBoxAdvancedProperties.TopBorderImage = null;
            m_groupBoxAdvancedProperties.TopBorderType = SeparatedGroupBoxBorderTypes.Line;
            
            m_pictureBoxBevelAngles.BackColor = Color.Transparent;
            m_pictureBoxBevelAngles.Location = new System.Drawing.Point(343, 34);
            m_pictureBoxBevelAngles.Name = "m_pictureBoxBevelAngles";
            m_pictureBoxBevelAngles.Size = new System.Drawing.Size(96, 96);
            m_pictureBoxBevelAngles.SizeMode = PictureBoxSizeMode.StretchImage;
            m_pictureBoxBevelAngles.TabIndex = 252;
            m_pictureBoxBevelAngles.TabStop = false;
            
            m_checkBoxCanConnect.Location = new System.Drawing.Point(248, 152);
            m_checkBoxCanConnect.Name = "m_checkBoxCanConnect";
            m_checkBoxCanConnect.Size = new System.Drawing.Size(286, 34);
            m_checkBoxCanConnect.TabIndex = 5;
            m_checkBoxCanConnect.Text = "Can connect its surfaces to other constructions";
            m_checkBoxCanConnect.UseVisualStyleBackColor = true;
            m_checkBoxCanConnect.CheckedChanged += new EventHandler(m_checkBoxCanConnect_CheckedChanged);
            
            m_buttonOptimizeMuralToTiling.AdvancedMode = false;
            m_buttonOptimizeMuralToTiling.AutoCheck = false;
            m_buttonOptimizeMuralToTiling.BackColor = Color.Transparent;
            m_buttonOptimizeMuralToTiling.BackColorGradient = Color.White;
            m_buttonOptimizeMuralToTiling.BorderStyleLeft = BorderStyles.None;
            m_buttonOptimizeMuralToTiling.BorderStyleRight = BorderStyles.None;
            m_buttonOptimizeMuralToTiling.BottomColorGradient = Color.Empty;
            m_buttonOptimizeMuralToTiling.Checked = false;
            m_buttonOptimizeMuralToTiling.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonOptimizeMuralToTiling.Description = "";
            m_buttonOptimizeMuralToTiling.DisabledIcon = null;
            m_buttonOptimizeMuralToTiling.ForeColorGradient = Color.FromArgb(233, 229, 224);
            m_buttonOptimizeMuralToTiling.Icon = null;
            m_buttonOptimizeMuralToTiling.IconMouseDown = null;
            m_buttonOptimizeMuralToTiling.IconMouseOver = null;
            m_buttonOptimizeMuralToTiling.Location = new System.Drawing.Point(106, 138);
            m_buttonOptimizeMuralToTiling.Name = "m_buttonOptimizeMuralToTiling";
            m_buttonOptimizeMuralToTiling.Orientation = Orientation.Horizontal;
            m_buttonOptimizeMuralToTiling.ShowDialogIndicator = false;
            m_buttonOptimizeMuralToTiling.ShowSettingsIndicator = false;
            m_buttonOptimizeMuralToTiling.Size = new System.Drawing.Size(96, 96);
            m_buttonOptimizeMuralToTiling.Style = ButtonStyles.Skin;
            m_buttonOptimizeMuralToTiling.TabIndex = 4;
            m_buttonOptimizeMuralToTiling.Text = "Resize mural to match tiling grid";
            m_buttonOptimizeMuralToTiling.TextAlign = ContentAlignment.BottomCenter;
            m_buttonOptimizeMuralToTiling.TextAntiAlias = false;
            m_buttonOptimizeMuralToTiling.TextOffset = 0;
            m_buttonOptimizeMuralToTiling.UseVisualStyleBackColor = false;
            m_buttonOptimizeMuralToTiling.Click += new EventHandler(m_buttonOptimizeMuralToTiling_Click);
            
            m_checkBoxOptimizeHeight.Location = new System.Drawing.Point(248, 192);
            m_checkBoxOptimizeHeight.Name = "m_checkBoxOptimizeHeight";
            m_checkBoxOptimizeHeight.Size = new System.Drawing.Size(286, 32);
            m_checkBoxOptimizeHeight.TabIndex = 6;
            m_checkBoxOptimizeHeight.Text = "Optimize mural height to tiles grid";
            m_checkBoxOptimizeHeight.CheckedChanged += new EventHandler(m_checkBoxOptimizeHeight_CheckedChanged);
            
            m_checkBoxDisable3DTiles.Location = new System.Drawing.Point(248, 230);
            m_checkBoxDisable3DTiles.Name = "m_checkBoxDisable3DTiles";
            m_checkBoxDisable3DTiles.Size = new System.Drawing.Size(286, 32);
            m_checkBoxDisable3DTiles.TabIndex = 6;
            m_checkBoxDisable3DTiles.Text = "Disable 3D tile";
            m_checkBoxDisable3DTiles.CheckedChanged += new EventHandler(m_checkBoxDisable3DTiles_CheckedChanged);
            
            m_numericBottomBevelAngle.BackColor = Color.White;
            m_numericBottomBevelAngle.BorderStyle = BorderStyle.Fixed3D;
            m_numericBottomBevelAngle.DecimalPlaces = 1;
            m_numericBottomBevelAngle.Empty = false;
            m_numericBottomBevelAngle.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            m_numericBottomBevelAngle.IncrementImperial = new decimal(new int[] { 1, 0, 0, 0 });
            m_numericBottomBevelAngle.ListIncrement = new decimal[] { new decimal(new int[] { 1, 0, 0, 65536 }), new decimal(new int[] { 5, 0, 0, 65536 }), new decimal(new int[] { 1, 0, 0, 0 }), new decimal(new int[] { 5, 0, 0, 0 }), new decimal(new int[] { 10, 0, 0, 0 }), new decimal(new int[] { 50, 0, 0, 0 }), new decimal(new int[] { 100, 0, 0, 0 }) };
            m_numericBottomBevelAngle.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/4\"", "3/8\"", "1/2\"", "1\"", "5\"", "25\"", "50\"" };
            m_numericBottomBevelAngle.Location = new System.Drawing.Point(208, 88);
            m_numericBottomBevelAngle.Maximum = new decimal(new int[] { 85, 0, 0, 0 });
            m_numericBottomBevelAngle.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Imperial;
            m_numericBottomBevelAngle.Minimum = new decimal(new int[] { 85, 0, 0, System.Int32.MinValue });
            m_numericBottomBevelAngle.MinimumSize = new System.Drawing.Size(0, 20);
            m_numericBottomBevelAngle.Name = "m_numericBottomBevelAngle";
            m_numericBottomBevelAngle.QuickMode = false;
            m_numericBottomBevelAngle.ReadOnly = false;
            m_numericBottomBevelAngle.Size = new System.Drawing.Size(120, 20);
            m_numericBottomBevelAngle.SizeButtons = new System.Drawing.Size(20, 18);
            m_numericBottomBevelAngle.TabIndex = 3;
            m_numericBottomBevelAngle.TextAlign = HorizontalAlignment.Left;
            m_numericBottomBevelAngle.UnitID = Priteza.Framework.Unit.UnitID.Angle;
            m_numericBottomBevelAngle.UseUnitsFromSettings = false;
            m_numericBottomBevelAngle.Value = new decimal(new int[] { 1, 0, 0, 0 });
            m_numericBottomBevelAngle.VisibleButtons = true;
            m_numericBottomBevelAngle.VisibleIncrementButton = true;
            m_numericBottomBevelAngle.VisibleUnit = false;
            m_numericBottomBevelAngle.ValueChanged += new EventHandler(m_numericBottomBevelAngle_ValueChanged);
            
            m_label2.BackColor = Color.Transparent;
            m_label2.Location = new System.Drawing.Point(29, 84);
            m_label2.Name = "m_label2";
            m_label2.Size = new System.Drawing.Size(173, 26);
            m_label2.TabIndex = 2;
            m_label2.Text = "Bottom bevel angle (B)";
            m_label2.TextAlign = ContentAlignment.MiddleRight;
            
            m_numericTopBevelAngle.BackColor = Color.White;
            m_numericTopBevelAngle.BorderStyle = BorderStyle.Fixed3D;
            m_numericTopBevelAngle.DecimalPlaces = 1;
            m_numericTopBevelAngle.Empty = false;
            m_numericTopBevelAngle.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            m_numericTopBevelAngle.IncrementImperial = new decimal(new int[] { 1, 0, 0, 0 });
            m_numericTopBevelAngle.ListIncrement = new decimal[] { new decimal(new int[] { 1, 0, 0, 65536 }), new decimal(new int[] { 5, 0, 0, 65536 }), new decimal(new int[] { 1, 0, 0, 0 }), new decimal(new int[] { 5, 0, 0, 0 }), new decimal(new int[] { 10, 0, 0, 0 }), new decimal(new int[] { 50, 0, 0, 0 }), new decimal(new int[] { 100, 0, 0, 0 }) };
            m_numericTopBevelAngle.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/4\"", "3/8\"", "1/2\"", "1\"", "5\"", "25\"", "50\"" };
            m_numericTopBevelAngle.Location = new System.Drawing.Point(208, 55);
            m_numericTopBevelAngle.Maximum = new decimal(new int[] { 85, 0, 0, 0 });
            m_numericTopBevelAngle.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Imperial;
            m_numericTopBevelAngle.Minimum = new decimal(new int[] { 85, 0, 0, System.Int32.MinValue });
            m_numericTopBevelAngle.MinimumSize = new System.Drawing.Size(0, 20);
            m_numericTopBevelAngle.Name = "m_numericTopBevelAngle";
            m_numericTopBevelAngle.QuickMode = false;
            m_numericTopBevelAngle.ReadOnly = false;
            m_numericTopBevelAngle.Size = new System.Drawing.Size(120, 20);
            m_numericTopBevelAngle.SizeButtons = new System.Drawing.Size(20, 18);
            m_numericTopBevelAngle.TabIndex = 1;
            m_numericTopBevelAngle.TextAlign = HorizontalAlignment.Left;
            m_numericTopBevelAngle.UnitID = Priteza.Framework.Unit.UnitID.Angle;
            m_numericTopBevelAngle.UseUnitsFromSettings = false;
            m_numericTopBevelAngle.Value = new decimal(new int[] { 0, 0, 0, 0 });
            m_numericTopBevelAngle.VisibleButtons = true;
            m_numericTopBevelAngle.VisibleIncrementButton = true;
            m_numericTopBevelAngle.VisibleUnit = false;
            m_numericTopBevelAngle.ValueChanged += new EventHandler(m_numericTopBevelAngle_ValueChanged);
            
            m_label1.BackColor = Color.Transparent;
            m_label1.Location = new System.Drawing.Point(32, 51);
            m_label1.Name = "m_label1";
            m_label1.Size = new System.Drawing.Size(170, 24);
            m_label1.TabIndex = 0;
            m_label1.Text = "Top bevel angle (A)";
            m_label1.TextAlign = ContentAlignment.MiddleRight;
            
            m_buildingMaterialControl.AutoSize = true;
            m_buildingMaterialControl.CenterControls = false;
            m_buildingMaterialControl.Dock = DockStyle.Top;
            m_buildingMaterialControl.Location = new System.Drawing.Point(0, 0);
            m_buildingMaterialControl.Name = "m_buildingMaterialControl";
            m_buildingMaterialControl.ShowSurfaceMaterial = false;
            m_buildingMaterialControl.Size = new System.Drawing.Size(548, 271);
            m_buildingMaterialControl.TabIndex = 0;
            
            m_checkBoxMuralEngageToGridAndSkipInTilingPlans.BackColor = Color.FromArgb(250, 250, 250);
            m_checkBoxMuralEngageToGridAndSkipInTilingPlans.BoldHeader = true;
            m_checkBoxMuralEngageToGridAndSkipInTilingPlans.BottomBorderImage = null;
            m_checkBoxMuralEngageToGridAndSkipInTilingPlans.BottomBorderType = SeparatedGroupBoxBorderTypes.Image;
            m_checkBoxMuralEngageToGridAndSkipInTilingPlans.Checked = false;
            m_checkBoxMuralEngageToGridAndSkipInTilingPlans.Controls.Add(m_checkBoxSkipInTilingPlans);
            m_checkBoxMuralEngageToGridAndSkipInTilingPlans.Controls.Add(m_checkBoxShowDimensions);
            m_checkBoxMuralEngageToGridAndSkipInTilingPlans.Dock = DockStyle.Top;
            m_checkBoxMuralEngageToGridAndSkipInTilingPlans.DrawLeftLine = true;
            m_checkBoxMuralEngageToGridAndSkipInTilingPlans.Location = new System.Drawing.Point(0, 0);
            m_checkBoxMuralEngageToGridAndSkipInTilingPlans.Name = "m_groupBoxOutputSettings";
            m_checkBoxMuralEngageToGridAndSkipInTilingPlans.Size = new System.Drawing.Size(548, 64);
            m_checkBoxMuralEngageToGridAndSkipInTilingPlans.TabIndex = 6;
            m_checkBoxMuralEngageToGridAndSkipInTilingPlans.TabStop = false;
            m_checkBoxMuralEngageToGridAndSkipInTilingPlans.TextLocationX = 16;
            m_checkBoxMuralEngageToGridAndSkipInTilingPlans.TextLocationY = 10;
            m_checkBoxMuralEngageToGridAndSkipInTilingPlans.TopBorderImage = null;
            m_checkBoxMuralEngageToGridAndSkipInTilingPlans.TopBorderType = SeparatedGroupBoxBorderTypes.Image;
            m_checkBoxMuralEngageToGridAndSkipInTilingPlans.VisibleCheckbox = false;
            
            m_checkBoxShowDimensions.Location = new System.Drawing.Point(84, 10);
            m_checkBoxShowDimensions.Name = "m_checkBoxShowDimensions";
            m_checkBoxShowDimensions.Size = new System.Drawing.Size(412, 18);
            m_checkBoxShowDimensions.TabIndex = 6;
            m_checkBoxShowDimensions.Text = "Show dimensions in output";
            m_checkBoxShowDimensions.UseVisualStyleBackColor = true;
            
            m_checkBoxSkipInTilingPlans.Location = new System.Drawing.Point(84, 36);
            m_checkBoxSkipInTilingPlans.Name = "m_checkBoxSkipInTilingPlans";
            m_checkBoxSkipInTilingPlans.Size = new System.Drawing.Size(412, 18);
            m_checkBoxSkipInTilingPlans.TabIndex = 7;
            m_checkBoxSkipInTilingPlans.Text = "Skip in tiling plans";
            m_checkBoxSkipInTilingPlans.UseVisualStyleBackColor = true;
            
            m_buttonCopyAllOptionsToOtherMurals.AdvancedMode = false;
            m_buttonCopyAllOptionsToOtherMurals.AutoCheck = false;
            m_buttonCopyAllOptionsToOtherMurals.BackColor = Color.Transparent;
            m_buttonCopyAllOptionsToOtherMurals.Checked = false;
            m_buttonCopyAllOptionsToOtherMurals.Dock = DockStyle.Left;
            m_buttonCopyAllOptionsToOtherMurals.Description = "";
            m_buttonCopyAllOptionsToOtherMurals.DisabledIcon = null;
            m_buttonCopyAllOptionsToOtherMurals.Icon = null;
            m_buttonCopyAllOptionsToOtherMurals.IconMouseDown = null;
            m_buttonCopyAllOptionsToOtherMurals.IconMouseOver = null;
            m_buttonCopyAllOptionsToOtherMurals.Location = new System.Drawing.Point(0, 0);
            m_buttonCopyAllOptionsToOtherMurals.Name = "m_buttonOptimizeMuralToTiling";
            m_buttonCopyAllOptionsToOtherMurals.Orientation = Orientation.Horizontal;
            m_buttonCopyAllOptionsToOtherMurals.ShowDialogIndicator = false;
            m_buttonCopyAllOptionsToOtherMurals.ShowSettingsIndicator = false;
            m_buttonCopyAllOptionsToOtherMurals.Size = new System.Drawing.Size(96, 96);
            m_buttonCopyAllOptionsToOtherMurals.Style = ButtonStyles.Blueprint;
            m_buttonCopyAllOptionsToOtherMurals.TabIndex = 0;
            m_buttonCopyAllOptionsToOtherMurals.Text = "Apply drawing options to all";
            m_buttonCopyAllOptionsToOtherMurals.TextAlign = ContentAlignment.BottomCenter;
            m_buttonCopyAllOptionsToOtherMurals.TextAntiAlias = false;
            m_buttonCopyAllOptionsToOtherMurals.TextOffset = 0;
            m_buttonCopyAllOptionsToOtherMurals.UseVisualStyleBackColor = false;
            m_buttonCopyAllOptionsToOtherMurals.Click += new EventHandler(m_buttonCopyAllOptionsToOtherMurals_Click);
            
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(548, 668);
            Controls.Add(m_groupBoxAdvancedProperties);
            Controls.Add(m_checkBoxMuralEngageToGridAndSkipInTilingPlans);
            Controls.Add(m_buildingMaterialControl);
            Name = "MuralPropertiesDialog";
            Text = "Properties";
            Controls.SetChildIndex(m_buildingMaterialControl, 0);
            Controls.SetChildIndex(m_checkBoxMuralEngageToGridAndSkipInTilingPlans, 0);
            Controls.SetChildIndex(m_groupBoxAdvancedProperties, 0);
            m_groupBoxAdvancedProperties.ResumeLayout(false);
            m_groupBoxAdvancedProperties.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(m_pictureBoxBevelAngles)).EndInit();
            m_checkBoxMuralEngageToGridAndSkipInTilingPlans.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();

        }
        #endregion
    }
}

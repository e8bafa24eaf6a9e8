/*
 * Windows Forms tab page for placing and editing roof dormers in model work mode. Six shape
 * buttons store a dormer type in CreateRoofDormerTool.SharedDormerTypes and then switch the UI to
 * the roof dormer tool. The numeric inputs write edits through ApertureEditor2; in local editing
 * mode, width and distance X go through ModelUpdater for the local selection instead. Changes of
 * the current wall or current dormer are wired to the base updator, and OnUpdateControls reloads
 * the inputs or clears them. It also enables the creation buttons only where a roof bevel exists.
 * An advanced properties button shows or hides a toolbar that DoubleLevelToolBarFactory supplies
 * for the dormer's constructor, and m_advancedToolBar tracks which toolbar is shown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ApertureTools;
using Toolbars;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Document;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Skin.Controls;
using static Priteza.Framework.Unit;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;

namespace App.Apertures
{
    public partial class RoofDormerTabPage : PritezaTabPage
    {
        /// <summary>
        /// Only its right click is wired, to open a type selection popup; its icon follows
        /// CreateRoofDormerTool.SharedDormerTypes.
        /// </summary>
        private ToolButton m_buttonRoofDormer;
        /// <summary>
        /// Labelled "Catslide"; its click starts the tool with RoofDormerTypes.Rectangular.
        /// </summary>
        private ToolButton m_buttonRoofDormerRectangular;
        private ToolButton m_buttonRoofDormerTriangular;
        private ToolButton m_buttonRoofDormerHipped;
        /// <summary>
        /// Labelled "Gable"; its click starts the tool with RoofDormerTypes.Span.
        /// </summary>
        private ToolButton m_buttonRoofDormerSpan;
        /// <summary>
        /// Labelled "Eyebrow"; its click starts the tool with RoofDormerTypes.Gable.
        /// </summary>
        private ToolButton m_buttonRoofDormerGable;
        private ToolButton m_buttonRoofDormerTopRounded;
        private SeparatedGroupBox m_groupBoxRoofDormer;
        public Label NameLabel;
        private NumericUpDownEx m_numericRoofDormerAngle;
        private Label m_labelRoofDormerWallAngle;
        public NumericUpDownEx HeightInput;
        public Label HeightLabel;
        private NumericUpDownEx m_numericRoofDormerWallThickness;
        private Label m_labelRoofDormerWallThickness;
        private NumericUpDownEx m_numericRoofDormerWidth;
        private Label m_labelRoofDormerWidth;
        private NumericUpDownEx m_numericRoofDormerDistanceX;
        private Label m_labelRoofDormerDistanceX;
        private NumericUpDownEx m_numericRoofDormerMountingHeight;
        private Label m_labelRoofDormerMountingHeight;
        private AdvancedButton m_buttonDeleteRoofDormer;
        private AdvancedButton m_buttonAdvancedDormerProperty;
        private ToolButton m_buttonRoofDelimiter;
        private TextPrevNextControl m_textPrevNextName;
        private ButtonsPanel m_listButtonsPanel;
        private ButtonsPanel m_toolButtonsPanel;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Toolbar currently shown for the advanced properties, or null; read and written through
        /// CurrentToolBar.
        /// </summary>
        private AdvancedToolBar m_advancedToolBar;

        public RoofDormerTabPage()
        {
            this.InitializeComponent();
            // A change of either the current wall or the current roof dormer requests a panel
            // update, so inputs and button states follow the selection.
            Updator.CurWall.Change += new SelChangeHandler(base.Updator.InvokeUpdate);
            Updator.CurRoofDormer.Change += new SelChangeHandler(base.Updator.InvokeUpdate);
            // Lets the main dormer button icon catch up when the roof dormer tool is activated
            // with a new shared type.
            Get.UIManager.CurrentToolChangedEvent += new CurrentToolChangedHandler(this.OnCurrentToolChanged);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires every event handler below. Width is limited to 200–10000,
        /// height to 300–10000, wall thickness to 10–2000, and distance X and mounting height to
        /// 0–10000. The angle decimal's fourth int has its sign bit set, so its range is −50 to 50.
        /// Length step lists decode as 0.1, 0.5, 1, 5, 10, 50, 100 through the decimal scale byte.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = (System.ComponentModel.IContainer)new System.ComponentModel.Container();
            this.m_buttonRoofDormer = new ToolButton();
            this.m_buttonRoofDormerRectangular = new ToolButton();
            this.m_buttonRoofDormerTriangular = new ToolButton();
            this.m_buttonRoofDormerHipped = new ToolButton();
            this.m_buttonRoofDormerSpan = new ToolButton();
            this.m_buttonRoofDormerGable = new ToolButton();
            this.m_buttonRoofDormerTopRounded = new ToolButton();
            this.m_groupBoxRoofDormer = new SeparatedGroupBox(this.components);
            this.m_textPrevNextName = new TextPrevNextControl();
            this.m_numericRoofDormerMountingHeight = new NumericUpDownEx();
            this.m_labelRoofDormerMountingHeight = new Label();
            this.m_numericRoofDormerDistanceX = new NumericUpDownEx();
            this.m_labelRoofDormerDistanceX = new Label();
            this.m_numericRoofDormerWidth = new NumericUpDownEx();
            this.m_labelRoofDormerWidth = new Label();
            this.NameLabel = new Label();
            this.m_numericRoofDormerAngle = new NumericUpDownEx();
            this.m_labelRoofDormerWallAngle = new Label();
            this.HeightInput = new NumericUpDownEx();
            this.HeightLabel = new Label();
            this.m_numericRoofDormerWallThickness = new NumericUpDownEx();
            this.m_labelRoofDormerWallThickness = new Label();
            this.m_buttonDeleteRoofDormer = new AdvancedButton();
            this.m_buttonAdvancedDormerProperty = new AdvancedButton();
            this.m_buttonRoofDelimiter = new ToolButton();
            this.m_listButtonsPanel = new ButtonsPanel();
            this.m_toolButtonsPanel = new ButtonsPanel();
            ((Control)this.m_listButtonsPanel).SuspendLayout();
            ((Control)this.m_groupBoxRoofDormer).SuspendLayout();
            ((Control)this.m_toolButtonsPanel).SuspendLayout();
            ((Control)this).SuspendLayout();
            this.m_buttonRoofDormer.AdvancedMode = false;
            this.m_buttonRoofDormer.AutoCheck = false;
            ((Control)this.m_buttonRoofDormer).BackColor = Color.Transparent;
            ((AdvancedButton)this.m_buttonRoofDormer).BackColorGradient = Color.White;
            ((AdvancedButton)this.m_buttonRoofDormer).BorderStyleLeft = BorderStyles.None;
            ((AdvancedButton)this.m_buttonRoofDormer).BorderStyleRight = BorderStyles.None;
            this.m_buttonRoofDormer.BottomColorGradient = Color.Empty;
            this.m_buttonRoofDormer.Checked = false;
            ((AdvancedButton)this.m_buttonRoofDormer).DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonRoofDormer.Description = "Create roof dormer on the roof bevel";
            this.m_buttonRoofDormer.DisabledIcon = (Icon)null;
            ((Control)this.m_buttonRoofDormer).Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)204);
            ((AdvancedButton)this.m_buttonRoofDormer).ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonRoofDormer.Icon = (Icon)null;
            ((AdvancedButton)this.m_buttonRoofDormer).IconMouseDown = (Icon)null;
            this.m_buttonRoofDormer.IconMouseOver = (Icon)null;
            ((Control)this.m_buttonRoofDormer).Location = new Point(54, 0);
            ((Control)this.m_buttonRoofDormer).Name = "m_buttonRoofDormer";
            ((AdvancedButton)this.m_buttonRoofDormer).Orientation = Orientation.Horizontal;
            ((AdvancedButton)this.m_buttonRoofDormer).ShowDialogIndicator = false;
            ((AdvancedButton)this.m_buttonRoofDormer).ShowSettingsIndicator = false;
            ((Control)this.m_buttonRoofDormer).Size = new Size(88, 88);
            ((AdvancedButton)this.m_buttonRoofDormer).Style = ButtonStyles.Default;
            ((Control)this.m_buttonRoofDormer).TabIndex = 0;
            ((Control)this.m_buttonRoofDormer).Text = "Dormer";
            ((ButtonBase)this.m_buttonRoofDormer).TextAlign = ContentAlignment.BottomCenter;
            ((AdvancedButton)this.m_buttonRoofDormer).TextOffset = 0;
            ((AdvancedButton)this.m_buttonRoofDormer).AutoScaleIcon = true;
            this.m_buttonRoofDormer.ToolType = ToolTypes.RoofDormer;
            ((ButtonBase)this.m_buttonRoofDormer).UseVisualStyleBackColor = false;
            ((AdvancedButton)this.m_buttonRoofDormer).RightClick += new EventHandler(this.OnRoofDormerButtonRightClick);
            this.m_buttonRoofDormerRectangular.AdvancedMode = false;
            this.m_buttonRoofDormerRectangular.AutoCheck = false;
            ((Control)this.m_buttonRoofDormerRectangular).BackColor = Color.Transparent;
            ((AdvancedButton)this.m_buttonRoofDormerRectangular).BackColorGradient = Color.White;
            ((AdvancedButton)this.m_buttonRoofDormerRectangular).BorderStyleLeft = BorderStyles.None;
            ((AdvancedButton)this.m_buttonRoofDormerRectangular).BorderStyleRight = BorderStyles.None;
            this.m_buttonRoofDormerRectangular.BottomColorGradient = Color.Empty;
            this.m_buttonRoofDormerRectangular.Checked = false;
            ((AdvancedButton)this.m_buttonRoofDormerRectangular).DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonRoofDormerRectangular.Description = "Create catslide dormer on the roof bevel";
            this.m_buttonRoofDormerRectangular.DisabledIcon = (Icon)null;
            ((Control)this.m_buttonRoofDormerRectangular).Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)204);
            ((AdvancedButton)this.m_buttonRoofDormerRectangular).ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonRoofDormerRectangular.Icon = (Icon)null;
            ((AdvancedButton)this.m_buttonRoofDormerRectangular).IconMouseDown = (Icon)null;
            this.m_buttonRoofDormerRectangular.IconMouseOver = (Icon)null;
            ((Control)this.m_buttonRoofDormerRectangular).Location = new Point(16, 0);
            ((Control)this.m_buttonRoofDormerRectangular).Name = "m_buttonRoofDormerRectangular";
            ((AdvancedButton)this.m_buttonRoofDormerRectangular).Orientation = Orientation.Horizontal;
            ((AdvancedButton)this.m_buttonRoofDormerRectangular).ShowDialogIndicator = false;
            ((AdvancedButton)this.m_buttonRoofDormerRectangular).ShowSettingsIndicator = false;
            ((Control)this.m_buttonRoofDormerRectangular).Size = new Size(88, 88);
            ((AdvancedButton)this.m_buttonRoofDormerRectangular).Style = ButtonStyles.Default;
            ((Control)this.m_buttonRoofDormerRectangular).TabIndex = 0;
            ((Control)this.m_buttonRoofDormerRectangular).Text = "Catslide";
            ((ButtonBase)this.m_buttonRoofDormerRectangular).TextAlign = ContentAlignment.BottomCenter;
            ((AdvancedButton)this.m_buttonRoofDormerRectangular).TextOffset = 0;
            ((AdvancedButton)this.m_buttonRoofDormerRectangular).AutoScaleIcon = true;
            this.m_buttonRoofDormerRectangular.ToolType = ToolTypes.RoofDormerRectangular;
            ((ButtonBase)this.m_buttonRoofDormerRectangular).UseVisualStyleBackColor = false;
            ((Control)this.m_buttonRoofDormerRectangular).Click += new EventHandler(this.OnCatslideClick);
            this.m_buttonRoofDormerTriangular.AdvancedMode = false;
            this.m_buttonRoofDormerTriangular.AutoCheck = false;
            ((Control)this.m_buttonRoofDormerTriangular).BackColor = Color.Transparent;
            ((AdvancedButton)this.m_buttonRoofDormerTriangular).BackColorGradient = Color.White;
            ((AdvancedButton)this.m_buttonRoofDormerTriangular).BorderStyleLeft = BorderStyles.None;
            ((AdvancedButton)this.m_buttonRoofDormerTriangular).BorderStyleRight = BorderStyles.None;
            this.m_buttonRoofDormerTriangular.BottomColorGradient = Color.Empty;
            this.m_buttonRoofDormerTriangular.Checked = false;
            ((AdvancedButton)this.m_buttonRoofDormerTriangular).DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonRoofDormerTriangular.Description = "Create triangular dormer on the roof bevel";
            this.m_buttonRoofDormerTriangular.DisabledIcon = (Icon)null;
            ((Control)this.m_buttonRoofDormerTriangular).Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)204);
            ((AdvancedButton)this.m_buttonRoofDormerTriangular).ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonRoofDormerTriangular.Icon = (Icon)null;
            ((AdvancedButton)this.m_buttonRoofDormerTriangular).IconMouseDown = (Icon)null;
            this.m_buttonRoofDormerTriangular.IconMouseOver = (Icon)null;
            ((Control)this.m_buttonRoofDormerTriangular).Location = new Point(106, 0);
            ((Control)this.m_buttonRoofDormerTriangular).Name = "m_buttonRoofDormerTriangular";
            ((AdvancedButton)this.m_buttonRoofDormerTriangular).Orientation = Orientation.Horizontal;
            ((AdvancedButton)this.m_buttonRoofDormerTriangular).ShowDialogIndicator = false;
            ((AdvancedButton)this.m_buttonRoofDormerTriangular).ShowSettingsIndicator = false;
            ((Control)this.m_buttonRoofDormerTriangular).Size = new Size(88, 88);
            ((AdvancedButton)this.m_buttonRoofDormerTriangular).Style = ButtonStyles.Default;
            ((Control)this.m_buttonRoofDormerTriangular).TabIndex = 0;
            ((Control)this.m_buttonRoofDormerTriangular).Text = "Triangular";
            ((ButtonBase)this.m_buttonRoofDormerTriangular).TextAlign = ContentAlignment.BottomCenter;
            ((AdvancedButton)this.m_buttonRoofDormerTriangular).TextOffset = 0;
            ((AdvancedButton)this.m_buttonRoofDormerTriangular).AutoScaleIcon = true;
            this.m_buttonRoofDormerTriangular.ToolType = ToolTypes.RoofDormerTriangular;
            ((ButtonBase)this.m_buttonRoofDormerTriangular).UseVisualStyleBackColor = false;
            ((Control)this.m_buttonRoofDormerTriangular).Click += new EventHandler(this.OnTriangularClick);
            this.m_buttonRoofDormerHipped.AdvancedMode = false;
            this.m_buttonRoofDormerHipped.AutoCheck = false;
            ((Control)this.m_buttonRoofDormerHipped).BackColor = Color.Transparent;
            ((AdvancedButton)this.m_buttonRoofDormerHipped).BackColorGradient = Color.White;
            ((AdvancedButton)this.m_buttonRoofDormerHipped).BorderStyleLeft = BorderStyles.None;
            ((AdvancedButton)this.m_buttonRoofDormerHipped).BorderStyleRight = BorderStyles.None;
            this.m_buttonRoofDormerHipped.BottomColorGradient = Color.Empty;
            this.m_buttonRoofDormerHipped.Checked = false;
            ((AdvancedButton)this.m_buttonRoofDormerHipped).DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonRoofDormerHipped.Description = "Create hipped dormer on the roof bevel";
            this.m_buttonRoofDormerHipped.DisabledIcon = (Icon)null;
            ((Control)this.m_buttonRoofDormerHipped).Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)204);
            ((AdvancedButton)this.m_buttonRoofDormerHipped).ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonRoofDormerHipped.Icon = (Icon)null;
            ((AdvancedButton)this.m_buttonRoofDormerHipped).IconMouseDown = (Icon)null;
            this.m_buttonRoofDormerHipped.IconMouseOver = (Icon)null;
            ((Control)this.m_buttonRoofDormerHipped).Location = new Point(196, 0);
            ((Control)this.m_buttonRoofDormerHipped).Name = "m_buttonRoofDormerHipped";
            ((AdvancedButton)this.m_buttonRoofDormerHipped).Orientation = Orientation.Horizontal;
            ((AdvancedButton)this.m_buttonRoofDormerHipped).ShowDialogIndicator = false;
            ((AdvancedButton)this.m_buttonRoofDormerHipped).ShowSettingsIndicator = false;
            ((Control)this.m_buttonRoofDormerHipped).Size = new Size(88, 88);
            ((AdvancedButton)this.m_buttonRoofDormerHipped).Style = ButtonStyles.Default;
            ((Control)this.m_buttonRoofDormerHipped).TabIndex = 0;
            ((Control)this.m_buttonRoofDormerHipped).Text = "Hipped";
            ((ButtonBase)this.m_buttonRoofDormerHipped).TextAlign = ContentAlignment.BottomCenter;
            ((AdvancedButton)this.m_buttonRoofDormerHipped).TextOffset = 0;
            ((AdvancedButton)this.m_buttonRoofDormerHipped).AutoScaleIcon = true;
            this.m_buttonRoofDormerHipped.ToolType = ToolTypes.RoofDormerHipped;
            ((ButtonBase)this.m_buttonRoofDormerHipped).UseVisualStyleBackColor = false;
            ((Control)this.m_buttonRoofDormerHipped).Click += new EventHandler(this.OnHippedClick);
            this.m_buttonRoofDormerSpan.AdvancedMode = false;
            this.m_buttonRoofDormerSpan.AutoCheck = false;
            ((Control)this.m_buttonRoofDormerSpan).BackColor = Color.Transparent;
            ((AdvancedButton)this.m_buttonRoofDormerSpan).BackColorGradient = Color.White;
            ((AdvancedButton)this.m_buttonRoofDormerSpan).BorderStyleLeft = BorderStyles.None;
            ((AdvancedButton)this.m_buttonRoofDormerSpan).BorderStyleRight = BorderStyles.None;
            this.m_buttonRoofDormerSpan.BottomColorGradient = Color.Empty;
            this.m_buttonRoofDormerSpan.Checked = false;
            ((AdvancedButton)this.m_buttonRoofDormerSpan).DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonRoofDormerSpan.Description = "Create gable dormer on the roof bevel";
            this.m_buttonRoofDormerSpan.DisabledIcon = (Icon)null;
            ((Control)this.m_buttonRoofDormerSpan).Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)204);
            ((AdvancedButton)this.m_buttonRoofDormerSpan).ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonRoofDormerSpan.Icon = (Icon)null;
            ((AdvancedButton)this.m_buttonRoofDormerSpan).IconMouseDown = (Icon)null;
            this.m_buttonRoofDormerSpan.IconMouseOver = (Icon)null;
            ((Control)this.m_buttonRoofDormerSpan).Location = new Point(16, 90);
            ((Control)this.m_buttonRoofDormerSpan).Name = "m_buttonRoofDormerSpan";
            ((AdvancedButton)this.m_buttonRoofDormerSpan).Orientation = Orientation.Horizontal;
            ((AdvancedButton)this.m_buttonRoofDormerSpan).ShowDialogIndicator = false;
            ((AdvancedButton)this.m_buttonRoofDormerSpan).ShowSettingsIndicator = false;
            ((Control)this.m_buttonRoofDormerSpan).Size = new Size(88, 88);
            ((AdvancedButton)this.m_buttonRoofDormerSpan).Style = ButtonStyles.Default;
            ((Control)this.m_buttonRoofDormerSpan).TabIndex = 0;
            ((Control)this.m_buttonRoofDormerSpan).Text = "Gable";
            ((ButtonBase)this.m_buttonRoofDormerSpan).TextAlign = ContentAlignment.BottomCenter;
            ((AdvancedButton)this.m_buttonRoofDormerSpan).TextOffset = 0;
            ((AdvancedButton)this.m_buttonRoofDormerSpan).AutoScaleIcon = true;
            this.m_buttonRoofDormerSpan.ToolType = ToolTypes.RoofDormerSpan;
            ((ButtonBase)this.m_buttonRoofDormerSpan).UseVisualStyleBackColor = false;
            ((Control)this.m_buttonRoofDormerSpan).Click += new EventHandler(this.OnGableClick);
            this.m_buttonRoofDormerGable.AdvancedMode = false;
            this.m_buttonRoofDormerGable.AutoCheck = false;
            ((Control)this.m_buttonRoofDormerGable).BackColor = Color.Transparent;
            ((AdvancedButton)this.m_buttonRoofDormerGable).BackColorGradient = Color.White;
            ((AdvancedButton)this.m_buttonRoofDormerGable).BorderStyleLeft = BorderStyles.None;
            ((AdvancedButton)this.m_buttonRoofDormerGable).BorderStyleRight = BorderStyles.None;
            this.m_buttonRoofDormerGable.BottomColorGradient = Color.Empty;
            this.m_buttonRoofDormerGable.Checked = false;
            ((AdvancedButton)this.m_buttonRoofDormerGable).DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonRoofDormerGable.Description = "Create eyebrow dormer on the roof bevel";
            this.m_buttonRoofDormerGable.DisabledIcon = (Icon)null;
            ((Control)this.m_buttonRoofDormerGable).Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)204);
            ((AdvancedButton)this.m_buttonRoofDormerGable).ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonRoofDormerGable.Icon = (Icon)null;
            ((AdvancedButton)this.m_buttonRoofDormerGable).IconMouseDown = (Icon)null;
            this.m_buttonRoofDormerGable.IconMouseOver = (Icon)null;
            ((Control)this.m_buttonRoofDormerGable).Location = new Point(106, 90);
            ((Control)this.m_buttonRoofDormerGable).Name = "m_buttonRoofDormerGable";
            ((AdvancedButton)this.m_buttonRoofDormerGable).Orientation = Orientation.Horizontal;
            ((AdvancedButton)this.m_buttonRoofDormerGable).ShowDialogIndicator = false;
            ((AdvancedButton)this.m_buttonRoofDormerGable).ShowSettingsIndicator = false;
            ((Control)this.m_buttonRoofDormerGable).Size = new Size(88, 88);
            ((AdvancedButton)this.m_buttonRoofDormerGable).Style = ButtonStyles.Default;
            ((Control)this.m_buttonRoofDormerGable).TabIndex = 0;
            ((Control)this.m_buttonRoofDormerGable).Text = "Eyebrow";
            ((ButtonBase)this.m_buttonRoofDormerGable).TextAlign = ContentAlignment.BottomCenter;
            ((AdvancedButton)this.m_buttonRoofDormerGable).TextOffset = 0;
            ((AdvancedButton)this.m_buttonRoofDormerGable).AutoScaleIcon = true;
            this.m_buttonRoofDormerGable.ToolType = ToolTypes.RoofDormerGable;
            ((ButtonBase)this.m_buttonRoofDormerGable).UseVisualStyleBackColor = false;
            ((Control)this.m_buttonRoofDormerGable).Click += new EventHandler(this.OnEyebrowClick);
            this.m_buttonRoofDormerTopRounded.AdvancedMode = false;
            this.m_buttonRoofDormerTopRounded.AutoCheck = false;
            ((Control)this.m_buttonRoofDormerTopRounded).BackColor = Color.Transparent;
            ((AdvancedButton)this.m_buttonRoofDormerTopRounded).BackColorGradient = Color.White;
            ((AdvancedButton)this.m_buttonRoofDormerTopRounded).BorderStyleLeft = BorderStyles.None;
            ((AdvancedButton)this.m_buttonRoofDormerTopRounded).BorderStyleRight = BorderStyles.None;
            this.m_buttonRoofDormerTopRounded.BottomColorGradient = Color.Empty;
            this.m_buttonRoofDormerTopRounded.Checked = false;
            ((AdvancedButton)this.m_buttonRoofDormerTopRounded).DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonRoofDormerTopRounded.Description = "Create top rounded dormer on the roof bevel";
            this.m_buttonRoofDormerTopRounded.DisabledIcon = (Icon)null;
            ((Control)this.m_buttonRoofDormerTopRounded).Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)204);
            ((AdvancedButton)this.m_buttonRoofDormerTopRounded).ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonRoofDormerTopRounded.Icon = (Icon)null;
            ((AdvancedButton)this.m_buttonRoofDormerTopRounded).IconMouseDown = (Icon)null;
            this.m_buttonRoofDormerTopRounded.IconMouseOver = (Icon)null;
            ((Control)this.m_buttonRoofDormerTopRounded).Location = new Point(196, 90);
            ((Control)this.m_buttonRoofDormerTopRounded).Name = "m_buttonRoofDormerTopRounded";
            ((AdvancedButton)this.m_buttonRoofDormerTopRounded).Orientation = Orientation.Horizontal;
            ((AdvancedButton)this.m_buttonRoofDormerTopRounded).ShowDialogIndicator = false;
            ((AdvancedButton)this.m_buttonRoofDormerTopRounded).ShowSettingsIndicator = false;
            ((Control)this.m_buttonRoofDormerTopRounded).Size = new Size(88, 88);
            ((AdvancedButton)this.m_buttonRoofDormerTopRounded).Style = ButtonStyles.Default;
            ((Control)this.m_buttonRoofDormerTopRounded).TabIndex = 0;
            ((Control)this.m_buttonRoofDormerTopRounded).Text = "Top Rounded";
            ((ButtonBase)this.m_buttonRoofDormerTopRounded).TextAlign = ContentAlignment.BottomCenter;
            ((AdvancedButton)this.m_buttonRoofDormerTopRounded).TextOffset = 0;
            ((AdvancedButton)this.m_buttonRoofDormerTopRounded).AutoScaleIcon = true;
            this.m_buttonRoofDormerTopRounded.ToolType = ToolTypes.RoofDormerTopRounded;
            ((ButtonBase)this.m_buttonRoofDormerTopRounded).UseVisualStyleBackColor = false;
            ((Control)this.m_buttonRoofDormerTopRounded).Click += new EventHandler(this.OnTopRoundedClick);
            ((Control)this.m_groupBoxRoofDormer).BackColor = Color.Transparent;
            ((SeparatedGroupBox)this.m_groupBoxRoofDormer).BottomBorderImage = (Image)null;
            ((SeparatedGroupBox)this.m_groupBoxRoofDormer).BottomBorderType = SeparatedGroupBoxBorderTypes.Line;
            ((Control)this.m_groupBoxRoofDormer).Controls.Add((Control)this.m_textPrevNextName);
            ((Control)this.m_groupBoxRoofDormer).Controls.Add((Control)this.m_numericRoofDormerMountingHeight);
            ((Control)this.m_groupBoxRoofDormer).Controls.Add((Control)this.m_labelRoofDormerMountingHeight);
            ((Control)this.m_groupBoxRoofDormer).Controls.Add((Control)this.m_numericRoofDormerDistanceX);
            ((Control)this.m_groupBoxRoofDormer).Controls.Add((Control)this.m_labelRoofDormerDistanceX);
            ((Control)this.m_groupBoxRoofDormer).Controls.Add((Control)this.m_numericRoofDormerWidth);
            ((Control)this.m_groupBoxRoofDormer).Controls.Add((Control)this.m_labelRoofDormerWidth);
            ((Control)this.m_groupBoxRoofDormer).Controls.Add((Control)this.NameLabel);
            ((Control)this.m_groupBoxRoofDormer).Controls.Add((Control)this.m_numericRoofDormerAngle);
            ((Control)this.m_groupBoxRoofDormer).Controls.Add((Control)this.m_labelRoofDormerWallAngle);
            ((Control)this.m_groupBoxRoofDormer).Controls.Add((Control)this.HeightInput);
            ((Control)this.m_groupBoxRoofDormer).Controls.Add((Control)this.HeightLabel);
            ((Control)this.m_groupBoxRoofDormer).Controls.Add((Control)this.m_numericRoofDormerWallThickness);
            ((Control)this.m_groupBoxRoofDormer).Controls.Add((Control)this.m_labelRoofDormerWallThickness);
            ((Control)this.m_groupBoxRoofDormer).Dock = DockStyle.Top;
            this.m_groupBoxRoofDormer.DrawLeftLine = true;
            ((Control)this.m_groupBoxRoofDormer).Location = new Point(0, 100);
            ((Control)this.m_groupBoxRoofDormer).Name = "m_groupBoxRoofDormer";
            ((Control)this.m_groupBoxRoofDormer).Size = new Size(300, 239);
            ((Control)this.m_groupBoxRoofDormer).TabIndex = 2;
            this.m_groupBoxRoofDormer.TabStop = false;
            ((Control)this.m_groupBoxRoofDormer).Text = "Roof Dormer Properties";
            this.m_groupBoxRoofDormer.TopBorderImage = (Image)null;
            this.m_groupBoxRoofDormer.TopBorderType = SeparatedGroupBoxBorderTypes.Line;
            ((Control)this.m_textPrevNextName).BackColor = SystemColors.Control;
            ((UserControl)this.m_textPrevNextName).BorderStyle = BorderStyle.Fixed3D;
            this.m_textPrevNextName.ButtonNextDescription = "Next roof dormer";
            this.m_textPrevNextName.ButtonPrevDescription = "Previous roof dormer";
            ((Control)this.m_textPrevNextName).Location = new Point(112, 40);
            ((Control)this.m_textPrevNextName).MinimumSize = new Size(100, 20);
            ((Control)this.m_textPrevNextName).Name = "m_textPrevNextName";
            this.m_textPrevNextName.Readonly = true;
            ((Control)this.m_textPrevNextName).Size = new Size(136, 20);
            ((Control)this.m_textPrevNextName).TabIndex = 1;
            this.m_textPrevNextName.TextAlign = HorizontalAlignment.Left;
            this.m_textPrevNextName.ButtonPrevClick += new EventHandler(this.OnPrevRoofDormerClick);
            this.m_textPrevNextName.ButtonNextClick += new EventHandler(this.OnNextRoofDormerClick);
            ((Control)this.m_numericRoofDormerMountingHeight).BackColor = Color.White;
            ((UserControl)this.m_numericRoofDormerMountingHeight).BorderStyle = BorderStyle.Fixed3D;
            this.m_numericRoofDormerMountingHeight.DecimalPlaces = 1;
            this.m_numericRoofDormerMountingHeight.Empty = false;
            this.m_numericRoofDormerMountingHeight.Increment = new Decimal(new int[4]
            {
        10,
        0,
        0,
        0
            });
            this.m_numericRoofDormerMountingHeight.IncrementImperial = new Decimal(new int[4]
            {
        4,
        0,
        0,
        0
            });
            this.m_numericRoofDormerMountingHeight.ListIncrement = new Decimal[7]
            {
        new Decimal(new int[4]{ 1, 0, 0, 65536 }),
        new Decimal(new int[4]{ 5, 0, 0, 65536 }),
        new Decimal(new int[4]{ 1, 0, 0, 0 }),
        new Decimal(new int[4]{ 5, 0, 0, 0 }),
        new Decimal(new int[4]{ 10, 0, 0, 0 }),
        new Decimal(new int[4]{ 50, 0, 0, 0 }),
        new Decimal(new int[4]{ 100, 0, 0, 0 })
            };
            this.m_numericRoofDormerMountingHeight.ListIncrementForImperialSystem = new string[8]
            {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""
            };
            ((Control)this.m_numericRoofDormerMountingHeight).Location = new Point(112, 208);
            this.m_numericRoofDormerMountingHeight.Maximum = new Decimal(new int[4]
            {
        10000,
        0,
        0,
        0
            });
            this.m_numericRoofDormerMountingHeight.MeasurementSystem = MeasurementSystem.Metric;
            this.m_numericRoofDormerMountingHeight.Minimum = new Decimal(new int[4]);
            ((Control)this.m_numericRoofDormerMountingHeight).MinimumSize = new Size(0, 20);
            ((Control)this.m_numericRoofDormerMountingHeight).Name = "m_numericRoofDormerMountingHeight";
            this.m_numericRoofDormerMountingHeight.QuickMode = false;
            this.m_numericRoofDormerMountingHeight.ReadOnly = false;
            ((Control)this.m_numericRoofDormerMountingHeight).Size = new Size(136, 20);
            this.m_numericRoofDormerMountingHeight.SizeButtons = new Size(20, 18);
            ((Control)this.m_numericRoofDormerMountingHeight).TabIndex = 13;
            this.m_numericRoofDormerMountingHeight.TextAlign = HorizontalAlignment.Left;
            this.m_numericRoofDormerMountingHeight.UnitID = UnitID.Default;
            this.m_numericRoofDormerMountingHeight.UseUnitsFromSettings = true;
            this.m_numericRoofDormerMountingHeight.Value = new Decimal(new int[4]);
            this.m_numericRoofDormerMountingHeight.VisibleButtons = true;
            this.m_numericRoofDormerMountingHeight.VisibleIncrementButton = true;
            this.m_numericRoofDormerMountingHeight.VisibleUnit = true;
            this.m_numericRoofDormerMountingHeight.ValueChanged += new EventHandler(this.OnMountingHeightChanged);
            this.m_labelRoofDormerMountingHeight.Location = new Point(8, 203);
            this.m_labelRoofDormerMountingHeight.Name = "m_labelRoofDormerMountingHeight";
            this.m_labelRoofDormerMountingHeight.Size = new Size(96, 32);
            this.m_labelRoofDormerMountingHeight.TabIndex = 12;
            this.m_labelRoofDormerMountingHeight.Text = "Mounting height";
            this.m_labelRoofDormerMountingHeight.TextAlign = ContentAlignment.MiddleRight;
            ((Control)this.m_numericRoofDormerDistanceX).BackColor = Color.White;
            ((UserControl)this.m_numericRoofDormerDistanceX).BorderStyle = BorderStyle.Fixed3D;
            this.m_numericRoofDormerDistanceX.DecimalPlaces = 1;
            this.m_numericRoofDormerDistanceX.Empty = false;
            this.m_numericRoofDormerDistanceX.Increment = new Decimal(new int[4]
            {
        10,
        0,
        0,
        0
            });
            this.m_numericRoofDormerDistanceX.IncrementImperial = new Decimal(new int[4]
            {
        4,
        0,
        0,
        0
            });
            this.m_numericRoofDormerDistanceX.ListIncrement = new Decimal[7]
            {
        new Decimal(new int[4]{ 1, 0, 0, 65536 }),
        new Decimal(new int[4]{ 5, 0, 0, 65536 }),
        new Decimal(new int[4]{ 1, 0, 0, 0 }),
        new Decimal(new int[4]{ 5, 0, 0, 0 }),
        new Decimal(new int[4]{ 10, 0, 0, 0 }),
        new Decimal(new int[4]{ 50, 0, 0, 0 }),
        new Decimal(new int[4]{ 100, 0, 0, 0 })
            };
            this.m_numericRoofDormerDistanceX.ListIncrementForImperialSystem = new string[8]
            {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""
            };
            ((Control)this.m_numericRoofDormerDistanceX).Location = new Point(112, 180);
            this.m_numericRoofDormerDistanceX.Maximum = new Decimal(new int[4]
            {
        10000,
        0,
        0,
        0
            });
            this.m_numericRoofDormerDistanceX.MeasurementSystem = MeasurementSystem.Metric;
            this.m_numericRoofDormerDistanceX.Minimum = new Decimal(new int[4]);
            ((Control)this.m_numericRoofDormerDistanceX).MinimumSize = new Size(0, 20);
            ((Control)this.m_numericRoofDormerDistanceX).Name = "m_numericRoofDormerDistanceX";
            this.m_numericRoofDormerDistanceX.QuickMode = false;
            this.m_numericRoofDormerDistanceX.ReadOnly = false;
            ((Control)this.m_numericRoofDormerDistanceX).Size = new Size(136, 20);
            this.m_numericRoofDormerDistanceX.SizeButtons = new Size(20, 18);
            ((Control)this.m_numericRoofDormerDistanceX).TabIndex = 11;
            this.m_numericRoofDormerDistanceX.TextAlign = HorizontalAlignment.Left;
            this.m_numericRoofDormerDistanceX.UnitID = UnitID.Default;
            this.m_numericRoofDormerDistanceX.UseUnitsFromSettings = true;
            this.m_numericRoofDormerDistanceX.Value = new Decimal(new int[4]);
            this.m_numericRoofDormerDistanceX.VisibleButtons = true;
            this.m_numericRoofDormerDistanceX.VisibleIncrementButton = true;
            this.m_numericRoofDormerDistanceX.VisibleUnit = true;
            this.m_numericRoofDormerDistanceX.ValueChanged += new EventHandler(this.OnDistanceXChanged);
            this.m_labelRoofDormerDistanceX.Location = new Point(8, 183);
            this.m_labelRoofDormerDistanceX.Name = "m_labelRoofDormerDistanceX";
            this.m_labelRoofDormerDistanceX.Size = new Size(96, 16);
            this.m_labelRoofDormerDistanceX.TabIndex = 10;
            this.m_labelRoofDormerDistanceX.Text = "Distance X";
            this.m_labelRoofDormerDistanceX.TextAlign = ContentAlignment.MiddleRight;
            ((Control)this.m_numericRoofDormerWidth).BackColor = Color.White;
            ((UserControl)this.m_numericRoofDormerWidth).BorderStyle = BorderStyle.Fixed3D;
            this.m_numericRoofDormerWidth.DecimalPlaces = 1;
            this.m_numericRoofDormerWidth.Empty = false;
            this.m_numericRoofDormerWidth.Increment = new Decimal(new int[4]
            {
        10,
        0,
        0,
        0
            });
            this.m_numericRoofDormerWidth.IncrementImperial = new Decimal(new int[4]
            {
        4,
        0,
        0,
        0
            });
            this.m_numericRoofDormerWidth.ListIncrement = new Decimal[7]
            {
        new Decimal(new int[4]{ 1, 0, 0, 65536 }),
        new Decimal(new int[4]{ 5, 0, 0, 65536 }),
        new Decimal(new int[4]{ 1, 0, 0, 0 }),
        new Decimal(new int[4]{ 5, 0, 0, 0 }),
        new Decimal(new int[4]{ 10, 0, 0, 0 }),
        new Decimal(new int[4]{ 50, 0, 0, 0 }),
        new Decimal(new int[4]{ 100, 0, 0, 0 })
            };
            this.m_numericRoofDormerWidth.ListIncrementForImperialSystem = new string[8]
            {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""
            };
            ((Control)this.m_numericRoofDormerWidth).Location = new Point(112, 68);
            this.m_numericRoofDormerWidth.Maximum = new Decimal(new int[4]
            {
        10000,
        0,
        0,
        0
            });
            this.m_numericRoofDormerWidth.MeasurementSystem = MeasurementSystem.Metric;
            this.m_numericRoofDormerWidth.Minimum = new Decimal(new int[4]
            {
        200,
        0,
        0,
        0
            });
            ((Control)this.m_numericRoofDormerWidth).MinimumSize = new Size(0, 20);
            ((Control)this.m_numericRoofDormerWidth).Name = "m_numericRoofDormerWidth";
            this.m_numericRoofDormerWidth.QuickMode = false;
            this.m_numericRoofDormerWidth.ReadOnly = false;
            ((Control)this.m_numericRoofDormerWidth).Size = new Size(136, 20);
            this.m_numericRoofDormerWidth.SizeButtons = new Size(20, 18);
            ((Control)this.m_numericRoofDormerWidth).TabIndex = 3;
            this.m_numericRoofDormerWidth.TextAlign = HorizontalAlignment.Left;
            this.m_numericRoofDormerWidth.UnitID = UnitID.Default;
            this.m_numericRoofDormerWidth.UseUnitsFromSettings = true;
            this.m_numericRoofDormerWidth.Value = new Decimal(new int[4]
            {
        100,
        0,
        0,
        0
            });
            this.m_numericRoofDormerWidth.VisibleButtons = true;
            this.m_numericRoofDormerWidth.VisibleIncrementButton = true;
            this.m_numericRoofDormerWidth.VisibleUnit = true;
            this.m_numericRoofDormerWidth.ValueChanged += new EventHandler(this.OnWidthChanged);
            this.m_labelRoofDormerWidth.Location = new Point(8, 71);
            this.m_labelRoofDormerWidth.Name = "m_labelRoofDormerWidth";
            this.m_labelRoofDormerWidth.Size = new Size(96, 16);
            this.m_labelRoofDormerWidth.TabIndex = 2;
            this.m_labelRoofDormerWidth.Text = "Width";
            this.m_labelRoofDormerWidth.TextAlign = ContentAlignment.MiddleRight;
            this.NameLabel.Location = new Point(8, 43);
            this.NameLabel.Name = "m_labelRoofDormerName";
            this.NameLabel.Size = new Size(96, 16);
            this.NameLabel.TabIndex = 0;
            this.NameLabel.Text = "Name";
            this.NameLabel.TextAlign = ContentAlignment.MiddleRight;
            ((Control)this.m_numericRoofDormerAngle).BackColor = Color.White;
            ((UserControl)this.m_numericRoofDormerAngle).BorderStyle = BorderStyle.Fixed3D;
            this.m_numericRoofDormerAngle.DecimalPlaces = 1;
            this.m_numericRoofDormerAngle.Empty = false;
            this.m_numericRoofDormerAngle.Increment = new Decimal(new int[4]
            {
        10,
        0,
        0,
        0
            });
            this.m_numericRoofDormerAngle.IncrementImperial = new Decimal(new int[4]
            {
        10,
        0,
        0,
        0
            });
            this.m_numericRoofDormerAngle.ListIncrement = new Decimal[6]
            {
        new Decimal(new int[4]{ 1, 0, 0, 0 }),
        new Decimal(new int[4]{ 5, 0, 0, 0 }),
        new Decimal(new int[4]{ 10, 0, 0, 0 }),
        new Decimal(new int[4]{ 30, 0, 0, 0 }),
        new Decimal(new int[4]{ 45, 0, 0, 0 }),
        new Decimal(new int[4]{ 90, 0, 0, 0 })
            };
            this.m_numericRoofDormerAngle.ListIncrementForImperialSystem = new string[8]
            {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""
            };
            ((Control)this.m_numericRoofDormerAngle).Location = new Point(112, 152);
            this.m_numericRoofDormerAngle.Maximum = new Decimal(new int[4]
            {
        50,
        0,
        0,
        0
            });
            this.m_numericRoofDormerAngle.MeasurementSystem = MeasurementSystem.Metric;
            this.m_numericRoofDormerAngle.Minimum = new Decimal(new int[4]
            {
        50,
        0,
        0,
        int.MinValue
            });
            ((Control)this.m_numericRoofDormerAngle).MinimumSize = new Size(0, 20);
            ((Control)this.m_numericRoofDormerAngle).Name = "m_numericRoofDormerAngle";
            this.m_numericRoofDormerAngle.QuickMode = false;
            this.m_numericRoofDormerAngle.ReadOnly = false;
            ((Control)this.m_numericRoofDormerAngle).Size = new Size(136, 20);
            this.m_numericRoofDormerAngle.SizeButtons = new Size(20, 18);
            ((Control)this.m_numericRoofDormerAngle).TabIndex = 9;
            this.m_numericRoofDormerAngle.TextAlign = HorizontalAlignment.Left;
            this.m_numericRoofDormerAngle.UnitID = UnitID.Default;
            this.m_numericRoofDormerAngle.UseUnitsFromSettings = false;
            this.m_numericRoofDormerAngle.Value = new Decimal(new int[4]);
            this.m_numericRoofDormerAngle.VisibleButtons = true;
            this.m_numericRoofDormerAngle.VisibleIncrementButton = true;
            this.m_numericRoofDormerAngle.VisibleUnit = false;
            this.m_numericRoofDormerAngle.ValueChanged += new EventHandler(this.OnAngleChanged);
            this.m_labelRoofDormerWallAngle.Location = new Point(8, 155);
            this.m_labelRoofDormerWallAngle.Name = "m_labelRoofDormerWallAngle";
            this.m_labelRoofDormerWallAngle.Size = new Size(96, 16);
            this.m_labelRoofDormerWallAngle.TabIndex = 8;
            this.m_labelRoofDormerWallAngle.Text = "Angle";
            this.m_labelRoofDormerWallAngle.TextAlign = ContentAlignment.MiddleRight;
            ((Control)this.HeightInput).BackColor = Color.White;
            ((UserControl)this.HeightInput).BorderStyle = BorderStyle.Fixed3D;
            this.HeightInput.DecimalPlaces = 1;
            this.HeightInput.Empty = false;
            this.HeightInput.Increment = new Decimal(new int[4]
            {
        10,
        0,
        0,
        0
            });
            this.HeightInput.IncrementImperial = new Decimal(new int[4]
            {
        4,
        0,
        0,
        0
            });
            this.HeightInput.ListIncrement = new Decimal[7]
            {
        new Decimal(new int[4]{ 1, 0, 0, 65536 }),
        new Decimal(new int[4]{ 5, 0, 0, 65536 }),
        new Decimal(new int[4]{ 1, 0, 0, 0 }),
        new Decimal(new int[4]{ 5, 0, 0, 0 }),
        new Decimal(new int[4]{ 10, 0, 0, 0 }),
        new Decimal(new int[4]{ 50, 0, 0, 0 }),
        new Decimal(new int[4]{ 100, 0, 0, 0 })
            };
            this.HeightInput.ListIncrementForImperialSystem = new string[8]
            {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""
            };
            ((Control)this.HeightInput).Location = new Point(112, 96);
            this.HeightInput.Maximum = new Decimal(new int[4]
            {
        10000,
        0,
        0,
        0
            });
            this.HeightInput.MeasurementSystem = MeasurementSystem.Metric;
            this.HeightInput.Minimum = new Decimal(new int[4]
            {
        300,
        0,
        0,
        0
            });
            ((Control)this.HeightInput).MinimumSize = new Size(0, 20);
            ((Control)this.HeightInput).Name = "m_numericRoofDormerHeight";
            this.HeightInput.QuickMode = false;
            this.HeightInput.ReadOnly = false;
            ((Control)this.HeightInput).Size = new Size(136, 20);
            this.HeightInput.SizeButtons = new Size(20, 18);
            ((Control)this.HeightInput).TabIndex = 5;
            this.HeightInput.TextAlign = HorizontalAlignment.Left;
            this.HeightInput.UnitID = UnitID.Default;
            this.HeightInput.UseUnitsFromSettings = true;
            this.HeightInput.Value = new Decimal(new int[4]
            {
        100,
        0,
        0,
        0
            });
            this.HeightInput.VisibleButtons = true;
            this.HeightInput.VisibleIncrementButton = true;
            this.HeightInput.VisibleUnit = true;
            this.HeightInput.ValueChanged += new EventHandler(this.OnHeightChanged);
            this.HeightLabel.Location = new Point(8, 99);
            this.HeightLabel.Name = "m_labelRoofDormerHeight";
            this.HeightLabel.Size = new Size(96, 16);
            this.HeightLabel.TabIndex = 4;
            this.HeightLabel.Text = "Height";
            this.HeightLabel.TextAlign = ContentAlignment.MiddleRight;
            ((Control)this.m_numericRoofDormerWallThickness).BackColor = Color.White;
            ((UserControl)this.m_numericRoofDormerWallThickness).BorderStyle = BorderStyle.Fixed3D;
            this.m_numericRoofDormerWallThickness.DecimalPlaces = 1;
            this.m_numericRoofDormerWallThickness.Empty = false;
            this.m_numericRoofDormerWallThickness.Increment = new Decimal(new int[4]
            {
        10,
        0,
        0,
        0
            });
            this.m_numericRoofDormerWallThickness.IncrementImperial = new Decimal(new int[4]
            {
        4,
        0,
        0,
        0
            });
            this.m_numericRoofDormerWallThickness.ListIncrement = new Decimal[7]
            {
        new Decimal(new int[4]{ 1, 0, 0, 65536 }),
        new Decimal(new int[4]{ 5, 0, 0, 65536 }),
        new Decimal(new int[4]{ 1, 0, 0, 0 }),
        new Decimal(new int[4]{ 5, 0, 0, 0 }),
        new Decimal(new int[4]{ 10, 0, 0, 0 }),
        new Decimal(new int[4]{ 50, 0, 0, 0 }),
        new Decimal(new int[4]{ 100, 0, 0, 0 })
            };
            this.m_numericRoofDormerWallThickness.ListIncrementForImperialSystem = new string[8]
            {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""
            };
            ((Control)this.m_numericRoofDormerWallThickness).Location = new Point(112, 124);
            this.m_numericRoofDormerWallThickness.Maximum = new Decimal(new int[4]
            {
        2000,
        0,
        0,
        0
            });
            this.m_numericRoofDormerWallThickness.MeasurementSystem = MeasurementSystem.Metric;
            this.m_numericRoofDormerWallThickness.Minimum = new Decimal(new int[4]
            {
        10,
        0,
        0,
        0
            });
            ((Control)this.m_numericRoofDormerWallThickness).MinimumSize = new Size(0, 20);
            ((Control)this.m_numericRoofDormerWallThickness).Name = "m_numericRoofDormerWallThickness";
            this.m_numericRoofDormerWallThickness.QuickMode = false;
            this.m_numericRoofDormerWallThickness.ReadOnly = false;
            ((Control)this.m_numericRoofDormerWallThickness).Size = new Size(136, 20);
            this.m_numericRoofDormerWallThickness.SizeButtons = new Size(20, 18);
            ((Control)this.m_numericRoofDormerWallThickness).TabIndex = 7;
            this.m_numericRoofDormerWallThickness.TextAlign = HorizontalAlignment.Left;
            this.m_numericRoofDormerWallThickness.UnitID = UnitID.Default;
            this.m_numericRoofDormerWallThickness.UseUnitsFromSettings = true;
            this.m_numericRoofDormerWallThickness.Value = new Decimal(new int[4]
            {
        10,
        0,
        0,
        0
            });
            this.m_numericRoofDormerWallThickness.VisibleButtons = true;
            this.m_numericRoofDormerWallThickness.VisibleIncrementButton = true;
            this.m_numericRoofDormerWallThickness.VisibleUnit = true;
            this.m_numericRoofDormerWallThickness.ValueChanged += new EventHandler(this.OnWallThicknessChanged);
            this.m_labelRoofDormerWallThickness.BackColor = Color.Transparent;
            this.m_labelRoofDormerWallThickness.Location = new Point(8, 119);
            this.m_labelRoofDormerWallThickness.Name = "m_labelRoofDormerMountingWallThickness1";
            this.m_labelRoofDormerWallThickness.Size = new Size(96, 32);
            this.m_labelRoofDormerWallThickness.TabIndex = 6;
            this.m_labelRoofDormerWallThickness.Text = "Wall thickness";
            this.m_labelRoofDormerWallThickness.TextAlign = ContentAlignment.MiddleRight;
            ((Control)this.m_buttonDeleteRoofDormer).Dock = DockStyle.Top;
            this.m_buttonDeleteRoofDormer.AdvancedMode = false;
            this.m_buttonDeleteRoofDormer.AutoCheck = false;
            ((Control)this.m_buttonDeleteRoofDormer).BackColor = Color.Transparent;
            ((AdvancedButton)this.m_buttonDeleteRoofDormer).BackColorGradient = Color.White;
            ((AdvancedButton)this.m_buttonDeleteRoofDormer).BorderStyleLeft = BorderStyles.None;
            ((AdvancedButton)this.m_buttonDeleteRoofDormer).BorderStyleRight = BorderStyles.None;
            this.m_buttonDeleteRoofDormer.BottomColorGradient = Color.Empty;
            this.m_buttonDeleteRoofDormer.Checked = false;
            ((AdvancedButton)this.m_buttonDeleteRoofDormer).DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonDeleteRoofDormer.Description = "Delete roof dormer";
            this.m_buttonDeleteRoofDormer.DisabledIcon = (Icon)null;
            ((AdvancedButton)this.m_buttonDeleteRoofDormer).ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonDeleteRoofDormer.Icon = (Icon)null;
            ((AdvancedButton)this.m_buttonDeleteRoofDormer).IconMouseDown = (Icon)null;
            this.m_buttonDeleteRoofDormer.IconMouseOver = (Icon)null;
            ((Control)this.m_buttonDeleteRoofDormer).Padding = new Padding(75, 0, 0, 0);
            ((Control)this.m_buttonDeleteRoofDormer).Location = new Point(40, 404);
            ((Control)this.m_buttonDeleteRoofDormer).Name = "m_buttonDeleteRoofDormer";
            ((AdvancedButton)this.m_buttonDeleteRoofDormer).Orientation = Orientation.Horizontal;
            ((AdvancedButton)this.m_buttonDeleteRoofDormer).ShowDialogIndicator = false;
            ((AdvancedButton)this.m_buttonDeleteRoofDormer).ShowSettingsIndicator = false;
            ((Control)this.m_buttonDeleteRoofDormer).Size = new Size(220, 35);
            ((AdvancedButton)this.m_buttonDeleteRoofDormer).Style = ButtonStyles.ListItem;
            ((Control)this.m_buttonDeleteRoofDormer).TabIndex = 3;
            ((Control)this.m_buttonDeleteRoofDormer).Text = "Delete";
            ((ButtonBase)this.m_buttonDeleteRoofDormer).TextAlign = ContentAlignment.MiddleLeft;
            ((AdvancedButton)this.m_buttonDeleteRoofDormer).TextOffset = 0;
            ((ButtonBase)this.m_buttonDeleteRoofDormer).UseVisualStyleBackColor = false;
            ((Control)this.m_buttonDeleteRoofDormer).Click += new EventHandler(this.OnDeleteClick);
            ((Control)this.m_buttonAdvancedDormerProperty).Dock = DockStyle.Top;
            this.m_buttonAdvancedDormerProperty.AdvancedMode = false;
            this.m_buttonAdvancedDormerProperty.AutoCheck = false;
            ((Control)this.m_buttonAdvancedDormerProperty).BackColor = Color.Transparent;
            ((AdvancedButton)this.m_buttonAdvancedDormerProperty).BackColorGradient = Color.White;
            ((AdvancedButton)this.m_buttonAdvancedDormerProperty).BorderStyleLeft = BorderStyles.None;
            ((AdvancedButton)this.m_buttonAdvancedDormerProperty).BorderStyleRight = BorderStyles.None;
            this.m_buttonAdvancedDormerProperty.BottomColorGradient = Color.Empty;
            this.m_buttonAdvancedDormerProperty.Checked = false;
            ((AdvancedButton)this.m_buttonAdvancedDormerProperty).DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonAdvancedDormerProperty.Description = "";
            this.m_buttonAdvancedDormerProperty.DisabledIcon = (Icon)null;
            ((AdvancedButton)this.m_buttonAdvancedDormerProperty).ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonAdvancedDormerProperty.Icon = (Icon)null;
            ((AdvancedButton)this.m_buttonAdvancedDormerProperty).IconMouseDown = (Icon)null;
            this.m_buttonAdvancedDormerProperty.IconMouseOver = (Icon)null;
            ((Control)this.m_buttonAdvancedDormerProperty).Padding = new Padding(75, 0, 0, 0);
            ((ButtonBase)this.m_buttonAdvancedDormerProperty).ImageAlign = ContentAlignment.BottomCenter;
            ((Control)this.m_buttonAdvancedDormerProperty).Location = new Point(40, 364);
            ((Control)this.m_buttonAdvancedDormerProperty).Name = "m_buttonAdvancedDormerProperty";
            ((AdvancedButton)this.m_buttonAdvancedDormerProperty).Orientation = Orientation.Horizontal;
            ((AdvancedButton)this.m_buttonAdvancedDormerProperty).ShowDialogIndicator = false;
            ((AdvancedButton)this.m_buttonAdvancedDormerProperty).ShowSettingsIndicator = false;
            ((Control)this.m_buttonAdvancedDormerProperty).Size = new Size(220, 35);
            ((AdvancedButton)this.m_buttonAdvancedDormerProperty).Style = ButtonStyles.ListItem;
            ((Control)this.m_buttonAdvancedDormerProperty).TabIndex = 4;
            ((Control)this.m_buttonAdvancedDormerProperty).Text = "Advanced Properties...";
            ((ButtonBase)this.m_buttonAdvancedDormerProperty).TextAlign = ContentAlignment.MiddleLeft;
            ((AdvancedButton)this.m_buttonAdvancedDormerProperty).TextOffset = 0;
            ((ButtonBase)this.m_buttonAdvancedDormerProperty).UseVisualStyleBackColor = false;
            ((Control)this.m_buttonAdvancedDormerProperty).Click += new EventHandler(this.OnAdvancedPropertiesClick);
            this.m_buttonRoofDelimiter.AdvancedMode = false;
            this.m_buttonRoofDelimiter.AutoCheck = false;
            ((Control)this.m_buttonRoofDelimiter).BackColor = Color.Transparent;
            ((AdvancedButton)this.m_buttonRoofDelimiter).BackColorGradient = Color.White;
            ((AdvancedButton)this.m_buttonRoofDelimiter).BorderStyleLeft = BorderStyles.None;
            ((AdvancedButton)this.m_buttonRoofDelimiter).BorderStyleRight = BorderStyles.None;
            this.m_buttonRoofDelimiter.BottomColorGradient = Color.Empty;
            this.m_buttonRoofDelimiter.Checked = false;
            ((AdvancedButton)this.m_buttonRoofDelimiter).DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonRoofDelimiter.Description = "Create roof delimiter";
            this.m_buttonRoofDelimiter.DisabledIcon = (Icon)null;
            ((Control)this.m_buttonRoofDelimiter).Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)204);
            ((AdvancedButton)this.m_buttonRoofDelimiter).ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonRoofDelimiter.Icon = (Icon)null;
            ((AdvancedButton)this.m_buttonRoofDelimiter).IconMouseDown = (Icon)null;
            this.m_buttonRoofDelimiter.IconMouseOver = (Icon)null;
            ((Control)this.m_buttonRoofDelimiter).Location = new Point(158, 0);
            ((Control)this.m_buttonRoofDelimiter).Name = "m_buttonRoofDelimeter";
            ((AdvancedButton)this.m_buttonRoofDelimiter).Orientation = Orientation.Horizontal;
            ((AdvancedButton)this.m_buttonRoofDelimiter).ShowDialogIndicator = false;
            ((AdvancedButton)this.m_buttonRoofDelimiter).ShowSettingsIndicator = false;
            ((Control)this.m_buttonRoofDelimiter).Size = new Size(88, 88);
            ((AdvancedButton)this.m_buttonRoofDelimiter).Style = ButtonStyles.Default;
            ((Control)this.m_buttonRoofDelimiter).TabIndex = 1;
            ((Control)this.m_buttonRoofDelimiter).Text = "Roof Delimiter";
            ((ButtonBase)this.m_buttonRoofDelimiter).TextAlign = ContentAlignment.BottomCenter;
            ((AdvancedButton)this.m_buttonRoofDelimiter).TextOffset = 0;
            ((AdvancedButton)this.m_buttonRoofDelimiter).AutoScaleIcon = true;
            this.m_buttonRoofDelimiter.ToolType = ToolTypes.RoofDelimiter;
            ((ButtonBase)this.m_buttonRoofDelimiter).UseVisualStyleBackColor = false;
            ((Control)this.m_listButtonsPanel).Dock = DockStyle.Top;
            ((Control)this.m_listButtonsPanel).Location = new Point(1, 360);
            this.m_listButtonsPanel.LayoutMode = LayoutModes.List;
            ((Control)this.m_listButtonsPanel).Name = "m_listButtonsPanel";
            ((Control)this.m_listButtonsPanel).Size = new Size(299, 85);
            ((Control)this.m_listButtonsPanel).TabIndex = 20;
            ((Control)this.m_listButtonsPanel).Controls.Add((Control)this.m_buttonAdvancedDormerProperty);
            ((Control)this.m_listButtonsPanel).Controls.Add((Control)this.m_buttonDeleteRoofDormer);
            ((Control)this.m_toolButtonsPanel).BackColor = Color.FromArgb(250, 250, 250);
            this.m_toolButtonsPanel.BoldHeader = true;
            this.m_toolButtonsPanel.BottomBorderImage = (Image)null;
            this.m_toolButtonsPanel.BottomBorderType = SeparatedGroupBoxBorderTypes.None;
            ((Control)this.m_toolButtonsPanel).Controls.Add((Control)this.m_buttonRoofDormerRectangular);
            ((Control)this.m_toolButtonsPanel).Controls.Add((Control)this.m_buttonRoofDormerTriangular);
            ((Control)this.m_toolButtonsPanel).Controls.Add((Control)this.m_buttonRoofDormerHipped);
            ((Control)this.m_toolButtonsPanel).Controls.Add((Control)this.m_buttonRoofDormerSpan);
            ((Control)this.m_toolButtonsPanel).Controls.Add((Control)this.m_buttonRoofDormerGable);
            ((Control)this.m_toolButtonsPanel).Controls.Add((Control)this.m_buttonRoofDormerTopRounded);
            ((Control)this.m_toolButtonsPanel).Dock = DockStyle.Top;
            this.m_toolButtonsPanel.DrawLeftLine = true;
            this.m_toolButtonsPanel.LayoutMode = LayoutModes.Tile;
            ((Control)this.m_toolButtonsPanel).Location = new Point(0, 10);
            ((Control)this.m_toolButtonsPanel).Name = "m_toolButtonsPanel";
            ((Control)this.m_toolButtonsPanel).Padding = new Padding(1, 10, 0, 0);
            ((Control)this.m_toolButtonsPanel).Size = new Size(300, 188);
            ((Control)this.m_toolButtonsPanel).TabIndex = 20;
            this.m_toolButtonsPanel.TabStop = false;
            this.m_toolButtonsPanel.TopBorderImage = (Image)null;
            this.m_toolButtonsPanel.TopBorderType = SeparatedGroupBoxBorderTypes.None;
            this.AutoScroll = true;
            ((Control)this).Controls.Add((Control)this.m_listButtonsPanel);
            ((Control)this).Controls.Add((Control)this.m_groupBoxRoofDormer);
            ((Control)this).Controls.Add((Control)this.m_toolButtonsPanel);
            ((Control)this).Name = "RoofDormerTabPage";
            ((Control)this).Padding = new Padding(0, 10, 0, 0);
            ((Control)this).Size = new Size(300, 459);
            ((Control)this.m_listButtonsPanel).ResumeLayout(false);
            ((Control)this.m_groupBoxRoofDormer).ResumeLayout(false);
            ((Control)this.m_toolButtonsPanel).ResumeLayout(false);
            ((Control)this).ResumeLayout(false);
        }

        public override WorkModes RepresentedWorkMode
        {
            get
            {
                return WorkModes.Model;
            }
        }

        protected override void OnUpdateControls()
        {
            base.OnUpdateControls();
            // With no dormer selected, every input is blanked and the delete and advanced buttons
            // are disabled.
            if (Get.CurRoofDormer == null)
            {
                this.ClearControls();
            }
            else
            {
                // All values come from ApertureEditor2, which reads them from the current dormer.
                this.m_textPrevNextName.Text = ApertureEditor2.GetRoofDormerName();
                this.m_numericRoofDormerWidth.SetValue(ApertureEditor2.GetRoofDormerWidth());
                this.HeightInput.SetValue(ApertureEditor2.GetRoofDormerHeight());
                this.m_numericRoofDormerWallThickness.SetValue(ApertureEditor2.GetRoofDormerWallThickness());
                this.m_numericRoofDormerAngle.SetValue(ApertureEditor2.GetRoofDormerAngle());
                this.m_numericRoofDormerDistanceX.SetValue(ApertureEditor2.GetRoofDormerDistanceX());
                this.m_numericRoofDormerMountingHeight.SetValue(ApertureEditor2.GetRoofDormerMountingHeight());
                ((Control)this.m_buttonDeleteRoofDormer).Enabled = true;
                // Advanced properties are available only when the factory returns a toolbar for
                // this dormer's constructor.
                this.EnableAdvancedProperties((object)DoubleLevelToolBarFactory.GetToolBarFor(Get.CurRoofDormer.Constructor) != null);
            }
            // Runs after the enable step, so a toolbar whose button was just unchecked gets
            // hidden.
            this.UpdateAdvancedToolBar();
            // The creation buttons are disabled when ViewMode equals 128 or when no roof bevel is
            // available.
            bool enabled = (int)Get.UIManager.ViewMode != 128 && this.CanCreateDormer();
            ((Control)this.m_buttonRoofDelimiter).Enabled = enabled;
            ((Control)this.m_buttonRoofDormerRectangular).Enabled = enabled;
            ((Control)this.m_buttonRoofDormerTriangular).Enabled = enabled;
            ((Control)this.m_buttonRoofDormerHipped).Enabled = enabled;
            ((Control)this.m_buttonRoofDormerSpan).Enabled = enabled;
            ((Control)this.m_buttonRoofDormerGable).Enabled = enabled;
            ((Control)this.m_buttonRoofDormerTopRounded).Enabled = enabled;
        }

        protected override void OnUpdateControlsInLocalEditingMode()
        {
            // Width and distance X are read for the local selection and stay editable, matching
            // the change handlers that route only these two through ModelUpdater.
            this.m_numericRoofDormerWidth.SetValue(ModelUpdater.GetRoofDormerWidth(base.GetLocalEditingSelection()));
            this.m_numericRoofDormerDistanceX.SetValue(ModelUpdater.GetRoofDormerDistanceX(base.GetLocalEditingSelection()));
            // The remaining values come from the current dormer and are flagged read-only before
            // display, because their handlers write only through ApertureEditor2.
            DoubleEx doubleEx = ApertureEditor2.GetRoofDormerHeight();
            doubleEx.ReadOnly = true;
            this.HeightInput.SetValue(doubleEx);
            doubleEx = ApertureEditor2.GetRoofDormerAngle();
            doubleEx.ReadOnly = true;
            this.m_numericRoofDormerAngle.SetValue(doubleEx);
            doubleEx = ApertureEditor2.GetRoofDormerWallThickness();
            doubleEx.ReadOnly = true;
            this.m_numericRoofDormerWallThickness.SetValue(doubleEx);
            doubleEx = ApertureEditor2.GetRoofDormerMountingHeight();
            doubleEx.ReadOnly = true;
            this.m_numericRoofDormerMountingHeight.SetValue(doubleEx);
        }

        private bool CanCreateDormer()
        {
            // A selected roof bevel is enough; otherwise any wall on the current level with an
            // available bevel allows creation.
            if (Get.CurRoofBevel != null)
                return true;
            // HasRoofBevelWalls returns false when there is no current level.
            return RoofDormerTabPage.HasRoofBevelWalls;
        }

        private static bool HasRoofBevelWalls
        {
            get
            {
                Level curLevel = Get.CurLevel;
                if (curLevel == null)
                    return false;
                // Stops at the first wall whose RoofBevel.IsAvailable is true; an empty wall list
                // yields false.
                foreach (Wall wall in curLevel.Walls)
                {
                    if (wall.RoofBevel.IsAvailable)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// While the advanced properties button is pressed the current dormer's toolbar is shown;
        /// a toolbar shown before for another dormer is hidden.
        /// </summary>
        private void UpdateAdvancedToolBar()
        {
            AdvancedToolBar toolBar = Get.CurRoofDormer == null ? null : DoubleLevelToolBarFactory.GetToolBarFor(Get.CurRoofDormer.Constructor);
            // An unchecked button forces null, so any shown toolbar is hidden below.
            if (!this.m_buttonAdvancedDormerProperty.Checked)
                toolBar = null;
            // Compared by reference: the same toolbar stays visible and is only shown and
            // refreshed again.
            if (this.CurrentToolBar != null && this.CurrentToolBar != toolBar)
                this.CurrentToolBar.Hide();
            this.CurrentToolBar = toolBar;
            if (toolBar == null)
                return;
            // Shown with the page's form as owner, then refreshed so it reflects the current
            // dormer.
            toolBar.Show(this.FindForm());
            toolBar.UpdateControls();
        }

        private void EnableAdvancedProperties(bool enabled)
        {
            ((Control)this.m_buttonAdvancedDormerProperty).Enabled = enabled;
            if (enabled)
                return;
            // Disabling also unchecks, so the next UpdateAdvancedToolBar hides any open toolbar.
            this.m_buttonAdvancedDormerProperty.Checked = false;
        }

        private AdvancedToolBar CurrentToolBar
        {
            get
            {
                return this.m_advancedToolBar;
            }
            set
            {
                this.m_advancedToolBar = value;
            }
        }

        protected override void InitializeControl()
        {
            base.InitializeControl();
            // A failure loading icons is reported but does not stop initialization; the dormer
            // button icon and theme subscription still follow.
            try
            {
                this.UpdateIcons();
            }
            catch (Exception ex)
            {
                ErrorManager.Report("RoofTabPage::InitializeControl", "", ex, "", true);
            }
            this.UpdateRoofDormerButtonIcon();
            // On a skin theme change the tool and list icons reload. The main dormer button icon
            // is refreshed only on tool changes.
            Get.SkinManager.SkinThemeChanged += new EventHandler(this.OnSkinThemeChanged);
        }

        private void OnSkinThemeChanged(object s, EventArgs e)
        {
            this.UpdateIcons();
        }

        private void UpdateIcons()
        {
            // Only IconIDs are set here; UpdateButtonIcons on the panel is called afterwards for
            // its buttons.
            this.m_buttonRoofDormerRectangular.IconID = "RoofDormers\\Rectangular.ico";
            this.m_buttonRoofDormerTriangular.IconID = "RoofDormers\\Triangular.ico";
            this.m_buttonRoofDormerHipped.IconID = "RoofDormers\\Hipped.ico";
            this.m_buttonRoofDormerSpan.IconID = "RoofDormers\\Span.ico";
            this.m_buttonRoofDormerGable.IconID = "RoofDormers\\Gable.ico";
            this.m_buttonRoofDormerTopRounded.IconID = "RoofDormers\\TopRounded.ico";
            this.m_toolButtonsPanel.UpdateButtonIcons();
            // The list buttons take 24-pixel icons fetched directly from the skin manager.
            this.m_buttonDeleteRoofDormer.Icon = Get.SkinManager.GetIconById("Main\\iDelete.ico", 24);
            this.m_buttonAdvancedDormerProperty.Icon = Get.SkinManager.GetIconById("LevelEditor\\AdvancedDormerProperty.ico", 24);
        }

        public override PanelRefreshTypes GetRefreshType(object obj, ChangeAspect aspect)
        {
            // Only wall and dormer changes trigger a list refresh; other objects leave the page as
            // is.
            if (obj is Wall)
                return PanelRefreshTypes.ListRefresh;
            if (obj is RoofDormer)
                return PanelRefreshTypes.ListRefresh;
            return PanelRefreshTypes.NoUpdate;
        }

        private void ClearControls()
        {
            // Every numeric input gets DoubleEx.NaN, and the name box gets an empty string.
            DoubleEx doubleEx = DoubleEx.NaN;
            this.m_textPrevNextName.Text = string.Empty;
            this.m_numericRoofDormerWidth.SetValue(doubleEx);
            this.HeightInput.SetValue(doubleEx);
            this.m_numericRoofDormerWallThickness.SetValue(doubleEx);
            this.m_numericRoofDormerAngle.SetValue(doubleEx);
            this.m_numericRoofDormerDistanceX.SetValue(doubleEx);
            this.m_numericRoofDormerMountingHeight.SetValue(doubleEx);
            ((Control)this.m_buttonDeleteRoofDormer).Enabled = false;
            this.EnableAdvancedProperties(false);
        }

        private void StartRoofDormerTool(RoofDormerTypes type)
        {
            // The type is stored before switching tools, so OnCurrentToolChanged reads the new
            // type when it rebuilds the button icon.
            CreateRoofDormerTool.SharedDormerTypes = type;
            Get.UIManager.SetCurrentToolType(ToolTypes.RoofDormer);
        }

        private void OnPrevRoofDormerClick(object s, EventArgs e)
        {
            ApertureEditor2.SelectPreviousRoofDormer();
        }

        private void OnNextRoofDormerClick(object s, EventArgs e)
        {
            ApertureEditor2.SelectNextRoofDormer();
        }

        private void OnWidthChanged(object s, EventArgs e)
        {
            // Nothing is written while base.EditProtection is set.
            if (base.EditProtection)
                return;
            double additionalDistance = this.m_numericRoofDormerWidth.GetValue();
            // In a local edit page the value applies to the local editing selection; otherwise it
            // goes to the current dormer through ApertureEditor2.
            if (base.IsLocalEditTabPage)
                ModelUpdater.SetRoofDormerWidth(base.GetLocalEditingSelection(), additionalDistance);
            else
                ApertureEditor2.SetRoofDormerWidth(additionalDistance);
        }

        private void OnHeightChanged(object s, EventArgs e)
        {
            if (base.EditProtection)
                return;
            // Always goes through ApertureEditor2, unlike width; in local editing mode this input
            // is shown read-only.
            ApertureEditor2.SetRoofDormerHeight(this.HeightInput.GetValue());
        }

        private void OnWallThicknessChanged(object s, EventArgs e)
        {
            if (base.EditProtection)
                return;
            ApertureEditor2.SetRoofDormerWallThickness(this.m_numericRoofDormerWallThickness.GetValue());
        }

        private void OnAngleChanged(object s, EventArgs e)
        {
            if (base.EditProtection)
                return;
            ApertureEditor2.SetRoofDormerAngle(this.m_numericRoofDormerAngle.GetValue());
        }

        private void OnDistanceXChanged(object s, EventArgs e)
        {
            if (base.EditProtection)
                return;
            double additionalDistanceX = this.m_numericRoofDormerDistanceX.GetValue();
            // Same routing as OnWidthChanged: local selection through ModelUpdater, otherwise
            // ApertureEditor2.
            if (base.IsLocalEditTabPage)
                ModelUpdater.SetRoofDormerDistanceX(base.GetLocalEditingSelection(), additionalDistanceX);
            else
                ApertureEditor2.SetRoofDormerDistanceX(additionalDistanceX);
        }

        private void OnMountingHeightChanged(object s, EventArgs e)
        {
            if (base.EditProtection)
                return;
            ApertureEditor2.SetRoofDormerMountingHeight(this.m_numericRoofDormerMountingHeight.GetValue());
        }

        private void OnDeleteClick(object s, EventArgs e)
        {
            ApertureEditor2.DeleteRoofDormer();
        }

        private void OnCatslideClick(object s, EventArgs e)
        {
            this.StartRoofDormerTool(RoofDormerTypes.Rectangular);
        }

        private void OnTriangularClick(object s, EventArgs e)
        {
            this.StartRoofDormerTool(RoofDormerTypes.Triangular);
        }

        private void OnEyebrowClick(object s, EventArgs e)
        {
            this.StartRoofDormerTool(RoofDormerTypes.Gable);
        }

        private void OnHippedClick(object s, EventArgs e)
        {
            this.StartRoofDormerTool(RoofDormerTypes.Hipped);
        }

        private void OnGableClick(object s, EventArgs e)
        {
            this.StartRoofDormerTool(RoofDormerTypes.Span);
        }

        private void OnTopRoundedClick(object s, EventArgs e)
        {
            this.StartRoofDormerTool(RoofDormerTypes.TopRounded);
        }

        private void OnRoofDormerButtonRightClick(object s, EventArgs e)
        {
            // The popup is 204 by 340 pixels. The offset aligns its right edge with the button's
            // right edge, just below the button: for an 88 by 88 button the client point is (-116,
            // 88).
            Size size = new Size(204, 340);
            Point location = this.m_buttonRoofDormer.PointToScreen(new Point(-size.Width + ((Control)this.m_buttonRoofDormer).Width, ((Control)this.m_buttonRoofDormer).Height));
            new RoofDormerTypeSelectionPanel().ShowAt(location, size);
        }

        private void OnCurrentToolChanged()
        {
            // Other tool changes are ignored, because the icon depends only on the roof dormer
            // tool's shared type.
            if (Get.UIManager.CurrentToolType != ToolTypes.RoofDormer)
                return;
            this.UpdateRoofDormerButtonIcon();
        }

        private void UpdateRoofDormerButtonIcon()
        {
            // The icon id is built from the enum name, so RoofDormerTypes.Hipped gives
            // "\RoofDormers\Hipped.ico", loaded at 64 pixels.
            string id = "\\RoofDormers\\" + (object)CreateRoofDormerTool.SharedDormerTypes + ".ico";
            try
            {
                this.m_buttonRoofDormer.Icon = Get.SkinManager.GetIconById(id, 64);
            }
            catch (Exception ex)
            {
                // On a lookup failure the error is reported and the button is left without an
                // icon.
                ErrorManager.Report("RoofDormerTabPage::UpdateRoofDormerButtonIcon", "", ex, "", true);
                this.m_buttonRoofDormer.Icon = (Icon)null;
            }
        }

        private void OnAdvancedPropertiesClick(object s, EventArgs e)
        {
            // The button's top-left corner is converted from screen to form client coordinates.
            Point point = this.m_buttonAdvancedDormerProperty.PointToScreen(new Point(0, 0));
            Point screenPoint = ((Control)this.m_buttonAdvancedDormerProperty).FindForm().PointToClient(point);
            if (Get.CurRoofDormer == null)
                return;
            AdvancedToolBar tab = DoubleLevelToolBarFactory.GetToolBarFor(Get.CurRoofDormer.Constructor);
            if (tab != null)
            {
                // The toolbar starts 4 pixels below the button's bottom edge and 10 pixels to the
                // right. A button at client (40, 364) with height 35 gives (50, 403).
                screenPoint.Y += ((Control)this.m_buttonAdvancedDormerProperty).Height + 4;
                screenPoint.X += 10;
                tab.StartingLocation = screenPoint;
            }
            // Shows or hides the toolbar depending on whether the button is checked.
            this.UpdateAdvancedToolBar();
        }
    }
}

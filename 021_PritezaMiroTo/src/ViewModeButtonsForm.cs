/*
 * A borderless panel form that shows a right-docked strip of tab buttons for switching the
 * application's view mode and mirrors the current work and view mode. A click maps the button to a
 * ViewModes value, passes it to the module and the operation manager, then UpdateViewModeButtons
 * shows, enables and unchecks buttons by WorkModes, checks the one for the current ViewMode and
 * calls OnResize. That resize path brings in GetWidth, which sizes the form from the count of
 * visible buttons; GetFormLocation, which anchors it to the parent's right edge; and
 * OnUpdateControlsOnResize, which clips it to an outline with a raised tab over the checked
 * button. InitForm relies on the DPI-scaled sizes set in the constructor and subscribes to
 * document and edition events.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.Document;
using Priteza.Framework.Edition;
using Priteza.Framework.Skin;
using Priteza.Framework.UI;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;

namespace Priteza.MiroTo
{
    public class ViewModeButtonsForm : PritezaPanelForm
    {
        #region Private types

        /// <summary>
        /// Highlight checks a button, while Normal and Disabled both uncheck it. Enabled and
        /// visible states are set separately, by the bool overload of SetButtonState.
        /// </summary>
        private enum ViewModeButtonState { Highlight, Disabled, Normal };

        #endregion


        #region Private fields

        private IContainer components;
        /// <summary>
        /// The design-time locations put 3D rightmost, then Wall, Floor, the splitter, Mural, Mural
        /// Top, Aperture Side, Ceiling and Dormer.
        /// </summary>
        private AdvancedButton m_buttonFloorView;
        private AdvancedButton m_buttonWallView;
        private AdvancedButton m_button3DView;
        private AdvancedButton m_buttonMuralView;
        private AdvancedButton m_buttonMuralTopView;
        /// <summary>
        /// Spacer between Floor and Mural. CountVisibleButtons and FindCheckedButton skip it, and
        /// GetWidth adds its width whenever the visible count is neither 0 nor 3.
        /// </summary>
        private Panel m_panelSplitter;
        private AdvancedButton m_buttonCeilView;
        private AdvancedButton m_buttonApertureSideView;
        private AdvancedButton m_buttonDormerView;

        /// <summary>
        /// These four sizes start as unscaled pixels. The constructor replaces each one with its
        /// DPI-compensated value, so every later reader gets scaled pixels.
        /// </summary>
        private int ivhButtonWidth = 78;
        private int ivhFormHeight = 35;
        private int ivhSplitterWidth = 24;
        /// <summary>
        /// Gap kept between the form's right edge and the parent's right edge in GetFormLocation.
        /// </summary>
        private int ivhSplitterOffset = 40;
        /// <summary>
        /// Stays true until the first 3D click after a new main document; while true, that click is
        /// wrapped in the initializing message.
        /// </summary>
        private bool ivhIsFirstClick = true;

        #endregion

        #region Constructor and initialization

        public ViewModeButtonsForm()
        {
            InitializeComponent();

            this.EnabledButtonViewMode = false;

            ivhButtonWidth = DpiCompensateHelper.CompensateDpi(ivhButtonWidth);
            ivhSplitterWidth = DpiCompensateHelper.CompensateDpi(ivhSplitterWidth);
            ivhFormHeight = DpiCompensateHelper.CompensateDpi(ivhFormHeight);
            ivhSplitterOffset = DpiCompensateHelper.CompensateDpi(ivhSplitterOffset);

            // Applied after scaling, so the scaled height replaces the 108-pixel height from the
            // designer's ClientSize.
            this.Height = ivhFormHeight;
        }

        protected override void InitForm()
        {
            base.InitForm();
            
            // This loop also sets the splitter to the button width, so the splitter width below
            // must be set after it.
            foreach (Control widget in this.Controls)
                widget.Width = ivhButtonWidth;

            this.m_panelSplitter.Width = ivhSplitterWidth;
            this.m_panelSplitter.BackColor = ColorSchema.TabButtonBackColor;

            // The starting width matches the three-button case of GetWidth.
            this.Width = 3 * ivhButtonWidth;

            // A new main document resets the first-click flag, and an edition load reapplies the
            // skin colour.
            Get.DocumentManager.OnNewMainDocumentCreated += new DocumentManager.MainDocumentHandler(OnNewMainDocumentCreated);
            Get.EditionManager.EditionLoadedEvent += new EditionLoadedDelegate(OnEditionLoaded);
        }

        private void OnEditionLoaded()
        {
            this.InitSkinResources();
        }

        /// <summary>
        /// Reapplied on each edition load, so the splitter follows the current ColorSchema.
        /// </summary>
        protected override void InitSkinResources()
        {
            this.m_panelSplitter.BackColor = ColorSchema.TabButtonBackColor;
        }

        #endregion

        #region Overrides and event handlers

        protected override void OnUpdateControlsOnResize()
        {
            // This replaces the 0.6 opacity set in the designer.
            this.Opacity = Get.PritezaSettings.UseTransparencyInPanels ? 0.8 : 1.0;
            // Rebuilt on every resize, because the outline depends on Width, Height and where the
            // checked button sits.
            this.Region = new Region(CreateFormPath());
        }

        /// <summary>
        /// The width comes from the visible buttons; with unscaled sizes, 0 buttons give 0, 3 give
        /// 234 with no splitter, and 5 give 5*78+24 = 414.
        /// </summary>
        protected override int GetWidth()
        {
            int noPixels;
            int widgetCount = CountVisibleButtons();
            if (widgetCount == 0)
            {
                noPixels = 0;
            }
            else if (widgetCount == 3)
            {
                noPixels = 3 * ivhButtonWidth;
            }
            else
            {
                noPixels = widgetCount * ivhButtonWidth + ivhSplitterWidth;
            }

            if (this.ParentControl == null)
                return noPixels;

            // When there is a parent, the strip is capped at the parent's width.
            return Math.Min(this.ParentControl.Width, noPixels);
        }

        /// <summary>
        /// The outline runs along the top at y=innerBorder, rises to y=0 across the checked button
        /// to form a tab, then goes down the right side, around rounded bottom corners and back up
        /// the left. At unscaled DPI, with the checked button at X=78, the top sits at y=2 from 0
        /// to 78, at y=0 from 78 to 156, and at y=2 again out to Width.
        /// </summary>
        private GraphicsPath CreateFormPath()
        {
            // Below 10 pixels wide the path is empty, which gives the form an empty region.
            if (this.Width < 10)
                return new GraphicsPath();

            bool roundedEdges = true;
            int cornerRadius = roundedEdges ? DpiCompensateHelper.CompensateDpi(3) : 0;

            int h = 2 * cornerRadius;
            int innerBorder = DpiCompensateHelper.CompensateDpi(2);

            AdvancedButton sel = this.FindCheckedButton();
            // With no checked button, the tab sits over the leftmost button width starting at x=0.
            int ivhSelectedRectLeft = sel?.Location.X ?? 0;
            int ivhSelectedRectRight = ivhSelectedRectLeft + ivhButtonWidth;
            // The top of the square that holds the bottom-corner arcs; each arc has diameter h,
            // twice the corner radius.
            int ivhSelectedRectBottom = this.Height - h;

            GraphicsPath g = new GraphicsPath();
            g.AddLine(0, innerBorder, ivhSelectedRectLeft, innerBorder);
            g.AddLine(ivhSelectedRectLeft, innerBorder, ivhSelectedRectLeft, 0);
            g.AddLine(ivhSelectedRectLeft, 0, ivhSelectedRectRight, 0);
            g.AddLine(ivhSelectedRectRight, 0, ivhSelectedRectRight, innerBorder);
            g.AddLine(ivhSelectedRectRight, innerBorder, this.Width, innerBorder);
            g.AddLine(this.Width, 0, this.Width, this.Height - cornerRadius);
            if (roundedEdges)
                g.AddArc(this.Width - h - 1, ivhSelectedRectBottom - 1, h, h, 0, 90);
            g.AddLine(this.Width - cornerRadius, this.Height, cornerRadius, this.Height);
            if (roundedEdges)
                g.AddArc(0, ivhSelectedRectBottom - 1, h, h, 90, 90);
            g.AddLine(0, this.Height - cornerRadius, 0, innerBorder);
            g.CloseFigure();
            return g;
        }

        /// <summary>
        /// Returns the first checked AdvancedButton in Controls order, or null. The splitter is a
        /// Panel, so it is excluded both by the comparison and by the cast.
        /// </summary>
        private AdvancedButton FindCheckedButton()
        {
            foreach (Control widget in this.Controls)
            {
                if (widget != this.m_panelSplitter)
                {
                    AdvancedButton b = widget as AdvancedButton;
                    if (b != null && b.Checked)
                        return b;
                }
            }
            return null;
        }

        protected override Point GetFormLocation()
        {
            // With no parent control, a fixed fallback point is used.
            if (this.ParentControl == null)
                return new Point(1700, 71);

            // Right-aligns the form against the parent, inset by the offset: a parent at X=100
            // with width 1000, a form of 234 and an offset of 40 give 826. Math.Max stops the form
            // from starting left of the parent.
            int test = this.ParentControl.Location.X + this.ParentControl.Width - this.Width - ivhSplitterOffset;
            return new Point(Math.Max(this.ParentControl.Location.X, test), this.ParentControl.Location.Y);
        }

        protected override void OnParentControl_Resize(object sender, EventArgs e)
        {
            base.OnParentControl_Resize(sender, e);
            // Checked again on every parent resize; fullscreen or consultation mode hides the
            // strip.
            this.Visible = !Get.UIManager.FullscreenView && !Get.UIManager.ConsultationMode;
        }

        private void OnViewModeButtonClick(object sender, EventArgs args)
        {
            ViewModes viewMode = GetViewMode((Button)sender);

            // Senders that map to no view mode are ignored.
            if (viewMode == ViewModes.NotValid)
                return;

            if (viewMode == ViewModes.View3D && ivhIsFirstClick)
            {
                // The flag is cleared before the try, so a change that throws does not show the
                // message again on the next 3D click. The finally block still clears the message.
                ivhIsFirstClick = false;
                try
                {
                    MessageManager.GetInstance().ShowMessage(FrameworkStrings.INITIAIZING);
                    ChangeViewMode(viewMode);
                    UpdateViewModeButtons();
                }
                finally
                {
                    MessageManager.GetInstance().ClearMessages();
                }
            }
            else
            {
                ChangeViewMode(viewMode);
                UpdateViewModeButtons();
            }
        }

        private void OnNewMainDocumentCreated()
        {
            // Re-arms the initializing message for the first 3D click in the new document.
            ivhIsFirstClick = true;
        }

        /// <summary>
        /// Matches the sender by reference against the eight buttons; anything else gives NotValid.
        /// </summary>
        private ViewModes GetViewMode(Button sender)
        {
            if (sender == m_button3DView)
                return ViewModes.View3D;
            else if (sender == m_buttonFloorView)
                return ViewModes.FloorView;
            else if (sender == m_buttonWallView)
                return ViewModes.WallView;
            else if (sender == m_buttonMuralView)
                return ViewModes.MuralFullView;
            else if (sender == m_buttonMuralTopView)
                return ViewModes.MuralTopBottomView;
            else if (sender == m_buttonApertureSideView)
                return ViewModes.ApertureSideView;
            else if (sender == m_buttonCeilView)
                return ViewModes.CeilView;
            else if (sender == m_buttonDormerView)
                return ViewModes.Dormer;

            return ViewModes.NotValid;
        }

        private void ChangeViewMode(ViewModes viewMode)
        {
            // The module is set first, and then the operation manager runs the operation named by
            // the signature string with the same value.
            ModuleImpl.SetViewMode(viewMode);
            Get.OperationManager.Execute("void ChangeViewMode(ViewMode)", viewMode);
        }

        private ViewModes ViewMode
        {
            get { return Get.UIManager.ViewMode; }
        }

        /// <summary>
        /// Work modes are handled in four groups. The first hides the business buttons and shows
        /// Floor, Wall and 3D, plus Mural only in five modes. The second shows all eight. The third
        /// hides everything except Floor and Wall, which stay visible but disabled, and 3D. The
        /// fourth hides all eight, so GetWidth returns 0. Unlisted modes keep the current
        /// visibility.
        /// </summary>
        internal void UpdateViewModeButtons()
        {
            WorkModes workMode = Get.UIManager.WorkMode;
            switch (workMode)
            {
                case WorkModes.NoMural:
                case WorkModes.OutOfMuralBoardersView:
                case WorkModes.FrozenView:
                case WorkModes.WallView:
                case WorkModes.FixedZoom:
                case WorkModes.FloorView:
                case WorkModes.NonConsultedMode:
                case WorkModes.FloorLayViewOnly:
                case WorkModes.PanoramicViewOnly:
                case WorkModes.CutOutsSelectionView:
                    HideBusinessButtons(false);
                    SetButtonState(m_buttonFloorView, true);
                    SetButtonState(m_buttonWallView, true);
                    SetButtonState(m_button3DView, true);
                    if (workMode == WorkModes.OutOfMuralBoardersView || workMode == WorkModes.FrozenView || workMode == WorkModes.WallView
                        || workMode == WorkModes.FixedZoom || workMode == WorkModes.FloorView)
                        SetButtonState(m_buttonMuralView, true);
                    else
                        SetButtonState(m_buttonMuralView, false);
                    break;
                case WorkModes.MuralBoardersView:
                case WorkModes.MuralView:
                case WorkModes.FrozenMuralView:
                case WorkModes.ApertureSideView:
                case WorkModes.ApertureSideMuralView:
                case WorkModes.ApertureSideFrozenMuralView:
                case WorkModes.WallOptionsView:
                case WorkModes.ZoomOutView:
                case WorkModes.SliderBasedViews:
                    SetButtonState(m_buttonFloorView, true);
                    SetButtonState(m_buttonWallView, true);
                    SetButtonState(m_button3DView, true);
                    SetButtonState(m_buttonMuralView, true);
                    SetButtonState(m_buttonMuralTopView, true);
                    SetButtonState(m_buttonApertureSideView, true);
                    SetButtonState(m_buttonCeilView, true);
                    SetButtonState(m_buttonDormerView, true);
                    break;
                case WorkModes.FreeView3d:
                case WorkModes.Walk:
                    HideBusinessButtons(true);
                    DisableFloorAndWallButtons();
                    SetButtonState(m_button3DView, true);
                    break;
                case WorkModes.ModeZoom:
                case WorkModes.ModeRotate:
                case WorkModes.ModePan:
                    HideBusinessButtons(true);
                    SetButtonState(m_buttonFloorView, false);
                    SetButtonState(m_buttonWallView, false);
                    SetButtonState(m_button3DView, false);
                    break;
            }

            // This has to follow the state changes above, because SetButtonState with true
            // unchecks its button. OnResize then recomputes the width, location and region.
            HighlightCurrentViewMode();
            this.OnResize();
        }

        /// <summary>
        /// Counts visible controls other than the splitter; the splitter's own visibility is
        /// ignored.
        /// </summary>
        private int CountVisibleButtons()
        {
            int ret = 0;
            foreach (Control widget in this.Controls)
            {
                if (widget != this.m_panelSplitter && widget.Visible)
                    ret++;
            }
            return ret;
        }

        private void HighlightCurrentViewMode()
        {
            // Checks at most one button. A ViewMode with no case here adds no check.
            switch (ViewMode)
            {
                case ViewModes.FloorView:
                    SetButtonState(m_buttonFloorView, ViewModeButtonState.Highlight);
                    break;
                case ViewModes.WallView:
                    SetButtonState(m_buttonWallView, ViewModeButtonState.Highlight);
                    break;
                case ViewModes.MuralFullView:
                    SetButtonState(m_buttonMuralView, ViewModeButtonState.Highlight);
                    break;
                case ViewModes.MuralTopBottomView:
                    SetButtonState(m_buttonMuralTopView, ViewModeButtonState.Highlight);
                    break;
                case ViewModes.ApertureSideView:
                    SetButtonState(m_buttonApertureSideView, ViewModeButtonState.Highlight);
                    break;
                case ViewModes.Dormer:
                    SetButtonState(m_buttonDormerView, ViewModeButtonState.Highlight);
                    break;
                case ViewModes.CeilView:
                    SetButtonState(m_buttonCeilView, ViewModeButtonState.Highlight);
                    break;
                case ViewModes.View3D:
                    SetButtonState(m_button3DView, ViewModeButtonState.Highlight);
                    break;

            }
        }

        private void SetButtonState(AdvancedButton b, ViewModeButtonState state)
        {
            switch (state)
            {
                case ViewModeButtonState.Highlight:
                    b.Checked = true;
                    break;
                case ViewModeButtonState.Normal:
                    b.Checked = false;
                    break;
                case ViewModeButtonState.Disabled:
                    b.Checked = false;
                    break;
            }

            // Requests a repaint after every state change.
            b.Invalidate();
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            // Becomes visible whenever it gets a parent; the next parent resize may hide it again.
            if (this.Parent != null)
                this.Visible = true;
        }

        /// <summary>
        /// The true flag hides and disables Mural as well; the four business buttons are always
        /// hidden and disabled. All eight buttons are then unchecked, but the enabled and visible
        /// states of Floor, Wall and 3D are left as they were.
        /// </summary>
        private void HideBusinessButtons(bool nonBusinessViewMode)
        {
            if (nonBusinessViewMode)
            {
                this.m_buttonMuralView.Enabled = false;
                this.m_buttonMuralView.Visible = false;
            }

            this.m_buttonMuralTopView.Enabled = false;
            this.m_buttonApertureSideView.Enabled = false;
            this.m_buttonCeilView.Enabled = false;
            this.m_buttonDormerView.Enabled = false;

            this.m_buttonMuralTopView.Visible = false;
            this.m_buttonApertureSideView.Visible = false;
            this.m_buttonCeilView.Visible = false;
            this.m_buttonDormerView.Visible = false;

            this.SetButtonState(this.m_button3DView, ViewModeButtonState.Disabled);
            this.SetButtonState(this.m_buttonFloorView, ViewModeButtonState.Disabled);
            this.SetButtonState(this.m_buttonWallView, ViewModeButtonState.Disabled);
            this.SetButtonState(this.m_buttonMuralView, ViewModeButtonState.Disabled);
            this.SetButtonState(this.m_buttonMuralTopView, ViewModeButtonState.Disabled);
            this.SetButtonState(this.m_buttonApertureSideView, ViewModeButtonState.Disabled);
            this.SetButtonState(this.m_buttonCeilView, ViewModeButtonState.Disabled);
            this.SetButtonState(this.m_buttonDormerView, ViewModeButtonState.Disabled);
        }

        /// <summary>
        /// Leaves Floor and Wall visible but disabled. Each property is written only when it
        /// differs.
        /// </summary>
        private void DisableFloorAndWallButtons()
        {
            if (this.m_buttonFloorView.Enabled)
                this.m_buttonFloorView.Enabled = false;
            if (!this.m_buttonFloorView.Visible)
                this.m_buttonFloorView.Visible = true;

            if (this.m_buttonWallView.Enabled)
                this.m_buttonWallView.Enabled = false;
            if (!this.m_buttonWallView.Visible)
                this.m_buttonWallView.Visible = true;
        }

        /// <summary>
        /// True leaves the button unchecked, enabled and visible; false leaves it unchecked,
        /// disabled and hidden.
        /// </summary>
        private void SetButtonState(AdvancedButton b, bool state)
        {
            if (state)
                SetButtonState(b, ViewModeButtonState.Normal);
            else
                SetButtonState(b, ViewModeButtonState.Disabled);

            b.Enabled = state;
            b.Visible = state;
        }

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every button is wired to OnViewModeButtonClick. The 78-pixel widths, the 108-pixel
        /// heights and the 705x108 client size are replaced at runtime by the constructor and
        /// InitForm.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_buttonFloorView = new AdvancedButton();
            this.m_button3DView = new AdvancedButton();
            this.m_buttonWallView = new AdvancedButton();
            this.m_buttonMuralView = new AdvancedButton();
            this.m_buttonMuralTopView = new AdvancedButton();
            this.m_panelSplitter = new Panel();
            this.m_buttonCeilView = new AdvancedButton();
            this.m_buttonApertureSideView = new AdvancedButton();
            this.m_buttonDormerView = new AdvancedButton();
            this.SuspendLayout();
            // 
            // m_buttonFloorView
            // 
            this.m_buttonFloorView.ActiveTextColor = false;
            this.m_buttonFloorView.AdvancedMode = false;
            this.m_buttonFloorView.AutoCheck = false;
            this.m_buttonFloorView.AutoScaleIcon = false;
            this.m_buttonFloorView.BackColor = Color.Transparent;
            this.m_buttonFloorView.BackColorGradient = Color.White;
            this.m_buttonFloorView.BackgroundImageLayout = ImageLayout.Stretch;
            this.m_buttonFloorView.BorderStyleLeft = BorderStyles.None;
            this.m_buttonFloorView.BorderStyleRight = BorderStyles.None;
            this.m_buttonFloorView.BottomColorGradient = Color.Empty;
            this.m_buttonFloorView.Checked = false;
            this.m_buttonFloorView.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonFloorView.Description = "Floor View";
            this.m_buttonFloorView.DisabledIcon = null;
            this.m_buttonFloorView.Dock = DockStyle.Right;
            this.m_buttonFloorView.FlatStyle = FlatStyle.Flat;
            this.m_buttonFloorView.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.m_buttonFloorView.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonFloorView.Icon = null;
            this.m_buttonFloorView.IconMouseDown = null;
            this.m_buttonFloorView.IconMouseOver = null;
            this.m_buttonFloorView.IgnoreSkin = false;
            this.m_buttonFloorView.Location = new Point(471, 0);
            this.m_buttonFloorView.Name = "m_buttonFloorView";
            this.m_buttonFloorView.Orientation = Orientation.Horizontal;
            this.m_buttonFloorView.ShowDialogIndicator = false;
            this.m_buttonFloorView.ShowSettingsIndicator = false;
            this.m_buttonFloorView.Size = new Size(78, 108);
            this.m_buttonFloorView.Style = ButtonStyles.TabButton;
            this.m_buttonFloorView.TabIndex = 2;
            this.m_buttonFloorView.TabStop = false;
            this.m_buttonFloorView.Text = "Floor";
            this.m_buttonFloorView.TextAntiAlias = false;
            this.m_buttonFloorView.TextOffset = 0;
            this.m_buttonFloorView.UseOverline = true;
            this.m_buttonFloorView.UseRightLine = false;
            this.m_buttonFloorView.UseVisualStyleBackColor = false;
            this.m_buttonFloorView.Click += new EventHandler(this.OnViewModeButtonClick);
            // 
            // m_button3DView
            // 
            this.m_button3DView.ActiveTextColor = false;
            this.m_button3DView.AdvancedMode = false;
            this.m_button3DView.AutoCheck = false;
            this.m_button3DView.AutoScaleIcon = false;
            this.m_button3DView.BackColor = Color.Transparent;
            this.m_button3DView.BackColorGradient = Color.White;
            this.m_button3DView.BackgroundImageLayout = ImageLayout.Stretch;
            this.m_button3DView.BorderStyleLeft = BorderStyles.Separator;
            this.m_button3DView.BorderStyleRight = BorderStyles.Separator;
            this.m_button3DView.BottomColorGradient = Color.Empty;
            this.m_button3DView.Checked = false;
            this.m_button3DView.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_button3DView.Description = "3D View";
            this.m_button3DView.DisabledIcon = null;
            this.m_button3DView.Dock = DockStyle.Right;
            this.m_button3DView.FlatStyle = FlatStyle.Flat;
            this.m_button3DView.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.m_button3DView.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_button3DView.Icon = null;
            this.m_button3DView.IconMouseDown = null;
            this.m_button3DView.IconMouseOver = null;
            this.m_button3DView.IgnoreSkin = false;
            this.m_button3DView.Location = new Point(627, 0);
            this.m_button3DView.Name = "m_button3DView";
            this.m_button3DView.Orientation = Orientation.Horizontal;
            this.m_button3DView.ShowDialogIndicator = false;
            this.m_button3DView.ShowSettingsIndicator = false;
            this.m_button3DView.Size = new Size(78, 108);
            this.m_button3DView.Style = ButtonStyles.TabButton;
            this.m_button3DView.TabIndex = 0;
            this.m_button3DView.TabStop = false;
            this.m_button3DView.Text = "3D";
            this.m_button3DView.TextAntiAlias = false;
            this.m_button3DView.TextOffset = 0;
            this.m_button3DView.UseOverline = true;
            this.m_button3DView.UseRightLine = false;
            this.m_button3DView.UseVisualStyleBackColor = false;
            this.m_button3DView.Click += new EventHandler(this.OnViewModeButtonClick);
            // 
            // m_buttonWallView
            // 
            this.m_buttonWallView.ActiveTextColor = false;
            this.m_buttonWallView.AdvancedMode = false;
            this.m_buttonWallView.AutoCheck = false;
            this.m_buttonWallView.AutoScaleIcon = false;
            this.m_buttonWallView.BackColor = Color.Transparent;
            this.m_buttonWallView.BackColorGradient = Color.White;
            this.m_buttonWallView.BackgroundImageLayout = ImageLayout.Stretch;
            this.m_buttonWallView.BorderStyleLeft = BorderStyles.None;
            this.m_buttonWallView.BorderStyleRight = BorderStyles.None;
            this.m_buttonWallView.BottomColorGradient = Color.Empty;
            this.m_buttonWallView.Checked = false;
            this.m_buttonWallView.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonWallView.Description = "Wall View";
            this.m_buttonWallView.DisabledIcon = null;
            this.m_buttonWallView.Dock = DockStyle.Right;
            this.m_buttonWallView.FlatStyle = FlatStyle.Flat;
            this.m_buttonWallView.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.m_buttonWallView.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonWallView.Icon = null;
            this.m_buttonWallView.IconMouseDown = null;
            this.m_buttonWallView.IconMouseOver = null;
            this.m_buttonWallView.IgnoreSkin = false;
            this.m_buttonWallView.Location = new Point(549, 0);
            this.m_buttonWallView.Name = "m_buttonWallView";
            this.m_buttonWallView.Orientation = Orientation.Horizontal;
            this.m_buttonWallView.ShowDialogIndicator = false;
            this.m_buttonWallView.ShowSettingsIndicator = false;
            this.m_buttonWallView.Size = new Size(78, 108);
            this.m_buttonWallView.Style = ButtonStyles.TabButton;
            this.m_buttonWallView.TabIndex = 1;
            this.m_buttonWallView.TabStop = false;
            this.m_buttonWallView.Text = "Wall";
            this.m_buttonWallView.TextAntiAlias = false;
            this.m_buttonWallView.TextOffset = 0;
            this.m_buttonWallView.UseOverline = true;
            this.m_buttonWallView.UseRightLine = false;
            this.m_buttonWallView.UseVisualStyleBackColor = false;
            this.m_buttonWallView.Click += new EventHandler(this.OnViewModeButtonClick);
            // 
            // m_buttonMuralView
            // 
            this.m_buttonMuralView.ActiveTextColor = false;
            this.m_buttonMuralView.AdvancedMode = false;
            this.m_buttonMuralView.AutoCheck = false;
            this.m_buttonMuralView.AutoScaleIcon = false;
            this.m_buttonMuralView.BackColor = Color.Transparent;
            this.m_buttonMuralView.BackColorGradient = Color.White;
            this.m_buttonMuralView.BackgroundImageLayout = ImageLayout.Stretch;
            this.m_buttonMuralView.BorderStyleLeft = BorderStyles.None;
            this.m_buttonMuralView.BorderStyleRight = BorderStyles.None;
            this.m_buttonMuralView.BottomColorGradient = Color.Empty;
            this.m_buttonMuralView.Checked = false;
            this.m_buttonMuralView.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonMuralView.Description = "Mural View";
            this.m_buttonMuralView.DisabledIcon = null;
            this.m_buttonMuralView.Dock = DockStyle.Right;
            this.m_buttonMuralView.FlatStyle = FlatStyle.Flat;
            this.m_buttonMuralView.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.m_buttonMuralView.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonMuralView.Icon = null;
            this.m_buttonMuralView.IconMouseDown = null;
            this.m_buttonMuralView.IconMouseOver = null;
            this.m_buttonMuralView.IgnoreSkin = false;
            this.m_buttonMuralView.Location = new Point(383, 0);
            this.m_buttonMuralView.Name = "m_buttonMuralView";
            this.m_buttonMuralView.Orientation = Orientation.Horizontal;
            this.m_buttonMuralView.ShowDialogIndicator = false;
            this.m_buttonMuralView.ShowSettingsIndicator = false;
            this.m_buttonMuralView.Size = new Size(78, 108);
            this.m_buttonMuralView.Style = ButtonStyles.TabButton;
            this.m_buttonMuralView.TabIndex = 4;
            this.m_buttonMuralView.TabStop = false;
            this.m_buttonMuralView.Text = "Mural";
            this.m_buttonMuralView.TextAntiAlias = false;
            this.m_buttonMuralView.TextOffset = 0;
            this.m_buttonMuralView.UseOverline = true;
            this.m_buttonMuralView.UseRightLine = false;
            this.m_buttonMuralView.UseVisualStyleBackColor = false;
            this.m_buttonMuralView.Click += new EventHandler(this.OnViewModeButtonClick);
            // 
            // m_buttonMuralTopView
            // 
            this.m_buttonMuralTopView.ActiveTextColor = false;
            this.m_buttonMuralTopView.AdvancedMode = false;
            this.m_buttonMuralTopView.AutoCheck = false;
            this.m_buttonMuralTopView.AutoScaleIcon = false;
            this.m_buttonMuralTopView.BackColor = Color.Transparent;
            this.m_buttonMuralTopView.BackColorGradient = Color.White;
            this.m_buttonMuralTopView.BackgroundImageLayout = ImageLayout.Stretch;
            this.m_buttonMuralTopView.BorderStyleLeft = BorderStyles.None;
            this.m_buttonMuralTopView.BorderStyleRight = BorderStyles.None;
            this.m_buttonMuralTopView.BottomColorGradient = Color.Empty;
            this.m_buttonMuralTopView.Checked = false;
            this.m_buttonMuralTopView.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonMuralTopView.Description = "Mural Top and Bottom";
            this.m_buttonMuralTopView.DisabledIcon = null;
            this.m_buttonMuralTopView.Dock = DockStyle.Right;
            this.m_buttonMuralTopView.FlatStyle = FlatStyle.Flat;
            this.m_buttonMuralTopView.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.m_buttonMuralTopView.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonMuralTopView.Icon = null;
            this.m_buttonMuralTopView.IconMouseDown = null;
            this.m_buttonMuralTopView.IconMouseOver = null;
            this.m_buttonMuralTopView.IgnoreSkin = false;
            this.m_buttonMuralTopView.Location = new Point(305, 0);
            this.m_buttonMuralTopView.Name = "m_buttonMuralTopView";
            this.m_buttonMuralTopView.Orientation = Orientation.Horizontal;
            this.m_buttonMuralTopView.ShowDialogIndicator = false;
            this.m_buttonMuralTopView.ShowSettingsIndicator = false;
            this.m_buttonMuralTopView.Size = new Size(78, 108);
            this.m_buttonMuralTopView.Style = ButtonStyles.TabButton;
            this.m_buttonMuralTopView.TabIndex = 5;
            this.m_buttonMuralTopView.TabStop = false;
            this.m_buttonMuralTopView.Text = "Mural Top";
            this.m_buttonMuralTopView.TextAntiAlias = false;
            this.m_buttonMuralTopView.TextOffset = 0;
            this.m_buttonMuralTopView.UseOverline = true;
            this.m_buttonMuralTopView.UseRightLine = false;
            this.m_buttonMuralTopView.UseVisualStyleBackColor = false;
            this.m_buttonMuralTopView.Click += new EventHandler(this.OnViewModeButtonClick);
            // 
            // m_panelSplitter
            // 
            this.m_panelSplitter.Dock = DockStyle.Right;
            this.m_panelSplitter.Location = new Point(461, 0);
            this.m_panelSplitter.Name = "m_panelSplitter";
            this.m_panelSplitter.Size = new Size(10, 108);
            this.m_panelSplitter.TabIndex = 3;
            // 
            // m_buttonCeilView
            // 
            this.m_buttonCeilView.ActiveTextColor = false;
            this.m_buttonCeilView.AdvancedMode = false;
            this.m_buttonCeilView.AutoCheck = false;
            this.m_buttonCeilView.AutoScaleIcon = false;
            this.m_buttonCeilView.BackColor = Color.Transparent;
            this.m_buttonCeilView.BackColorGradient = Color.White;
            this.m_buttonCeilView.BackgroundImageLayout = ImageLayout.Stretch;
            this.m_buttonCeilView.BorderStyleLeft = BorderStyles.None;
            this.m_buttonCeilView.BorderStyleRight = BorderStyles.None;
            this.m_buttonCeilView.BottomColorGradient = Color.Empty;
            this.m_buttonCeilView.Checked = false;
            this.m_buttonCeilView.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonCeilView.Description = "Ceiling View";
            this.m_buttonCeilView.DisabledIcon = null;
            this.m_buttonCeilView.Dock = DockStyle.Right;
            this.m_buttonCeilView.FlatStyle = FlatStyle.Flat;
            this.m_buttonCeilView.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.m_buttonCeilView.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonCeilView.Icon = null;
            this.m_buttonCeilView.IconMouseDown = null;
            this.m_buttonCeilView.IconMouseOver = null;
            this.m_buttonCeilView.IgnoreSkin = false;
            this.m_buttonCeilView.Location = new Point(149, 0);
            this.m_buttonCeilView.Name = "m_buttonCeilView";
            this.m_buttonCeilView.Orientation = Orientation.Horizontal;
            this.m_buttonCeilView.ShowDialogIndicator = false;
            this.m_buttonCeilView.ShowSettingsIndicator = false;
            this.m_buttonCeilView.Size = new Size(78, 108);
            this.m_buttonCeilView.Style = ButtonStyles.TabButton;
            this.m_buttonCeilView.TabIndex = 7;
            this.m_buttonCeilView.TabStop = false;
            this.m_buttonCeilView.Text = "Ceiling";
            this.m_buttonCeilView.TextAntiAlias = false;
            this.m_buttonCeilView.TextOffset = 0;
            this.m_buttonCeilView.UseOverline = true;
            this.m_buttonCeilView.UseRightLine = false;
            this.m_buttonCeilView.UseVisualStyleBackColor = false;
            this.m_buttonCeilView.Click += new EventHandler(this.OnViewModeButtonClick);
            // 
            // m_buttonApertureSideView
            // 
            this.m_buttonApertureSideView.ActiveTextColor = false;
            this.m_buttonApertureSideView.AdvancedMode = false;
            this.m_buttonApertureSideView.AutoCheck = false;
            this.m_buttonApertureSideView.AutoScaleIcon = false;
            this.m_buttonApertureSideView.BackColor = Color.Transparent;
            this.m_buttonApertureSideView.BackColorGradient = Color.White;
            this.m_buttonApertureSideView.BackgroundImageLayout = ImageLayout.Stretch;
            this.m_buttonApertureSideView.BorderStyleLeft = BorderStyles.None;
            this.m_buttonApertureSideView.BorderStyleRight = BorderStyles.None;
            this.m_buttonApertureSideView.BottomColorGradient = Color.Empty;
            this.m_buttonApertureSideView.Checked = false;
            this.m_buttonApertureSideView.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonApertureSideView.Description = "Sides of Doors / Windows";
            this.m_buttonApertureSideView.DisabledIcon = null;
            this.m_buttonApertureSideView.Dock = DockStyle.Right;
            this.m_buttonApertureSideView.FlatStyle = FlatStyle.Flat;
            this.m_buttonApertureSideView.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.m_buttonApertureSideView.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonApertureSideView.Icon = null;
            this.m_buttonApertureSideView.IconMouseDown = null;
            this.m_buttonApertureSideView.IconMouseOver = null;
            this.m_buttonApertureSideView.IgnoreSkin = false;
            this.m_buttonApertureSideView.Location = new Point(227, 0);
            this.m_buttonApertureSideView.Name = "m_buttonApertureSideView";
            this.m_buttonApertureSideView.Orientation = Orientation.Horizontal;
            this.m_buttonApertureSideView.ShowDialogIndicator = false;
            this.m_buttonApertureSideView.ShowSettingsIndicator = false;
            this.m_buttonApertureSideView.Size = new Size(78, 108);
            this.m_buttonApertureSideView.Style = ButtonStyles.TabButton;
            this.m_buttonApertureSideView.TabIndex = 6;
            this.m_buttonApertureSideView.TabStop = false;
            this.m_buttonApertureSideView.Text = "Aperture Side";
            this.m_buttonApertureSideView.TextAntiAlias = false;
            this.m_buttonApertureSideView.TextOffset = 0;
            this.m_buttonApertureSideView.UseOverline = true;
            this.m_buttonApertureSideView.UseRightLine = false;
            this.m_buttonApertureSideView.UseVisualStyleBackColor = false;
            this.m_buttonApertureSideView.Click += new EventHandler(this.OnViewModeButtonClick);
            // 
            // m_buttonDormerView
            // 
            this.m_buttonDormerView.ActiveTextColor = false;
            this.m_buttonDormerView.AdvancedMode = false;
            this.m_buttonDormerView.AutoCheck = false;
            this.m_buttonDormerView.AutoScaleIcon = false;
            this.m_buttonDormerView.BackColor = Color.Transparent;
            this.m_buttonDormerView.BackColorGradient = Color.White;
            this.m_buttonDormerView.BackgroundImageLayout = ImageLayout.Stretch;
            this.m_buttonDormerView.BorderStyleLeft = BorderStyles.None;
            this.m_buttonDormerView.BorderStyleRight = BorderStyles.None;
            this.m_buttonDormerView.BottomColorGradient = Color.Empty;
            this.m_buttonDormerView.Checked = false;
            this.m_buttonDormerView.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonDormerView.Description = "Dormer View";
            this.m_buttonDormerView.DisabledIcon = null;
            this.m_buttonDormerView.Dock = DockStyle.Right;
            this.m_buttonDormerView.FlatStyle = FlatStyle.Flat;
            this.m_buttonDormerView.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.m_buttonDormerView.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonDormerView.Icon = null;
            this.m_buttonDormerView.IconMouseDown = null;
            this.m_buttonDormerView.IconMouseOver = null;
            this.m_buttonDormerView.IgnoreSkin = false;
            this.m_buttonDormerView.Location = new Point(71, 0);
            this.m_buttonDormerView.Name = "m_buttonDormerView";
            this.m_buttonDormerView.Orientation = Orientation.Horizontal;
            this.m_buttonDormerView.ShowDialogIndicator = false;
            this.m_buttonDormerView.ShowSettingsIndicator = false;
            this.m_buttonDormerView.Size = new Size(78, 108);
            this.m_buttonDormerView.Style = ButtonStyles.TabButton;
            this.m_buttonDormerView.TabIndex = 8;
            this.m_buttonDormerView.TabStop = false;
            this.m_buttonDormerView.Text = "Dormer";
            this.m_buttonDormerView.TextAntiAlias = false;
            this.m_buttonDormerView.TextOffset = 0;
            this.m_buttonDormerView.UseOverline = true;
            this.m_buttonDormerView.UseRightLine = false;
            this.m_buttonDormerView.UseVisualStyleBackColor = false;
            this.m_buttonDormerView.Click += new EventHandler(this.OnViewModeButtonClick);
            // 
            // ViewModeButtonsForm
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(705, 108);
            this.Controls.Add(this.m_buttonDormerView);
            this.Controls.Add(this.m_buttonCeilView);
            this.Controls.Add(this.m_buttonApertureSideView);
            this.Controls.Add(this.m_buttonMuralTopView);
            this.Controls.Add(this.m_buttonMuralView);
            this.Controls.Add(this.m_panelSplitter);
            this.Controls.Add(this.m_buttonFloorView);
            this.Controls.Add(this.m_buttonWallView);
            this.Controls.Add(this.m_button3DView);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "ViewModeButtonsForm";
            this.Opacity = 0.6;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "PriteZaUITipForm";
            this.ResumeLayout(false);
        }

        #endregion
    }

}

/*
 * A titled panel with a header row (checkbox, caption, image button, hidden control button) above
 * a content area that can hold both ordinary controls and nested panels of the same type. Nested
 * panels are kept in an ordered list and stacked vertically below the lowest ordinary control.
 * Adding, removing or resetting a child recomputes this panel's height and then walks ParentPanel
 * upward, so every ancestor restacks too. The header checkbox, its label and SetChecked enable or
 * disable every direct control of the content area. State only swaps the button image and never
 * triggers a resize.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Priteza.Framework.Skin;
using System.Windows.Forms.Design;

namespace Priteza.Framework.Skin.Controls.CollapsiblePanel
{
    [Designer(typeof(CollapsiblePanelControlDesigner))]
    public class CollapsiblePanel : UserControl
    {
        /// <summary>
        /// Nested panels in stacking order, which UpdateSize follows from top to bottom. Each one
        /// is also a control of m_contentPanel, so its position is relative to the content area.
        /// </summary>
        private readonly List<CollapsiblePanel> m_childPanels = new List<CollapsiblePanel>();

        private CollapsiblePanelState m_state;

        private IContainer components;
        /// <summary>
        /// Public so the designer class can turn on design-time editing of it; it hosts both
        /// ordinary controls and nested panels.
        /// </summary>
        public AdvancedPanel m_contentPanel;
        private CheckBox m_checkBoxEnabled;
        private Label m_label;
        private ImageButton m_expandCollapseButton;
        private AdvancedButton m_controlButton;
        protected internal CollapsiblePanelHeader headerPanel;

        #region Layout constants
        /// <summary>
        /// Pixel offsets that UpdateSize uses only when placing nested panels; ordinary controls in
        /// the content area are not moved by them.
        /// </summary>
        private int m_childLeftMargin = 10;
        private int m_childTopMargin = 10;
        private int m_childRightMargin = 10;
        private int m_childBottomMargin = 10;
        private int m_childMarginBetweenPanels = 7;
        #endregion

        [Browsable(false)]
        public IEnumerable<CollapsiblePanel> ChildPanels
        {
            get { return m_childPanels; }
        }

        public CollapsiblePanel ParentPanel { get; private set; }

        #region Layout properties

        [Category("Layout")]
        [Description("Gets or sets left margin of child collapsible panels.")]
        public int LeftMargin
        {
            get { return m_childLeftMargin; }
            set { m_childLeftMargin = value; }
        }

        [Category("Layout")]
        [Description("Gets or sets top margin of child collapsible panels.")]
        public int TopMargin
        {
            get { return m_childTopMargin; }
            set { m_childTopMargin = value; }
        }

        [Category("Layout")]
        [Description("Gets or sets right margin of child collapsible panels.")]
        public int RightMargin
        {
            get { return m_childRightMargin; }
            set { m_childRightMargin = value; }
        }

        [Category("Layout")]
        [Description("Gets or sets bottom margin of child collapsible panels.")]
        public int BottomMargin
        {
            get { return m_childBottomMargin; }
            set { m_childBottomMargin = value; }
        }

        [Category("Layout")]
        [Description("Gets or sets margin between collapsible panels.")]
        public int MarginBetweenPanels
        {
            get { return m_childMarginBetweenPanels; }
            set { m_childMarginBetweenPanels = value; }
        }

        #endregion

        private void OnBeforeReset()
        {
            if (BeforeReset != null)
                BeforeReset(this, EventArgs.Empty);
        }

        protected event EventHandler BeforeReset;

        /// <summary>
        /// Raises BeforeReset, then resets every nested panel recursively before detaching it from
        /// the content area, empties the list and recomputes height. Unlike AddSubPanel it does not
        /// notify ParentPanel, so ancestors keep their old layout until another call relays them.
        /// </summary>
        protected void ResetPanel()
        {
            OnBeforeReset();

            foreach (CollapsiblePanel panel in ChildPanels)
                panel.ResetPanel();

            foreach (CollapsiblePanel panel in ChildPanels)
                if (m_contentPanel.Controls.Contains(panel))
                    m_contentPanel.Controls.Remove(panel);

            m_childPanels.Clear();

            UpdateSize();
        }

        /// <summary>
        /// A panel that is already present is not added twice, but its anchor and ParentPanel are
        /// still set and the layout is still recomputed. Left|Right anchoring makes children
        /// stretch with the content area, and the parent notification lets every ancestor grow to
        /// fit.
        /// </summary>
        public void AddSubPanel(CollapsiblePanel panel)
        {
            if (panel == null)
                throw new ArgumentNullException("panel");

            Boolean exists = m_contentPanel.Controls.Contains(panel) || m_childPanels.Contains(panel);

            panel.Anchor = AnchorStyles.Left | AnchorStyles.Right;

            panel.ParentPanel = this;

            if (!exists)
            {
                m_childPanels.Add(panel);
                m_contentPanel.Controls.Add(panel);
            }

            UpdateSize();

            if (ParentPanel != null)
                ParentPanel.OnChildExpandedCollapsed();
        }

        /// <summary>
        /// Called by a child whose height changed. It recomputes this panel and repeats up the
        /// chain, so the root is resized last, using its children's new heights.
        /// </summary>
        public void OnChildExpandedCollapsed()
        {
            UpdateSize();

            if (ParentPanel != null)
                ParentPanel.OnChildExpandedCollapsed();
        }

        /// <summary>
        /// A collapsed panel keeps its current height. Otherwise the first nested panel starts
        /// TopMargin below the lowest ordinary control, and the height covers the children, the
        /// gaps between them, BottomMargin and the header offset m_contentPanel.Top. Example with
        /// the defaults, no ordinary controls, the content area at Top 40 and two children of
        /// height 50 and 30: top = 10, Height = 10 + 80 + 14 - 7 + 10 + 40 = 147, and the children
        /// are placed at 10 and 67.
        /// </summary>
        private void UpdateSize()
        {
            if (State == CollapsiblePanelState.Collapsed)
                return;

            Int32 top = 0;

            foreach (Control ctrl in m_contentPanel.Controls)
                if (!(ctrl is CollapsiblePanel) && ctrl.Bottom > top)
                    top = ctrl.Bottom;
            
            top += TopMargin;
            
            Int32 childrenHeight = GetChildrenHeight();
            
            // Count * gap - gap gives one gap fewer than the number of children. With no children
            // it subtracts one gap, e.g. 10 + 0 - 7 + 10 + 40 = 53.
            Height = top + childrenHeight + m_childPanels.Count * MarginBetweenPanels - MarginBetweenPanels + BottomMargin + m_contentPanel.Top;

            foreach (CollapsiblePanel child in ChildPanels)
            {
                child.Top = top;
                child.Left = LeftMargin;
                // The child width comes from this panel's width, not from the content area's
                // width.
                child.Width = Width - LeftMargin - RightMargin;

                top += child.Height;
                top += MarginBetweenPanels;
            }
        }

        /// <summary>
        /// The height is the bottom of the lowest ordinary (non-panel) control plus
        /// MarginBetweenPanels, e.g. a bottom of 60 gives 67. With no ordinary controls the height
        /// is just the margin.
        /// </summary>
        protected Rectangle GetContentBounds()
        {
            Rectangle rect = m_contentPanel.ClientRectangle;
            Int32 bottom = 0;

            foreach (Control ctrl in m_contentPanel.Controls)
            if (!(ctrl is CollapsiblePanel) && ctrl.Bottom > bottom)
                bottom = ctrl.Bottom;

            return new Rectangle(rect.X, rect.Y, rect.Width, bottom + MarginBetweenPanels);
        }

        private void SetColorScheme()
        {
            m_contentPanel.BackColorGradient = Color.White;
            m_contentPanel.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_contentPanel.ForeColorGradient = Color.FromArgb(233, 229, 224);
        }

        private Int32 GetChildrenHeight()
        {
            Int32 height = 0;

            foreach (CollapsiblePanel child in ChildPanels)
                height += child.Height;

            return height;
        }

        /// <summary>
        /// Each collection is checked separately, so a child present in only one of them is still
        /// removed from it. Ancestors are then relaid as in AddSubPanel.
        /// </summary>
        protected void RemoveSubPanel(CollapsiblePanel child)
        {
            if (m_childPanels.Contains(child))
                m_childPanels.Remove(child);

            if (m_contentPanel.Controls.Contains(child))
                m_contentPanel.Controls.Remove(child);

            UpdateSize();

            if (ParentPanel != null)
                ParentPanel.OnChildExpandedCollapsed();
        }

        /// <summary>
        /// A new value only swaps the button image; the same value does nothing, and layout is not
        /// recomputed here.
        /// </summary>
        public CollapsiblePanelState State
        {
            get { return m_state; }
            set
            {
                if (m_state == value)
                    return;

                m_state = value;

                SetControlButtonImage();
            }
        }

        /// <summary>
        /// Stores the state without touching the button image.
        /// </summary>
        public void SetStateSilent(CollapsiblePanelState state)
        {
            m_state = state;
        }

        private readonly Image m_expandImage;
        private readonly Image m_collapseImage;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AdvancedPanel ContentPanel { get { return m_contentPanel; } }

        protected AdvancedButton ControlButton { get { return m_controlButton; } }

        public Boolean AutoExpandCollapse { get; set; }

        #region Constructor

        /// <summary>
        /// InitializeComponent must run first because it creates the controls used below. The
        /// images are loaded before SetControlButtonImage so that it assigns them.
        /// </summary>
        public CollapsiblePanel()
        {
            InitializeComponent();

            AutoExpandCollapse = false;

            m_controlButton.Visible = false;

            m_expandImage = Get.SkinManager.GetImageById("\\Common\\expand.png");
            m_collapseImage = Get.SkinManager.GetImageById("\\Common\\collapse.png");

            SetControlButtonImage();
        }

        /// <summary>
        /// Expanded shows the collapse image and Collapsed shows the expand image; any other value
        /// throws.
        /// </summary>
        private void SetControlButtonImage()
        {
            if (State == CollapsiblePanelState.Expanded)
                m_expandCollapseButton.Image = m_collapseImage;
            else if (State == CollapsiblePanelState.Collapsed)
                m_expandCollapseButton.Image = m_expandImage;
            else
                throw new InvalidOperationException();
        }

        #endregion

        /// <summary>
        /// The header sits at x = 1, so Width - 2 leaves one pixel on each side for the border
        /// drawn in OnPaint.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            EnableDisableContentControls(m_checkBoxEnabled.Checked);

            headerPanel.Width = Width - 2;
        }

        /// <summary>
        /// Applies the enabled state itself; the handler that also raises OnEnableChanged is wired
        /// to the checkbox's Click event.
        /// </summary>
        public void SetChecked(Boolean isChecked)
        {
            m_checkBoxEnabled.Checked = isChecked;
            EnableDisableContentControls(m_checkBoxEnabled.Checked);
        }

        public event EventHandler OnExpandCollapseButtonClicked;

        /// <summary>
        /// Raises the public event before toggling, so handlers still see the old State.
        /// </summary>
        private void OnExpandCollapseButtonClicked2()
        {
            if (OnExpandCollapseButtonClicked != null)
                OnExpandCollapseButtonClicked(this, EventArgs.Empty);

            ExpandOrCollapse();
        }

        /// <summary>
        /// Wired to the checkbox's Click event, not CheckedChanged. The contents are updated before
        /// OnEnableChanged is raised.
        /// </summary>
        private void m_checkBoxEnabled_CheckedChanged(Object sender, EventArgs e)
        {
            UpdateEnableDisableState();

            if (OnEnableChanged != null)
                OnEnableChanged(this, EventArgs.Empty);
        }

        public void UpdateEnableDisableState()
        {
            EnableDisableContentControls(m_checkBoxEnabled.Checked);
        }

        public event EventHandler OnEnableChanged;

        protected Boolean IsEnabledChecked { get { return m_checkBoxEnabled.Checked; } }

        private void ExpandOrCollapse()
        {
            State = (State == CollapsiblePanelState.Collapsed ? CollapsiblePanelState.Expanded : CollapsiblePanelState.Collapsed);
        }

        /// <summary>
        /// Covers every direct control of the content area, nested panels included. It is
        /// overridable to change which controls follow the checkbox.
        /// </summary>
        protected virtual void EnableDisableContentControls(Boolean enabled)
        {
            foreach (Control ctrl in m_contentPanel.Controls)
                ctrl.Enabled = enabled;
        }

        private void headerPanel_Click(Object sender, EventArgs e)
        {
        }

        private void m_label_Click(Object sender, EventArgs e)
        {
            m_checkBoxEnabled.Checked = !m_checkBoxEnabled.Checked;
            EnableDisableContentControls(m_checkBoxEnabled.Checked);
        }

        /// <summary>
        /// Empty captions are rejected as well as null. The highlighted font is 14-pixel bold in
        /// the label's current family; passing false leaves any earlier font in place.
        /// </summary>
        public void SetCaptionText(String caption, Boolean highlighted)
        {
            if (String.IsNullOrEmpty(caption))
                throw new ArgumentNullException("caption");

            m_label.Text = caption;

            if (highlighted)
                m_label.Font = new Font(m_label.Font.FontFamily, 14, FontStyle.Bold, GraphicsUnit.Pixel);

            SetColorScheme();
        }

        /// <summary>
        /// Draws only the light gray border. base.OnPaint is not called, so handlers of the Paint
        /// event are not raised.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            DrawSeparationLineIfNeed(e);
        }

        private void DrawSeparationLineIfNeed(PaintEventArgs e)
        {
            Rectangle rect = new Rectangle(0, 0, Width, Height);

            ControlPaint.DrawBorder(e.Graphics, rect, Color.LightGray, ButtonBorderStyle.Solid);
        }

        /// <summary>
        /// Runs on every MouseUp from the button, whichever mouse button is used and wherever it is
        /// released.
        /// </summary>
        private void m_expandCollapseButton_MouseUp(Object sender, MouseEventArgs e)
        {
            OnExpandCollapseButtonClicked2();
        }

        protected override void Dispose(Boolean disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// The header covers y 1 to 39 and the content area starts at y 40, which is the offset
        /// UpdateSize adds through m_contentPanel.Top.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_contentPanel = new AdvancedPanel();
            this.headerPanel = new CollapsiblePanelHeader();
            this.m_controlButton = new AdvancedButton();
            this.m_expandCollapseButton = new ImageButton();
            this.m_checkBoxEnabled = new AdvancedCheckBox();
            this.m_label = new Label();
            this.headerPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_contentPanel
            // 
            this.m_contentPanel.Advanced3DBorder = false;
            this.m_contentPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_contentPanel.BackColorGradient = Color.White;
            this.m_contentPanel.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_contentPanel.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_contentPanel.IsCurrent = false;
            this.m_contentPanel.Location = new Point(1, 40);
            this.m_contentPanel.Name = "m_contentPanel";
            this.m_contentPanel.NeedPaintDeepness = false;
            this.m_contentPanel.Size = new Size(234, 318);
            this.m_contentPanel.TabIndex = 1;
            this.m_contentPanel.UseGradient = false;
            // 
            // m_topPanel
            // 
            this.headerPanel.Advanced3DBorder = false;
            this.headerPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.headerPanel.BackColor = Color.Transparent;
            this.headerPanel.BackColorGradient = Color.White;
            this.headerPanel.Controls.Add(this.m_controlButton);
            this.headerPanel.Controls.Add(this.m_expandCollapseButton);
            this.headerPanel.Controls.Add(this.m_checkBoxEnabled);
            this.headerPanel.Controls.Add(this.m_label);
            this.headerPanel.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.headerPanel.ForeColorGradient = Color.FromArgb(168, 165, 140);
            this.headerPanel.IsCurrent = false;
            this.headerPanel.Location = new Point(1, 1);
            this.headerPanel.Name = "m_topPanel";
            this.headerPanel.NeedPaintDeepness = false;
            this.headerPanel.OutlineColor = Color.LightGray;
            this.headerPanel.Size = new Size(234, 38);
            this.headerPanel.TabIndex = 0;
            this.headerPanel.UseGradient = false;
            this.headerPanel.Click += new EventHandler(this.headerPanel_Click);
            // 
            // m_controlButton
            // 
            this.m_controlButton.AdvancedMode = false;
            this.m_controlButton.AutoCheck = false;
            this.m_controlButton.AutoSize = true;
            this.m_controlButton.BackColor = Color.FromArgb(233, 229, 224);
            this.m_controlButton.BackColorGradient = Color.White;
            this.m_controlButton.BorderStyleLeft = BorderStyles.Border;
            this.m_controlButton.BorderStyleRight = BorderStyles.Border;
            this.m_controlButton.BottomColorGradient = Color.Empty;
            this.m_controlButton.Checked = false;
            this.m_controlButton.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_controlButton.Description = "";
            this.m_controlButton.DisabledIcon = null;
            this.m_controlButton.Dock = DockStyle.Right;
            this.m_controlButton.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_controlButton.Icon = null;
            this.m_controlButton.IconMouseDown = null;
            this.m_controlButton.IconMouseOver = null;
            this.m_controlButton.Location = new Point(168, 0);
            this.m_controlButton.Name = "m_controlButton";
            this.m_controlButton.Orientation = Orientation.Horizontal;
            this.m_controlButton.ShowDialogIndicator = false;
            this.m_controlButton.ShowSettingsIndicator = false;
            this.m_controlButton.Size = new Size(35, 38);
            this.m_controlButton.Style = ButtonStyles.Gradient;
            this.m_controlButton.TabIndex = 3;
            this.m_controlButton.TextOffset = 0;
            this.m_controlButton.UseVisualStyleBackColor = true;
            // 
            // m_expandCollapseButton
            // 
            this.m_expandCollapseButton.BackColor = Color.White;
            this.m_expandCollapseButton.Dock = DockStyle.Right;
            this.m_expandCollapseButton.HoveredColor = Color.FromArgb(243, 239, 234);
            this.m_expandCollapseButton.Icon = null;
            this.m_expandCollapseButton.Image = null;
            this.m_expandCollapseButton.Location = new Point(203, 0);
            this.m_expandCollapseButton.Name = "m_expandCollapseButton";
            this.m_expandCollapseButton.OutlineColor = Color.LightGray;
            this.m_expandCollapseButton.PressedColor = Color.FromArgb(233, 229, 224);
            this.m_expandCollapseButton.Size = new Size(31, 38);
            this.m_expandCollapseButton.TabIndex = 2;
            this.m_expandCollapseButton.Visible = false;
            this.m_expandCollapseButton.MouseUp += new MouseEventHandler(this.m_expandCollapseButton_MouseUp);
            // 
            // m_checkBoxEnabled
            // 
            this.m_checkBoxEnabled.AutoSize = true;
            this.m_checkBoxEnabled.BackColor = Color.Transparent;
            this.m_checkBoxEnabled.CheckAlign = ContentAlignment.MiddleCenter;
            this.m_checkBoxEnabled.Checked = true;
            this.m_checkBoxEnabled.CheckState = CheckState.Checked;
            this.m_checkBoxEnabled.Location = new Point(10, 11);
            this.m_checkBoxEnabled.Name = "m_checkBoxEnabled";
            this.m_checkBoxEnabled.Size = new Size(15, 14);
            this.m_checkBoxEnabled.TabIndex = 1;
            this.m_checkBoxEnabled.UseVisualStyleBackColor = false;
            this.m_checkBoxEnabled.Click += new EventHandler(this.m_checkBoxEnabled_CheckedChanged);
            // 
            // m_label
            // 
            this.m_label.AutoSize = true;
            this.m_label.BackColor = Color.Transparent;
            this.m_label.Location = new Point(28, 12);
            this.m_label.Name = "m_label";
            this.m_label.Size = new Size(0, 13);
            this.m_label.TabIndex = 0;
            this.m_label.Click += new EventHandler(this.m_label_Click);
            // 
            // CollapsiblePanel
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this.m_contentPanel);
            this.Controls.Add(this.headerPanel);
            this.Name = "CollapsiblePanel";
            this.Size = new Size(237, 359);
            this.headerPanel.ResumeLayout(false);
            this.headerPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

    }
}

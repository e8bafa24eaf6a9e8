/*
 * A base tab page for a view panel that builds its controls on first activation, refreshes them
 * from the current work view, and fits its content to the available height. When it is reparented
 * it hooks the parent ViewPanel's SetCurrent and ResetCurrent events. The first SetCurrent calls
 * InitializeControl and then UpdateSize, every SetCurrent raises Activating and calls
 * OnSetCurrent, and ResetCurrent resets draft-element view dimensions for the page's work mode.
 * Derived pages are refreshed through UpdateAll, which runs when the attached PritezaView raises
 * ModifyingObjectEvent while the page is current. The vertical scrollbar stays hidden, so
 * scrolling is driven in code through AutoScrollPosition and the shared m_scrollY. On resize,
 * UpdateSize expands or collapses tool panels, action panels and separated group boxes to use
 * spare height or recover from overflow.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.DraftElements;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;

namespace Priteza.Framework.UI
{
    /// <summary>
    /// Tab Priteza
    /// </summary>
    public class PritezaTabPage : UserControl, IPanelObservable
    {
        /// <summary>
        /// Extra top-docked filler created by ExtendScrollablePanel. GetScrollableHeight skips
        /// FakeButtonsPanel controls, so this panel counts toward the scroll limit only through
        /// GetScrollLimitHeight.
        /// </summary>
        private FakeButtonsPanel m_dummyPanel;
        /// <summary>
        /// Created with this page and registered with ChangeManager in the constructor; SetWorkView
        /// calls its InvokeUpdate after every view change.
        /// </summary>
        private PanelUpdator m_updator;

        /// <summary>
        /// Pixels moved per wheel event. Only the sign of MouseEventArgs.Delta matters, not its
        /// size, and a zero delta does not scroll.
        /// </summary>
        private const int SCROLL_DELTA = 100;

        public PritezaTabPage()
        {
            m_updator = new PanelUpdator(this);
            ChangeManager.Register(m_updator);

            Get.UIManager.PlaceTool3DStateChanged += OnPlaceTool3DState;
            MouseWheel += PritezaTabPage_MouseWheel;

            ControlAdded += PritezaTabPage_ControlAdded;
        }

        private void PritezaTabPage_ControlAdded(object sender, ControlEventArgs e)
        {
            // Only direct children raise ControlAdded, so controls that are later added deeper
            // inside a child are not checked here.
            if (!Get.UIManager.IsLiteMode) { return; }
            RefreshLiteControl(e.Control);
        }

        /// <summary>
        /// Walks the control tree depth-first and hides any control whose IPriteZaLiteControl
        /// reports HideInLiteMode. The children of a hidden control are not visited, because they
        /// disappear with it.
        /// </summary>
        private void RefreshLiteControl(Control control)
        {
            if (control == null) { return; }

            IPriteZaLiteControl liteControl = control as IPriteZaLiteControl;
            if (liteControl != null)
            {
                if (liteControl.HideInLiteMode)
                {
                    control.Visible = false;
                    return;
                }
            } 

            if (control.Controls == null) { return; }
            foreach(Control childControl in control.Controls)
            {
                RefreshLiteControl(childControl);
            }
        }

        /// <summary>
        /// Each call creates a new filler panel of the given height at the page's current width.
        /// Because it has child index 0, it docks after the other children, so Dock Top places it
        /// below the other top-docked controls and lengthens the scrollable area by the given
        /// height. Docking replaces the fixed Location once layout runs.
        /// </summary>
        public void ExtendScrollablePanel(int height)
        {
            m_dummyPanel = new FakeButtonsPanel();
            m_dummyPanel.BottomBorderImage = null;
            m_dummyPanel.BottomBorderType = SeparatedGroupBoxBorderTypes.None;
            m_dummyPanel.Checked = false;
            m_dummyPanel.Dock = DockStyle.Top;
            m_dummyPanel.DrawLeftLine = true;
            m_dummyPanel.Location = new Point(0, 904);
            m_dummyPanel.Name = "m_dummyPanel";
            m_dummyPanel.Size = new Size(this.Width, height);
            m_dummyPanel.TabIndex = 25;
            m_dummyPanel.TabStop = false;
            m_dummyPanel.TopBorderImage = null;
            m_dummyPanel.TopBorderType = SeparatedGroupBoxBorderTypes.None;
            m_dummyPanel.VisibleCheckbox = false;
            Controls.Add(m_dummyPanel);
            Controls.SetChildIndex(m_dummyPanel, 0);
        }

        public bool HasScroll
        {
            get
            {
                // Content height is the client-relative content bottom plus the current offset,
                // since AutoScrollPosition.Y is the negated offset. For example, a bottom of 500
                // at offset 200 gives 700, which needs scrolling in a 600-pixel client area.
                return GetScrollLimitHeight() - AutoScrollPosition.Y > ClientSize.Height;
            }
        }

        public void PritezaTabPage_MouseWheel(object sender, MouseEventArgs e)
        {
            // The wheel passes through when the content fits the client area. A focused
            // NumericUpDownEx or AdvancedComboBox under the cursor keeps the wheel, so rolling
            // over it does not also move the page.
            if (GetScrollLimitHeight() - AutoScrollPosition.Y < ClientSize.Height) { return; }
            NumericUpDownEx numUpDown = FindNumericAtPoint(this, e.Location) as NumericUpDownEx;
            if (numUpDown != null && numUpDown.ContainsFocus) { return; }
            AdvancedComboBox comboBox = FindComboboxAtPoint(this, e.Location) as AdvancedComboBox;
            if (comboBox != null && comboBox.ContainsFocus) { return; }

            if (e.Delta < 0)
            {
                ScrollDown(null, null);
            }
            if (e.Delta > 0)
            {
                ScrollUp(null, null);
            }
        }

        /// <summary>
        /// Depth-first hit test over visible children whose Bounds contain pos. Before descending
        /// into a child, pos is shifted into that child's coordinates by subtracting its Left and
        /// Top. Returns the first NumericUpDownEx found, or null when none lies under the point.
        /// </summary>
        public Control FindNumericAtPoint(Control container, Point pos)
        {
            Control control;
            foreach (Control item in container.Controls)
            {
                if (item.Visible)
                {
                    if (item.Bounds.Contains(pos))
                    {
                        if (item is NumericUpDownEx) { return item; }
                        control = FindNumericAtPoint(item, new Point(pos.X - item.Left, pos.Y - item.Top));
                        if (control is NumericUpDownEx) { return control; }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Same search as FindNumericAtPoint, but it looks for an AdvancedComboBox.
        /// </summary>
        public Control FindComboboxAtPoint(Control container, Point pos)
        {
            Control control;
            foreach (Control item in container.Controls)
            {
                if (item.Visible)
                {
                    if (item.Bounds.Contains(pos))
                    {
                        if (item is AdvancedComboBox) { return item; }
                        control = FindComboboxAtPoint(item, new Point(pos.X - item.Left, pos.Y - item.Top));
                        if (control is AdvancedComboBox) { return control; }
                    }
                }
            }
            return null;
        }

        private void OnPlaceTool3DState(bool state, bool force)
        {
            // Ignored unless this page is current. The local-editing refresh runs only when both
            // state and force are true, and unlike UpdateAll it runs without raising
            // EditProtection.
            if (!IsActive) { return; }
            ActivatedEditModeIn3D = state && force;

            if (ActivatedEditModeIn3D)
            {
                OnUpdateControlsInLocalEditingMode();
            }
        }

        /// <summary>
        /// Holds the last value of state &amp;&amp; force received while the page was active;
        /// events that arrive while the page is inactive leave it unchanged.
        /// </summary>
        protected bool ActivatedEditModeIn3D
        {
            get;
            private set;
        }

        protected PanelUpdator Updator
        {
            get
            {
                return m_updator;
            }
        }

        /// <summary>
        /// Work mode this page edits. The default none makes OnDeactivate skip resetting view
        /// dimensions.
        /// </summary>
        public virtual WorkModes RepresentedWorkMode
        {
            get
            {
                return WorkModes.none;
            }
        }

        public WorkModes CurrentWorkMode
        {
            get
            {
                return Get.UIManager.WorkMode;
            }
        }

        public ViewModes CurrentViewMode
        {
            get
            {
                return Get.UIManager.ViewMode;
            }
        }

        protected ViewPanel ParentViewPanel
        {
            get
            {
                return (Parent as ViewPanel);
            }
        }

        /// <summary>
        /// False when the page is not hosted directly in a ViewPanel.
        /// </summary>
        public bool IsCurrent
        {
            get
            {
                if (ParentViewPanel == null) { return false; }
                return ParentViewPanel.IsCurrent;
            }
        }

        /// <summary>
        /// The panel whose events are currently hooked. It is needed because by the time
        /// OnParentChanged runs, Parent already points at the new parent, so the old one can only
        /// be found here.
        /// </summary>
        private ViewPanel m_parentViewPanel;
        /// <summary>
        /// True until the first SetCurrent; while it is set, UpdateSize does nothing.
        /// </summary>
        private bool m_noInitializedControl = true;

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (m_parentViewPanel != null)
            {
                m_parentViewPanel.SetCurrent -= ParentViewPanel_SetCurrent;
                m_parentViewPanel.ResetCurrent -= ParentViewPanel_ResetCurrent;
            }

            if (ParentViewPanel != null)
            {
                ParentViewPanel.SetCurrent += ParentViewPanel_SetCurrent;
                ParentViewPanel.ResetCurrent += ParentViewPanel_ResetCurrent;
            }

            m_parentViewPanel = ParentViewPanel;

            // Captured once, on the first parent change, from the CreateParams width and height;
            // later reparenting keeps that first value.
            if (InitialSize == Size.Empty)
            {
                InitialSize = new Size(CreateParams.Width, CreateParams.Height);
            }

            UpdateScrollSettings();
        }

        private void ParentViewPanel_SetCurrent(object sender, EventArgs e)
        {
            // InitializeControl must run and the flag must be cleared before UpdateSize is called,
            // because UpdateSize returns at once while the flag is still true.
            if (m_noInitializedControl)
            {
                InitializeControl();
                m_noInitializedControl = false;
                UpdateSize();
            }

            // Raised on every activation, after the one-time initialization and before
            // OnSetCurrent.
            if (Activating != null)
            {
                Activating(this, EventArgs.Empty);
            }

            OnSetCurrent();
        }

        protected virtual void OnSetCurrent()
        {
            // While AutoScroll is still on, UpdateScroll clamps the offset to the content.
            // AutoScroll is then switched off and the vertical bar hidden, which leaves scrolling
            // to the wheel and SetScrollPosition.
            if (this.AutoScroll)
            {
                UpdateScroll(false);
            }
            this.VScroll = false;
            this.VerticalScroll.Enabled = true;
            this.VerticalScroll.Visible = false;
            this.AutoScroll = false;
            this.ResumeLayout(true);
        }

        private void ParentViewPanel_ResetCurrent(object sender, EventArgs e)
        {
            OnDeactivate();
        }

        protected virtual void OnDeactivate()
        {
            // A page with no represented mode has no view-dimension category to reset.
            if (RepresentedWorkMode != WorkModes.none)
            {
                DraftElementManager.ResetViewDimensions(Get.UIManager.GetWorkModeCategory(RepresentedWorkMode));
            }
        }

        private bool m_editProtection;
        /// <summary>
        /// True only while UpdateAll runs an update hook, so derived handlers can read it to tell
        /// those writes apart from user input.
        /// </summary>
        protected bool EditProtection
        {
            get
            {
                return m_editProtection;
            }
            set
            {
                m_editProtection = value;
            }
        }

        /// <summary>
        /// Override hooks called by UpdateAll. This one runs outside local editing mode; the next
        /// one runs inside it and also on activation of the 3D place tool.
        /// </summary>
        protected virtual void OnUpdateControls()
        {
        }

        protected virtual void OnUpdateControlsInLocalEditingMode()
        {
        }

        private PritezaView m_View;
        protected PritezaView WorkView
        {
            get
            {
                return m_View;
            }
        }

        public PritezaView GetWorkView()
        {
            return WorkView;
        }

        /// <summary>
        /// Moves the ModifyingObjectEvent subscription from the old view to the new one, so only
        /// the current view triggers UpdateAll. Passing null just detaches. Setting the same view
        /// again does nothing, not even an update.
        /// </summary>
        public void SetWorkView(PritezaView view)
        {
            if (view == m_View) { return; }

            if (m_View != null)
            {
                m_View.ModifyingObjectEvent -= WorkView_ModifyingObjectEvent;
            }

            m_View = view;

            if (m_View != null)
            {
                m_View.ModifyingObjectEvent += WorkView_ModifyingObjectEvent;
            }

            OnSetWorkView();
            Updator.InvokeUpdate();
        }

        protected virtual void OnSetWorkView()
        {
        }

        protected bool IsLocalEditTabPage
        {
            get
            {
                if (WorkView == null) { return false; }
                return WorkView.IsLocalEditingMode;
            }
        }

        /// <summary>
        /// The transform tool that holds the object edited in local editing mode; null outside it.
        /// </summary>
        protected Tools.Transform.TransformObjectTool GetLocalEditingSelection()
        {
            return IsLocalEditTabPage ? WorkView.ToolManager.ActiveTool as Tools.Transform.TransformObjectTool : null;
        }

        protected virtual void InitializeControl()
        {
        }

        public bool IsActive
        {
            get { return IsCurrent; }
        }

        /// <summary>
        /// Picks the hook by IsLocalEditTabPage. EditProtection is set only around the hook call,
        /// not around the trace.
        /// </summary>
        public void UpdateAll()
        {
            ChangeManager.Trace(Get.GetShortClassName(this) + "Update");
            EditProtection = true;
            if (IsLocalEditTabPage)
            {
                OnUpdateControlsInLocalEditingMode();
            } else
            {
                OnUpdateControls();
            }
            EditProtection = false;
        }

        public DataRepresentation Data
        {
            get
            {
                return null;
            }
        }

        public event EventHandler Activating;

        public virtual PanelRefreshTypes GetRefreshType(object obj, ChangeAspect aspect)
        {
            return PanelRefreshTypes.none;
        }

        /// <summary>
        /// View modifications trigger UpdateAll only while the page is current; changes made while
        /// it is not current do not refresh it here.
        /// </summary>
        private void WorkView_ModifyingObjectEvent()
        {
            if (IsActive)
            {
                UpdateAll();
            }
        }

        public virtual NumericUpDownEx GetDefaultControl()
        {
            return null;
        }

        /// <summary>
        /// Sends a typed character into the page's default numeric box: the box gets focus and
        /// receives the character as text, so '7' becomes "7". Nothing happens when there is no
        /// default control, or when it is disabled or read-only.
        /// </summary>
        public void ActivateDefaultControl(char c)
        {
            NumericUpDownEx defaultControl = GetDefaultControl();
            if (defaultControl != null && defaultControl.Enabled && !defaultControl.ReadOnly)
            {
                defaultControl.Focus();
                defaultControl.WriteValue(c.ToString());
            }
        }

        /// <summary>
        /// After the base paint, draws a one-pixel separator down the left edge, from the top to
        /// the page height.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen pen = new Pen(ColorSchema.HeaderSeparatorColor))
            {
                e.Graphics.DrawLine(pen,
                    0, 0,
                    0, this.Height);
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // PritezaTabPage
            // 
            this.AutoScroll = true;
            this.Name = "PritezaTabPage";
            this.ResumeLayout(false);
        }

        #region Layout Scroll

        /// <summary>
        /// Leaves AutoScroll on but hides the vertical bar; OnSetCurrent later turns AutoScroll
        /// off.
        /// </summary>
        private void UpdateScrollSettings()
        {
            this.AutoScroll = true;
            this.VScroll = false;
            this.VerticalScroll.Enabled = true;
            this.VerticalScroll.Visible = false;
            this.ResumeLayout(true);
        }

        /// <summary>
        /// Raised by UpdateScroll with the resulting offset as a positive number of pixels.
        /// </summary>
        public event Action<int> OnUpdateScroll;
        public void UpdateScroll(bool updateSize = false)
        {
            this.SuspendLayout();
            this.AutoScroll = true;
            this.VScroll = false;
            this.VerticalScroll.Enabled = true;
            this.VerticalScroll.Visible = false;
            this.AutoScroll = false;
            this.VerticalScroll.Visible = false;
            this.ResumeLayout(true);

            int requiredHeight = GetScrollLimitHeight();
            // AutoScrollPosition.Y is the negated offset and GetScrollLimitHeight is in client
            // coordinates, so newY is the largest offset that still fills the page. For example,
            // offset 300, content bottom 400 and Height 500 give newY 200, so the page scrolls
            // back to 200. A negative newY is raised to 0.
            int newY = -AutoScrollPosition.Y + requiredHeight - Height;

            if (-AutoScrollPosition.Y > newY)
            {
                if (newY < 0) { newY = 0; }
                m_scrollY = newY;
                AutoScrollPosition = new Point(0, m_scrollY);
            }
            if (OnUpdateScroll != null)
            {
                OnUpdateScroll(-AutoScrollPosition.Y);
            }

            if (updateSize)
            {
                UpdateSize();
            }
        }

        /// <summary>
        /// Raised by ScrollDown and ScrollUp with the requested offset in pixels.
        /// </summary>
        public event Action<int> OnScrollPositionChanged;

        public bool ShowScrollButtons { get; set; } = true;

        private void ScrollDown(object sender, EventArgs e)
        {
            // For example, with offset 0, GetScrollLimitHeight 650 and Height 600, the step asks
            // for 100. Since 100 + 600 exceeds 650, the offset is cut to 50.
            m_scrollY = -AutoScrollPosition.Y + SCROLL_DELTA;

            int requiredHeight = GetScrollLimitHeight();
            // Clamps so the view never scrolls past the content bottom. GetScrollLimitHeight is in
            // client coordinates, so the current offset is added back to get the content height.
            if (m_scrollY + Height > requiredHeight - AutoScrollPosition.Y)
            {
                m_scrollY = requiredHeight - AutoScrollPosition.Y - Height;
            }
            AutoScrollPosition = new Point(0, m_scrollY);
            if (OnScrollPositionChanged != null)
            {
                OnScrollPositionChanged(m_scrollY);
            }
        }

        /// <summary>
        /// Returns the lowest Bottom among visible direct children, excluding FakeButtonsPanel
        /// fillers, or 0 when there is no such child. Bottom moves with scrolling, so the result is
        /// client-relative.
        /// </summary>
        private int GetScrollableHeight()
        {
            int maxBottom = 0;
            foreach (Control control in Controls)
            {
                if (control is FakeButtonsPanel) { continue; }
                if (control.Visible)
                {
                    if (control.Bottom > maxBottom)
                    {
                        maxBottom = control.Bottom;
                    }
                }
            }
            return maxBottom;
        }

        /// <summary>
        /// Like GetScrollableHeight, but extended to the filler panel's bottom when that panel is
        /// visible and lower.
        /// </summary>
        private int GetScrollLimitHeight()
        {
            int height = GetScrollableHeight();
            if (m_dummyPanel != null && m_dummyPanel.Visible && m_dummyPanel.Bottom > height)
            {
                height = m_dummyPanel.Bottom;
            }
            return height;
        }

        public void SetScrollPosition(int position)
        {
            m_scrollY = position;
            int requiredHeight = GetScrollLimitHeight();
            // Maximum is set to the content height, which is the client-relative bottom plus the
            // current offset. The cap below keeps the page bottom from passing the content bottom.
            VerticalScroll.Maximum = requiredHeight - AutoScrollPosition.Y;
            if (m_scrollY > VerticalScroll.Maximum - Height)
            {
                m_scrollY = VerticalScroll.Maximum - Height;
            }
            AutoScrollPosition = new Point(0, m_scrollY);

            // If the assignment did not take effect, AutoScroll is switched on just for the
            // assignment. m_refreshOnSizeChanged is cleared meanwhile, so any OnSizeChanged raised
            // by the toggle skips UpdateSize and its scroll reset.
            if (-AutoScrollPosition.Y != m_scrollY)
            {
                m_refreshOnSizeChanged = false;
                AutoScroll = true;
                AutoScrollPosition = new Point(0, m_scrollY);
                AutoScroll = false;
                m_refreshOnSizeChanged = true;
            }
        }

        private void ScrollUp(object sender, EventArgs e)
        {
            // No clamp is applied here, and the event fires with the requested offset before that
            // offset is applied, which is the reverse of ScrollDown's order.
            m_scrollY = -AutoScrollPosition.Y - SCROLL_DELTA;
            if (OnScrollPositionChanged != null)
            {
                OnScrollPositionChanged(m_scrollY);
            }
            AutoScrollPosition = new Point(0, m_scrollY);
        }

        /// <summary>
        /// Client size read from CreateParams at the first parent change; Empty until then.
        /// </summary>
        private Size m_InitialSize = System.Drawing.Size.Empty;
        protected Size InitialSize
        {
            get { return m_InitialSize; }
            private set { m_InitialSize = value; }
        }

        /// <summary>
        /// Cleared by SetScrollPosition while it toggles AutoScroll.
        /// </summary>
        private bool m_refreshOnSizeChanged = true;

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // After the adaptive resize, the offset is clamped as in UpdateScroll, and the stored
            // m_scrollY is then reapplied whether or not it changed.
            if (!m_refreshOnSizeChanged) { return; }
            UpdateSize();
            int requiredHeight = GetScrollLimitHeight();
            int newY = -AutoScrollPosition.Y + requiredHeight - Height;

            if (-AutoScrollPosition.Y > newY)
            {
                if (newY < 0) { newY = 0; }
                m_scrollY = newY;
            }
            AutoScrollPosition = new Point(0, m_scrollY);
        }

        /// <summary>
        /// Fits the content to the page height by growing or shrinking tool, action and group
        /// panels. The difference value is the spare height below the content: page height minus
        /// content bottom plus AutoScrollPosition.Y. For example, Height 800, content bottom 650
        /// and offset 0 give 150 spare, while a negative value means the content overflows. It is
        /// re-measured after each stage, because resizing panels moves the content.
        /// </summary>
        private void UpdateSize()
        {
            if (m_noInitializedControl) { return; }

            // In lite mode every ButtonsPanel is reflowed and set to the height its UpdateLayout
            // returns; m_liteRefreshed limits this to once per page.
            if (Get.UIManager.IsLiteMode && !m_liteRefreshed)
            {
                m_liteRefreshed = true;
                foreach (Control control in Controls)
                {
                    ButtonsPanel buttonsPanel = control as ButtonsPanel;
                    if (buttonsPanel != null)
                    {
                        int height = buttonsPanel.UpdateLayout(false);
                        buttonsPanel.Height = height;
                    }
                }
            }

            int errHeight = GetScrollableHeight();
            int delta = this.Height - errHeight;

            int difference = delta + this.AutoScrollPosition.Y;

            // Handlers may change the layout, so the spare space is measured again after the
            // event.
            if (BeforLayoutChanged != null)
            {
                BeforLayoutChanged(difference);
            }

            errHeight = this.Height - GetScrollableHeight();
            difference = errHeight + this.AutoScrollPosition.Y;

            // If several ButtonsPanels are in tool mode, the last one in Controls order wins. A
            // group qualifies for expanding only with a positive TopMarginDiference.
            ButtonsPanel toolPanel = null;
            List<SeparatedGroupBox> expandingGroups = new List<SeparatedGroupBox>();
            List<ButtonsPanel> actionsPanels = new List<ButtonsPanel>();

            foreach (Control item in Controls)
            {
                ButtonsPanel buttonsPanel = item as ButtonsPanel;
                if (buttonsPanel != null)
                {
                    if (buttonsPanel.LayoutMode == LayoutModes.ToolPanel)
                    {
                        toolPanel = buttonsPanel;
                    }
                    if (buttonsPanel.LayoutMode == LayoutModes.ActionPanel)
                    {
                        actionsPanels.Add(buttonsPanel);
                    }
                }

                SeparatedGroupBox separatedGroupBox = item as SeparatedGroupBox;
                if (separatedGroupBox != null)
                {
                    if (separatedGroupBox.TopMarginDiference > 0)
                    {
                        expandingGroups.Add(separatedGroupBox);
                    }
                }
            }

            // Growing goes tool panel first, then action panels, then groups; shrinking goes the
            // other way. A spare of exactly zero takes the shrinking branch.
            if (difference > 0)
            {
                if (toolPanel != null)
                {
                    int maxHeight = toolPanel.GetMaxHeight();
                    int minHeight = toolPanel.GetMinHeight();

                    // The panel expands only when its whole growth range is strictly smaller than
                    // the spare. For example, 150 spare expands a panel with min 40 and max 100,
                    // but not one with min 40 and max 200.
                    if (toolPanel.Height != maxHeight
                        && maxHeight - minHeight < difference)
                    {
                        difference = difference + minHeight - maxHeight;
                        toolPanel.UpdateLayout(false);
                        toolPanel.Height = maxHeight;
                    }
                }

                errHeight = this.Height - GetScrollableHeight();
                difference = errHeight + this.AutoScrollPosition.Y;

                #region Информационные панели

                if (actionsPanels.Count > 0)
                {
                    int maxSumHeight = GetMaxSum(actionsPanels);
                    int minSumHeight = GetMinSum(actionsPanels);

                    // Action panels grow together or not at all: all of them expand only when the
                    // sum of their growth ranges is smaller than the spare.
                    if (maxSumHeight - minSumHeight < difference)
                    {
                        foreach (var panel in actionsPanels)
                        {
                            int maxHeight = panel.GetMaxHeight();
                            int minHeight = panel.GetMinHeight();
                            if (panel.Height != maxHeight)
                            {
                                difference += minHeight - panel.Height;
                                panel.UpdateLayout(false);
                                panel.Height = maxHeight;
                            }
                        }
                    }
                }

                errHeight = this.Height - GetScrollableHeight();
                difference = errHeight + this.AutoScrollPosition.Y;

                foreach (var item in expandingGroups)
                {
                    // Each collapsed group whose DPI-compensated margin fits strictly in the
                    // remaining spare leaves small mode, shows its text, moves its children down
                    // by that margin and grows by it. The spare is then reduced, so later groups
                    // see less room.
                    if (item.IsSmallMode)
                    {
                        if (DpiCompensateHelper.CompensateDpi(item.TopMarginDiference) < difference)
                        {
                            item.IsSmallMode = false;
                            item.HideText = false;
                            item.AdjustControlsLocationY(DpiCompensateHelper.CompensateDpi(item.TopMarginDiference));
                            item.Height += DpiCompensateHelper.CompensateDpi(item.TopMarginDiference);
                            difference -= DpiCompensateHelper.CompensateDpi(item.TopMarginDiference);
                        }
                    }
                }

                #endregion
            }
            else
            {
                // Collapsing is unconditional: every expanded group shrinks by its margin, and
                // below it every action panel drops to its minimum.
                foreach (SeparatedGroupBox item in expandingGroups)
                {
                    // свёртывание
                    if (!item.IsSmallMode)
                    {
                        item.IsSmallMode = true;
                        item.HideText = true;
                        item.AdjustControlsLocationY(-DpiCompensateHelper.CompensateDpi(item.TopMarginDiference));
                        item.Height -= DpiCompensateHelper.CompensateDpi(item.TopMarginDiference);
                        difference += DpiCompensateHelper.CompensateDpi(item.TopMarginDiference);
                    }
                }

                errHeight = this.Height - GetScrollableHeight();
                difference = errHeight + this.AutoScrollPosition.Y;

                #region Информационные панели

                foreach (ButtonsPanel panel in actionsPanels)
                {
                    var maxHeight = panel.GetMaxHeight();
                    var minHeight = panel.GetMinHeight();
                    if (panel.Height != minHeight)
                    {
                        difference += panel.Height - minHeight;
                        panel.UpdateLayout(true);
                        panel.Height = minHeight;
                    }
                }

                #endregion

                errHeight = this.Height - GetScrollableHeight();
                difference = errHeight + this.AutoScrollPosition.Y;

                // The tool panel shrinks only if the content still overflows after the groups and
                // action panels have collapsed.
                if (toolPanel != null)
                {
                    int maxHeight = toolPanel.GetMaxHeight();
                    int minHeight = toolPanel.GetMinHeight();

                    if (toolPanel.Height != minHeight)
                    {
                        if (difference < 0)
                        {
                            difference = difference + maxHeight - minHeight;
                            toolPanel.UpdateLayout(true);
                            toolPanel.Height = minHeight;
                        }
                    }
                }
            }
            errHeight = this.Height - GetScrollableHeight();
            difference = errHeight + this.AutoScrollPosition.Y;
            // LayoutChanged receives the final spare, which may still be negative when nothing
            // more can shrink.
            if (LayoutChanged != null)
            {
                LayoutChanged(difference);
            }
        }

        public delegate void LayoutChangedEventHandler(int delta);

        public event LayoutChangedEventHandler LayoutChanged;
        public event LayoutChangedEventHandler BeforLayoutChanged;

        /// <summary>
        /// Sum of maximum heights over the panels; 0 for an empty list. GetMinSum does the same for
        /// minimum heights.
        /// </summary>
        private int GetMaxSum(List<ButtonsPanel> panels)
        {
            int sum = 0;
            foreach (var panel in panels)
            {
                sum += panel.GetMaxHeight();
            }
            return sum;
        }

        private int GetMinSum(List<ButtonsPanel> panels)
        {
            int sum = 0;
            foreach (var panel in panels)
            {
                sum += panel.GetMinHeight();
            }
            return sum;
        }

        #endregion

        /// <summary>
        /// Last requested vertical offset in positive pixels, shared by the scroll methods and
        /// OnSizeChanged; it can differ from the applied AutoScrollPosition.
        /// </summary>
        private int m_scrollY;

        /// <summary>
        /// Set on the first lite-mode UpdateSize so the ButtonsPanel reflow runs only once.
        /// </summary>
        private bool m_liteRefreshed;


    }
}

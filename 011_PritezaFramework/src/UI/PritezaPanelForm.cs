/*
 * A borderless form, kept out of the taskbar, that floats over a parent control and switches
 * between a full panel and a small round button. Clicking the close button saves the current size,
 * sets ButtonMode and clips the form to an ellipse. Clicking the form while it is collapsed
 * restores the saved size, removes the clip and returns to the full view. Resize of the parent,
 * resize or move of its owning form, and visibility changes all funnel into OnResize, which
 * reapplies whichever view formMode selects. Subclasses supply position, width, extra layout and
 * icons through virtual hooks, and SetParentControl must be called for owner-relative placement to
 * apply.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;

namespace Priteza.Framework.UI
{
    /// <summary>
    /// Form that contains controls and could be in two views: 
    /// form mode (in this view it contains all controls) and button mode 
    /// (in this mode form contains only X button and changes its sizes forming round button) 
    /// </summary>
    public class PritezaPanelForm : Form
    {
        protected enum PanelFormMode
        {
            ButtonMode,
            FormMode,
        }

        private System.ComponentModel.IContainer components;
        private AdvancedButton m_buttonClose;
        /// <summary>
        /// Regular height of the form (height of round button)
        /// </summary>
        protected int regularHeight = 24;
        /// <summary>
        /// Starts in FormMode; OnResize reads it to pick the view, and only the close-button click
        /// and the form click change it.
        /// </summary>
        protected PanelFormMode formMode = PanelFormMode.FormMode;

        /// <summary>
        /// Lets InitForm run on the first OnLoad only.
        /// </summary>
        private bool m_isFirstPaint = true;

        /// <summary>
        /// Size captured just before collapsing; OnThis_Click restores it, and that can only happen
        /// after a collapse has stored it.
        /// </summary>
        private System.Drawing.Size m_formModeSize;

        public PritezaPanelForm()
        {
            InitializeComponent();

            // DragLeave and DragDrop both end up in DragDropHandler.DragLeave, so a completed drop
            // is handled the same way as a drag that leaves the form.
            DragLeave += new System.EventHandler(DragDropHandler.DragLeave);
            DragDrop += new DragEventHandler(DragDropHandler.DragLeave);
            // Field initializers run before this body, so the default 24 is passed through
            // DpiCompensateHelper once here; SetButtonViewSize uses the result as the collapsed
            // edge length.
            regularHeight = DpiCompensateHelper.CompensateDpi(regularHeight);
        }

        /// <summary>
        /// Gets a value indicating whether mouse is over some control of the form
        /// </summary>
        protected bool IsMouseOver { get; private set; } = false;

        /// <summary>
        /// Gets the parent control for the form
        /// </summary>
        protected Control ParentControl { get; private set; }

        /// <summary>
        /// Gets the close button
        /// </summary>
        protected Control CloseButton
        {
            get { return m_buttonClose; }
        }

        protected bool EnabledButtonViewMode { get; set; }
                

        protected override void OnLoad(System.EventArgs e)
        {
            if (m_isFirstPaint)
            {
                InitForm();

                m_isFirstPaint = false;
            }

            base.OnLoad(e);
        }

        protected virtual void InitForm()
        {
            m_buttonClose.Text = string.Empty;

            // The close button is the only way to collapse, so removing it disables button mode.
            // EnabledButtonViewMode must be set before the form loads for this to take effect.
            if (EnabledButtonViewMode == false)
                Controls.Remove(m_buttonClose);

            InitSkinResources();
            // Re-running InitSkinResources on each theme change keeps the close icon matched to
            // the active skin.
            Get.SkinManager.SkinThemeChanged += OnSkinThemeChanged;
        }
        private void OnSkinThemeChanged(object sender, System.EventArgs e)
        {
            InitSkinResources();
        }

        protected virtual void InitSkinResources()
        {
            m_buttonClose.Icon = Get.SkinManager.GetIconById("Main\\CloseX16.ico", 16);
        }

        /// <summary>
        /// Sets parent control for the form. Subscribes on resize events for the parent control.
        /// Sets owner for the form as a container form for the parent control.
        /// </summary>
        /// <param name="control">Control to set as parent</param>
        public void SetParentControl(Control control)
        {
            // Passing the current parent again returns here, so the handlers are not subscribed
            // twice.
            if (ParentControl == control)
                return; 
            
            // Detaches from the old owner before Owner is replaced below; otherwise the old form
            // would keep driving this form's layout.
            if (Owner != null)
            {
                Owner.Resize -= new System.EventHandler(OnParentControl_Resize);
                Owner.LocationChanged -= new System.EventHandler(OnParentControl_Resize);
            }
            
            if (ParentControl != null)
            {
                ParentControl.Resize -= new System.EventHandler(OnParentControl_Resize);                
            }

            ParentControl = control;

            if (ParentControl != null)
            {
                ParentControl.Resize += new System.EventHandler(OnParentControl_Resize);

                // The owner becomes the form that contains the parent. Its client origin is what
                // GetLocation offsets from, and its moves trigger relayout.
                Owner = ParentControl.FindForm();

                if (Owner != null)
                {
                    Owner.Resize += new System.EventHandler(OnParentControl_Resize);
                    Owner.LocationChanged += new System.EventHandler(OnParentControl_Resize);
                }
            }
            else
                Owner = null; 
        }

        protected virtual void OnParentControl_Resize(object sender, System.EventArgs e)
        {
            OnResize();
        }

        /// <summary>
        /// Gives control over resizing to the form
        /// </summary>
        protected void OnResize()
        {
            // Hidden forms skip layout; OnVisibleChanged calls OnResize again when the form is
            // shown, so the layout catches up then.
            if(!Visible)
                return;

            if (formMode == PanelFormMode.ButtonMode)
                SwitchToButtonView();
            else
                SwitchToFormView();
        }

        /// <summary>
        /// Transits form to the form view
        /// </summary>
        protected void SwitchToFormView()
        {
            // restore all attributes, sizes, controls views, locations
            if (EnabledButtonViewMode)
                m_buttonClose.Visible = true;

            // The width follows the parent only when one is set, because the default GetWidth
            // reads ParentControl.Width.
            if (ParentControl != null)                
                Width = GetWidth();            

            Location = GetLocation();

            OnUpdateControlsOnResize();

            Refresh();

            SetFocusToForm();

            // Called last, after layout and focus are settled; the base implementation does
            // nothing.
            HideEditionalDialogs(); 
        }

        protected virtual void HideEditionalDialogs()
        {
        }

        protected virtual int GetWidth()
        {
            return ParentControl.Width;
        }

        protected virtual void OnUpdateControlsOnResize()
        {
            // unchange transparency
            Opacity = Get.PritezaSettings.UseTransparencyInPanels ? 0.9 : 1; 

            // Repeated here so that overrides calling the base still restore the close button
            // after it was hidden in button view.
            if (EnabledButtonViewMode)
                m_buttonClose.Visible = true;
        }

        /// <summary>
        /// Transits form to the button view
        /// </summary>
        private void SwitchToButtonView()
        {
            m_buttonClose.Visible = false;

            Opacity = 1; // necessary by some bug in the net

            // The hook runs before the form shrinks, so subclasses can hide or adjust their
            // controls first.
            OnSwitchToButtonView();

            SetButtonViewSize();

            Location = GetLocation();

            Refresh();

            SetFocusToForm();
        }

        /// <summary>
        /// Calculates form location
        /// </summary>
        protected virtual System.Drawing.Point GetFormLocation()
        {
            return new System.Drawing.Point(0, 0);
        }

        /// <summary>
        /// The subclass offset is relative to the owner's client origin. Example: GetFormLocation
        /// (10,20) with the owner client origin at screen (100,50) gives (110,70). With no owner,
        /// the offset is used as screen coordinates.
        /// </summary>
        private System.Drawing.Point GetLocation()
        {
            System.Drawing.Point location = GetFormLocation();

            if (Owner != null)
            {
                System.Drawing.Point ownerLocation = Owner.PointToScreen(new System.Drawing.Point(0, 0));
                location = new System.Drawing.Point(location.X + ownerLocation.X, location.Y + ownerLocation.Y);
            }

            return location;
        }

        /// <summary>
        /// Sets form in button view state: round like
        /// </summary>
        protected virtual void SetButtonViewSize()
        {
            // If CompensateDpi leaves values as they are, the form becomes 24x24 with a 19x19
            // ellipse at (2,2). The Region clips both painting and hit-testing to that circle,
            // leaving a thin margin.
            GraphicsPath graph = new GraphicsPath();

            int bounds = regularHeight;
            int offset = DpiCompensateHelper.CompensateDpi(2);
            int padding = DpiCompensateHelper.CompensateDpi(19);
            graph.AddEllipse(offset, offset, padding, padding);
            Size = new System.Drawing.Size(bounds, bounds);

            Region = new Region(graph);
        }

        /// <summary>
        /// Returns focus to the form's parent (if exists).                
        /// </summary>
        protected void SetFocusToForm()
        {
            // return focus to the main screen
            if (ParentControl == null)
                return;

            // Focus goes to the parent first. If the parent is a ViewPanelContainer whose current
            // panel has children, focus moves on to that panel's inner view.
            ParentControl.Focus();

            ViewPanelContainer board = ParentControl as ViewPanelContainer;
            ViewPanel currentViewPanel = board?.CurrentViewPanel;
                        
            if (currentViewPanel != null && currentViewPanel.Controls.Count > 0)
            {
                Control innerViewControl = currentViewPanel.GetInnerView();

                if (innerViewControl != null)
                    innerViewControl.Focus();
            }
        }

        protected virtual void OnSwitchToButtonView()
        {
        }

        protected override void OnActivated(System.EventArgs e)
        {
            base.OnActivated(e);

            // The cursor position is converted to client coordinates, so activation caused by
            // clicking inside the form is left alone.
            System.Drawing.Point point = PointToClient(System.Windows.Forms.Cursor.Position);

            if (ClientRectangle.Contains(point))
                return;

            // When activation came from elsewhere, the owner is reactivated and focus returns to
            // the parent, and BringToFront keeps this panel visible above.
            Owner?.Activate();

            SetFocusToForm();

            BringToFront();
        }

        protected override void OnMouseEnter(System.EventArgs e)
        {
            base.OnMouseEnter(e);

            IsMouseOver = true;
            Invalidate(); 
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);
            IsMouseOver = false;
            Invalidate();
        }

        protected override void OnDragEnter(DragEventArgs e)
        { 
            DragDropHandler.DragEnter(this, e);
            // The effect is forced to None after the shared handler runs, so nothing can be
            // dropped onto this form.
            e.Effect = DragDropEffects.None; 
        }        

        protected override void OnVisibleChanged(System.EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Reapplies the current view whenever visibility changes; on hide, OnResize returns
            // immediately.
            OnResize();
        }

        /// <summary>
        /// Switches form to the button mode
        /// </summary>
        private void OnCloseButton_Click(object sender, System.EventArgs e)
        {
            m_formModeSize = Size;
            formMode = PanelFormMode.ButtonMode;

            SwitchToButtonView();
        }

        /// <summary>
        /// Transits form from the button view to the form view
        /// </summary>
        private void OnThis_Click(object sender, System.EventArgs e)
        {
            // Clicks are ignored unless button mode is enabled and the form is collapsed.
            if (!EnabledButtonViewMode || formMode != PanelFormMode.ButtonMode)
                return;

            formMode = PanelFormMode.FormMode;
            // The elliptical clip is cleared before the size is restored, otherwise only the small
            // circle would stay visible and clickable.
            Region = null;
            Size = m_formModeSize;
            SwitchToFormView();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }        

        /// <summary>
        /// Places the close button at (470,6) in a 500x108 client area, anchored top-right, and
        /// wires both click handlers. InitForm later clears its "X" text in favour of the skin
        /// icon.
        /// </summary>
        private void InitializeComponent()
        {
            m_buttonClose = new Priteza.Framework.Skin.Controls.AdvancedButton();
            SuspendLayout();
            //
            // m_buttonClose
            //
            m_buttonClose.ActiveTextColor = false;
            m_buttonClose.AdvancedMode = false;
            m_buttonClose.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            m_buttonClose.AutoCheck = false;
            m_buttonClose.AutoScaleIcon = false;
            m_buttonClose.BackColor = System.Drawing.Color.Transparent;
            m_buttonClose.BackColorGradient = System.Drawing.Color.White;
            m_buttonClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            m_buttonClose.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            m_buttonClose.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            m_buttonClose.BottomColorGradient = System.Drawing.Color.Empty;
            m_buttonClose.Checked = false;            
            m_buttonClose.DarkShadeColor = System.Drawing.Color.FromArgb(((int)168), ((int)155), ((int)140));
            m_buttonClose.Description = "";
            m_buttonClose.DisabledIcon = null;
            m_buttonClose.ForeColorGradient = System.Drawing.Color.FromArgb(((int)233), ((int)229), ((int)224));
            m_buttonClose.Icon = null;
            m_buttonClose.IconMouseDown = null;
            m_buttonClose.IconMouseOver = null;
            m_buttonClose.IgnoreSkin = false;
            m_buttonClose.Location = new System.Drawing.Point(470, 6);
            m_buttonClose.Margin = new System.Windows.Forms.Padding(3, 6, 6, 3);
            m_buttonClose.Name = "m_buttonClose";
            m_buttonClose.Orientation = Orientation.Horizontal;
            m_buttonClose.ShowDialogIndicator = false;
            m_buttonClose.ShowSettingsIndicator = false;
            m_buttonClose.Size = new System.Drawing.Size(24, 24);
            m_buttonClose.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            m_buttonClose.TabIndex = 2;
            m_buttonClose.Text = "X";
            m_buttonClose.TextAntiAlias = false;
            m_buttonClose.TextOffset = 0;
            m_buttonClose.UseOverline = false;
            m_buttonClose.UseRightLine = false;
            m_buttonClose.UseVisualStyleBackColor = false;
            m_buttonClose.Click += new System.EventHandler(OnCloseButton_Click);
            //
            // PritezaPanelForm
            //
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(500, 108);
            Controls.Add(m_buttonClose);            
            FormBorderStyle = FormBorderStyle.None;
            Name = "PritezaPanelForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Text = "PritezaPanelForm";
            Click += new System.EventHandler(OnThis_Click);
            ResumeLayout(false);
        }
    }
}

/*
 * A Windows Forms panel lists the document's viewpoints in a checked list box and runs a camera
 * animation through the checked ones. Each document change rebuilds the list, and the entry that
 * matches the current camera is then selected. Picking an entry while the list is enabled
 * activates that viewpoint. Fly Around and Play both run buttonFlyAroundRoom_Click, which loads
 * the shared animator, subscribes to its events and starts it; Stop, the end of the animation and
 * ResetPlayButton all unwind through StopAnimation.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Forms = System.Windows.Forms;

using Updator = Priteza.Datamodel.Document.Updator;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework.Skin.Controls;
using static Priteza.Framework.Get;
using System.Linq;
using Priteza.Framework.Util.ViewPoint;
using Strings;

namespace MelneNix
{
	public class ViewPointsControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// True only while CheckViewpointsPrivate refills the list, so a change event raised during
		/// the refill does not start a second, nested rebuild.
		/// </summary>
		private bool m_updating;
		private System.ComponentModel.Container components = null;
        private SeparatedGroupBox m_groupBoxAnimation;
        private AdvancedButton m_buttonFlyAroundRoom;
        private System.Windows.Forms.Label m_labelSlowSpeed;
        private System.Windows.Forms.Label m_labelFastSpeed;
        internal CustomTrackBar speedTrackBar;
        private AdvancedCheckedListBox m_checkedListBoxViewpoints;
        private System.Windows.Forms.Label m_labelAnimationSpeed;
        private AdvancedButton m_buttonStop;
        private AdvancedButton m_buttonPrev;
        private AdvancedButton m_buttonNext;
        private AdvancedButton m_buttonPlay;
        private AdvancedButton m_buttonVLMoveUp;
        private AdvancedButton m_buttonVLMoveDown;
		/// <summary>
		/// False only while SelectCurrentViewpoint sets the selection, which blocks a rebuild
		/// during that time; it starts true so the first rebuild can run.
		/// </summary>
		private bool m_done = true;

		public ViewPointsControl()
		{
			InitializeComponent();
      // The list is rebuilt on every change of the current document, for as long as this control
      // exists.
      Updator.CurDocument.Change += CheckViewpoints;
            m_buttonPlay.Icon = SkinManager.GetIconById(@"Main\AnimationPlay.ico", 32);
            m_buttonStop.Icon = SkinManager.GetIconById(@"Main\AnimationStop.ico", 32);
            m_buttonPrev.Icon = SkinManager.GetIconById(@"Main\AnimationPrev24.ico", 32);
            m_buttonNext.Icon = SkinManager.GetIconById(@"Main\AnimationNext24.ico", 32);
            m_buttonFlyAroundRoom.Icon = SkinManager.GetIconById(@"Main\Animation360.ico", 32);
            m_buttonPlay.DisabledIcon= SkinManager.GetIconById(@"Main\AnimationPlay_.ico", 32);
            m_buttonStop.DisabledIcon= SkinManager.GetIconById(@"Main\AnimationStop_.ico", 32);
            m_buttonPrev.DisabledIcon= SkinManager.GetIconById(@"Main\AnimationPrev24_.ico", 32);
            m_buttonNext.DisabledIcon= SkinManager.GetIconById(@"Main\AnimationNext24_.ico", 32);
            m_buttonVLMoveUp.Icon= SkinManager.GetIconById(@"Main\MoveUp.ico", 24);
            m_buttonVLMoveDown.Icon = SkinManager.GetIconById(@"Main\MoveDown.ico", 24);
        }

        public void InitControl()
        {
            // This only moves the track bar; the animator's velocities are set later, when the bar
            // is scrolled or an animation starts.
            speedTrackBar.Value = PritezaSettings.CurrentUserSettings.AnimationSpeed;
        }

        private VisualAnimator Animator
        {
            // The animator is read anew on each access rather than cached, so every method works
            // on the same shared instance.
            get { return VisualAnimatorInitializer.Current.VisualAnimator; }
        }

		private void CheckViewpoints()
		{
			CheckViewpointsPrivate();
		}

		/// <summary>
		/// Checks the viewpoints private.
		/// </summary>
		private void CheckViewpointsPrivate()
		{
			if (Document == null)
				return;
			if (!m_done)
				return;

			if (m_updating)
				return;

			m_updating = true;

			try
			{
				m_checkedListBoxViewpoints.Items.Clear();

				foreach (Viewpoint viewpoint in Document.Viewpoints)
				{
					// Custom viewpoints are numbered from one. For example, an unnamed custom
					// viewpoint at position 2 becomes CUSTOM_VIEW followed by 3. The name is
					// written back to the model viewpoint and is assigned before empty viewpoints
					// are skipped.
					int index = Document.Viewpoints.IndexOf(viewpoint);
					if (viewpoint is CustomViewpoint)
						index++;
					if (String.IsNullOrEmpty(viewpoint.Description))
						viewpoint.Description = String.Format("{0} {1}", FrameworkStrings.CUSTOM_VIEW, index);

					bool is_empty_viewpoint = viewpoint is EmptyViewpoint;
					if (is_empty_viewpoint)
						continue;

					AutoViewpointEx autoViewpoint = viewpoint as AutoViewpointEx;
					// Auto viewpoints that are not enabled for the current room are left out of
					// the list.
					if (autoViewpoint != null && !autoViewpoint.IsEnabled((CurRoom)))
						continue;

					m_checkedListBoxViewpoints.Items.Add(
						viewpoint
						, viewpoint.IsChecked
						);
				}

				// The list was just cleared, so the selection has to be restored from the camera
				// position.
				SelectCurrentViewpoint();
			}
			finally
			{
				m_updating = false;
			}
		}

		/// <summary>
		/// Выделяет текущий viewpoint в списке viewpoint's.
		/// </summary>
		private void SelectCurrentViewpoint()
		{
			m_done = false;
			// This match can be a viewpoint that is not in the list, such as an empty or disabled
			// one. In that case IndexOf gives -1 and nothing is selected.
			var matchedViewpoint = Document.Viewpoints.FirstOrDefault(v => v.IsCameraInViewpoint(Camera));
			if (matchedViewpoint!=null)
            {
                int index = m_checkedListBoxViewpoints.Items.IndexOf(matchedViewpoint);
				if (index >= 0)
					m_checkedListBoxViewpoints.SetSelected(index, true);
            }
			m_done = true;
		}

		
		/// <summary>
		/// Handles the SelectedIndexChanged event of the viewpoint list.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void OnViewSelectionChanged(object sender, EventArgs e)
		{
			// Если выделяется не в списке, то ничего не ищем.
			if (!m_checkedListBoxViewpoints.Enabled)
				return;

			Viewpoint selectedViewpoint = m_checkedListBoxViewpoints.SelectedItem as Viewpoint;

			if (selectedViewpoint == null)
				return;

			if (!ViewpointsUtil.IsViewpointEnabled(selectedViewpoint))
				return;

			Viewpoint curViewpoint = Animator.CurrentViewpoint;
			// The transition goes from the animator's current viewpoint to the one the user
			// picked, within the current room.
			ApertureCommands.ViewpointManager.Instance.ActivateViewpoint(curViewpoint, selectedViewpoint, CurRoom, false);
		}

        private void buttonFlyAroundRoom_Click(object sender, EventArgs args)
        {
            if (CurRoom == null)
                return;
            // Stopping first halts any running animation and drops the handlers from an earlier
            // run before the viewpoint list is reset.
            StopAnimation(sender, args);
            Animator.Viewpoints.Clear();
            Animator.RandomSwitchObjects = PritezaSettings.CurrentUserSettings.UseRandomViewpointOrder;
            Animator.Loop = PritezaSettings.CurrentUserSettings.ContiniousLoop;
                
            // Checked items are added in list order, which is the order the animator receives them
            // in.
            for (int i = 0; i < m_checkedListBoxViewpoints.Items.Count; i++)
            {
                var item = m_checkedListBoxViewpoints.Items[i] as Viewpoint;

                bool isChecked = m_checkedListBoxViewpoints.GetItemChecked(i);

                if (item is TopViewpoint && isChecked)
                {
                    // If a top viewpoint is checked, the ceiling of the current level is hidden
                    // and an update is fired. This happens during the loop, before the count check
                    // below.
                    ApertureCommands.HideShowCeilCommand.SetLevelVisibility(CurLevel, false, true, false);
                    Updator.FireUpdate();
                }

                if (isChecked)
                {
                    AutoViewpoint autoViewpoint = item as AutoViewpoint;
                    if (autoViewpoint != null)
                    {
                        // Auto viewpoints are rebuilt for the current room before they are queued.
                        autoViewpoint.Recreate(CurRoom);
                    }
                    Animator.Viewpoints.Add(item);
                }
            }

            // At least two viewpoints are needed. With only one checked, the list is cleared, a
            // message is shown and the buttons stay as they were.
            if(Animator.Viewpoints.Count < 2)
            {
                Animator.Viewpoints.Clear();
                PritezaMessageBox.Show(ViewerStringTranslator.CANNOT_START_ANIMATION);
                return;
            }

            m_buttonFlyAroundRoom.Enabled = false;
            m_buttonPlay.Enabled = false;
            Animator.PriteZaViewpointReached += m_buttonFlyAroundRoom_PriteZaViewpointReached;
            Animator.AnimationEnded += new EventHandler(animator_AnimationEnded);
            m_buttonStop.Enabled = true;

            m_buttonNext.Enabled = true;
            m_buttonPrev.Enabled = true;
            m_buttonVLMoveUp.Enabled = false;
            m_buttonVLMoveDown.Enabled = false;
            m_checkedListBoxViewpoints.Enabled = false;

            UpdateAnimationSpeed();
            m_buttonStop.Focus();
            Animator.Start();

            // Once Start returns, the list and the move buttons are enabled again. Prev, Next and
            // the move buttons are hidden by the designer.
            m_buttonNext.Enabled = false;
            m_buttonPrev.Enabled = false;
            m_buttonVLMoveUp.Enabled = true;
            m_buttonVLMoveDown.Enabled = true;
            m_checkedListBoxViewpoints.Enabled = true;
        }

        /// <summary>The fly-around through the checked viewpoints, as the Fly Around button runs it.</summary>
        internal void FlyAroundRoom()
        {
            buttonFlyAroundRoom_Click(this, EventArgs.Empty);
        }

        void animator_AnimationEnded(object sender, EventArgs e)
        {
            // When the animation finishes, Play is re-enabled, the animator is stopped and both
            // handlers are removed.
            ResetPlayButton();
        }

        internal void ResetPlayButton()
        {
            m_buttonPlay.Enabled = true;
            StopAnimation(this, new EventArgs());
        }

        private void m_trackBarAnimationSpeed_Scroll(object sender, EventArgs e)
        {
            // The value is saved to the user settings first, so the next InitControl restores it.
            PritezaSettings.CurrentUserSettings.AnimationSpeed = speedTrackBar.Value;
            UpdateAnimationSpeed();
        }

        internal int AnimationSpeed
        {
            // The bar value is inverted. With Maximum 15, value 12 gives 15+1-12 = 4, value 1
            // gives 15 and value 15 gives 1.
            get { return speedTrackBar.Maximum + 1 - speedTrackBar.Value; }
        }

        private void UpdateAnimationSpeed()
        {
            // Both movement and rotation scale by the same factor. For example, a factor of 4
            // gives four times each default velocity.
            Animator.VelocityCameraMovement = AnimationSpeed * VisualAnimatorPerformance.DefaultCameraVelocity;
            Animator.VelocityCameraRotation = AnimationSpeed * VisualAnimatorPerformance.DefaultCameraRotationDegreesPerSecond;
        }

        internal void StopAnimation(object sender, EventArgs args)
        {
            bool buttonPlayOldValue = m_buttonPlay.Enabled;
            m_buttonPlay.Enabled = true;
            m_buttonFlyAroundRoom.Enabled = true;
            Animator.Stop();

            // Handlers are removed only if Play was enabled at the time of the call. A Stop click
            // during a run sees Play disabled and keeps them; they are removed at the next start's
            // StopAnimation call or when the animation ends.
            if (buttonPlayOldValue)
            {
                Animator.PriteZaViewpointReached -= (m_buttonFlyAroundRoom_PriteZaViewpointReached);
                Animator.AnimationEnded -= new EventHandler(animator_AnimationEnded);
            }
        }

        void m_buttonFlyAroundRoom_PriteZaViewpointReached(Viewpoint viewpoint)
        {
            for (int i = 0; i < m_checkedListBoxViewpoints.Items.Count; i++)
            {
                Viewpoint item = m_checkedListBoxViewpoints.Items[i] as Viewpoint;
                // Items are matched by Description, not by reference. If several items share a
                // description, the first one is selected.
                if (item != null && item.Description == viewpoint.Description)
                {
                    m_checkedListBoxViewpoints.SelectedItem = item;
                    break;
                }
            }
        }

        private void m_buttonCloseAnimationSpeed_Click(object sender, EventArgs args)
        {
            // The 3D view is made visible and focused before the speed panel closes.
            Show3dView().Select();
            PritezaApp.mainWindow.CloseAnimationSpeedPanel();
        }

        /// <summary>Shows the viewer's 3D view and gives it back.</summary>
        private static Control Show3dView()
        {
            Control view = View3DCore.View3DManager.GetMainView();
            view.Visible = true;
            return view;
        }

        protected override void Dispose(bool disposing)
        {
            // Only the designer's component container is disposed here; the handler on the
            // document's Change event is not removed.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Play button's CheckedChanged event, not its Click, is wired to the fly-around
        /// handler. Because AutoCheck is on, both checking and unchecking Play start a run. The
        /// track bar runs from 1 to 15, starts at 12 and is named m_trackBarAnimationSpeed.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_groupBoxAnimation = new SeparatedGroupBox(this.components);
            this.m_buttonFlyAroundRoom = new AdvancedButton();
            this.m_labelSlowSpeed = new System.Windows.Forms.Label();
            this.m_labelFastSpeed = new System.Windows.Forms.Label();
            this.speedTrackBar = new CustomTrackBar();
            this.m_checkedListBoxViewpoints = new AdvancedCheckedListBox();
            this.m_labelAnimationSpeed = new System.Windows.Forms.Label();
            this.m_buttonStop = new AdvancedButton();
            this.m_buttonPrev = new AdvancedButton();
            this.m_buttonNext = new AdvancedButton();
            this.m_buttonPlay = new AdvancedButton();
            this.m_buttonVLMoveUp = new AdvancedButton();
            this.m_buttonVLMoveDown = new AdvancedButton();
            this.m_groupBoxAnimation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.speedTrackBar)).BeginInit();
            this.SuspendLayout();
            // 
            // m_groupBoxAnimation
            // 
            this.m_groupBoxAnimation.BackColor = System.Drawing.SystemColors.Control;
            this.m_groupBoxAnimation.BoldHeader = true;
            this.m_groupBoxAnimation.BottomBorderImage = null;
            this.m_groupBoxAnimation.BottomBorderType = SeparatedGroupBoxBorderTypes.Line;
            this.m_groupBoxAnimation.Controls.Add(this.m_buttonFlyAroundRoom);
            this.m_groupBoxAnimation.Controls.Add(this.m_labelSlowSpeed);
            this.m_groupBoxAnimation.Controls.Add(this.m_labelFastSpeed);
            this.m_groupBoxAnimation.Controls.Add(this.speedTrackBar);
            this.m_groupBoxAnimation.Controls.Add(this.m_checkedListBoxViewpoints);
            this.m_groupBoxAnimation.Controls.Add(this.m_labelAnimationSpeed);
            this.m_groupBoxAnimation.Controls.Add(this.m_buttonStop);
            this.m_groupBoxAnimation.Controls.Add(this.m_buttonPrev);
            this.m_groupBoxAnimation.Controls.Add(this.m_buttonNext);
            this.m_groupBoxAnimation.Controls.Add(this.m_buttonPlay);
            this.m_groupBoxAnimation.Controls.Add(this.m_buttonVLMoveUp);
            this.m_groupBoxAnimation.Controls.Add(this.m_buttonVLMoveDown);
            this.m_groupBoxAnimation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_groupBoxAnimation.DrawLeftLine = true;
            this.m_groupBoxAnimation.Location = new System.Drawing.Point(0, 0);
            this.m_groupBoxAnimation.Name = "m_groupBoxAnimation";
            this.m_groupBoxAnimation.Size = new System.Drawing.Size(319, 845);
            this.m_groupBoxAnimation.TabIndex = 1;
            this.m_groupBoxAnimation.TabStop = false;
            this.m_groupBoxAnimation.Text = "Animation";
            this.m_groupBoxAnimation.TextLocationX = 16;
            this.m_groupBoxAnimation.TopBorderImage = null;
            this.m_groupBoxAnimation.TopBorderType = SeparatedGroupBoxBorderTypes.None;
            // 
            // m_buttonFlyAroundRoom
            // 
            this.m_buttonFlyAroundRoom.AdvancedMode = false;
            this.m_buttonFlyAroundRoom.AutoCheck = false;
            this.m_buttonFlyAroundRoom.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonFlyAroundRoom.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonFlyAroundRoom.BorderStyleLeft = BorderStyles.None;
            this.m_buttonFlyAroundRoom.BorderStyleRight = BorderStyles.None;
            this.m_buttonFlyAroundRoom.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonFlyAroundRoom.Checked = false;
            this.m_buttonFlyAroundRoom.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonFlyAroundRoom.Description = "Fly around the room";
            this.m_buttonFlyAroundRoom.DisabledIcon = null;
            this.m_buttonFlyAroundRoom.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonFlyAroundRoom.Icon = null;
            this.m_buttonFlyAroundRoom.IconMouseDown = null;
            this.m_buttonFlyAroundRoom.IconMouseOver = null;
            this.m_buttonFlyAroundRoom.IgnoreSkin = false;
            this.m_buttonFlyAroundRoom.Location = new System.Drawing.Point(205, 122);
            this.m_buttonFlyAroundRoom.Name = "m_buttonFlyAroundRoom";
            this.m_buttonFlyAroundRoom.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonFlyAroundRoom.ShowDialogIndicator = false;
            this.m_buttonFlyAroundRoom.ShowSettingsIndicator = false;
            this.m_buttonFlyAroundRoom.Size = new System.Drawing.Size(96, 36);
            this.m_buttonFlyAroundRoom.Style = ButtonStyles.Normal;
            this.m_buttonFlyAroundRoom.TabIndex = 14;
            this.m_buttonFlyAroundRoom.Text = "Fly Around";
            this.m_buttonFlyAroundRoom.TextAntiAlias = false;
            this.m_buttonFlyAroundRoom.TextOffset = 0;
            this.m_buttonFlyAroundRoom.UseVisualStyleBackColor = false;
            this.m_buttonFlyAroundRoom.Click += new System.EventHandler(this.buttonFlyAroundRoom_Click);
            // 
            // m_labelSlowSpeed
            // 
            this.m_labelSlowSpeed.BackColor = System.Drawing.Color.Transparent;
            this.m_labelSlowSpeed.Location = new System.Drawing.Point(24, 90);
            this.m_labelSlowSpeed.Name = "m_labelSlowSpeed";
            this.m_labelSlowSpeed.Size = new System.Drawing.Size(96, 16);
            this.m_labelSlowSpeed.TabIndex = 12;
            this.m_labelSlowSpeed.Text = "Slow";
            // 
            // m_labelFastSpeed
            // 
            this.m_labelFastSpeed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_labelFastSpeed.BackColor = System.Drawing.Color.Transparent;
            this.m_labelFastSpeed.Location = new System.Drawing.Point(202, 90);
            this.m_labelFastSpeed.Name = "m_labelFastSpeed";
            this.m_labelFastSpeed.Size = new System.Drawing.Size(96, 16);
            this.m_labelFastSpeed.TabIndex = 13;
            this.m_labelFastSpeed.Text = "Fast";
            this.m_labelFastSpeed.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // speedTrackBar
            // 
            this.speedTrackBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.speedTrackBar.BackColor = System.Drawing.Color.Transparent;
            this.speedTrackBar.LargeChange = 1;
            this.speedTrackBar.Location = new System.Drawing.Point(24, 54);
            this.speedTrackBar.Maximum = 15;
            this.speedTrackBar.Minimum = 1;
            this.speedTrackBar.Name = "m_trackBarAnimationSpeed";
            this.speedTrackBar.Size = new System.Drawing.Size(274, 45);
            this.speedTrackBar.TabIndex = 11;
            this.speedTrackBar.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.speedTrackBar.Value = 12;
            this.speedTrackBar.Scroll += new System.EventHandler(this.m_trackBarAnimationSpeed_Scroll);
            // 
            // m_checkedListBoxViewpoints
            // 
            this.m_checkedListBoxViewpoints.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_checkedListBoxViewpoints.CheckItemOnClick = true;
            this.m_checkedListBoxViewpoints.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_checkedListBoxViewpoints.HorizontalScrollbar = true;
            this.m_checkedListBoxViewpoints.Location = new System.Drawing.Point(16, 177);
            this.m_checkedListBoxViewpoints.Name = "m_checkedListBoxViewpoints";
            this.m_checkedListBoxViewpoints.Size = new System.Drawing.Size(290, 631);
            this.m_checkedListBoxViewpoints.TabIndex = 0;
            this.m_checkedListBoxViewpoints.SelectedIndexChanged += new System.EventHandler(this.OnViewSelectionChanged);
            // 
            // m_labelAnimationSpeed
            // 
            this.m_labelAnimationSpeed.BackColor = System.Drawing.Color.Transparent;
            this.m_labelAnimationSpeed.Location = new System.Drawing.Point(24, 35);
            this.m_labelAnimationSpeed.Name = "m_labelAnimationSpeed";
            this.m_labelAnimationSpeed.Size = new System.Drawing.Size(167, 16);
            this.m_labelAnimationSpeed.TabIndex = 10;
            this.m_labelAnimationSpeed.Text = "Animation Speed";
            this.m_labelAnimationSpeed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_buttonStop
            // 
            this.m_buttonStop.AdvancedMode = true;
            this.m_buttonStop.AutoCheck = false;
            this.m_buttonStop.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonStop.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonStop.BorderStyleLeft = BorderStyles.None;
            this.m_buttonStop.BorderStyleRight = BorderStyles.None;
            this.m_buttonStop.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonStop.Checked = false;
            this.m_buttonStop.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonStop.Description = "Stop animation";
            this.m_buttonStop.DisabledIcon = null;
            this.m_buttonStop.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonStop.Icon = null;
            this.m_buttonStop.IconMouseDown = null;
            this.m_buttonStop.IconMouseOver = null;
            this.m_buttonStop.IgnoreSkin = false;
            this.m_buttonStop.Location = new System.Drawing.Point(109, 122);
            this.m_buttonStop.Name = "m_buttonStop";
            this.m_buttonStop.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonStop.ShowDialogIndicator = false;
            this.m_buttonStop.ShowSettingsIndicator = false;
            this.m_buttonStop.Size = new System.Drawing.Size(96, 36);
            this.m_buttonStop.Style = ButtonStyles.Flat;
            this.m_buttonStop.TabIndex = 2;
            this.m_buttonStop.Text = "Stop";
            this.m_buttonStop.TextAntiAlias = false;
            this.m_buttonStop.TextOffset = 0;
            this.m_buttonStop.UseVisualStyleBackColor = false;
            this.m_buttonStop.Click += new System.EventHandler(this.StopAnimation);
            // 
            // m_buttonPrev
            // 
            this.m_buttonPrev.AdvancedMode = true;
            this.m_buttonPrev.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_buttonPrev.AutoCheck = false;
            this.m_buttonPrev.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonPrev.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonPrev.BorderStyleLeft = BorderStyles.None;
            this.m_buttonPrev.BorderStyleRight = BorderStyles.None;
            this.m_buttonPrev.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonPrev.Checked = false;
            this.m_buttonPrev.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonPrev.Description = "Previous viewpoint";
            this.m_buttonPrev.DisabledIcon = null;
            this.m_buttonPrev.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonPrev.Icon = null;
            this.m_buttonPrev.IconMouseDown = null;
            this.m_buttonPrev.IconMouseOver = null;
            this.m_buttonPrev.IgnoreSkin = false;
            this.m_buttonPrev.Location = new System.Drawing.Point(95, 811);
            this.m_buttonPrev.Name = "m_buttonPrev";
            this.m_buttonPrev.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonPrev.ShowDialogIndicator = false;
            this.m_buttonPrev.ShowSettingsIndicator = false;
            this.m_buttonPrev.Size = new System.Drawing.Size(24, 24);
            this.m_buttonPrev.Style = ButtonStyles.Flat;
            this.m_buttonPrev.TabIndex = 6;
            this.m_buttonPrev.TextAntiAlias = false;
            this.m_buttonPrev.TextOffset = 0;
            this.m_buttonPrev.UseVisualStyleBackColor = false;
            this.m_buttonPrev.Visible = false;
            // 
            // m_buttonNext
            // 
            this.m_buttonNext.AdvancedMode = true;
            this.m_buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_buttonNext.AutoCheck = false;
            this.m_buttonNext.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonNext.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonNext.BorderStyleLeft = BorderStyles.None;
            this.m_buttonNext.BorderStyleRight = BorderStyles.None;
            this.m_buttonNext.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonNext.Checked = false;
            this.m_buttonNext.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonNext.Description = "Next perspective";
            this.m_buttonNext.DisabledIcon = null;
            this.m_buttonNext.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonNext.Icon = null;
            this.m_buttonNext.IconMouseDown = null;
            this.m_buttonNext.IconMouseOver = null;
            this.m_buttonNext.IgnoreSkin = false;
            this.m_buttonNext.Location = new System.Drawing.Point(167, 811);
            this.m_buttonNext.Name = "m_buttonNext";
            this.m_buttonNext.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonNext.ShowDialogIndicator = false;
            this.m_buttonNext.ShowSettingsIndicator = false;
            this.m_buttonNext.Size = new System.Drawing.Size(24, 24);
            this.m_buttonNext.Style = ButtonStyles.Flat;
            this.m_buttonNext.TabIndex = 5;
            this.m_buttonNext.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonNext.TextAntiAlias = false;
            this.m_buttonNext.TextOffset = 0;
            this.m_buttonNext.UseVisualStyleBackColor = false;
            this.m_buttonNext.Visible = false;
            // 
            // m_buttonPlay
            // 
            this.m_buttonPlay.AdvancedMode = true;
            this.m_buttonPlay.AutoCheck = true;
            this.m_buttonPlay.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonPlay.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonPlay.BorderStyleLeft = BorderStyles.None;
            this.m_buttonPlay.BorderStyleRight = BorderStyles.None;
            this.m_buttonPlay.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonPlay.Checked = false;
            this.m_buttonPlay.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonPlay.Description = "Play animation";
            this.m_buttonPlay.DisabledIcon = null;
            this.m_buttonPlay.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonPlay.Icon = null;
            this.m_buttonPlay.IconMouseDown = null;
            this.m_buttonPlay.IconMouseOver = null;
            this.m_buttonPlay.IgnoreSkin = false;
            this.m_buttonPlay.Location = new System.Drawing.Point(12, 122);
            this.m_buttonPlay.Name = "m_buttonPlay";
            this.m_buttonPlay.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonPlay.ShowDialogIndicator = false;
            this.m_buttonPlay.ShowSettingsIndicator = false;
            this.m_buttonPlay.Size = new System.Drawing.Size(96, 36);
            this.m_buttonPlay.Style = ButtonStyles.Flat;
            this.m_buttonPlay.TabIndex = 1;
            this.m_buttonPlay.Text = "Play";
            this.m_buttonPlay.TextAntiAlias = false;
            this.m_buttonPlay.TextOffset = 0;
            this.m_buttonPlay.UseVisualStyleBackColor = false;
            this.m_buttonPlay.CheckedChanged += new System.EventHandler(this.buttonFlyAroundRoom_Click);
            // 
            // m_buttonVLMoveUp
            // 
            this.m_buttonVLMoveUp.AdvancedMode = true;
            this.m_buttonVLMoveUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_buttonVLMoveUp.AutoCheck = false;
            this.m_buttonVLMoveUp.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonVLMoveUp.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonVLMoveUp.BorderStyleLeft = BorderStyles.None;
            this.m_buttonVLMoveUp.BorderStyleRight = BorderStyles.None;
            this.m_buttonVLMoveUp.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonVLMoveUp.Checked = false;
            this.m_buttonVLMoveUp.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonVLMoveUp.Description = "Move perspective up";
            this.m_buttonVLMoveUp.DisabledIcon = null;
            this.m_buttonVLMoveUp.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonVLMoveUp.Icon = null;
            this.m_buttonVLMoveUp.IconMouseDown = null;
            this.m_buttonVLMoveUp.IconMouseOver = null;
            this.m_buttonVLMoveUp.IgnoreSkin = false;
            this.m_buttonVLMoveUp.Location = new System.Drawing.Point(119, 811);
            this.m_buttonVLMoveUp.Name = "m_buttonVLMoveUp";
            this.m_buttonVLMoveUp.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonVLMoveUp.ShowDialogIndicator = false;
            this.m_buttonVLMoveUp.ShowSettingsIndicator = false;
            this.m_buttonVLMoveUp.Size = new System.Drawing.Size(24, 24);
            this.m_buttonVLMoveUp.Style = ButtonStyles.Flat;
            this.m_buttonVLMoveUp.TabIndex = 3;
            this.m_buttonVLMoveUp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonVLMoveUp.TextAntiAlias = false;
            this.m_buttonVLMoveUp.TextOffset = 0;
            this.m_buttonVLMoveUp.UseVisualStyleBackColor = false;
            this.m_buttonVLMoveUp.Visible = false;
            // 
            // m_buttonVLMoveDown
            // 
            this.m_buttonVLMoveDown.AdvancedMode = true;
            this.m_buttonVLMoveDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_buttonVLMoveDown.AutoCheck = false;
            this.m_buttonVLMoveDown.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonVLMoveDown.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonVLMoveDown.BorderStyleLeft = BorderStyles.None;
            this.m_buttonVLMoveDown.BorderStyleRight = BorderStyles.None;
            this.m_buttonVLMoveDown.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonVLMoveDown.Checked = false;
            this.m_buttonVLMoveDown.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonVLMoveDown.Description = "Move perspective down";
            this.m_buttonVLMoveDown.DisabledIcon = null;
            this.m_buttonVLMoveDown.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonVLMoveDown.Icon = null;
            this.m_buttonVLMoveDown.IconMouseDown = null;
            this.m_buttonVLMoveDown.IconMouseOver = null;
            this.m_buttonVLMoveDown.IgnoreSkin = false;
            this.m_buttonVLMoveDown.Location = new System.Drawing.Point(143, 811);
            this.m_buttonVLMoveDown.Name = "m_buttonVLMoveDown";
            this.m_buttonVLMoveDown.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonVLMoveDown.ShowDialogIndicator = false;
            this.m_buttonVLMoveDown.ShowSettingsIndicator = false;
            this.m_buttonVLMoveDown.Size = new System.Drawing.Size(24, 24);
            this.m_buttonVLMoveDown.Style = ButtonStyles.Flat;
            this.m_buttonVLMoveDown.TabIndex = 4;
            this.m_buttonVLMoveDown.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonVLMoveDown.TextAntiAlias = false;
            this.m_buttonVLMoveDown.TextOffset = 0;
            this.m_buttonVLMoveDown.UseVisualStyleBackColor = false;
            this.m_buttonVLMoveDown.Visible = false;
            // 
            // ViewPointsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_groupBoxAnimation);
            this.Name = "ViewPointsControl";
            this.Size = new System.Drawing.Size(319, 845);
            this.m_groupBoxAnimation.ResumeLayout(false);
            this.m_groupBoxAnimation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.speedTrackBar)).EndInit();
            this.ResumeLayout(false);
        }

    }
}

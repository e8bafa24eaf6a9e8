/*
 * Edits one length whose meaning depends on the view. In the 3D view outside output mode it is the
 * current wall face's projection distance; otherwise it is the document's ceiling projection
 * height, and a hide-objects check box is shown. UpdateDocumentDependingData fills the box when
 * the panel becomes visible and on every Invalidate. User edits flow back out through
 * NumericViewHeightValueChanged. Wall changes trigger a refresh through Invalidate.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CommonClasses;
using Priteza.Framework;
using Priteza.Framework.Document;
using Priteza.Framework.Skin;
using static Priteza.Framework.Unit;
using Priteza.Framework.Util;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Datamodel.Document;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Auxiliary;

namespace Priteza.MiroTo.NavigationViews
{
    public class ViewHeightPanel : UserControl
    {
        /// <summary>
        /// True only while UpdateDocumentDependingData writes values, so the ValueChanged events
        /// this raises are ignored instead of being written back into the document.
        /// </summary>
        private bool m_numericViewHeightValueChangedBlocker;
        private IContainer components = null;
        private NumericUpDownEx m_numericViewHeight;
        private System.Windows.Forms.Label m_labelViewHeight;
        private AdvancedCheckBox m_checkBoxHideObjects;

        public override Cursor Cursor { get; set; } = Cursors.Default;

        public ViewHeightPanel()
        {
            InitializeComponent();

            // At 96 DPI the designer sizes are used as they are. Otherwise the panel and each
            // direct child are rescaled once here; nested controls are left untouched.
            if(DeviceDpi != 96)
            {
                Size = DpiCompensateHelper.CompensateDpi(Size);
                foreach(Control control in Controls)
                {
                    control.Location = DpiCompensateHelper.CompensateDpi(control.Location);
                    control.Size = DpiCompensateHelper.CompensateDpi(control.Size);
                }
            }

            // The handler is kept for the panel's lifetime and returns early while the panel is
            // hidden.
            Updator.CurWall.Change += OnCurWallChanged;
        }


        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible && Get.CurLevel != null)
            {

                // The range is set before the value is refreshed: a fixed cap of 5000 for the wall
                // projection distance, otherwise the current level's height.
                if (!PritezaView.OutputMode && Get.UIManager.ViewMode == ViewModes.Mode3D)
                {
                    m_numericViewHeight.Maximum = 5000;
                }                    
                else
                {
                    m_numericViewHeight.Maximum = (decimal)Get.CurLevel.Height;
                }                    
                
                UpdateDocumentDependingData();
            }
        }

        private void UpdateDocumentDependingData()
        {
            Priteza.Datamodel.Document.Document document = Get.Document;
            if (document == null) return;

            m_numericViewHeightValueChangedBlocker = true;

            if (!PritezaView.OutputMode && Get.UIManager.ViewMode == ViewModes.Mode3D)
            {
                // A negative projection distance means the face has none of its own, so the user's
                // default is shown: -1 displays that default, while 800 displays 800.
                m_numericViewHeight.Value = (decimal)(Get.CurWallFace == null || Get.CurWallFace.ProjectionDistance < 0 ? Get.PritezaSettings.CurrentUserSettings.RoomObjectsWallProjectionDistance : Get.CurWallFace.ProjectionDistance);
                m_labelViewHeight.Text = FrameworkStrings.VIEW_DISTANCE;
                m_checkBoxHideObjects.Visible = false;
            }
            else
            {
                m_numericViewHeight.Value = (decimal)document.CeilingProjectionHeight;
                m_labelViewHeight.Text = FrameworkStrings.VIEW_HEIHGT;
                m_checkBoxHideObjects.Visible = !PritezaView.OutputMode;
            }

            m_checkBoxHideObjects.Text = FrameworkStrings.HIDE;

            m_numericViewHeightValueChangedBlocker = false;
        }

        private void NumericViewHeightValueChanged(object sender, EventArgs e)
        {
            if (m_numericViewHeightValueChangedBlocker)
            {
                return;
            }

            //This is for changing the wall projection distance
            if (!PritezaView.OutputMode && Get.UIManager.ViewMode == ViewModes.Mode3D)
            {
                // In the 3D branch a missing wall face leaves everything unchanged. The method
                // still returns, so the ceiling-height path below is never taken in this mode.
                if (Get.CurWallFace != null)
                {
                    Get.CurWallFace.ProjectionDistance = (double)m_numericViewHeight.Value;

                    PritezaView view = Get.ViewPanelManager.GetCurrentView() as PritezaView;
                    if (view != null)
                    {
                        // Only when the current view is a PritezaView is it rebuilt and redrawn
                        // directly; the first sibling control is repainted too.
                        view.Data.UpdateAll();
                        view.HardInvalidate();

                        if(ParentForm != null && Parent.Controls.Count > 0)
                            Parent.Controls[0].Invalidate();

                        return;
                    }
                    //If the projection distance in changed in some other view mode, otherwise the display is not updated.
                    ChangeManager.Invalidate(Get.CurRoom.RoomObjects, ChangeAspect.RenderedBillboard);
                    ChangeManager.PerformUpdate();
                }
                return;
            }

            // Sets the document's ceiling projection (cutting) height as an undoable command.
            ApertureCommands.OutputPageCommands.SetPageRotation((double)m_numericViewHeight.Value);
        }

        private void CheckBoxHideObjectsCheckedChanged(object sender, EventArgs e)
        {
            // The setting lives outside this panel; only the current wall's rendered billboard is
            // marked stale here.
            OutputShell.HideObjectsByViewHeight = m_checkBoxHideObjects.Checked;
            ChangeManager.Invalidate(Get.CurWall, ChangeAspect.RenderedBillboard);
        }

        /// <summary>
        /// A wall change refreshes the panel only in the 3D wall mode with a current face, going
        /// through Invalidate and then OnInvalidated.
        /// </summary>
        private void OnCurWallChanged()
        {
            if (!Visible) return;

            if (!PritezaView.OutputMode && Get.UIManager.ViewMode == ViewModes.Mode3D && Get.CurWallFace != null)
            {
                Invalidate();
            }
        }

        /// <summary>
        /// Every invalidation, including repaints requested by other code, reloads the box and
        /// label from the document before the base handling.
        /// </summary>
        protected override void OnInvalidated(InvalidateEventArgs e)
        {
            UpdateDocumentDependingData();
            base.OnInvalidated(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_numericViewHeight = new NumericUpDownEx();
            this.m_labelViewHeight = new System.Windows.Forms.Label();
            this.m_checkBoxHideObjects = new AdvancedCheckBox();
            this.SuspendLayout();

            this.m_numericViewHeight.BackColor = Color.White;
            this.m_numericViewHeight.BorderStyle = BorderStyle.Fixed3D;
            this.m_numericViewHeight.DecimalPlaces = 1;
            this.m_numericViewHeight.Empty = false;
            this.m_numericViewHeight.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.m_numericViewHeight.IncrementImperial = new decimal(new int[] { 4, 0, 0, 0 });
            this.m_numericViewHeight.IsIncrementOnMouseWheel = true;
            this.m_numericViewHeight.ListIncrement = new decimal[] {
                new decimal(new int[] { 1, 0, 0, 65536 }),
                new decimal(new int[] { 5, 0, 0, 65536 }),
                new decimal(new int[] { 1, 0, 0, 0 }),
                new decimal(new int[] { 5, 0, 0, 0 }),
                new decimal(new int[] { 10, 0, 0, 0 }),
                new decimal(new int[] { 50, 0, 0, 0 }),
                new decimal(new int[] { 100, 0, 0, 0 })};
            this.m_numericViewHeight.ListIncrementForImperialSystem = new string[] {
                "1/16\"",
                "1/8\"",
                "1/4\"",
                "1/2\"",
                "1\"",
                "4\"",
                "12\"",
                "48\""};
            this.m_numericViewHeight.Location = new Point(100, 6);
            this.m_numericViewHeight.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.m_numericViewHeight.MeasurementSystem = MeasurementSystem.Metric;
            this.m_numericViewHeight.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.m_numericViewHeight.MinimumSize = new Size(100, 20);
            this.m_numericViewHeight.Name = "m_numericViewHeight";
            this.m_numericViewHeight.QuickMode = false;
            this.m_numericViewHeight.ReadOnly = false;
            this.m_numericViewHeight.Size = new Size(100, 20);
            this.m_numericViewHeight.SizeButtons = new Size(24, 18);
            this.m_numericViewHeight.TabIndex = 0;
            this.m_numericViewHeight.TextAlign = HorizontalAlignment.Left;
            this.m_numericViewHeight.UnitID = UnitID.Millimeter;
            this.m_numericViewHeight.UseUnitsFromSettings = true;
            this.m_numericViewHeight.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.m_numericViewHeight.ValueHidden = false;
            this.m_numericViewHeight.VisibleButtons = true;
            this.m_numericViewHeight.VisibleIncrementButton = false;
            this.m_numericViewHeight.VisibleUnit = true;
            this.m_numericViewHeight.ValueChanged += new EventHandler(this.NumericViewHeightValueChanged);

            this.m_labelViewHeight.Dock = DockStyle.Left;
            this.m_labelViewHeight.Location = new Point(0, 1);
            this.m_labelViewHeight.Name = "m_labelViewHeight";
            this.m_labelViewHeight.Size = new Size(100, 30);
            this.m_labelViewHeight.TabIndex = 1;
            this.m_labelViewHeight.Text = "View height";
            this.m_labelViewHeight.TextAlign = ContentAlignment.MiddleRight;

            this.m_checkBoxHideObjects.AutoSize = true;
            this.m_checkBoxHideObjects.BackColor = Color.Transparent;
            this.m_checkBoxHideObjects.Location = new Point(206, 9);
            this.m_checkBoxHideObjects.Name = "m_checkBoxHideObjects";
            this.m_checkBoxHideObjects.Padding = new Padding(2, 0, 0, 0);
            this.m_checkBoxHideObjects.Size = new Size(120, 17);
            this.m_checkBoxHideObjects.TabIndex = 2;
            this.m_checkBoxHideObjects.Text = "Hide objects";
            this.m_checkBoxHideObjects.TextAlign = ContentAlignment.MiddleLeft;
            this.m_checkBoxHideObjects.UseVisualStyleBackColor = false;
            this.m_checkBoxHideObjects.CheckedChanged += new EventHandler(this.CheckBoxHideObjectsCheckedChanged);

            this.Controls.Add(this.m_checkBoxHideObjects);
            this.Controls.Add(this.m_numericViewHeight);
            this.Controls.Add(this.m_labelViewHeight);
            this.Name = "ViewHeightPanel";
            this.Padding = new Padding(0, 1, 1, 1);
            this.Size = new Size(320, 32);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

}

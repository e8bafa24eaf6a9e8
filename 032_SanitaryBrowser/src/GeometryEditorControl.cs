/*
 * Hosts a 3D preview and a panel of fields, check boxes and buttons that edit an
 * EditableSaniObject, either as a whole or, in edit-parts mode, only on a selected list of its
 * object parts. Most edit handlers call the whole-object or parts overload, then Reset redraws the
 * viewer, saves a cloned state into the undo history and raises GeometryChanged. EnsureViewer must
 * have created the viewer before SetEditableObject, which loads an object and stores it as history
 * entry 0. While the edit-parts button is checked, SetPartsFromObject3D or SetObjectParts pick the
 * parts that later edits apply to. DoEventHandler is cleared while code fills the size fields and
 * check boxes, so those writes are not handled as user edits.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Priteza.ElneNo;
using Priteza.Datamodel.Sani;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using static Priteza.Framework.Unit;
using Priteza.Framework.Util;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Priteza.Geom3D.CSG;
using Priteza.Geom3D;
using ObjectViewer;

namespace SanitaryBrowser
{
    public partial class GeometryEditorControl : UserControl
    {
        /// <summary>
        /// Created only by InitializeViewer and null before EnsureViewer runs; every method that
        /// shows geometry casts it to Control or IObject3DViewer.
        /// </summary>
        private Object3DViewerControl m_3DView;
        /// <summary>
        /// Raised with the current object after each Reset and each undo or redo, so a host can
        /// pick up the edited instance.
        /// </summary>
        public delegate void GeometryChangedHandler(EditableSaniObject editableSaniObject);
        public event GeometryChangedHandler GeometryChanged;

        /// <summary>
        /// Undo history of clones; CurrentHistoryIndex points at the state on screen, and the
        /// entries after it are the redo states.
        /// </summary>
        private readonly List<EditableSaniObject> m_saniObjectHistory = new List<EditableSaniObject>();

        public GeometryEditorControl()
        {
            InitializeComponent();

            try
            {
                // A failure while loading icons is reported instead of thrown, so the control is
                // still constructed.
                ApplySkinTheme();
            }
            catch (Exception ex)
            {
                ErrorManager.Report("GeometryEditorControl::Constructor", "", ex);
            }
            // Keeps the icons in step with later theme changes for the life of the control.
            Get.SkinManager.SkinThemeChanged += SkinManager_SkinThemeChanged;
        }

        private void SkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            ApplySkinTheme();
        }

        private void ApplySkinTheme()
        {
            // The lock button gets the same icon when disabled, since EnableWidthHeightThickness
            // disables it for multi-part selections.
            m_buttonLock.Icon = Get.SkinManager.GetIconById("Main\\locked_24.ico", 24);
            m_buttonLock.DisabledIcon = Get.SkinManager.GetIconById("Main\\locked_24.ico", 24);
            m_buttonRecalculateNormals.Icon = Get.SkinManager.GetIconById("MaterialEditor\\Recalculate_Normals.ico", 24);
            m_buttonUndo.Icon = Get.SkinManager.GetIconById("Main\\undo_24.ico", 24);
            m_buttonRedo.Icon = Get.SkinManager.GetIconById("Main\\redo_24.ico", 24);
            m_buttonRemoveParts.Icon = Get.SkinManager.GetIconById("Main\\Delete.ico", 24);
            m_buttonEditObjectParts.Icon = Get.SkinManager.GetIconById("Main\\Edit.ico", 24);
            m_buttonFlip.Icon = Get.SkinManager.GetIconById("Modifiers\\Flip_geometry.ico", 24);
            m_buttonFlipFaces.Icon = Get.SkinManager.GetIconById("Modifiers\\Flip_faces.ico", 24);
        }

        /// <summary>
        /// Edit handlers change this object in place; undo and redo replace it with a fresh clone
        /// from the history, so afterwards it is no longer the instance passed to
        /// SetEditableObject, and GeometryChanged hands over the new one.
        /// </summary>
        EditableSaniObject EditableSaniObject { get; set; }
        List<EditableSaniObject> M_saniObjectHistory { get { return m_saniObjectHistory; } }
        /// <summary>
        /// -1 means an empty history; the first SaveState sets it to 0.
        /// </summary>
        int CurrentHistoryIndex { get; set; }
        /// <summary>
        /// Parts the edits apply to in edit-parts mode; null after SetEditableObject until a part
        /// is picked, and an empty list right after edit-parts mode is switched on or parts are
        /// removed.
        /// </summary>
        List<ObjectPart> ObjectParts { get; set; } 
        /// <summary>
        /// Read by the size and check-box handlers only; the rotate and move handlers do not check
        /// it.
        /// </summary>
        bool DoEventHandler { get; set; }

        /// <summary>
        /// Reads and writes the checked state of the edit-parts button, so every handler that
        /// branches on this property follows that button.
        /// </summary>
        public bool EditPartsMode
        {
            get { return m_buttonEditObjectParts.Checked; }
            set
            {
                m_buttonEditObjectParts.Checked = value;
            }
        }

        /// <summary>
        /// Call before SetEditableObject or anything else that shows geometry; each call builds a
        /// new viewer and adds it to the top panel.
        /// </summary>
        public void EnsureViewer()
        {
            InitializeViewer(); 
        }

        void InitializeViewer()
        {
            m_3DView = new Object3DViewerControl(true);
            m_panelTop.Controls.Add((Control)m_3DView);
            ((Control)m_3DView).Dock = DockStyle.Fill;
            // The viewer fills the panel once docked, so the polygon-count label is brought to the
            // front to stay visible over it.
            m_labelCountPoligons.BringToFront();
        }

        /// <summary>
        /// Resets the viewer with two angles of plus and minus 22.5 degrees turned into radians
        /// (22.5 * pi / 180 ≈ 0.393) and a third value of 5.5 * 100 = 550.
        /// </summary>
        void GeometryEditorControl_ApplySettings()
        {
            ((Control)m_3DView).BackColor = ColorSchema.Object3DViewerBackgroundColor;
            ((IObject3DViewer)m_3DView).Reset(22.5f * (float)Math.PI / 180, -22.5f * (float)Math.PI / 180, 5.5f * 100);
        }

        /// <summary>
        /// Previous values are cleared before the fields, so a ValueChanged fired by a field going
        /// back to 0 computes a zero difference and moves nothing.
        /// </summary>
        void ResetValuesForNumericUpDown()
        {
            m_previousMoveOnX = 0;
            m_previousMoveOnY = 0;
            m_previousMoveOnZ = 0;
            m_numericUpDownMoveOnX.Value = 0;
            m_numericUpDownMoveOnY.Value = 0;
            m_numericUpDownMoveOnZ.Value = 0;
        }

        /// <summary>
        /// Empties the undo history; SetEditableObject saves the loaded object as its first state.
        /// </summary>
        void ResetEditor()
        {
            M_saniObjectHistory.Clear();
            // With -1, SaveState's RemoveRange starts at 0 with a count of 0 - (-1) - 1 = 0, so
            // nothing is removed from the empty list.
            CurrentHistoryIndex = -1;
        }

        /// <summary>
        /// Lets go of the edited object and its history when the dialog closes.
        /// </summary>
        public void Clear()
        {
            ResetEditor();
            EditableSaniObject = null;
        }

        /// <summary>
        /// Keeps a copy of the object as the newest state of the history; states undone before are
        /// dropped, so redo reaches only what followed the state shown.
        /// </summary>
        void SaveState()
        {
            // With 5 entries and index 2, RemoveRange(3, 5 - 2 - 1 = 2) drops entries 3 and 4;
            // when the index is already the last entry the count is 0.
            M_saniObjectHistory.RemoveRange(CurrentHistoryIndex + 1, M_saniObjectHistory.Count - CurrentHistoryIndex - 1);
            // A clone is stored so that later in-place edits of EditableSaniObject leave the saved
            // states unchanged.
            M_saniObjectHistory.Add(EditableSaniObject.Clone());
            CurrentHistoryIndex = M_saniObjectHistory.Count - 1;
            // Undo needs at least two entries, because entry 0 is the loaded object.
            m_buttonUndo.Enabled = CurrentHistoryIndex > 0;
            m_buttonRedo.Enabled = false;
        }

        void OnUndoClick(object sender, EventArgs e)
        {
            // Entry 0 is the state saved by SetEditableObject, so undo stops there.
            if (CurrentHistoryIndex > 0)
                RestoreState(CurrentHistoryIndex - 1);
        }

        void OnRedoClick(object sender, EventArgs e)
        {
            if (CurrentHistoryIndex < M_saniObjectHistory.Count - 1)
                RestoreState(CurrentHistoryIndex + 1);
        }

        /// <summary>
        /// Shows a copy of the saved state, so later edits leave the history as it was.
        /// </summary>
        void RestoreState(int index)
        {
            CurrentHistoryIndex = index;
            EditableSaniObject = M_saniObjectHistory[index].Clone();
            // Writing the size fields would otherwise run OnChangeWidth and the others, which
            // resize the object and save a new state, cutting off the redo entries.
            DoEventHandler = false;
            m_numericWidth.Value = (decimal)EditableSaniObject.Width;
            m_numericHeight.Value = (decimal)EditableSaniObject.Height;
            m_numericThickness.Value = (decimal)EditableSaniObject.Thickness;
            DoEventHandler = true;
            // Always rebuilds the whole-object geometry, also in edit-parts mode.
            ShowGeometryOnView(EditableSaniObject.BuildGeometry());
            m_buttonUndo.Enabled = index > 0;
            m_buttonRedo.Enabled = index < M_saniObjectHistory.Count - 1;
            if (GeometryChanged != null)
                GeometryChanged(EditableSaniObject);
        }

        /// <summary>
        /// Clears history and part selection, leaves edit-parts mode, fills every control from the
        /// new object and saves it as history entry 0.
        /// </summary>
        public void SetEditableObject(EditableSaniObject editableSaniObject)
        {
            ResetEditor();

            // ObjectParts stays null from here until a part is picked or edit-parts mode is turned
            // on.
            ObjectParts = null;
            m_buttonEditObjectParts.Checked = false;
            EnableWidthHeightThickness(true);

            EditableSaniObject = editableSaniObject;

            // Stays false through all the control updates below, including SaveState, and is set
            // back only at the end.
            DoEventHandler = false;

            m_numericWidth.Value = (decimal)EditableSaniObject.Width;
            m_numericHeight.Value = (decimal)EditableSaniObject.Height;
            m_numericThickness.Value = (decimal)EditableSaniObject.Thickness;

            // Needs the viewer created by EnsureViewer.
            ShowGeometryOnView(EditableSaniObject.BuildGeometry());

            GeometryEditorControl_ApplySettings();

            // These assignments may fire the check-box handlers, which return early while
            // DoEventHandler is false.
            m_checkBoxDoubleSide.Checked = EditableSaniObject.HasDoubleSide();
            m_checkBoxCastShadow.Checked = EditableSaniObject.HasCastShadow(EditableSaniObject.ObjectParts);

            m_buttonUndo.Enabled = false;
            m_buttonRedo.Enabled = false;
            m_buttonRemoveParts.Enabled = false;

            EnableCategoryPosition(false);

            ResetValuesForNumericUpDown();

            // Stores the loaded object as entry 0; undo never goes below it.
            SaveState();

            DoEventHandler = true;
        }

        /// <summary>
        /// Ignored unless edit-parts mode is on; the parts found for the picked object become the
        /// selection, and the viewer then shows a clone of that object alone.
        /// </summary>
        public void SetPartsFromObject3D(Object3D mObject3D)
        {
            if(!m_buttonEditObjectParts.Checked)
                return;
            ObjectParts = EditableSaniObject.GetOpjectPartsFromObject3D(mObject3D);
            // ObjectParts already holds the null or empty lookup result here, while the view and
            // controls keep their earlier state.
            if(ObjectParts == null || ObjectParts.Count == 0)
                return;
            ShowGeometryOnView(mObject3D.Clone());
            SelectObjectPart();
        }
        /// <summary>
        /// Fills the controls from the bounding box and flags of the selected parts and enables the
        /// part-only controls.
        /// </summary>
        void SelectObjectPart()
        {
            m_buttonRemoveParts.Enabled = true;
            // Size fields and the lock button stay enabled only for a single part; two or more
            // parts disable them.
            EnableWidthHeightThickness(ObjectParts.Count<=1);
            BoundingBox boundingBox = EditableSaniObject.CalculateBoundingBox(ObjectParts);
            DoEventHandler = false;
            // Height shows the box's Z size and thickness its Y size; a box of 600 on X, 450 on Y
            // and 850 on Z gives width 600, thickness 450 and height 850.
            m_numericWidth.Value = (decimal)boundingBox.SizeX;
            m_numericHeight.Value = (decimal)boundingBox.SizeZ;
            m_numericThickness.Value = (decimal)boundingBox.SizeY;
            // Move fields restart at zero for each new selection, because moves are applied as the
            // difference from the last field value.
            ResetValuesForNumericUpDown();
            EnableCategoryPosition(true);
            m_checkBoxDoubleSide.Checked = EditableSaniObject.HasDoubleSide(ObjectParts);
            m_checkBoxCastShadow.Checked = EditableSaniObject.HasCastShadow(ObjectParts);
            DoEventHandler = true;
        }
        /// <summary>
        /// Works like SetPartsFromObject3D but takes the parts directly and also replaces the
        /// edited object; the viewer shows a clone of the group built from those parts.
        /// </summary>
        public void SetObjectParts(EditableSaniObject saniObject, List<ObjectPart> objectParts)
        {
            if(!m_buttonEditObjectParts.Checked)
                return;
            ObjectParts = objectParts;
            if(ObjectParts == null || ObjectParts.Count == 0)
                return;
            // Replaced only once the parts check passes, so a call with no parts keeps the earlier
            // object.
            EditableSaniObject = saniObject;
            ShowGeometryOnView(SanitaryGeometryBuilder.BuildObjectPartGroup(ObjectParts, false).Clone());
            SelectObjectPart();
        }

        public void SetEditPartsMode(bool bEditMode)
        {
            EditPartsMode = bEditMode;
        }

        /// <summary>
        /// A null object gives an empty view, shows the info label asking for a part and clears the
        /// polygon count.
        /// </summary>
        void ShowGeometryOnView(Object3D object3D)
        {
            ((IObject3DViewer)m_3DView).ShowObject(object3D);
            ((Control)m_3DView).BackColor = ColorSchema.Object3DViewerBackgroundColor;
            m_labelInfo.Visible = object3D == null;
            // The info label takes the viewer's colour so it sits on the view without a visible
            // box.
            m_labelInfo.BackColor = ((Control)m_3DView).BackColor;
            if (object3D == null)
            {
                m_labelCountPoligons.Text = "";
                return;
            }
            m_labelCountPoligons.Text = DrametroResourceStrings.POLIGONS + ": " + object3D.GetCountPolygons();
            m_labelCountPoligons.BackColor = ColorSchema.Object3DViewerBackgroundColor;
        }

        /// <summary>
        /// Common tail of the edit handlers: redraws from the model, saves a history state unless
        /// bDoEvent is false, and always raises GeometryChanged.
        /// </summary>
        void Reset(bool bDoEvent=true)
        {
            if (EditPartsMode)
            {
                // In edit-parts mode only the selected parts are drawn; with none selected the
                // view is cleared and the info label appears.
                if (ObjectParts.Count > 0)
                    ShowGeometryOnView(EditableSaniObject.BuildObject3D(ObjectParts));
                else
                    ShowGeometryOnView(null);
            }
            else
                ShowGeometryOnView(EditableSaniObject.BuildGeometry());
            // Cut and Hole pass false, so their results do not enter the undo history.
            if (bDoEvent)
                SaveState();
            if (GeometryChanged != null)
                GeometryChanged(EditableSaniObject);
        }

        /// <summary>
        /// The three radio buttons pass one true axis flag; X starts checked.
        /// </summary>
        void OnFlip(object sender, EventArgs e)
        {
            if (!EditPartsMode)
                EditableSaniObject.Flip(m_radioButtonFlipX.Checked, m_radioButtonFlipY.Checked, m_radioButtonFlipZ.Checked);
            else
                EditableSaniObject.Flip(ObjectParts, m_radioButtonFlipX.Checked, m_radioButtonFlipY.Checked, m_radioButtonFlipZ.Checked);
            Reset();
        }

        void OnRotateX(object sender, EventArgs e)
        {
            // Rotation is applied as the change since the last value: going from 30 to 45 gives 30
            // - 45 = -15, so RotateX receives +15.
            double changedValue = (double)(m_previousRotateX - m_numericUpDownRotateByX.Value);
            if (!EditPartsMode)
                EditableSaniObject.RotateX(-changedValue);
            else
                EditableSaniObject.RotateX(ObjectParts, -changedValue);
            // The rotate fields and these previous values are not reset by SetEditableObject, so
            // the next rotation is measured from the last field value.
            m_previousRotateX = m_numericUpDownRotateByX.Value;
            Reset();
        }

        void OnRotateY(object sender, EventArgs e)
        {
            double changedValue = (double)(m_previousRotateY - m_numericUpDownRotateByY.Value);
            // Same difference as OnRotateX, but the change goes to RotateY with its own sign: 30
            // to 45 passes -15.
            if (!EditPartsMode)
                EditableSaniObject.RotateY(changedValue);
            else
                EditableSaniObject.RotateY(ObjectParts, changedValue);
            m_previousRotateY = m_numericUpDownRotateByY.Value;
            Reset();
        }

        void OnRotateZ(object sender, EventArgs e)
        {
            double changedValue = (double)(m_previousRotateZ - m_numericUpDownRotateByZ.Value);
            // Passes the change with its own sign, as OnRotateY does.
            if (!EditPartsMode)
                EditableSaniObject.RotateZ(changedValue);
            else
                EditableSaniObject.RotateZ(ObjectParts, changedValue);
            m_previousRotateZ = m_numericUpDownRotateByZ.Value;
            Reset();
        }

        void OnMoveOnX(object sender, EventArgs e)
        {
            // Moves always use the parts overload, also outside edit-parts mode, where the move
            // fields are disabled; going from 20 to 35 moves the parts by +15.
            double changedValue = (double)(m_numericUpDownMoveOnX.Value - m_previousMoveOnX);
            EditableSaniObject.Translate(ObjectParts, changedValue, 0, 0);
            m_previousMoveOnX = m_numericUpDownMoveOnX.Value;
            Reset();
        }

        void OnMoveOnY(object sender, EventArgs e)
        {
            double changedValue = (double)(m_numericUpDownMoveOnY.Value - m_previousMoveOnY);
            EditableSaniObject.Translate(ObjectParts, 0, changedValue, 0);
            m_previousMoveOnY = m_numericUpDownMoveOnY.Value;
            Reset();
        }

        void OnMoveOnZ(object sender, EventArgs e)
        {
            double changedValue = (double)(m_numericUpDownMoveOnZ.Value - m_previousMoveOnZ);
            EditableSaniObject.Translate(ObjectParts, 0, 0, changedValue);
            m_previousMoveOnZ = m_numericUpDownMoveOnZ.Value;
            Reset();
        }

        /// <summary>
        /// Writes the new bounding box back into the size fields, because a locked resize also
        /// changes the other two sizes; height maps to Z and thickness to Y, as in
        /// SelectObjectPart.
        /// </summary>
        void ResizeValueOfNumericUpDown()
        {
            BoundingBox boundingBox;
            if (!EditPartsMode)
                boundingBox = EditableSaniObject.CalculateBoundingBox();
            else
                boundingBox = EditableSaniObject.CalculateBoundingBox(ObjectParts);
            m_numericWidth.Value = (decimal)boundingBox.SizeX;
            m_numericHeight.Value = (decimal)boundingBox.SizeZ;
            m_numericThickness.Value = (decimal)boundingBox.SizeY;
        }

        /// <summary>
        /// Skipped while code fills the fields; the lock button, checked at start, is passed along
        /// to choose proportional resizing.
        /// </summary>
        void OnChangeWidth(object sender, EventArgs e)
        {
            if (!DoEventHandler)
                return;
            if (!EditPartsMode)
                EditableSaniObject.ChangeWidth((double)m_numericWidth.Value, m_buttonLock.Checked);
            else
                EditableSaniObject.ChangeWidth(ObjectParts, (double)m_numericWidth.Value, m_buttonLock.Checked);
            ResizeValueOfNumericUpDown();
            Reset();
        }

        void OnChangeThickness(object sender, EventArgs e)
        {
            if (!DoEventHandler)
                return;
            if (!EditPartsMode)
                EditableSaniObject.ChangeThickness((double)m_numericThickness.Value, m_buttonLock.Checked);
            else
                EditableSaniObject.ChangeThickness(ObjectParts, (double)m_numericThickness.Value, m_buttonLock.Checked);
            ResizeValueOfNumericUpDown();
            Reset();
        }

        void OnChangeHeight(object sender, EventArgs e)
        {
            if (!DoEventHandler)
                return;
            if (!EditPartsMode)
                EditableSaniObject.ChangeHeight((double)m_numericHeight.Value, m_buttonLock.Checked);
            else
                EditableSaniObject.ChangeHeight(ObjectParts, (double)m_numericHeight.Value, m_buttonLock.Checked);
            ResizeValueOfNumericUpDown();
            Reset();
        }

        void OnRecalculateNormals(object sender, EventArgs e)
        {
            // The smooth threshold is in degrees from 0 to 180; the default 55 becomes 55 * pi /
            // 180 ≈ 0.960 radians.
            double angle = ((double)m_numericSmoothThreshold.Value) * Math.PI / 180;
            if (!EditPartsMode)
                EditableSaniObject.RecalculateNormals(angle);
            else
                EditableSaniObject.RecalculateNormals(ObjectParts, angle);
            Reset();
        }

        void OnFlipFaces(object sender, EventArgs e)
        {
            if (!EditPartsMode)
                EditableSaniObject.FlipFaces();
            else
                EditableSaniObject.FlipFaces(ObjectParts);
            Reset();
        }

        /// <summary>
        /// AutoCheck is off for this button, so the handler toggles it itself; entering the mode
        /// clears the selection to an empty list and empties the view until a part is picked.
        /// </summary>
        void OnEditObjectParts(object sender, EventArgs e)
        {
            m_buttonEditObjectParts.Checked = !m_buttonEditObjectParts.Checked;
            if (!m_buttonEditObjectParts.Checked)
            {
                // Leaving the mode copies the remove button's gradient back, replacing the tint
                // set on entry.
                m_buttonEditObjectParts.BackColorGradient = m_buttonRemoveParts.BackColorGradient;
                ShowGeometryOnView(EditableSaniObject.BuildGeometry());
                m_buttonRemoveParts.Enabled = false;
                EnableCategoryPosition(false);
                EnableWidthHeightThickness(true);
                m_numericWidth.Value = (decimal)EditableSaniObject.Width;
                m_numericHeight.Value = (decimal)EditableSaniObject.Height;
                m_numericThickness.Value = (decimal)EditableSaniObject.Thickness;
                return;
            }
            ObjectParts = new List<ObjectPart>();
            ShowGeometryOnView(null);
            // The tint marks that edit-parts mode is on.
            m_buttonEditObjectParts.BackColorGradient = System.Drawing.Color.LightCoral;

        }

        /// <summary>
        /// Refuses when the object has one part or fewer, or when the selection holds as many parts
        /// as the object, so removal never asks to take every part by count.
        /// </summary>
        void OnRemoveClick(object sender, EventArgs e)
        {
            if (EditableSaniObject.ObjectParts.Count <= 1)
            {
                PritezaMessageBox.Show(FrameworkStrings.LAST_OBJECT_PART_WARNING, PritezaMessageBoxTypes.Warning);
                return;
            }
            if (EditableSaniObject.ObjectParts.Count == ObjectParts.Count)
            {
                PritezaMessageBox.Show(FrameworkStrings.CANNOT_DELETE_ALL_ITEMS_WARNING, PritezaMessageBoxTypes.Warning);
                return;
            }
            RemoveSelectedParts();
        }

        /// <summary>
        /// Has none of the checks OnRemoveClick makes; after removal the selection is emptied, so
        /// Reset shows an empty view and saves the new state.
        /// </summary>
        internal void RemoveSelectedParts()
        {
            EditableSaniObject.RemoveObjectPart(ObjectParts);
            ShowGeometryOnView(null);
            ObjectParts = new List<ObjectPart>();
            Reset();
            m_buttonRemoveParts.Enabled = false;
        }

        /// <summary>
        /// Skipped while code sets the box; in edit-parts mode only the selected parts change.
        /// </summary>
        void OnDoubleSideCheckedChanged(object sender, EventArgs e)
        {
            if (!DoEventHandler)
                return;
            if (!EditPartsMode)
                EditableSaniObject.SetDoubleSide(m_checkBoxDoubleSide.Checked);
            else
                EditableSaniObject.SetDoubleSide(ObjectParts, m_checkBoxDoubleSide.Checked);
            Reset();
        }

        void OnCastShadowCheckedChanged(object sender, EventArgs e)
        {
            if (!DoEventHandler)
                return;
            if (!EditPartsMode)
                EditableSaniObject.SetCastShadow(m_checkBoxCastShadow.Checked);
            else
                EditableSaniObject.SetCastShadow(ObjectParts, m_checkBoxCastShadow.Checked);
            Reset();
        }

        /// <summary>
        /// Turned on by SelectObjectPart and off by SetEditableObject and when edit-parts mode is
        /// left.
        /// </summary>
        void EnableCategoryPosition(bool bEnable)
        {
            m_labelLocationOnX.Enabled = bEnable;
            m_labelLocationOnY.Enabled = bEnable;
            m_labelLocationOnZ.Enabled = bEnable;
            m_numericUpDownMoveOnX.Enabled = bEnable;
            m_numericUpDownMoveOnY.Enabled = bEnable;
            m_numericUpDownMoveOnZ.Enabled = bEnable;
        }

        /// <summary>
        /// Last values of the rotate fields, used to turn each absolute field value into a change.
        /// </summary>
        decimal m_previousRotateX;
        decimal m_previousRotateY;
        decimal m_previousRotateZ;

        /// <summary>
        /// Last values of the move fields; ResetValuesForNumericUpDown zeroes them together with
        /// the fields.
        /// </summary>
        decimal m_previousMoveOnX;
        decimal m_previousMoveOnY;
        decimal m_previousMoveOnZ;

        /// <summary>
        /// Runs under a wait cursor and refreshes with Reset(false), so no history entry is saved.
        /// </summary>
        void Cut(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                Cut();
                Reset(false);
            }
        }

        /// <summary>
        /// Each part is wrapped with its material and geometry and tagged with itself, so after the
        /// CSG subtraction each result can be matched back to its part by reference.
        /// </summary>
        void Cut()
        {
            Object3DGroup csgGroup=new Object3DGroup();
            foreach (var objectPart in EditableSaniObject.ObjectParts)
            {
                var objectPolygon = new MaterialObejct3D(objectPart.SaniMaterial.Material, objectPart.SaniGeometry.Geometry)
                    {Tag = objectPart};
                csgGroup.Children.Add(objectPolygon);
            }
            Object3DGroup A;
            CSG B;
            CSG csg = new CSG();
            A = csgGroup;
            // The group is centred before measuring, so the box built below is placed relative to
            // the centred group.
            A.CenterObject();
            BoundingBox bBox = A.CalculateBoundingBox();
            // The box sits at the minimum X and the centre Y and Z, with each size being the
            // matching bounding-box size divided by 1.7; a size of 1700 gives 1000.
            B = csg.cube(new CSGVector(bBox.MinX, bBox.CenterPoint.Y, bBox.CenterPoint.Z), (float)(bBox.SizeX / 1.7), (float)(bBox.SizeY / 1.7), (float)(bBox.SizeZ / 1.7));
            // A clone is subtracted, so the group built above is not changed by the CSG step.
            Object3DGroup c = CSG.Subtract(A.Clone(), B);
            List<MaterialObejct3D> list=new List<MaterialObejct3D>();
            CollectMaterialObjects(c, list);

            // Results whose Tag is not an ObjectPart are skipped; a matching part gets its
            // geometry replaced by the result's.
            foreach (var cGeometry3Ds in list)
            {
                foreach (ObjectPart objectPart in EditableSaniObject.ObjectParts)
                {
                    ObjectPart oPart = cGeometry3Ds.Tag as ObjectPart;
                    if (oPart == null) continue;
                    if (objectPart == oPart)
                    {
                        // The cast gives null when the result geometry is not an IndexedFaceSet,
                        // and that null is what gets stored.
                        oPart.SaniGeometry.Geometry = cGeometry3Ds.Geometry as IndexedFaceSet;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Walks the group tree depth-first, appending each MaterialObejct3D in the order met; the
        /// argument is cast to a group and its Children are read directly.
        /// </summary>
        public static void CollectMaterialObjects(Object3D object3D, List<MaterialObejct3D> objects)
        {
            Object3DGroup object3DGroup = object3D as Object3DGroup;
            foreach (Object3D child in object3DGroup.Children)
            {
                Object3DGroup childObject3DGroup = child as Object3DGroup;
                if (childObject3DGroup != null)
                    CollectMaterialObjects(childObject3DGroup, objects);
                MaterialObejct3D materialObject = child as MaterialObejct3D;
                if(materialObject!=null)
                    objects.Add(materialObject);
            }
        }

        void Hole(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                Hole();
                Reset(false);
            }
        }

        /// <summary>
        /// Same flow as Cut, but the cutter is a mesh imported from the data folder through the
        /// operation manager, centred, moved to the object's bounding-box centre and turned into
        /// CSG.
        /// </summary>
        void Hole()
        {
            Object3DGroup csgGroup = new Object3DGroup();
            foreach (var objectPart in EditableSaniObject.ObjectParts)
            {
                var objectPolygon = new MaterialObejct3D(objectPart.SaniMaterial.Material, objectPart.SaniGeometry.Geometry)
                    {Tag = objectPart};
                csgGroup.Children.Add(objectPolygon);
            }
            Object3DGroup A;
            CSG csg = new CSG();
            string pathToCylinder = PritezaSettings.PritezaDataPath + @"\3dengine\cylinder.obj";
            Object3D cylinder = OperationManager.Execute("void Irrlicht3DView::ImportObject3D(string)", pathToCylinder) as Object3D; 

            A = csgGroup;
            A.CenterObject();
            BoundingBox bBox = A.CalculateBoundingBox();

            cylinder.CenterObject();
            
            Matrix4D matrix=new Matrix4D();
            matrix.Translate(bBox.CenterPoint.X, bBox.CenterPoint.Y, bBox.CenterPoint.Z);
            cylinder.CompileTransform(matrix);

            List<CSG> list = CSG.ConvertObject3DToCSGCollection(cylinder);

            // Only the first CSG of the converted collection is subtracted.
            Object3DGroup c = CSG.Subtract(A.Clone(), list[0]);
            List<MaterialObejct3D> listObjects = new List<MaterialObejct3D>();
            CollectMaterialObjects(c, listObjects);

            foreach (var cGeometry3Ds in listObjects)
            {
                ObjectPart objectPart1 = cGeometry3Ds.Tag as ObjectPart;
                foreach (ObjectPart objectPart in EditableSaniObject.ObjectParts)
                {
                    if (objectPart1 == null) continue;
                    if (objectPart == objectPart1)
                    {
                        objectPart1.SaniGeometry.Geometry = cGeometry3Ds.Geometry as IndexedFaceSet;
                        break;
                    }
                }
            }
        }


        #region Helpers
        /// <summary>
        /// Enables or disables the three size fields and the proportional-lock button together.
        /// </summary>
        void EnableWidthHeightThickness(bool bEnable)
        {
            m_numericThickness.Enabled = m_numericHeight.Enabled = m_numericWidth.Enabled = m_buttonLock.Enabled = bEnable;
        }

        #endregion Helpers

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private AdvancedPanel m_groupBox;
        private AdvancedButton m_buttonFlip;
        private AdvancedLabel m_labelWidth;
        private NumericUpDownEx m_numericWidth;
        private NumericUpDownEx m_numericThickness;
        private AdvancedLabel m_labelHeight;
        private NumericUpDownEx m_numericHeight;
        private AdvancedLabel m_labelThickness;
        private AdvancedButton m_buttonLock;
        private AdvancedRadioButton m_radioButtonFlipZ;
        private AdvancedRadioButton m_radioButtonFlipY;
        private AdvancedRadioButton m_radioButtonFlipX;
        private AdvancedButton m_buttonRecalculateNormals;
        private System.Windows.Forms.Panel m_panelTop;
        private System.Windows.Forms.CheckBox m_checkBoxDoubleSide;
        private AdvancedLabel m_labelCountPoligons;
        private System.Windows.Forms.Panel m_panelButtons;
        private AdvancedButton m_buttonEditObjectParts;
        private AdvancedButton m_buttonRemoveParts;
        private AdvancedButton m_buttonRedo;
        private AdvancedButton m_buttonUndo;
        private NumericUpDownEx m_numericUpDownMoveOnX;
        private AdvancedLabel m_labelLocationOnZ;
        private NumericUpDownEx m_numericUpDownMoveOnZ;
        private AdvancedLabel m_labelLocationOnY;
        private NumericUpDownEx m_numericUpDownMoveOnY;
        private AdvancedLabel m_labelLocationOnX;
        private NumericUpDownEx m_numericUpDownRotateByX;
        private AdvancedLabel m_labelRotateOnZ;
        private NumericUpDownEx m_numericUpDownRotateByZ;
        private AdvancedLabel m_labelRotateOnY;
        private NumericUpDownEx m_numericUpDownRotateByY;
        private AdvancedLabel m_labelRotateOnX;
        private AdvancedButton m_buttonFlipFaces;
        private System.Windows.Forms.CheckBox m_checkBoxCastShadow;
        private System.Windows.Forms.Label m_labelInfo;
        private System.Windows.Forms.Label m_labelSmoothThreshold;
        private NumericUpDownEx m_numericSmoothThreshold;
        private AdvancedButton advancedButton2;
        private AdvancedButton advancedButton1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: viewer panel on top, undo, redo, remove and edit-parts buttons below,
        /// and a scrolling panel of edit fields; the Cut and Hole buttons are created hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_panelTop = new System.Windows.Forms.Panel();
            this.m_labelInfo = new AdvancedLabel();
            this.m_labelCountPoligons = new AdvancedLabel();
            this.m_panelButtons = new System.Windows.Forms.Panel();
            this.m_buttonRedo = new AdvancedButton();
            this.m_buttonUndo = new AdvancedButton();
            this.m_buttonRemoveParts = new AdvancedButton();
            this.m_buttonEditObjectParts = new AdvancedButton();
            this.m_groupBox = new AdvancedPanel();
            this.advancedButton2 = new AdvancedButton();
            this.advancedButton1 = new AdvancedButton();
            this.m_labelSmoothThreshold = new AdvancedLabel();
            this.m_numericSmoothThreshold = new NumericUpDownEx();
            this.m_checkBoxCastShadow = new AdvancedCheckBox();
            this.m_buttonFlipFaces = new AdvancedButton();
            this.m_numericUpDownMoveOnX = new NumericUpDownEx();
            this.m_labelLocationOnZ = new AdvancedLabel();
            this.m_numericUpDownMoveOnZ = new NumericUpDownEx();
            this.m_labelLocationOnY = new AdvancedLabel();
            this.m_numericUpDownMoveOnY = new NumericUpDownEx();
            this.m_labelLocationOnX = new AdvancedLabel();
            this.m_checkBoxDoubleSide = new AdvancedCheckBox();
            this.m_buttonRecalculateNormals = new AdvancedButton();
            this.m_radioButtonFlipZ = new AdvancedRadioButton();
            this.m_radioButtonFlipY = new AdvancedRadioButton();
            this.m_radioButtonFlipX = new AdvancedRadioButton();
            this.m_buttonFlip = new AdvancedButton();
            this.m_labelWidth = new AdvancedLabel();
            this.m_numericWidth = new NumericUpDownEx();
            this.m_numericThickness = new NumericUpDownEx();
            this.m_labelHeight = new AdvancedLabel();
            this.m_numericHeight = new NumericUpDownEx();
            this.m_labelThickness = new AdvancedLabel();
            this.m_buttonLock = new AdvancedButton();
            this.m_numericUpDownRotateByX = new NumericUpDownEx();
            this.m_labelRotateOnZ = new AdvancedLabel();
            this.m_numericUpDownRotateByZ = new NumericUpDownEx();
            this.m_labelRotateOnY = new AdvancedLabel();
            this.m_numericUpDownRotateByY = new NumericUpDownEx();
            this.m_labelRotateOnX = new AdvancedLabel();
            this.m_panelTop.SuspendLayout();
            this.m_panelButtons.SuspendLayout();
            this.m_groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelTop
            // 
            this.m_panelTop.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_panelTop.Controls.Add(this.m_labelInfo);
            this.m_panelTop.Controls.Add(this.m_labelCountPoligons);
            this.m_panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelTop.Location = new System.Drawing.Point(0, 0);
            this.m_panelTop.Name = "m_panelTop";
            this.m_panelTop.Size = new System.Drawing.Size(320, 178);
            this.m_panelTop.TabIndex = 26;
            // 
            // m_labelInfo
            // 
            this.m_labelInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_labelInfo.BackColor = System.Drawing.Color.Transparent;
            this.m_labelInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_labelInfo.Location = new System.Drawing.Point(6, 72);
            this.m_labelInfo.Name = "m_labelInfo";
            this.m_labelInfo.Size = new System.Drawing.Size(307, 32);
            this.m_labelInfo.TabIndex = 2;
            this.m_labelInfo.Text = "Please, pick a part of object first";
            this.m_labelInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_labelCountPoligons
            // 
            this.m_labelCountPoligons.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_labelCountPoligons.AutoSize = true;
            this.m_labelCountPoligons.Location = new System.Drawing.Point(7, 156);
            this.m_labelCountPoligons.Name = "m_labelCountPoligons";
            this.m_labelCountPoligons.Size = new System.Drawing.Size(50, 13);
            this.m_labelCountPoligons.TabIndex = 0;
            this.m_labelCountPoligons.Text = "Polygons";
            // 
            // m_panelButtons
            // 
            this.m_panelButtons.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_panelButtons.Controls.Add(this.m_buttonRedo);
            this.m_panelButtons.Controls.Add(this.m_buttonUndo);
            this.m_panelButtons.Controls.Add(this.m_buttonRemoveParts);
            this.m_panelButtons.Controls.Add(this.m_buttonEditObjectParts);
            this.m_panelButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelButtons.Location = new System.Drawing.Point(0, 178);
            this.m_panelButtons.Name = "m_panelButtons";
            this.m_panelButtons.Size = new System.Drawing.Size(320, 38);
            this.m_panelButtons.TabIndex = 27;
            // 
            // m_buttonRedo
            // 
            this.m_buttonRedo.AdvancedMode = true;
            this.m_buttonRedo.AutoCheck = false;
            this.m_buttonRedo.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonRedo.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonRedo.BorderStyleLeft = BorderStyles.None;
            this.m_buttonRedo.BorderStyleRight = BorderStyles.None;
            this.m_buttonRedo.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonRedo.Checked = false;
            this.m_buttonRedo.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonRedo.Description = "Redo";
            this.m_buttonRedo.DisabledIcon = null;
            this.m_buttonRedo.Enabled = false;
            this.m_buttonRedo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_buttonRedo.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonRedo.Icon = null;
            this.m_buttonRedo.IconMouseDown = null;
            this.m_buttonRedo.IconMouseOver = null;
            this.m_buttonRedo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonRedo.Location = new System.Drawing.Point(53, 3);
            this.m_buttonRedo.Name = "m_buttonRedo";
            this.m_buttonRedo.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonRedo.ShowDialogIndicator = false;
            this.m_buttonRedo.ShowSettingsIndicator = false;
            this.m_buttonRedo.Size = new System.Drawing.Size(36, 34);
            this.m_buttonRedo.Style = ButtonStyles.Flat;
            this.m_buttonRedo.TabIndex = 30;
            this.m_buttonRedo.TabStop = false;
            this.m_buttonRedo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonRedo.TextOffset = 0;
            this.m_buttonRedo.UseVisualStyleBackColor = false;
            this.m_buttonRedo.Click += new System.EventHandler(this.OnRedoClick);
            // 
            // m_buttonUndo
            // 
            this.m_buttonUndo.AdvancedMode = true;
            this.m_buttonUndo.AutoCheck = false;
            this.m_buttonUndo.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonUndo.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonUndo.BorderStyleLeft = BorderStyles.None;
            this.m_buttonUndo.BorderStyleRight = BorderStyles.None;
            this.m_buttonUndo.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonUndo.Checked = false;
            this.m_buttonUndo.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonUndo.Description = "Undo";
            this.m_buttonUndo.DisabledIcon = null;
            this.m_buttonUndo.Enabled = false;
            this.m_buttonUndo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_buttonUndo.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonUndo.Icon = null;
            this.m_buttonUndo.IconMouseDown = null;
            this.m_buttonUndo.IconMouseOver = null;
            this.m_buttonUndo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonUndo.Location = new System.Drawing.Point(11, 3);
            this.m_buttonUndo.Name = "m_buttonUndo";
            this.m_buttonUndo.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonUndo.ShowDialogIndicator = false;
            this.m_buttonUndo.ShowSettingsIndicator = false;
            this.m_buttonUndo.Size = new System.Drawing.Size(36, 34);
            this.m_buttonUndo.Style = ButtonStyles.Flat;
            this.m_buttonUndo.TabIndex = 29;
            this.m_buttonUndo.TabStop = false;
            this.m_buttonUndo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonUndo.TextOffset = 0;
            this.m_buttonUndo.UseVisualStyleBackColor = false;
            this.m_buttonUndo.Click += new System.EventHandler(this.OnUndoClick);
            // 
            // m_buttonRemoveParts
            // 
            this.m_buttonRemoveParts.AdvancedMode = true;
            this.m_buttonRemoveParts.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonRemoveParts.AutoCheck = false;
            this.m_buttonRemoveParts.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonRemoveParts.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonRemoveParts.BorderStyleLeft = BorderStyles.None;
            this.m_buttonRemoveParts.BorderStyleRight = BorderStyles.None;
            this.m_buttonRemoveParts.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonRemoveParts.Checked = false;
            this.m_buttonRemoveParts.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonRemoveParts.Description = "";
            this.m_buttonRemoveParts.DisabledIcon = null;
            this.m_buttonRemoveParts.Enabled = false;
            this.m_buttonRemoveParts.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonRemoveParts.Icon = null;
            this.m_buttonRemoveParts.IconMouseDown = null;
            this.m_buttonRemoveParts.IconMouseOver = null;
            this.m_buttonRemoveParts.Location = new System.Drawing.Point(111, 3);
            this.m_buttonRemoveParts.Name = "m_buttonRemoveParts";
            this.m_buttonRemoveParts.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonRemoveParts.ShowDialogIndicator = false;
            this.m_buttonRemoveParts.ShowSettingsIndicator = false;
            this.m_buttonRemoveParts.Size = new System.Drawing.Size(103, 35);
            this.m_buttonRemoveParts.Style = ButtonStyles.Flat;
            this.m_buttonRemoveParts.TabIndex = 26;
            this.m_buttonRemoveParts.Text = "Remove";
            this.m_buttonRemoveParts.TextOffset = 0;
            this.m_buttonRemoveParts.UseVisualStyleBackColor = false;
            this.m_buttonRemoveParts.Click += new System.EventHandler(this.OnRemoveClick);
            // 
            // m_buttonEditObjectParts
            // 
            this.m_buttonEditObjectParts.AdvancedMode = true;
            this.m_buttonEditObjectParts.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonEditObjectParts.AutoCheck = false;
            this.m_buttonEditObjectParts.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonEditObjectParts.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonEditObjectParts.BorderStyleLeft = BorderStyles.None;
            this.m_buttonEditObjectParts.BorderStyleRight = BorderStyles.None;
            this.m_buttonEditObjectParts.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonEditObjectParts.Checked = false;
            this.m_buttonEditObjectParts.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonEditObjectParts.Description = "";
            this.m_buttonEditObjectParts.DisabledIcon = null;
            this.m_buttonEditObjectParts.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonEditObjectParts.Icon = null;
            this.m_buttonEditObjectParts.IconMouseDown = null;
            this.m_buttonEditObjectParts.IconMouseOver = null;
            this.m_buttonEditObjectParts.Location = new System.Drawing.Point(214, 3);
            this.m_buttonEditObjectParts.Name = "m_buttonEditObjectParts";
            this.m_buttonEditObjectParts.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonEditObjectParts.ShowDialogIndicator = false;
            this.m_buttonEditObjectParts.ShowSettingsIndicator = false;
            this.m_buttonEditObjectParts.Size = new System.Drawing.Size(103, 35);
            this.m_buttonEditObjectParts.Style = ButtonStyles.Flat;
            this.m_buttonEditObjectParts.TabIndex = 25;
            this.m_buttonEditObjectParts.Text = "Edit parts";
            this.m_buttonEditObjectParts.TextOffset = 0;
            this.m_buttonEditObjectParts.UseVisualStyleBackColor = false;
            this.m_buttonEditObjectParts.Click += new System.EventHandler(this.OnEditObjectParts);
            // 
            // m_groupBox
            // 
            this.m_groupBox.AutoScroll = true;
            this.m_groupBox.Controls.Add(this.advancedButton2);
            this.m_groupBox.Controls.Add(this.advancedButton1);
            this.m_groupBox.Controls.Add(this.m_labelSmoothThreshold);
            this.m_groupBox.Controls.Add(this.m_numericSmoothThreshold);
            this.m_groupBox.Controls.Add(this.m_checkBoxCastShadow);
            this.m_groupBox.Controls.Add(this.m_buttonFlipFaces);
            this.m_groupBox.Controls.Add(this.m_numericUpDownMoveOnX);
            this.m_groupBox.Controls.Add(this.m_labelLocationOnZ);
            this.m_groupBox.Controls.Add(this.m_numericUpDownMoveOnZ);
            this.m_groupBox.Controls.Add(this.m_labelLocationOnY);
            this.m_groupBox.Controls.Add(this.m_numericUpDownMoveOnY);
            this.m_groupBox.Controls.Add(this.m_labelLocationOnX);
            this.m_groupBox.Controls.Add(this.m_checkBoxDoubleSide);
            this.m_groupBox.Controls.Add(this.m_buttonRecalculateNormals);
            this.m_groupBox.Controls.Add(this.m_radioButtonFlipZ);
            this.m_groupBox.Controls.Add(this.m_radioButtonFlipY);
            this.m_groupBox.Controls.Add(this.m_radioButtonFlipX);
            this.m_groupBox.Controls.Add(this.m_buttonFlip);
            this.m_groupBox.Controls.Add(this.m_labelWidth);
            this.m_groupBox.Controls.Add(this.m_numericWidth);
            this.m_groupBox.Controls.Add(this.m_numericThickness);
            this.m_groupBox.Controls.Add(this.m_labelHeight);
            this.m_groupBox.Controls.Add(this.m_numericHeight);
            this.m_groupBox.Controls.Add(this.m_labelThickness);
            this.m_groupBox.Controls.Add(this.m_buttonLock);
            this.m_groupBox.Controls.Add(this.m_numericUpDownRotateByX);
            this.m_groupBox.Controls.Add(this.m_labelRotateOnZ);
            this.m_groupBox.Controls.Add(this.m_numericUpDownRotateByZ);
            this.m_groupBox.Controls.Add(this.m_labelRotateOnY);
            this.m_groupBox.Controls.Add(this.m_numericUpDownRotateByY);
            this.m_groupBox.Controls.Add(this.m_labelRotateOnX);
            this.m_groupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_groupBox.Location = new System.Drawing.Point(0, 216);
            this.m_groupBox.Name = "m_groupBox";
            this.m_groupBox.Size = new System.Drawing.Size(320, 555);
            this.m_groupBox.TabIndex = 25;
            this.m_groupBox.TabStop = false;
            // 
            // advancedButton2
            // 
            this.advancedButton2.AdvancedMode = false;
            this.advancedButton2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.advancedButton2.AutoCheck = false;
            this.advancedButton2.BackColor = System.Drawing.Color.FromArgb(233, 229, 224);
            this.advancedButton2.BackColorGradient = System.Drawing.Color.White;
            this.advancedButton2.BorderStyleLeft = BorderStyles.None;
            this.advancedButton2.BorderStyleRight = BorderStyles.None;
            this.advancedButton2.BottomColorGradient = System.Drawing.Color.Empty;
            this.advancedButton2.Checked = false;
            this.advancedButton2.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.advancedButton2.Description = "";
            this.advancedButton2.DisabledIcon = null;
            this.advancedButton2.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.advancedButton2.Icon = null;
            this.advancedButton2.IconMouseDown = null;
            this.advancedButton2.IconMouseOver = null;
            this.advancedButton2.Location = new System.Drawing.Point(154, 509);
            this.advancedButton2.Name = "advancedButton2";
            this.advancedButton2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.advancedButton2.ShowDialogIndicator = false;
            this.advancedButton2.ShowSettingsIndicator = false;
            this.advancedButton2.Size = new System.Drawing.Size(90, 31);
            this.advancedButton2.Style = ButtonStyles.Normal;
            this.advancedButton2.TabIndex = 76;
            this.advancedButton2.Text = "Hole";
            this.advancedButton2.TextOffset = 0;
            this.advancedButton2.UseVisualStyleBackColor = false;
            this.advancedButton2.Visible = false;
            this.advancedButton2.Click += new System.EventHandler(this.Hole);
            // 
            // advancedButton1
            // 
            this.advancedButton1.AdvancedMode = false;
            this.advancedButton1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.advancedButton1.AutoCheck = false;
            this.advancedButton1.BackColor = System.Drawing.Color.FromArgb(233, 229, 224);
            this.advancedButton1.BackColorGradient = System.Drawing.Color.White;
            this.advancedButton1.BorderStyleLeft = BorderStyles.None;
            this.advancedButton1.BorderStyleRight = BorderStyles.None;
            this.advancedButton1.BottomColorGradient = System.Drawing.Color.Empty;
            this.advancedButton1.Checked = false;
            this.advancedButton1.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.advancedButton1.Description = "";
            this.advancedButton1.DisabledIcon = null;
            this.advancedButton1.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.advancedButton1.Icon = null;
            this.advancedButton1.IconMouseDown = null;
            this.advancedButton1.IconMouseOver = null;
            this.advancedButton1.Location = new System.Drawing.Point(16, 509);
            this.advancedButton1.Name = "advancedButton1";
            this.advancedButton1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.advancedButton1.ShowDialogIndicator = false;
            this.advancedButton1.ShowSettingsIndicator = false;
            this.advancedButton1.Size = new System.Drawing.Size(90, 31);
            this.advancedButton1.Style = ButtonStyles.Normal;
            this.advancedButton1.TabIndex = 75;
            this.advancedButton1.Text = "Cut";
            this.advancedButton1.TextOffset = 0;
            this.advancedButton1.UseVisualStyleBackColor = false;
            this.advancedButton1.Visible = false;
            this.advancedButton1.Click += new System.EventHandler(this.Cut);
            // 
            // m_labelSmoothThreshold
            // 
            this.m_labelSmoothThreshold.BackColor = System.Drawing.Color.Transparent;
            this.m_labelSmoothThreshold.Location = new System.Drawing.Point(5, 429);
            this.m_labelSmoothThreshold.Name = "m_labelSmoothThreshold";
            this.m_labelSmoothThreshold.Size = new System.Drawing.Size(103, 25);
            this.m_labelSmoothThreshold.TabIndex = 74;
            this.m_labelSmoothThreshold.Text = "Smooth threshold";
            this.m_labelSmoothThreshold.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericSmoothThreshold
            // 
            this.m_numericSmoothThreshold.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericSmoothThreshold.BackColor = System.Drawing.Color.White;
            this.m_numericSmoothThreshold.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericSmoothThreshold.DecimalPlaces = 0;
            this.m_numericSmoothThreshold.Empty = false;
            this.m_numericSmoothThreshold.Increment = new decimal(new int[] { 1, 0, 0, 0 });
            this.m_numericSmoothThreshold.ListIncrement = new decimal[] {
                new decimal(new int[] { 1, 0, 0, 0 }),
                new decimal(new int[] { 5, 0, 0, 0 }),
                new decimal(new int[] { 10, 0, 0, 0 }),
                new decimal(new int[] { 30, 0, 0, 0 }),
                new decimal(new int[] { 50, 0, 0, 0 }),
                new decimal(new int[] { 90, 0, 0, 0 })};
            this.m_numericSmoothThreshold.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/4\"", "3/8\"", "1/2\"", "1\"", "5\"", "25\"", "50\"" };
            this.m_numericSmoothThreshold.Location = new System.Drawing.Point(114, 432);
            this.m_numericSmoothThreshold.Maximum = new decimal(new int[] { 180, 0, 0, 0 });
            this.m_numericSmoothThreshold.MeasurementSystem = MeasurementSystem.Metric;
            this.m_numericSmoothThreshold.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.m_numericSmoothThreshold.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericSmoothThreshold.Name = "m_numericSmoothThreshold";
            this.m_numericSmoothThreshold.QuickMode = false;
            this.m_numericSmoothThreshold.ReadOnly = false;
            this.m_numericSmoothThreshold.Size = new System.Drawing.Size(171, 20);
            this.m_numericSmoothThreshold.SizeButtons = new System.Drawing.Size(20, 18);
            this.m_numericSmoothThreshold.TabIndex = 73;
            this.m_numericSmoothThreshold.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericSmoothThreshold.UnitID = UnitID.Millimeter;
            this.m_numericSmoothThreshold.UseUnitsFromSettings = false;
            this.m_numericSmoothThreshold.Value = new decimal(new int[] { 55, 0, 0, 0 });
            this.m_numericSmoothThreshold.VisibleButtons = true;
            this.m_numericSmoothThreshold.VisibleIncrementButton = true;
            this.m_numericSmoothThreshold.VisibleUnit = false;
            // 
            // m_checkBoxCastShadow
            // 
            this.m_checkBoxCastShadow.BackColor = System.Drawing.Color.Transparent;
            this.m_checkBoxCastShadow.Location = new System.Drawing.Point(114, 294);
            this.m_checkBoxCastShadow.Name = "m_checkBoxCastShadow";
            this.m_checkBoxCastShadow.Size = new System.Drawing.Size(171, 24);
            this.m_checkBoxCastShadow.TabIndex = 72;
            this.m_checkBoxCastShadow.Text = "Drop Shadow";
            this.m_checkBoxCastShadow.UseVisualStyleBackColor = false;
            this.m_checkBoxCastShadow.CheckedChanged += new System.EventHandler(this.OnCastShadowCheckedChanged);
            // 
            // m_buttonFlipFaces
            // 
            this.m_buttonFlipFaces.AdvancedMode = false;
            this.m_buttonFlipFaces.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonFlipFaces.AutoCheck = false;
            this.m_buttonFlipFaces.BackColor = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonFlipFaces.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonFlipFaces.BorderStyleLeft = BorderStyles.None;
            this.m_buttonFlipFaces.BorderStyleRight = BorderStyles.None;
            this.m_buttonFlipFaces.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonFlipFaces.Checked = false;
            this.m_buttonFlipFaces.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonFlipFaces.Description = "";
            this.m_buttonFlipFaces.DisabledIcon = null;
            this.m_buttonFlipFaces.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonFlipFaces.Icon = null;
            this.m_buttonFlipFaces.IconMouseDown = null;
            this.m_buttonFlipFaces.IconMouseOver = null;
            this.m_buttonFlipFaces.Location = new System.Drawing.Point(19, 461);
            this.m_buttonFlipFaces.Name = "m_buttonFlipFaces";
            this.m_buttonFlipFaces.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonFlipFaces.ShowDialogIndicator = false;
            this.m_buttonFlipFaces.ShowSettingsIndicator = false;
            this.m_buttonFlipFaces.Size = new System.Drawing.Size(266, 36);
            this.m_buttonFlipFaces.Style = ButtonStyles.Normal;
            this.m_buttonFlipFaces.TabIndex = 71;
            this.m_buttonFlipFaces.Text = "Flip faces";
            this.m_buttonFlipFaces.TextOffset = 0;
            this.m_buttonFlipFaces.UseVisualStyleBackColor = false;
            this.m_buttonFlipFaces.Click += new System.EventHandler(this.OnFlipFaces);
            // 
            // m_numericUpDownMoveOnX
            // 
            this.m_numericUpDownMoveOnX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericUpDownMoveOnX.BackColor = System.Drawing.Color.White;
            this.m_numericUpDownMoveOnX.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericUpDownMoveOnX.DecimalPlaces = 0;
            this.m_numericUpDownMoveOnX.Empty = false;
            this.m_numericUpDownMoveOnX.Increment = new decimal(new int[] { 1, 0, 0, 0 });
            this.m_numericUpDownMoveOnX.ListIncrement = new decimal[] {
                new decimal(new int[] { 1, 0, 0, 65536 }),
                new decimal(new int[] { 5, 0, 0, 65536 }),
                new decimal(new int[] { 1, 0, 0, 0 }),
                new decimal(new int[] { 5, 0, 0, 0 }),
                new decimal(new int[] { 10, 0, 0, 0 }),
                new decimal(new int[] { 20, 0, 0, 0 }),
                new decimal(new int[] { 50, 0, 0, 0 }),
                new decimal(new int[] { 100, 0, 0, 0 })};
            this.m_numericUpDownMoveOnX.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/4\"", "3/8\"", "1/2\"", "1\"", "5\"", "25\"", "50\"" };
            this.m_numericUpDownMoveOnX.Location = new System.Drawing.Point(114, 192);
            this.m_numericUpDownMoveOnX.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.m_numericUpDownMoveOnX.MeasurementSystem = MeasurementSystem.Metric;
            this.m_numericUpDownMoveOnX.Minimum = new decimal(new int[] { 1000000, 0, 0, -2147483648 });
            this.m_numericUpDownMoveOnX.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericUpDownMoveOnX.Name = "m_numericUpDownMoveOnX";
            this.m_numericUpDownMoveOnX.QuickMode = false;
            this.m_numericUpDownMoveOnX.ReadOnly = false;
            this.m_numericUpDownMoveOnX.Size = new System.Drawing.Size(171, 20);
            this.m_numericUpDownMoveOnX.SizeButtons = new System.Drawing.Size(20, 18);
            this.m_numericUpDownMoveOnX.TabIndex = 65;
            this.m_numericUpDownMoveOnX.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericUpDownMoveOnX.UnitID = UnitID.Millimeter;
            this.m_numericUpDownMoveOnX.UseUnitsFromSettings = false;
            this.m_numericUpDownMoveOnX.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.m_numericUpDownMoveOnX.VisibleButtons = true;
            this.m_numericUpDownMoveOnX.VisibleIncrementButton = true;
            this.m_numericUpDownMoveOnX.VisibleUnit = false;
            this.m_numericUpDownMoveOnX.ValueChanged += new System.EventHandler(this.OnMoveOnX);
            // 
            // m_labelLocationOnZ
            // 
            this.m_labelLocationOnZ.BackColor = System.Drawing.Color.Transparent;
            this.m_labelLocationOnZ.Location = new System.Drawing.Point(5, 240);
            this.m_labelLocationOnZ.Name = "m_labelLocationOnZ";
            this.m_labelLocationOnZ.Size = new System.Drawing.Size(103, 25);
            this.m_labelLocationOnZ.TabIndex = 70;
            this.m_labelLocationOnZ.Text = "Move on Z";
            this.m_labelLocationOnZ.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericUpDownMoveOnZ
            // 
            this.m_numericUpDownMoveOnZ.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericUpDownMoveOnZ.BackColor = System.Drawing.Color.White;
            this.m_numericUpDownMoveOnZ.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericUpDownMoveOnZ.DecimalPlaces = 0;
            this.m_numericUpDownMoveOnZ.Empty = false;
            this.m_numericUpDownMoveOnZ.Increment = new decimal(new int[] { 1, 0, 0, 0 });
            this.m_numericUpDownMoveOnZ.ListIncrement = new decimal[] {
                new decimal(new int[] { 1, 0, 0, 65536 }),
                new decimal(new int[] { 5, 0, 0, 65536 }),
                new decimal(new int[] { 1, 0, 0, 0 }),
                new decimal(new int[] { 5, 0, 0, 0 }),
                new decimal(new int[] { 10, 0, 0, 0 }),
                new decimal(new int[] { 20, 0, 0, 0 }),
                new decimal(new int[] { 100, 0, 0, 0 })};
            this.m_numericUpDownMoveOnZ.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/4\"", "3/8\"", "1/2\"", "1\"", "5\"", "25\"", "50\"" };
            this.m_numericUpDownMoveOnZ.Location = new System.Drawing.Point(114, 244);
            this.m_numericUpDownMoveOnZ.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.m_numericUpDownMoveOnZ.MeasurementSystem = MeasurementSystem.Metric;
            this.m_numericUpDownMoveOnZ.Minimum = new decimal(new int[] { 1000000, 0, 0, -2147483648 });
            this.m_numericUpDownMoveOnZ.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericUpDownMoveOnZ.Name = "m_numericUpDownMoveOnZ";
            this.m_numericUpDownMoveOnZ.QuickMode = false;
            this.m_numericUpDownMoveOnZ.ReadOnly = false;
            this.m_numericUpDownMoveOnZ.Size = new System.Drawing.Size(171, 20);
            this.m_numericUpDownMoveOnZ.SizeButtons = new System.Drawing.Size(20, 18);
            this.m_numericUpDownMoveOnZ.TabIndex = 66;
            this.m_numericUpDownMoveOnZ.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericUpDownMoveOnZ.UnitID = UnitID.Millimeter;
            this.m_numericUpDownMoveOnZ.UseUnitsFromSettings = false;
            this.m_numericUpDownMoveOnZ.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.m_numericUpDownMoveOnZ.VisibleButtons = true;
            this.m_numericUpDownMoveOnZ.VisibleIncrementButton = true;
            this.m_numericUpDownMoveOnZ.VisibleUnit = false;
            this.m_numericUpDownMoveOnZ.ValueChanged += new System.EventHandler(this.OnMoveOnZ);
            // 
            // m_labelLocationOnY
            // 
            this.m_labelLocationOnY.BackColor = System.Drawing.Color.Transparent;
            this.m_labelLocationOnY.Location = new System.Drawing.Point(3, 214);
            this.m_labelLocationOnY.Name = "m_labelLocationOnY";
            this.m_labelLocationOnY.Size = new System.Drawing.Size(105, 25);
            this.m_labelLocationOnY.TabIndex = 69;
            this.m_labelLocationOnY.Text = "Move on Y";
            this.m_labelLocationOnY.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericUpDownMoveOnY
            // 
            this.m_numericUpDownMoveOnY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericUpDownMoveOnY.BackColor = System.Drawing.Color.White;
            this.m_numericUpDownMoveOnY.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericUpDownMoveOnY.DecimalPlaces = 0;
            this.m_numericUpDownMoveOnY.Empty = false;
            this.m_numericUpDownMoveOnY.Increment = new decimal(new int[] { 1, 0, 0, 0 });
            this.m_numericUpDownMoveOnY.ListIncrement = new decimal[] {
                new decimal(new int[] { 1, 0, 0, 65536 }),
                new decimal(new int[] { 5, 0, 0, 65536 }),
                new decimal(new int[] { 1, 0, 0, 0 }),
                new decimal(new int[] { 5, 0, 0, 0 }),
                new decimal(new int[] { 10, 0, 0, 0 }),
                new decimal(new int[] { 20, 0, 0, 0 }),
                new decimal(new int[] { 50, 0, 0, 0 }),
                new decimal(new int[] { 100, 0, 0, 0 })};
            this.m_numericUpDownMoveOnY.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/4\"", "3/8\"", "1/2\"", "1\"", "5\"", "25\"", "50\"" };
            this.m_numericUpDownMoveOnY.Location = new System.Drawing.Point(114, 218);
            this.m_numericUpDownMoveOnY.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.m_numericUpDownMoveOnY.MeasurementSystem = MeasurementSystem.Metric;
            this.m_numericUpDownMoveOnY.Minimum = new decimal(new int[] { 1000000, 0, 0, -2147483648 });
            this.m_numericUpDownMoveOnY.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericUpDownMoveOnY.Name = "m_numericUpDownMoveOnY";
            this.m_numericUpDownMoveOnY.QuickMode = false;
            this.m_numericUpDownMoveOnY.ReadOnly = false;
            this.m_numericUpDownMoveOnY.Size = new System.Drawing.Size(171, 20);
            this.m_numericUpDownMoveOnY.SizeButtons = new System.Drawing.Size(20, 18);
            this.m_numericUpDownMoveOnY.TabIndex = 67;
            this.m_numericUpDownMoveOnY.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericUpDownMoveOnY.UnitID = UnitID.Millimeter;
            this.m_numericUpDownMoveOnY.UseUnitsFromSettings = false;
            this.m_numericUpDownMoveOnY.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.m_numericUpDownMoveOnY.VisibleButtons = true;
            this.m_numericUpDownMoveOnY.VisibleIncrementButton = true;
            this.m_numericUpDownMoveOnY.VisibleUnit = false;
            this.m_numericUpDownMoveOnY.ValueChanged += new System.EventHandler(this.OnMoveOnY);
            // 
            // m_labelLocationOnX
            // 
            this.m_labelLocationOnX.BackColor = System.Drawing.Color.Transparent;
            this.m_labelLocationOnX.Location = new System.Drawing.Point(3, 188);
            this.m_labelLocationOnX.Name = "m_labelLocationOnX";
            this.m_labelLocationOnX.Size = new System.Drawing.Size(106, 25);
            this.m_labelLocationOnX.TabIndex = 68;
            this.m_labelLocationOnX.Text = "Move on X";
            this.m_labelLocationOnX.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_checkBoxDoubleSide
            // 
            this.m_checkBoxDoubleSide.BackColor = System.Drawing.Color.Transparent;
            this.m_checkBoxDoubleSide.Location = new System.Drawing.Point(114, 270);
            this.m_checkBoxDoubleSide.Name = "m_checkBoxDoubleSide";
            this.m_checkBoxDoubleSide.Size = new System.Drawing.Size(171, 24);
            this.m_checkBoxDoubleSide.TabIndex = 64;
            this.m_checkBoxDoubleSide.Text = "Double side";
            this.m_checkBoxDoubleSide.UseVisualStyleBackColor = false;
            this.m_checkBoxDoubleSide.CheckedChanged += new System.EventHandler(this.OnDoubleSideCheckedChanged);
            // 
            // m_buttonRecalculateNormals
            // 
            this.m_buttonRecalculateNormals.AdvancedMode = false;
            this.m_buttonRecalculateNormals.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonRecalculateNormals.AutoCheck = false;
            this.m_buttonRecalculateNormals.BackColor = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonRecalculateNormals.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonRecalculateNormals.BorderStyleLeft = BorderStyles.None;
            this.m_buttonRecalculateNormals.BorderStyleRight = BorderStyles.None;
            this.m_buttonRecalculateNormals.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonRecalculateNormals.Checked = false;
            this.m_buttonRecalculateNormals.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonRecalculateNormals.Description = "";
            this.m_buttonRecalculateNormals.DisabledIcon = null;
            this.m_buttonRecalculateNormals.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonRecalculateNormals.Icon = null;
            this.m_buttonRecalculateNormals.IconMouseDown = null;
            this.m_buttonRecalculateNormals.IconMouseOver = null;
            this.m_buttonRecalculateNormals.Location = new System.Drawing.Point(19, 390);
            this.m_buttonRecalculateNormals.Name = "m_buttonRecalculateNormals";
            this.m_buttonRecalculateNormals.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonRecalculateNormals.ShowDialogIndicator = false;
            this.m_buttonRecalculateNormals.ShowSettingsIndicator = false;
            this.m_buttonRecalculateNormals.Size = new System.Drawing.Size(266, 36);
            this.m_buttonRecalculateNormals.Style = ButtonStyles.Normal;
            this.m_buttonRecalculateNormals.TabIndex = 63;
            this.m_buttonRecalculateNormals.Text = "Recalculate normals";
            this.m_buttonRecalculateNormals.TextOffset = 0;
            this.m_buttonRecalculateNormals.UseVisualStyleBackColor = false;
            this.m_buttonRecalculateNormals.Click += new System.EventHandler(this.OnRecalculateNormals);
            // 
            // m_radioButtonFlipZ
            // 
            this.m_radioButtonFlipZ.BackColor = System.Drawing.Color.Transparent;
            this.m_radioButtonFlipZ.Location = new System.Drawing.Point(194, 364);
            this.m_radioButtonFlipZ.Name = "m_radioButtonFlipZ";
            this.m_radioButtonFlipZ.Size = new System.Drawing.Size(50, 22);
            this.m_radioButtonFlipZ.TabIndex = 62;
            this.m_radioButtonFlipZ.Text = "Z";
            this.m_radioButtonFlipZ.UseVisualStyleBackColor = false;
            // 
            // m_radioButtonFlipY
            // 
            this.m_radioButtonFlipY.BackColor = System.Drawing.Color.Transparent;
            this.m_radioButtonFlipY.Location = new System.Drawing.Point(138, 364);
            this.m_radioButtonFlipY.Name = "m_radioButtonFlipY";
            this.m_radioButtonFlipY.Size = new System.Drawing.Size(50, 22);
            this.m_radioButtonFlipY.TabIndex = 61;
            this.m_radioButtonFlipY.Text = " Y";
            this.m_radioButtonFlipY.UseVisualStyleBackColor = false;
            // 
            // m_radioButtonFlipX
            // 
            this.m_radioButtonFlipX.BackColor = System.Drawing.Color.Transparent;
            this.m_radioButtonFlipX.Checked = true;
            this.m_radioButtonFlipX.Location = new System.Drawing.Point(82, 364);
            this.m_radioButtonFlipX.Name = "m_radioButtonFlipX";
            this.m_radioButtonFlipX.Size = new System.Drawing.Size(50, 22);
            this.m_radioButtonFlipX.TabIndex = 60;
            this.m_radioButtonFlipX.TabStop = true;
            this.m_radioButtonFlipX.Text = "X";
            this.m_radioButtonFlipX.UseVisualStyleBackColor = false;
            // 
            // m_buttonFlip
            // 
            this.m_buttonFlip.AdvancedMode = false;
            this.m_buttonFlip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonFlip.AutoCheck = false;
            this.m_buttonFlip.BackColor = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonFlip.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonFlip.BorderStyleLeft = BorderStyles.None;
            this.m_buttonFlip.BorderStyleRight = BorderStyles.None;
            this.m_buttonFlip.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonFlip.Checked = false;
            this.m_buttonFlip.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonFlip.Description = "";
            this.m_buttonFlip.DisabledIcon = null;
            this.m_buttonFlip.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonFlip.Icon = null;
            this.m_buttonFlip.IconMouseDown = null;
            this.m_buttonFlip.IconMouseOver = null;
            this.m_buttonFlip.Location = new System.Drawing.Point(19, 324);
            this.m_buttonFlip.Name = "m_buttonFlip";
            this.m_buttonFlip.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonFlip.ShowDialogIndicator = false;
            this.m_buttonFlip.ShowSettingsIndicator = false;
            this.m_buttonFlip.Size = new System.Drawing.Size(266, 36);
            this.m_buttonFlip.Style = ButtonStyles.Normal;
            this.m_buttonFlip.TabIndex = 24;
            this.m_buttonFlip.Text = "Mirror";
            this.m_buttonFlip.TextOffset = 0;
            this.m_buttonFlip.UseVisualStyleBackColor = false;
            this.m_buttonFlip.Click += new System.EventHandler(this.OnFlip);
            // 
            // m_labelWidth
            // 
            this.m_labelWidth.BackColor = System.Drawing.Color.Transparent;
            this.m_labelWidth.Location = new System.Drawing.Point(10, 21);
            this.m_labelWidth.Name = "m_labelWidth";
            this.m_labelWidth.Size = new System.Drawing.Size(96, 16);
            this.m_labelWidth.TabIndex = 57;
            this.m_labelWidth.Text = "Width";
            this.m_labelWidth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericWidth
            // 
            this.m_numericWidth.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericWidth.BackColor = System.Drawing.Color.White;
            this.m_numericWidth.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericWidth.DecimalPlaces = 1;
            this.m_numericWidth.Empty = false;
            this.m_numericWidth.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.m_numericWidth.ListIncrement = new decimal[] {
                new decimal(new int[] { 1, 0, 0, 65536 }),
                new decimal(new int[] { 5, 0, 0, 65536 }),
                new decimal(new int[] { 1, 0, 0, 0 }),
                new decimal(new int[] { 5, 0, 0, 0 }),
                new decimal(new int[] { 10, 0, 0, 0 }),
                new decimal(new int[] { 50, 0, 0, 0 }),
                new decimal(new int[] { 100, 0, 0, 0 })};
            this.m_numericWidth.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/4\"", "3/8\"", "1/2\"", "1\"", "5\"", "25\"", "50\"" };
            this.m_numericWidth.Location = new System.Drawing.Point(114, 18);
            this.m_numericWidth.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.m_numericWidth.MeasurementSystem = MeasurementSystem.Metric;
            this.m_numericWidth.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.m_numericWidth.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericWidth.Name = "m_numericWidth";
            this.m_numericWidth.QuickMode = false;
            this.m_numericWidth.ReadOnly = false;
            this.m_numericWidth.Size = new System.Drawing.Size(171, 20);
            this.m_numericWidth.SizeButtons = new System.Drawing.Size(20, 18);
            this.m_numericWidth.TabIndex = 54;
            this.m_numericWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericWidth.UnitID = UnitID.Millimeter;
            this.m_numericWidth.UseUnitsFromSettings = true;
            this.m_numericWidth.Value = new decimal(new int[] { 10, 0, 0, 0 });
            this.m_numericWidth.VisibleButtons = true;
            this.m_numericWidth.VisibleIncrementButton = true;
            this.m_numericWidth.VisibleUnit = true;
            this.m_numericWidth.ValueChanged += new System.EventHandler(this.OnChangeWidth);
            // 
            // m_numericThickness
            // 
            this.m_numericThickness.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericThickness.BackColor = System.Drawing.Color.White;
            this.m_numericThickness.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericThickness.DecimalPlaces = 1;
            this.m_numericThickness.Empty = false;
            this.m_numericThickness.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.m_numericThickness.ListIncrement = new decimal[] {
                new decimal(new int[] { 1, 0, 0, 65536 }),
                new decimal(new int[] { 5, 0, 0, 65536 }),
                new decimal(new int[] { 1, 0, 0, 0 }),
                new decimal(new int[] { 5, 0, 0, 0 }),
                new decimal(new int[] { 10, 0, 0, 0 }),
                new decimal(new int[] { 50, 0, 0, 0 }),
                new decimal(new int[] { 100, 0, 0, 0 })};
            this.m_numericThickness.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/4\"", "3/8\"", "1/2\"", "1\"", "5\"", "25\"", "50\"" };
            this.m_numericThickness.Location = new System.Drawing.Point(114, 46);
            this.m_numericThickness.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.m_numericThickness.MeasurementSystem = MeasurementSystem.Metric;
            this.m_numericThickness.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.m_numericThickness.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericThickness.Name = "m_numericThickness";
            this.m_numericThickness.QuickMode = false;
            this.m_numericThickness.ReadOnly = false;
            this.m_numericThickness.Size = new System.Drawing.Size(171, 20);
            this.m_numericThickness.SizeButtons = new System.Drawing.Size(20, 18);
            this.m_numericThickness.TabIndex = 55;
            this.m_numericThickness.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericThickness.UnitID = UnitID.Millimeter;
            this.m_numericThickness.UseUnitsFromSettings = true;
            this.m_numericThickness.Value = new decimal(new int[] { 10, 0, 0, 0 });
            this.m_numericThickness.VisibleButtons = true;
            this.m_numericThickness.VisibleIncrementButton = true;
            this.m_numericThickness.VisibleUnit = true;
            this.m_numericThickness.ValueChanged += new System.EventHandler(this.OnChangeThickness);
            // 
            // m_labelHeight
            // 
            this.m_labelHeight.BackColor = System.Drawing.Color.Transparent;
            this.m_labelHeight.Location = new System.Drawing.Point(16, 67);
            this.m_labelHeight.Name = "m_labelHeight";
            this.m_labelHeight.Size = new System.Drawing.Size(90, 26);
            this.m_labelHeight.TabIndex = 59;
            this.m_labelHeight.Text = "Height";
            this.m_labelHeight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericHeight
            // 
            this.m_numericHeight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericHeight.BackColor = System.Drawing.Color.White;
            this.m_numericHeight.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericHeight.DecimalPlaces = 1;
            this.m_numericHeight.Empty = false;
            this.m_numericHeight.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.m_numericHeight.ListIncrement = new decimal[] {
                new decimal(new int[] { 1, 0, 0, 65536 }),
                new decimal(new int[] { 5, 0, 0, 65536 }),
                new decimal(new int[] { 1, 0, 0, 0 }),
                new decimal(new int[] { 5, 0, 0, 0 }),
                new decimal(new int[] { 10, 0, 0, 0 }),
                new decimal(new int[] { 50, 0, 0, 0 }),
                new decimal(new int[] { 100, 0, 0, 0 })};
            this.m_numericHeight.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/4\"", "3/8\"", "1/2\"", "1\"", "5\"", "25\"", "50\"" };
            this.m_numericHeight.Location = new System.Drawing.Point(114, 74);
            this.m_numericHeight.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.m_numericHeight.MeasurementSystem = MeasurementSystem.Metric;
            this.m_numericHeight.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.m_numericHeight.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericHeight.Name = "m_numericHeight";
            this.m_numericHeight.QuickMode = false;
            this.m_numericHeight.ReadOnly = false;
            this.m_numericHeight.Size = new System.Drawing.Size(171, 20);
            this.m_numericHeight.SizeButtons = new System.Drawing.Size(20, 18);
            this.m_numericHeight.TabIndex = 56;
            this.m_numericHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericHeight.UnitID = UnitID.Millimeter;
            this.m_numericHeight.UseUnitsFromSettings = true;
            this.m_numericHeight.Value = new decimal(new int[] { 10, 0, 0, 0 });
            this.m_numericHeight.VisibleButtons = true;
            this.m_numericHeight.VisibleIncrementButton = true;
            this.m_numericHeight.VisibleUnit = true;
            this.m_numericHeight.ValueChanged += new System.EventHandler(this.OnChangeHeight);
            // 
            // m_labelThickness
            // 
            this.m_labelThickness.BackColor = System.Drawing.Color.Transparent;
            this.m_labelThickness.Location = new System.Drawing.Point(13, 48);
            this.m_labelThickness.Name = "m_labelThickness";
            this.m_labelThickness.Size = new System.Drawing.Size(96, 16);
            this.m_labelThickness.TabIndex = 58;
            this.m_labelThickness.Text = "Thickness";
            this.m_labelThickness.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_buttonLock
            // 
            this.m_buttonLock.AdvancedMode = true;
            this.m_buttonLock.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonLock.AutoCheck = true;
            this.m_buttonLock.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonLock.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonLock.BorderStyleLeft = BorderStyles.None;
            this.m_buttonLock.BorderStyleRight = BorderStyles.None;
            this.m_buttonLock.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonLock.Checked = true;
            this.m_buttonLock.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonLock.Description = "Proportional resizing";
            this.m_buttonLock.DisabledIcon = null;
            this.m_buttonLock.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonLock.Icon = null;
            this.m_buttonLock.IconMouseDown = null;
            this.m_buttonLock.IconMouseOver = null;
            this.m_buttonLock.Location = new System.Drawing.Point(289, 17);
            this.m_buttonLock.Name = "m_buttonLock";
            this.m_buttonLock.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonLock.ShowDialogIndicator = false;
            this.m_buttonLock.ShowSettingsIndicator = false;
            this.m_buttonLock.Size = new System.Drawing.Size(22, 76);
            this.m_buttonLock.Style = ButtonStyles.Flat;
            this.m_buttonLock.TabIndex = 53;
            this.m_buttonLock.TextOffset = 0;
            this.m_buttonLock.UseVisualStyleBackColor = false;
            // 
            // m_numericUpDownRotateByX
            // 
            this.m_numericUpDownRotateByX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericUpDownRotateByX.BackColor = System.Drawing.Color.White;
            this.m_numericUpDownRotateByX.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericUpDownRotateByX.DecimalPlaces = 0;
            this.m_numericUpDownRotateByX.Empty = false;
            this.m_numericUpDownRotateByX.Increment = new decimal(new int[] { 5, 0, 0, 0 });
            this.m_numericUpDownRotateByX.ListIncrement = new decimal[] {
                new decimal(new int[] { 1, 0, 0, 0 }),
                new decimal(new int[] { 5, 0, 0, 0 }),
                new decimal(new int[] { 10, 0, 0, 0 }),
                new decimal(new int[] { 30, 0, 0, 0 }),
                new decimal(new int[] { 50, 0, 0, 0 }),
                new decimal(new int[] { 90, 0, 0, 0 })};
            this.m_numericUpDownRotateByX.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/4\"", "3/8\"", "1/2\"", "1\"", "5\"", "25\"", "50\"" };
            this.m_numericUpDownRotateByX.Location = new System.Drawing.Point(114, 107);
            this.m_numericUpDownRotateByX.Maximum = new decimal(new int[] { 360, 0, 0, 0 });
            this.m_numericUpDownRotateByX.MeasurementSystem = MeasurementSystem.Metric;
            this.m_numericUpDownRotateByX.Minimum = new decimal(new int[] { 360, 0, 0, -2147483648 });
            this.m_numericUpDownRotateByX.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericUpDownRotateByX.Name = "m_numericUpDownRotateByX";
            this.m_numericUpDownRotateByX.QuickMode = false;
            this.m_numericUpDownRotateByX.ReadOnly = false;
            this.m_numericUpDownRotateByX.Size = new System.Drawing.Size(171, 20);
            this.m_numericUpDownRotateByX.SizeButtons = new System.Drawing.Size(20, 18);
            this.m_numericUpDownRotateByX.TabIndex = 19;
            this.m_numericUpDownRotateByX.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericUpDownRotateByX.UnitID = UnitID.Millimeter;
            this.m_numericUpDownRotateByX.UseUnitsFromSettings = false;
            this.m_numericUpDownRotateByX.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.m_numericUpDownRotateByX.VisibleButtons = true;
            this.m_numericUpDownRotateByX.VisibleIncrementButton = true;
            this.m_numericUpDownRotateByX.VisibleUnit = false;
            this.m_numericUpDownRotateByX.ValueChanged += new System.EventHandler(this.OnRotateX);
            // 
            // m_labelRotateOnZ
            // 
            this.m_labelRotateOnZ.BackColor = System.Drawing.Color.Transparent;
            this.m_labelRotateOnZ.Location = new System.Drawing.Point(5, 156);
            this.m_labelRotateOnZ.Name = "m_labelRotateOnZ";
            this.m_labelRotateOnZ.Size = new System.Drawing.Size(103, 25);
            this.m_labelRotateOnZ.TabIndex = 24;
            this.m_labelRotateOnZ.Text = "Rotate on Z";
            this.m_labelRotateOnZ.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericUpDownRotateByZ
            // 
            this.m_numericUpDownRotateByZ.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericUpDownRotateByZ.BackColor = System.Drawing.Color.White;
            this.m_numericUpDownRotateByZ.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericUpDownRotateByZ.DecimalPlaces = 0;
            this.m_numericUpDownRotateByZ.Empty = false;
            this.m_numericUpDownRotateByZ.Increment = new decimal(new int[] { 5, 0, 0, 0 });
            this.m_numericUpDownRotateByZ.ListIncrement = new decimal[] {
                new decimal(new int[] { 1, 0, 0, 0 }),
                new decimal(new int[] { 5, 0, 0, 0 }),
                new decimal(new int[] { 10, 0, 0, 0 }),
                new decimal(new int[] { 30, 0, 0, 0 }),
                new decimal(new int[] { 50, 0, 0, 0 }),
                new decimal(new int[] { 90, 0, 0, 0 })};
            this.m_numericUpDownRotateByZ.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/4\"", "3/8\"", "1/2\"", "1\"", "5\"", "25\"", "50\"" };
            this.m_numericUpDownRotateByZ.Location = new System.Drawing.Point(114, 159);
            this.m_numericUpDownRotateByZ.Maximum = new decimal(new int[] { 360, 0, 0, 0 });
            this.m_numericUpDownRotateByZ.MeasurementSystem = MeasurementSystem.Metric;
            this.m_numericUpDownRotateByZ.Minimum = new decimal(new int[] { 360, 0, 0, -2147483648 });
            this.m_numericUpDownRotateByZ.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericUpDownRotateByZ.Name = "m_numericUpDownRotateByZ";
            this.m_numericUpDownRotateByZ.QuickMode = false;
            this.m_numericUpDownRotateByZ.ReadOnly = false;
            this.m_numericUpDownRotateByZ.Size = new System.Drawing.Size(171, 20);
            this.m_numericUpDownRotateByZ.SizeButtons = new System.Drawing.Size(20, 18);
            this.m_numericUpDownRotateByZ.TabIndex = 20;
            this.m_numericUpDownRotateByZ.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericUpDownRotateByZ.UnitID = UnitID.Millimeter;
            this.m_numericUpDownRotateByZ.UseUnitsFromSettings = false;
            this.m_numericUpDownRotateByZ.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.m_numericUpDownRotateByZ.VisibleButtons = true;
            this.m_numericUpDownRotateByZ.VisibleIncrementButton = true;
            this.m_numericUpDownRotateByZ.VisibleUnit = false;
            this.m_numericUpDownRotateByZ.ValueChanged += new System.EventHandler(this.OnRotateZ);
            // 
            // m_labelRotateOnY
            // 
            this.m_labelRotateOnY.BackColor = System.Drawing.Color.Transparent;
            this.m_labelRotateOnY.Location = new System.Drawing.Point(3, 130);
            this.m_labelRotateOnY.Name = "m_labelRotateOnY";
            this.m_labelRotateOnY.Size = new System.Drawing.Size(105, 25);
            this.m_labelRotateOnY.TabIndex = 23;
            this.m_labelRotateOnY.Text = "Rotate on Y";
            this.m_labelRotateOnY.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericUpDownRotateByY
            // 
            this.m_numericUpDownRotateByY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericUpDownRotateByY.BackColor = System.Drawing.Color.White;
            this.m_numericUpDownRotateByY.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericUpDownRotateByY.DecimalPlaces = 0;
            this.m_numericUpDownRotateByY.Empty = false;
            this.m_numericUpDownRotateByY.Increment = new decimal(new int[] { 5, 0, 0, 0 });
            this.m_numericUpDownRotateByY.ListIncrement = new decimal[] {
                new decimal(new int[] { 1, 0, 0, 0 }),
                new decimal(new int[] { 5, 0, 0, 0 }),
                new decimal(new int[] { 10, 0, 0, 0 }),
                new decimal(new int[] { 30, 0, 0, 0 }),
                new decimal(new int[] { 50, 0, 0, 0 }),
                new decimal(new int[] { 90, 0, 0, 0 })};
            this.m_numericUpDownRotateByY.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/4\"", "3/8\"", "1/2\"", "1\"", "5\"", "25\"", "50\"" };
            this.m_numericUpDownRotateByY.Location = new System.Drawing.Point(114, 133);
            this.m_numericUpDownRotateByY.Maximum = new decimal(new int[] { 360, 0, 0, 0 });
            this.m_numericUpDownRotateByY.MeasurementSystem = MeasurementSystem.Metric;
            this.m_numericUpDownRotateByY.Minimum = new decimal(new int[] { 360, 0, 0, -2147483648 });
            this.m_numericUpDownRotateByY.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericUpDownRotateByY.Name = "m_numericUpDownRotateByY";
            this.m_numericUpDownRotateByY.QuickMode = false;
            this.m_numericUpDownRotateByY.ReadOnly = false;
            this.m_numericUpDownRotateByY.Size = new System.Drawing.Size(171, 20);
            this.m_numericUpDownRotateByY.SizeButtons = new System.Drawing.Size(20, 18);
            this.m_numericUpDownRotateByY.TabIndex = 21;
            this.m_numericUpDownRotateByY.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericUpDownRotateByY.UnitID = UnitID.Millimeter;
            this.m_numericUpDownRotateByY.UseUnitsFromSettings = false;
            this.m_numericUpDownRotateByY.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.m_numericUpDownRotateByY.VisibleButtons = true;
            this.m_numericUpDownRotateByY.VisibleIncrementButton = true;
            this.m_numericUpDownRotateByY.VisibleUnit = false;
            this.m_numericUpDownRotateByY.ValueChanged += new System.EventHandler(this.OnRotateY);
            // 
            // m_labelRotateOnX
            // 
            this.m_labelRotateOnX.BackColor = System.Drawing.Color.Transparent;
            this.m_labelRotateOnX.Location = new System.Drawing.Point(3, 104);
            this.m_labelRotateOnX.Name = "m_labelRotateOnX";
            this.m_labelRotateOnX.Size = new System.Drawing.Size(106, 25);
            this.m_labelRotateOnX.TabIndex = 22;
            this.m_labelRotateOnX.Text = "Rotate on X";
            this.m_labelRotateOnX.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // GeometryEditorControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.Controls.Add(this.m_groupBox);
            this.Controls.Add(this.m_panelButtons);
            this.Controls.Add(this.m_panelTop);
            this.Name = "GeometryEditorControl";
            this.Size = new System.Drawing.Size(320, 771);
            this.m_panelTop.ResumeLayout(false);
            this.m_panelTop.PerformLayout();
            this.m_panelButtons.ResumeLayout(false);
            this.m_groupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}

using System;
using System.Collections;

using Priteza.Framework.UI.Tools.Snaping;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes.Tools;

namespace Priteza.Framework.UI.Tools
{
    /// <summary>
    /// Represents manager of Mouse input events. It is abstract and must be implemented.
    /// </summary>
    public abstract class ToolManager : IDisposable, IToolManager
    {
        /// <summary>
        /// noTool is the fallback whenever a requested tool is unknown or cannot activate, so
        /// ActiveTool is not left null after SetTool.
        /// </summary>
        private readonly Tool noTool;
        private readonly PanTool panTool;
        private readonly ZoomingTool zoomTool;
        private Tool activeSelectTool;
        private Tool activeEditTool;
        private ToolEventArgs toolEventArgs;
        private bool isEditingMode;
        private Tool activeTool;
        private Tool prevTool;
        private Tool innerTool;
        private SnapEntity snapEntity;
        private readonly View view;
        private System.Windows.Forms.MouseButtons mouseButtons;
        /// <summary>
        /// Counts StartOperation calls since the last ResetProcessing; a Cyclic tool ends its
        /// previous operation only when this is non-zero.
        /// </summary>
        private int toolActionCount;

        /// <summary>
        /// Partially initilize class.
        /// </summary>
        /// <param name="view">Value of the View property;</param>
        protected ToolManager(View view)
        {
            this.view = view;

            noTool = new Tool(this);
            panTool = new PanTool(this);
            zoomTool = new ZoomingTool(this);
        }

        /// <summary>
        /// This property is used to access one implementation of Priteza.Framework.UI.Tools.Tool class.
        /// </summary>
        protected Tool EmptyTool => noTool;

        /// <summary>
        /// Gets the visible view.
        /// </summary>
        public View View => view;

        /// <summary>
        /// Gets currently active tool.
        /// </summary>
        public Tool ActiveTool => activeTool;

        /// <summary>
        /// Gets the previously active tool.
        /// </summary>
        public Tool PrevTool => prevTool;

        /// <summary>
        /// Activates specified tool.
        /// </summary>
        internal void SetTool(Tool tool)
        {
            // Before the switch, the outgoing tool gets an ESC; a ComplicatedEdit tool in editing
            // mode also gets PerformAccept, so pending edits are kept.
            if (activeTool != null)
                ResetProcessing(true);

            // A tool that refuses activation is replaced by noTool rather than leaving the
            // previous tool active.
            if (!tool.CanActivate)
                tool = noTool;

            prevTool = activeTool;
            activeTool = tool;

            // Edit tools keep the current cursor position; other tools get it parked outside the
            // visible area so they draw no stale preview at the old point.
            if (tool.Mode != ToolModes.Edit)
                InitCursorPosition();

            activeTool.Activate();

            if (DraftElements.DraftElementManager.Mode != DraftElements.DraftElementsMode.Local && tool.InvalidateViewOnActivating)
                View.HardInvalidate();

            OnSetActiveView();
            View.PerformModifyingObjectEvent();

            // A tool that wants to continue is fed the last mouse event straight away, as if the
            // button had been pressed again.
            if (activeTool.WantContinue)
                ProcessMouseUpEvent();
        }

        /// <summary>
        /// This method is called, when tool becomes the active tool of the view.
        /// </summary>
        protected virtual void OnSetActiveView()
        {
        }

        /// <summary>
        /// Sets active tool of the view.
        /// </summary>
        /// <param name="type">Tool type to get from this tool manager and to use it as active tool.</param>
        public void SetActiveTool(ToolTypes type)
        {
            // An inner pan or zoom tool is dropped first so the new active tool does not sit under
            // it.
            if (InnerTool != null)
                SetInnerTool(null);

            // Editing mode only exists under Select, so any other tool type turns it off.
            if (type != ToolTypes.Select)
                SetEditingMode(false);

            Get.UIManager.SetCurrentToolTypeSilent(type);
            SetTool(GetTool(type));

            var toolTipType = type;

            // When the tool could not be activated, no tool-specific tip is shown.
            if (activeTool == noTool)
            {
                toolTipType = ToolTypes.none;
            }
            else if (Get.UIManager.CurrentToolType == ToolTypes.Select)
            {
                // Only a ComplicatedEdit tool in editing mode gets the edit-mode tip; any other
                // Select state falls through to no tip.
                if (isEditingMode && activeTool != null)
                {
                    if (activeTool.Mode == ToolModes.ComplicatedEdit)
                    {
                        ToolTipManager.Instance.SetToolTipForEditMode();
                        return;
                    }
                }

                toolTipType = ToolTypes.none;
            }

            ToolTipManager.Instance.SetToolTip(toolTipType);
        }

        /// <summary>
        /// Gets contains information about curent event.
        /// </summary>
        public ToolEventArgs ToolEventArgs => toolEventArgs;

        /// <summary>
        /// Gets and sets snap entity.
        /// </summary>
        public SnapEntity SnapEntity
        {
            get { return snapEntity; }
            set
            {
                snapEntity = value;

                if (snapEntity != null)
                    snapEntity.SetView(View);
            }
        }

        /// <summary>
        /// Use it to replace previous arguments.
        /// </summary>
        internal void PrimeToolEventArgs(ToolEventArgs param)
        {
            // The previous positions are read before the arguments are replaced, so the new
            // arguments carry the old ones as their previous positions.
            var prevCursorPosition = toolEventArgs.CursorPosition;
            var prevOriginalCursorPosition = toolEventArgs.OriginalCursorPosition;

            toolEventArgs = param;

            if (activeTool != null && !activeTool.ManualSnapping)
            {
                // Snapping runs only while the view holds mouse capture, unless the tool asks to
                // snap without capture.
                var captureView = activeTool.SnapWithoutCapture || View.Capture;
                SnapEntity snappingObject = null;
                var point = captureView
                    ? activeTool.Transform(toolEventArgs.OriginalCursorPosition, out snappingObject)
                    : toolEventArgs.OriginalCursorPosition;
                toolEventArgs.CursorPosition = point;
                // SnapEntity is overwritten on every event, so it becomes null when the current
                // point snapped to nothing.
                SnapEntity = snappingObject;

                if (SnapEntity != null)
                    SnapEntity.SetView(View as PritezaView);
            }
            else
            {
                toolEventArgs.CursorPosition = toolEventArgs.OriginalCursorPosition;
            }

            toolEventArgs.PrevCursorPosition = prevCursorPosition;
            toolEventArgs.OriginalPrevPosition = prevOriginalCursorPosition;
        }

        /// <summary>
        /// Sets cursor position.
        /// </summary>
        /// <param name="p">Cursor position</param>
        public void SetCursorPosition(Point2D p)
        {
            toolEventArgs.CursorPosition = p;
        }

        /// <summary>
        /// Sets original cursor position
        /// </summary>
        /// <param name="point">Original cursor position </param>
        public void SetOriginalCursorPosition(Point2D point)
        {
            toolEventArgs.OriginalCursorPosition = point;
        }

        /// <summary>
        /// Sets previous cursor position.
        /// </summary>
        /// <param name="p">Previous cursor position</param>
        public void SetPrevCursorPosition(Point2D p)
        {
            toolEventArgs.PrevCursorPosition = p;
        }

        /// <summary>
        /// Processes mouse button down action.
        /// </summary>
        internal virtual void ProcessMouseUpEvent()
        {
            // Kept for ProcessMouseDownEvent and ProcessLeftMouseClick, which see the event after
            // this one.
            mouseButtons = ToolEventArgs.MouseButton;

            if (innerTool != null)
            {
                // A right click while an inner tool is active cancels the inner tool instead of
                // passing the click on.
                if (ToolEventArgs.MouseButton == System.Windows.Forms.MouseButtons.Right)
                    SetInnerTool(null);
                else
                    innerTool.StartOperation();

                return;
            }

            if (ToolEventArgs.MouseButton == System.Windows.Forms.MouseButtons.Right && ActiveTool != null)
                ActiveTool.ShowContextMenuInPoint(System.Windows.Forms.Control.MousePosition);

            if ((ToolEventArgs.MouseButton & System.Windows.Forms.MouseButtons.Right) ==
                System.Windows.Forms.MouseButtons.Right && !ActiveTool.AllowRightMouseButton)
            {
                return;
            }

            // With a plain Edit tool available, pressing on a point where the select tool is ready
            // to edit switches into editing mode before the operation starts.
            if ((ActiveTool.Mode & ToolModes.Select) == ToolModes.Select)
            {
                var tool = GetEditTool();
                if (tool != null)
                {
                    var selectTool = ActiveTool as SelectTool;
                    if (tool.Mode == ToolModes.Edit)
                    {
                        if (selectTool.IsReadyForStartEdit(ToolEventArgs.OriginalCursorPosition))
                            SetEditingMode(true);
                    }
                }
            }

            // A Cyclic tool ends its previous operation when a new one starts, never on release;
            // the first press has nothing to end.
            if (ActiveTool.Mode == ToolModes.Cyclic && toolActionCount != 0)
            {
                ActiveTool.EndOperation();
            }

            ActiveTool.StartOperation();
            toolActionCount++;
        }

        /// <summary>
        /// Processes mouse button up action.
        /// </summary>
        internal virtual void ProcessMouseDownEvent()
        {
            if (innerTool != null)
            {
                innerTool.EndOperation();
                return;
            }

            if (ActiveTool.Mode == ToolModes.Cyclic)
                return;

            ActiveTool.EndOperation();

            if (ActiveTool.Mode == ToolModes.Edit)
                SetEditingMode(false);

            // A Single tool returns to the default tool after a left-button operation unless
            // Control is held, which keeps the tool for repeated use.
            if ((mouseButtons & System.Windows.Forms.MouseButtons.Left) == System.Windows.Forms.MouseButtons.Left && ActiveTool.Mode == ToolModes.Single)
            {
                if (!ToolEventArgs.Control)
                    Get.UIManager.SetDefaultToolType();
            }
        }

        /// <summary>
        /// Passes the mouse move to the inner tool, if any, else to the active tool.
        /// </summary>
        /// <returns>True if the view must be invalidated.</returns>
        internal bool InvalidateByMouseMove()
        {
            if (innerTool != null)
                return innerTool.MoveProcessing();

            return ActiveTool.MoveProcessing();
        }

        internal void OnMouseWheel()
        {
            ActiveTool.WheelProcessing();
        }

        /// <summary>
        /// Takes the given arguments as the current event and starts the active tool's operation
        /// with them, as a mouse press would.
        /// </summary>
        internal void OnPritezaMouseDown(ToolEventArgs args)
        {
            PrimeToolEventArgs(args);
            ActiveTool.StartOperation();
        }

        /// <summary>
        /// This method shows context menu, if ActiveTool can show it.
        /// </summary>
        /// <returns>True - context menu has been shown; False - context menu has not been shown</returns>
        internal bool PopupContextMenu()
        {
            if (innerTool != null)
                return innerTool.PopupContextMenu();

            return ActiveTool.PopupContextMenu();
        }

        /// <summary>
        /// This method CLeans state of the current tool.
        /// </summary>
        internal void Execute()
        {
            ActiveTool.ClearData();
        }

        /// <summary>
        /// Reset state of tools: activeTool, innerTool, ...
        /// </summary>
        /// <param name="autoAccept">if true ... OnEscPressed</param>
        internal void ResetProcessing(bool autoAccept)
        {
            // Resetting the counter makes the next press of a Cyclic tool start fresh without
            // ending an operation.
            toolActionCount = 0;

            if (autoAccept && ActiveTool.Mode == ToolModes.ComplicatedEdit && IsEditingMode)
                ActiveTool.PerformAccept();

            ActiveTool.Abort();

            if ((ActiveTool.Mode & ToolModes.Edit) == ToolModes.Edit)
                isEditingMode = false;
        }

        /// <summary>
        /// This event is called when left mouse button was clicked.
        /// </summary>
        internal virtual bool ProcessLeftMouseClick()
        {
            if (innerTool != null)
                return true;

            // Clicks with any other button, or with a combination, are treated as handled and do
            // nothing more.
            if (mouseButtons != System.Windows.Forms.MouseButtons.Left)
                return true;

            // A click accepts the Cyclic tool's result and returns to Select.
            if ((ActiveTool.Mode & ToolModes.Cyclic) == ToolModes.Cyclic)
            {
                ActiveTool.PerformAccept();
                Get.UIManager.SetCurrentToolType(ToolTypes.Select);

                return true;
            }

            return TryEnableEditingMode(ToolEventArgs.OriginalCursorPosition);
        }

        public bool SwitchEditingMode()
        {
            if (innerTool != null)
            {
                return true;
            }

            // NaN means no click point, so the ready-for-edit check at a point is skipped.
            return TryEnableEditingMode(Point2D.NaN);
        }

        private bool TryEnableEditingMode(Point2D point)
        {
            // From a ComplicatedEdit tool, leaves editing and returns to Select; the Select tool
            // is handed back as the edit tool because isEditingMode stays set.
            if ((ActiveTool.Mode & ToolModes.ComplicatedEdit) == ToolModes.ComplicatedEdit)
            {
                // isEditingMode is forced true here so that SetEditingMode(false) sees a change
                // and runs.
                if (ActiveTool.Mode == ToolModes.SelfStartComplicatedEdit || ActiveTool.Mode == ToolModes.ComplicatedEdit)
                    isEditingMode = true;

                SetEditingMode(false);
                Get.UIManager.SetCurrentToolType(ToolTypes.Select);
                return true;
            }

            if ((ActiveTool.Mode & ToolModes.Select) == ToolModes.Select)
            {
                var tool = GetEditTool();
                var selectTool = ActiveTool as SelectTool;

                if (tool != null && tool.Mode == ToolModes.ComplicatedEdit && tool.CanActivate)
                {
                    if (point.IsNaN() || selectTool.IsReadyForStartEdit(point))
                    {
                        SetEditingMode(true);
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Calls when any keyboard button depress.
        /// </summary>
        /// <param name="e">Keyboard event arguments.</param>
        /// <returns>True if event has been processed.</returns>
        protected internal virtual bool PerformKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            // Holding Space switches to the pan inner tool temporarily; returning false lets the
            // key go on to other handlers.
            if (e.KeyCode == System.Windows.Forms.Keys.Space)
            {
                if (!(innerTool is PanTool))
                    SetInnerTool(ToolTypes.Pan, false);

                return false;
            }

            // Return starts a Single tool's operation; the matching key-up ends it.
            if (e.KeyCode == System.Windows.Forms.Keys.Return && ActiveTool.Mode == ToolModes.Single)
            {
                ActiveTool.StartOperation();
            }

            return ActiveTool.KeyDownProcessing(e);
        }

        /// <summary>
        /// Calls when any keyboard button rise.
        /// </summary>
        /// <param name="e">Keyboard event arguments.</param>
        /// <returns>True if event has been processed.</returns>
        protected internal virtual bool PerformKeyUp(System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Space && innerTool != null)
            {
                SetInnerTool(null);
                return false;
            }

            if (e.KeyCode == System.Windows.Forms.Keys.Return && ActiveTool.Mode == ToolModes.Single && ActiveTool.Execution)
            {
                ActiveTool.EndOperation();
                Get.UIManager.SetDefaultToolType();
                return true;
            }

            return ActiveTool.KeyUpProcessing(e);
        }

        /// <summary>
        /// Returns Tool instance by ToolTypes enum value
        /// </summary>
        /// <param name="type">Type of tool to be got</param>
        /// <returns>ITool instance</returns>
        protected virtual Tool GetTool(ToolTypes type)
        {
            switch (type)
            {
                case ToolTypes.none:
                    return noTool;
                case ToolTypes.Select:
                    // In editing mode Select yields the edit tool, which may be null when no edit
                    // tool exists; CanActivate is then read on null in SetTool.
                    if (IsEditingMode)
                    {
                        activeEditTool = GetEditTool();
                        return activeEditTool;
                    }
                    // Outside editing mode, a missing select tool falls back to noTool.
                    activeSelectTool = GetSelectTool() ?? noTool;
                    return activeSelectTool;
                case ToolTypes.Pan:
                    return panTool;
                case ToolTypes.Zooming:
                    return zoomTool;
                default:
                    return noTool;
            }
        }

        /// <summary>
        /// Gets or sets object, which is transformed by this tool manager in this mesage processing cycle.
        /// </summary>
        public static object CurrentTransformedObject { get; set; }

        /// <summary>
        /// Gets objects, that must be the last objects in the drawing queue (to be displayed on the top of the others).
        /// </summary>
        public static ArrayList BackObjects => backObjects;

        /// <summary>
        /// Gets a value indicating whether the current mode of the tool is edit mode. (Grip selecting and moving)
        /// </summary>
        public bool IsEditingMode => isEditingMode;

        /// <summary>
        /// Gets a value indicating whether the current mode of the tool is drawing mode.
        /// </summary>
        public bool IsDrawingMode => (ActiveTool.Mode & ToolModes.Draw) == ToolModes.Draw;

        /// <summary>
        /// Sets the value indicating whether the current mode of the tool is edit mode. (Grip selecting and moving)
        /// </summary>
        protected virtual void SetEditingMode(bool value)
        {
            // Same value does nothing; otherwise the current tool's work is accepted and Select is
            // re-activated so GetTool picks the select or edit tool for the new mode.
            if (isEditingMode == value)
                return;

            isEditingMode = value;

            ActiveTool.PerformAccept();
            SetActiveTool(ToolTypes.Select);
            View.PerformUpdateToolBar();
        }

        /// <summary>
        /// Returns first available Select tool.
        /// </summary>
        /// <returns>Select Tool</returns>
        protected virtual Tool GetSelectTool()
        {
            return null;
        }

        /// <summary>
        /// Returns first available Edit tool.
        /// </summary>
        /// <returns>Edit Tool</returns>
        protected virtual Tool GetEditTool()
        {
            return null;
        }

        /// <summary>
        /// Returns edit tool.
        /// </summary>
        /// <returns></returns>
        internal Tool GetCurrentEditTool()
        {
            return GetEditTool();
        }

        /// <summary>
        /// Executes any steps to destroy object.
        /// </summary>
        public virtual void Dispose()
        {
            noTool.Dispose();
            zoomTool.Dispose();
            panTool.Dispose();
        }

        /// <summary>
        /// Gets a value indicating whether it is able to perform complicated editing mode.
        /// </summary>
        public bool CanUseComplicatedEditMode
        {
            get
            {
                var tool = GetEditTool();
                if (tool == null)
                    return false;

                return tool.Mode == ToolModes.ComplicatedEdit;
            }
        }

        /// <summary>
        /// Press ESC by user
        /// </summary>
        public virtual bool CancelEditMode(bool autoAccept)
        {
            var res = ActiveTool.Mode == ToolModes.ComplicatedEdit && IsEditingMode;

            if (res)
            {
                if (autoAccept)
                    ActiveTool.PerformAccept();
                ActiveTool.Abort();
                SetEditingMode(false);
            }

            return res;
        }

        private void InitCursorPosition()
        {
            // Puts the cursor 1000 units below and left of the visible area's minimum corner, e.g.
            // area min (0, 0) gives (-1000, -1000).
            var p = View.GetArea().Min;
            p -= new Vector2D(1000, 1000);
            toolEventArgs.CursorPosition = p;
            toolEventArgs.PrevCursorPosition = p;
        }

        /// <summary>
        /// Gets a value indicating whether the active tool is an instance of noTool.
        /// </summary>
        public bool NoTool => activeTool == noTool;

        /// <summary>
        /// Gets the inner tool.
        /// </summary>
        public Tool InnerTool => innerTool;

        public void SetInnerTool(ToolTypes type, bool showToolTip = true)
        {
            SetInnerTool(GetInnerTool(type));
            if (showToolTip)
                ToolTipManager.Instance.SetToolTip(type);
        }

        /// <summary>
        /// Returns Tool instance by ToolTypes enum value
        /// </summary>
        /// <param name="type">Type of tool to be got</param>
        /// <returns>ITool instance</returns>
        protected virtual Tool GetInnerTool(ToolTypes type)
        {
            switch (type)
            {
                case ToolTypes.Pan:
                    return panTool;
                case ToolTypes.Zooming:
                    return zoomTool;
                default:
                    return null;
            }
        }

        private void SetInnerTool(Tool value)
        {
            // Setting null restores the active tool's cursor, since the inner tool had replaced
            // it.
            innerTool = value;
            if (innerTool != null)
            {
                innerTool.Activate();
                View.HardInvalidate();
            }
            else
                View.Cursor = ActiveTool.Cursor;

            View.PerformUpdateToolBar();
        }

        /// <summary>
        /// This method gets data from tool. It is used to get Mouse moving distance.
        /// </summary>
        public void SetData(object value, object type)
        {
            if (innerTool != null)
                activeTool.SetData(value, type);
            else
                activeTool.SetData(value, type);
        }

        public void InvalidateSnapingObjects()
        {
            if (activeTool.Snapping != null)
                activeTool.Snapping.InvalidateSnappingObjects();
        }

        public void OnUpdateView()
        {
            activeTool.OnUpdateView();
        }

        public bool CurrentToolProcessESC()
        {
            return ActiveTool.SelfESCProcessing;
        }

        public ITool GetActiveTool()
        {
            return ActiveTool;
        }

        protected static ArrayList backObjects = new ArrayList();
    }
}

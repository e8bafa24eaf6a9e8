/*
 * Base class for interactive view tools, driven by a ToolManager through internal entry points:
 * Activate, StartOperation, MoveProcessing, EndOperation, Abort, PerformAccept and Deactivate call
 * protected virtual hooks for subclasses. An aborting flag, set by Abort and cleared only by the
 * next Activate, turns start, end, move and accept calls into no-ops in between. The tool
 * subscribes to the view's scale changes to drop its cached snap distance, registers for
 * document-closed notifications to clear snapping data, and undoes both in Dispose. It owns an
 * optional Snapping object used to transform cursor points, and builds context menus with a
 * two-step rule for a lone Cancel item.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Priteza.Datamodel.DraftElements;
using Priteza.Framework.Diagnostics.Analyser;
using Priteza.Datamodel.DraftElements.Labels;
using Priteza.Framework.Document;
using Priteza.Framework.Skin.Controls.AdvancedMenu;
using Priteza.Framework.UI.Graphics;
using Point = System.Drawing.Point;
using Priteza.Framework.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.UI.Tools;

public class Tool : IDisposable, IOnDocumentClosedListener, ITool
{
    private ToolManager manager;
    internal bool isActive;
    private bool activating;
    private bool execution;
    private bool aborting;
    /// <summary>
    /// NaN marks the model-unit distance as not computed and the monitoring-unit distance as not
    /// overridden.
    /// </summary>
    private double snappingTileDistance = double.NaN;
    private double snappingTileDistanceInMonitoringUnit = double.NaN;

    private Snaping.Snapping snappingContour;

    public Tool(ToolManager manager)
    {
        Manager = manager;
        Cursor = Cursors.Arrow;
        OnDocumentClosedProxyListener<Tool>.Register(this);
    }

    void IOnDocumentClosedListener.OnDocumentClosed()
    {
        ClearData();
    }

    public virtual void ClearData()
    {
        if (Snapping != null)
            Snapping.ClearSnappingObjects();
    }

    public ToolManager Manager
    {
        get => manager;
        // Unsubscribes from the old view first; a null value leaves the old manager stored but
        // unsubscribed.
        private set
        {
            if (manager != null)
                manager.View.ScaleChanged -= OnScaleChange;
            if (value != null)
            {
                manager = value;
                manager.View.ScaleChanged += OnScaleChange;
            }
        }
    }

    internal void SetManager(DefaultToolManager manager) => Manager = manager;
    
    public virtual bool ManualSnapping => false;
    public virtual bool HandlesDeleteKeyItself => false;

    public virtual void InitializeDragDropData(object sender, DragEventArgs dragEventArgs)
    {
    }

    protected double ToolSnapDistance
    {
        get
        {
            // Converts the pixel snap distance to model units and caches it, preferring the
            // override over the view's value. Example: 10 pixels at scale 2 gives 5.
            if (double.IsNaN(snappingTileDistance))
                snappingTileDistance = (double.IsNaN(toolSnapDistanceInMonitoringUnit)
                    ? View.ToolSnapDistance
                    : toolSnapDistanceInMonitoringUnit) / View.GetScale();
            return snappingTileDistance;
        }
    }

    protected double toolSnapDistanceInMonitoringUnit
    {
        get => snappingTileDistanceInMonitoringUnit;
        set
        {
            snappingTileDistanceInMonitoringUnit = value;
            // Drops the cache so the next read recomputes with the new value.
            snappingTileDistance = double.NaN;
        }
    }

    private void OnScaleChange() => snappingTileDistance = double.NaN;

    public virtual bool SelfESCProcessing => false;

    public virtual bool ProcessesMouseWheel => false;

    public virtual bool AbleToUndoRedo => false;

    public View View => Manager.View;

    protected ToolEventArgs ToolEventArgs => Manager.ToolEventArgs;

    public virtual bool CanActivate => true;

    internal void Activate()
    {
        // Clears the hover list and resets aborting, then runs OnActivate and ActivateSnapping;
        // IsActivating is true only during that span. The view takes focus only if its form is
        // focused.
        using (new WaitCursor(View))
        {
            ToolManager.BackObjects.Clear();
            aborting = false;
            activating = true;
            Form form = View.FindForm();
            if (form != null && form.Focused)
                View.Focus();
            OnActivate();
            ActivateSnapping();
            activating = false;
        }

        isActive = true;
        // The cursor is applied after activation, so a Cursor set in OnActivate takes effect.
        View.Cursor = Cursor;
    }

    protected virtual void ActivateSnapping() => Snapping?.Activate(EnableSnapingContour);
    protected virtual bool EnableSnapingContour => true;

    public bool IsActivating => activating;

    public void AcceptTool()
    {
        // Ends any running operation, then returns the UI to the default tool.
        EndOperation();
        Get.UIManager.SetDefaultToolType();
    }

    public void AbortTool()
    {
        // Leaves edit mode and switches both the manager and the UI to the Select tool.
        Manager.CancelEditMode(false);
        Manager.SetActiveTool(ToolTypes.Select);
        Get.UIManager.SetCurrentToolType(ToolTypes.Select);
    }

    public void SetAutoCapture(bool capture)
    {
        // Sets the view's mandatory capture and the execution flag together, without calling the
        // operation hooks.
        View.MandatoryCapture = capture;
        SetCapture(capture);
    }
    
    protected virtual void OnActivate()
    {
        // Each activation re-arms the first-showing rule for a lone Cancel menu item.
        firstCancelItemClick = true;
        if (AbleToUndoRedo)
            Get.UIManager.InvokeTransformToolChange(UndoRedoManager);
    }

    public virtual IUndoRedoSupportable UndoRedoManager => null;
    public virtual bool CustomDragDropProcessing => false;

    internal void StartOperation()
    {
        // Ignored while aborting.
        if (aborting) return;
        execution = true;
        OnStartOperation();
    }

    protected virtual void OnStartOperation()
    {
    }

    internal void EndOperation()
    {
        if (aborting) return;
        // Ends only a running operation; OnEndOperation runs while Execution is still true, and
        // the acceptance is recorded afterwards.
        if (!Execution) return;
        OnEndOperation();
        execution = false;
        UserInteractionAnalyzer.Instance.RecordToolAccept(this, "");
    }

    protected virtual void OnEndOperation()
    {
    }

    internal bool MoveProcessing()
    {
        if (aborting) return false;
        return OnMouseMove();
    }

    protected virtual bool OnMouseMove() => false;

    internal void WheelProcessing() => OnMouseWheel();

    protected virtual void OnMouseWheel()
    {
    }

    public bool Execution => execution;

    /// <summary>
    /// Writes the execution flag directly, bypassing the start and end hooks.
    /// </summary>
    protected void SetCapture(bool a) => execution = a;

    public virtual ToolSnapModes GetSupportedSnapModes()
    {
        return ToolSnapModes.ToGrid | ToolSnapModes.ToGridCenter | ToolSnapModes.ToTile | ToolSnapModes.ToTileCenter |
               ToolSnapModes.ToObjects;
    }

    public virtual Point2D Transform(Point2D p, out Snaping.SnapEntity snapEntity)
    {
        // Snaps only when snapping is enabled and present; otherwise the point is returned
        // unchanged with a null entity.
        if (EnableSnaping && Snapping != null)
            return Snapping.Transform(p, out snapEntity);
        snapEntity = null;
        return p;
    }

    public virtual bool EnableSnaping => true;

    public void PerformUpdate()
    {
        OnUpdate();
        View.PerformModifyingObjectEvent();
    }

    protected virtual void OnUpdate()
    {
    }

    internal void Abort()
    {
        if (aborting) return;
        using (new WaitCursor(View))
        {
            // OnAbort and Deactivate run before aborting is set, so OnDeactivate still fires for
            // an active tool.
            OnAbort();
            Deactivate();
            aborting = true;
            execution = false;
            PritezaGraphic2D pritezaGraphic2D = View == null ? null : View.GetGraphics() as PritezaGraphic2D;
            // The transformed object is kept while the graphics are in navigation mode.
            if (pritezaGraphic2D != null && !pritezaGraphic2D.NavigationMode)
                ToolManager.CurrentTransformedObject = null;
        }
    }

    private bool aborted => aborting;

    protected virtual void OnAbort()
    {
    }

    public void PerformAccept()
    {
        // After an abort, accept does nothing until the next activation.
        if (aborting) return;
        using (new WaitCursor(View))
        {
            OnAccept();
            Deactivate();
            // Unlike Abort, accept always clears the transformed object.
            ToolManager.CurrentTransformedObject = null;
        }
    }

    protected virtual void OnAccept()
    {
    }

    internal bool KeyDownProcessing(KeyEventArgs a) => OnKeyDown(a);

    internal bool KeyUpProcessing(KeyEventArgs a) => OnKeyUp(a);

    protected virtual bool OnKeyDown(KeyEventArgs e)
    {
        return false;
    }

    protected virtual bool OnKeyUp(KeyEventArgs e)
    {
        return false;
    }
    
    public System.Windows.Forms.Cursor Cursor { get; set; }
    public virtual void Draw(Graphic2D g)
    {
    }
    
    public virtual void AfterDraw(Graphic2D g)
    {
    }

    protected void DrawCursor(Graphic2D g)
    {
        Point2D pos = ToolEventArgs.OriginalCursorPosition;
        Point2D newPos = ToolEventArgs.CursorPosition;
        g.DrawSnappingCursor(newPos, pos != newPos);
    }

    protected Rectangle2D GetCursorMask()
    {
        // Side length is 9 divided by the view scale, then DPI-compensated. Example: at scale 3
        // the side is 3 before compensation, spanning 1.5 on each side of the snapped cursor.
        double n = DpiCompensateHelper.CompensateDpi(9 / View.GetScale());
        var cp = ToolEventArgs.CursorPosition;
        var r = new Rectangle2D(cp.X - n / 2, cp.Y - n / 2, n, n);
        return r;
    }

    public virtual Rectangle2D GetDrawingBounds()
    {
        return null;
    }

    public virtual bool InvalidateViewOnActivating => true;
    public virtual ToolModes Mode => ToolModes.Continual;
    public virtual bool AllowRightMouseButton => false;

    public virtual void Dispose()
    {
        ClearData();
        OnDocumentClosedProxyListener<Tool>.Unregister(this);
        // View is reached through the manager, so it is only used when a manager is set.
        if (manager != null)
            View.ScaleChanged -= OnScaleChange;
    }

    public virtual bool WantContinue => false;

    internal void Deactivate()
    {
        // OnDeactivate runs only for an active tool, but snapping is deactivated in every case.
        if (isActive)
            OnDeactivate();
        Snapping?.Deactivate();
        isActive = false;
    }

    protected virtual void OnDeactivate()
    {
    }
    
    public Snaping.Snapping Snapping
    {
        get => snappingContour;
        set => SetSnapping(value, true);
    }

    protected void SetSnapping(Snaping.Snapping value, bool disposing)
    {
        // With disposing false, the previous snapping stays alive for whoever still holds it.
        if (disposing && snappingContour != null)
            snappingContour.Dispose();
        snappingContour = value;
    }

    public static Rectangle2D JoinDrawingBounds(Rectangle2D rect1, Rectangle2D rect2)
    {
        // A null input gives null; an empty rectangle yields the other one; otherwise rect1 is
        // cloned and grown, leaving both inputs unmodified.
        if (rect1 == null || rect2 == null)
            return null;
        if (rect1.IsEmpty())
            return rect2;
        if (rect2.IsEmpty())
            return rect1;
        var dr = rect1.Clone();
        dr.Add(rect2);
        return dr;
    }

    public void SetData(object value, object type) => OnSetData(value, type);

    protected virtual bool OnSetData(object value, object type) => false;

    public virtual void OnUpdateView()
    { }

    public virtual Control GetActiveControl() => null;

    protected virtual bool DrawSnapEntities => true;

    public void ShowContextMenuInPoint(Point point)
    {
        // Converts the screen point to client coordinates and then to view coordinates for the
        // pre-show hook; the menu itself opens at the screen point.
        Point p = View.PointToClient(point);
        OnBeforeShowContextMenu(View.TransformCursorPosition(p.X, p.Y));
        var stripMenu = ContextMenu;
        stripMenu.Show(point);
    }

    internal bool PopupContextMenu()
    {
        // Returns false without showing anything when the tool has no menu items.
        if (GetMenuItems() == null)
            return false;
        ShowContextMenuInPoint(Control.MousePosition);
        return true;
    }

    protected virtual void OnBeforeShowContextMenu(Point2D p)
    {
    }

    private ContextMenuStrip ContextMenu
    {
        get
        {
            var items = GetMenuItems();
            var stripMenu = new ContextMenuStrip();
            ContextMenuRenderer.SetContextMenuStyle(stripMenu);
            if (items == null)
                return stripMenu;
            // A lone Cancel item is shown the first time after activation; every later request
            // hides it, cancels directly and returns an empty menu until the next activation.
            if (items.Length == 1 && items[0].Text == FrameworkStrings.CANCEL)
            {
                if (firstCancelItemClick)
                {
                    items[0].Visible = true;
                    firstCancelItemClick = false;
                }
                else
                {
                    items[0].Visible = false;
                    OnCancelClick(null, new EventArgs());
                    return stripMenu;
                }
            }

            stripMenu.Items.AddRange(items);
            return stripMenu;
        }
    }

    protected Image GetImage(string imgStr)
    {
        // Uses the 32-pixel icon size.
        Icon icon = Get.SkinManager.GetIconById(imgStr, 32);
        return icon.ToBitmap();
    }

    protected Image GetImage(string imgStr, int s)
    {
        Icon icon = Get.SkinManager.GetIconById(imgStr, s);
        return icon.ToBitmap();
    }

    public virtual bool SnapWithoutCapture => true;
    public virtual string InternalDescription { get; }

    protected virtual ToolStripItem[] GetMenuItems()
    {
        // Single-mode tools get a Cancel-only menu by default.
        if (Mode == ToolModes.Single)
            return new ToolStripItem[] { CancelMenuItem };
        return null;
    }

    protected ToolStripMenuItem CancelMenuItem
    {
        get
        {
            // Created once on first use and reused for every later menu.
            if (cancelItem == null)
            {
                cancelItem = new AdvancedToolStripMenuItem(FrameworkStrings.CANCEL, (Image)null, OnCancelClick);
                cancelItem.Name = "m_menuItemCancel";
                cancelItem.AccessibleDescription = "Tool";
                cancelItem.Image = GetImage(@"\Menu\Cancel.ico");
            }
            return cancelItem;
        }
    }
    

    private ToolStripMenuItem cancelItem;
    private bool firstCancelItemClick = true;

    private void OnCancelClick(object sender, EventArgs args)
    {
        // Cancel leaves edit mode and switches the UI to the default tool.
        Manager.CancelEditMode(false);
        Get.UIManager.SetDefaultToolType();
    }
}

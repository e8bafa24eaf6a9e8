/*
 * Supplies the door-pane editor's tools, including the rectangle tool that creates new panes. The
 * manager owns one select, one edit and one create tool for its view. Each time the select or edit
 * tool is requested, it is first handed the view's current aperture as a door. CreateWindow
 * requests get the create tool, and all other types go to the base manager. The create tool
 * records the press point and previews a rectangle while dragging. On release it cuts a pane out
 * of each door leaf the rectangle overlaps, then switches to the select tool with the new pane
 * selected.
 */
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Elements;

using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Tools.Snaping;

using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace ApertureDialogs
{
    sealed class DoorWindowToolManager : PritezaToolManager
    {
        readonly DoorWindowSelectTool selectDoorWindowTool;
        readonly DoorWindowEditTool editDoorWindowsTool;
        readonly DoorWindowCreateTool createDoorWindowTool;

        public DoorWindowToolManager(DoorWindowView view) : base(view)
        {
            selectDoorWindowTool = new DoorWindowSelectTool(this);
            editDoorWindowsTool = new DoorWindowEditTool(this);
            createDoorWindowTool = new DoorWindowCreateTool(this);
        }

        protected override Tool GetSelectTool()
        {
            selectDoorWindowTool.SetDoor(((DoorWindowView)View).Aperture as DoorAperture);
            return selectDoorWindowTool;
        }

        protected override Tool GetEditTool()
        {
            editDoorWindowsTool.SetDoor(((DoorWindowView)View).Aperture as DoorAperture);
            return editDoorWindowsTool;
        }

        protected override Tool GetTool(ToolTypes type)
        {
            if (type == ToolTypes.CreateWindow)
            {
                return createDoorWindowTool;
            }
            return base.GetTool(type);
        }

        /// <summary>
        /// Non-door apertures reach both tools as null.
        /// </summary>
        public void UpdateAperture(StandardAperture aperture)
        {
            selectDoorWindowTool.SetDoor(aperture as DoorAperture);
            editDoorWindowsTool.SetDoor(aperture as DoorAperture);
        }

        public void SetSnappingEnabled(bool enabled)
        {
            createDoorWindowTool.EnableSnappingInternal = enabled;
        }
    }

    sealed class DoorWindowCreateTool : PritezaTool
    {
        public override string InternalDescription => "Create DoorWindow Tool";

        public DoorWindowCreateTool(PritezaToolManager toolManager) : base(toolManager, true)
        {
            EnableSnappingInternal = true;
        }

        /// <summary>
        /// A null aperture gives null here, while any other non-door aperture makes the cast throw.
        /// </summary>
        DoorAperture Door => (DoorAperture)((DoorWindowView)View).Aperture;

        protected override void OnActivate()
        {
            StartPoint = Point2D.NaN;
        }

        protected override void OnDeactivate()
        {
            base.OnDeactivate();
            // Clearing the cache makes the next activation rebuild the leaf outline from whichever
            // door the view then holds.
            cachedUnionElementsShape = null;
        }

        Priteza.Geom2D.Shapes.Shape cachedUnionElementsShape;

        Priteza.Geom2D.Shapes.Shape UnionElementsShape
        {
            get
            {
                // Built lazily from the full bounds of every Doorleaf; while the view has no door
                // it stays null, and GetDrawingBounds falls back to the base bounds.
                if (cachedUnionElementsShape == null)
                {
                    if (Door != null)
                    {
                        cachedUnionElementsShape = new GeneralPath();

                        var doorleafs = Door.GetElementsOfType<Doorleaf>();
                        foreach (var item in doorleafs)
                        {
                            ((GeneralPath)cachedUnionElementsShape).Append(item.GetFullBounds(), false);
                        }
                    }
                }
                return cachedUnionElementsShape;
            }
        }

        public override Point2D Transform(Point2D p, out SnapEntity snapEntity)
        {
            snapEntity = null;
            // With snapping switched off, the raw cursor point is used and no snap entity is
            // reported.
            if (!EnableSnappingInternal)
            {
                return p;
            }
            return base.Transform(p, out snapEntity);
        }

        Point2D StartPoint { get; set; }

        public bool EnableSnappingInternal { get; set; }

        public override bool AllowRightMouseButton => true;

        protected override void OnStartOperation()
        {
            base.OnStartOperation();

            // A right click switches the UI back to the default tool type, yet the press point is
            // still recorded below.
            if (ToolEventArgs.MouseButton == System.Windows.Forms.MouseButtons.Right)
            {
                Priteza.Framework.Get.UIManager.SetDefaultToolType();
            }

            StartPoint = ToolEventArgs.CursorPosition;
        }

        protected override bool OnMouseMove()
        {
            View.Invalidate();
            return true;
        }

        protected override void OnEndOperation()
        {
            base.OnEndOperation();

            var e = ToolEventArgs.CursorPosition;

            var rect = new Priteza.Geom2D.Shapes.Rectangle2D(StartPoint, e);

            Priteza.Datamodel.Architect.Apertures.Elements.DoorWindow doorWindow = null;

            var doorAperture = Door;

            // Each leaf the rectangle overlaps gets its own pane, and doorWindow ends up as the
            // last one created, which is the one selected afterwards; with no door the loop runs
            // over an empty list.
            foreach (var item in doorAperture?.GetElementsOfType<Doorleaf>() ?? new System.Collections.Generic.List<Doorleaf>())
            {
                // Only the first schematic shape of each leaf is tested against the rectangle.
                var shape = item.GetSchematicPresentationOnWall()[0].Shape;

                if (shape.Intersects(rect))
                {
                    var area = new Priteza.Geom2D.Shapes.Area(shape);
                    area.Intersect(new Priteza.Geom2D.Shapes.Area(rect));
                    // Requiring a positive area skips a rectangle that meets the leaf only along
                    // an edge or at a corner, where the intersection has no area.
                    if (area.CalculateArea() > 0)
                    {
                        var material = Door.GetMainMaterial();
                        if (material != null)
                        {
                            // The door's main material is copied into
                            // ApertureConstructor.DoorWindowProfileMaterial before the pane is
                            // constructed.
                            ApertureConstructor.DoorWindowProfileMaterial = material.Copy();
                        }

                        var itemBounds = item.GetFullBounds();
                        // The pane outline is stored relative to the minimum corner of the leaf's
                        // full bounds: with leaf bounds starting at (100, 0), an intersection
                        // starting at (120, 50) becomes (20, 50).
                        area.Translate(-itemBounds.MinX, -itemBounds.MinY);
                        var newDoorWindow = new Priteza.Datamodel.Architect.Apertures.Elements.DoorWindow(doorAperture, item, area, ApertureConstructor.WindowProfileShape);
                        item.AddChildElement(newDoorWindow);
                        doorWindow = newDoorWindow;
                    }
                }
            }

            // Resetting to NaN stops Draw from showing the preview rectangle.
            StartPoint = Point2D.NaN;

            Priteza.Framework.Get.UIManager.SetCurrentToolType(ToolTypes.SelectWindow);

            if (doorWindow != null)
            {
                DoorWindowSelectTool.SelectDoorWindow(Door, doorWindow);
            }

            View.HardInvalidate();
        }

        private static readonly System.Drawing.Brush brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(100, System.Drawing.Color.Yellow));

        public override void Draw(Priteza.Framework.UI.Graphics.Graphic2D g)
        {
            if (!StartPoint.IsNaN())
            {
                var rect = new Priteza.Geom2D.Shapes.Rectangle2D(StartPoint, ToolEventArgs.CursorPosition);

                // The preview fill uses the shared static brush, which is yellow at alpha 100 out
                // of 255.
                g.DrawShape(rect, System.Drawing.Pens.Blue, brush);
            }

            g.DrawSnappingCursor(ToolEventArgs.CursorPosition, true);
        }

        public override Priteza.Geom2D.Shapes.Rectangle2D GetDrawingBounds()
        {
            if (UnionElementsShape != null)
            {
                return UnionElementsShape.GetBounds();
            }

            return base.GetDrawingBounds();
        }
    }

    sealed class DoorWindowEditTool : PritezaTool
    {
        public override string InternalDescription => "Edit DoorWindows Tool";

        public DoorWindowEditTool(PritezaToolManager toolManager, bool enableUndoRedo) : base(toolManager, enableUndoRedo)
        {
        }

        public DoorWindowEditTool(PritezaToolManager toolManager) : base(toolManager)
        {
        }

        public override ToolModes Mode => ToolModes.Snaping | ToolModes.Undo | ToolModes.Redo;

        public override bool CanActivate => true;

        protected override void OnActivate()
        {
            base.OnActivate();
        }

        DoorAperture Door { get; set; }

        public void SetDoor(DoorAperture door)
        {
            Door = door;
        }

        protected override void OnDeactivate()
        {
            base.OnDeactivate();
            // The door is dropped on deactivation; GetEditTool sets it again before the tool is
            // returned.
            Door = null;
        }
    }
}

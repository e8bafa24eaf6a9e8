/*
 * Two selection tools built on WallProjectionSelectTool for roof work. RoofElementSelectTool
 * hit-tests delimiter dormers, available roof bevels and roof corner murals before falling back to
 * walls. It then sets the current roof UI element and runs the matching place or select command.
 * RoofDormerSelectTool selects roof dormers and lets editing start only over the current dormer.
 * Both finish with the base end step, which deselects and selects a wall, except where
 * RoofElementSelectTool returns early.
 */
using System;
using System.Linq;
using Priteza.Framework.UI.Graphics;
using Priteza.Geom2D;
using Priteza.Datamodel.Architect;
using Priteza.Geom2D.Shapes;
using Priteza.Framework;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.Util;
using Priteza.Framework.UI;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.RoofDormers;

namespace ApertureCommands
{
    public class RoofElementSelectTool : WallProjectionSelectTool
    {
        public RoofElementSelectTool(ToolManager toolManager)
            : base(toolManager)
        {
        }

        private bool IsRoofBevelHeightChangeMode
        {
            get
            {
                return Priteza.Framework.Get.UIManager.WorkMode == WorkModes.Roof;
            }
        }

        /// <summary>
        /// The lookup order is delimiter dormers, then roof bevels that are available, then roof
        /// corner murals of any room on the level, and last the base lookup of walls, mural faces
        /// and the front segment.
        /// </summary>
        protected override object GetBackgroundObject(Point2D p)
        {
            Level curLevel = Priteza.Framework.Get.CurLevel;
            if (curLevel != null)
            {
                foreach (var dormer in Priteza.Framework.Get.CurLevel.RoofDormers)
                {
                    if (dormer.Constructor is RoofDelimiterConstructor && dormer.GetShapeOnGround().Contains(p))
                    {
                        return dormer;
                    }
                }

                foreach (var wall in curLevel.Walls)
                {
                    if (wall.RoofBevel.IsAvailable && wall.RoofBevel.GetShapeOnGround().Contains(p))
                    {
                        return wall.RoofBevel;
                    }
                }

                foreach (var room in curLevel.Rooms)
                {
                    foreach (var item in room.Murals)
                    {
                        if (item is RoofCornerMural && item.GetShapeOnGround().Contains(p))
                        {
                            return item;
                        }
                    }
                }
            }

            return base.GetBackgroundObject(p);
        }

        protected override void OnEndOperation()
        {
            // A single background object that is a roof corner mural or a delimiter dormer is
            // handled on its own and returns without the base end step.
            if (ToolManager.BackObjects.Count == 1)
            {
                RoofCornerMural roofCornerMural = ToolManager.BackObjects[0] as RoofCornerMural;
                if (roofCornerMural != null)
                {
                    Priteza.Framework.Get.CurRoofUIElement = roofCornerMural;
                    new PlaceMuralCommand(roofCornerMural, false).Invoke(true);

                    return;
                }

                RoofDormer roofDormer = ToolManager.BackObjects[0] as RoofDormer;
                if (roofDormer?.Constructor is RoofDelimiterConstructor)
                {
                    Priteza.Framework.Get.CurRoofUIElement = roofDormer;
                    new SelectDormerCommand("!", base.ToolEventArgs.CursorPosition).Invoke(true);

                    return;
                }
            }

            // A wall hit makes its bevel current only when the bevel is available, and otherwise
            // sets no roof element; any other result leaves the current roof element unchanged.
            var backgroundObject = GetBackgroundObject(base.ToolEventArgs.OriginalCursorPosition);
            if (backgroundObject is Wall)
            {
                Wall wall = (Wall)backgroundObject;
                Priteza.Framework.Get.CurRoofUIElement = wall.RoofBevel.IsAvailable ? wall.RoofBevel : null;
            }
            else if (backgroundObject is RoofBevel)
            {
                Priteza.Framework.Get.CurRoofUIElement = (RoofBevel)backgroundObject;
            }

            new SelectRoofBevelCommand("!", base.ToolEventArgs.CursorPosition).Invoke(true);

            // In roof work mode the lookup runs again, and when it finds a bevel, that bevel's
            // bottom face is selected as well; a wall result selects no face here.
            if (IsRoofBevelHeightChangeMode)
            {
                var roofBevel = GetBackgroundObject(base.ToolEventArgs.OriginalCursorPosition) as RoofBevel;
                if (roofBevel != null)
                {
                    new SelectFaceCommand2(roofBevel.BottomFace).Invoke(true);
                }
            }

            base.View.HardInvalidate();
            // The base end step from WallProjectionSelectTool then runs its deselect and selection
            // logic.
            base.OnEndOperation();
        }
    }

    public class RoofDormerSelectTool : WallProjectionSelectTool
    {
        public RoofDormerSelectTool(ToolManager toolManager)
            : base(toolManager)
        {
        }

        protected override void OnEndOperation()
        {
            // The dormer is selected by cursor position, and the base end step from
            // WallProjectionSelectTool then runs as well.
            new SelectDormerCommand("!", base.ToolEventArgs.CursorPosition).Invoke(true);
            base.View.HardInvalidate();

            base.OnEndOperation();
        }

        protected override object GetBackgroundObject(Point2D p)
        {
            if (Priteza.Framework.Get.CurLevel == null)
            {
                return base.GetBackgroundObject(p);
            }

            // Any dormer on the current level takes precedence over walls; the first whose ground
            // shape holds the point is returned.
            foreach (RoofDormer rd in Priteza.Framework.Get.CurLevel.RoofDormers)
            {
                if (rd.GetShapeOnGround().Contains(p))
                {
                    return rd;
                }
            }

            return base.GetBackgroundObject(p);
        }

        public override bool IsReadyForStartEdit(Point2D p)
        {
            // Editing starts only over the current dormer. With no current dormer set, editing
            // does not start.
            return Priteza.Framework.Get.CurRoofDormer?.GetShapeOnGround().Contains(p) == true;
        }
    }
}

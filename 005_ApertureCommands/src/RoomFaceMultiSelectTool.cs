/*
 * A multi-select tool that, when a click ends over a mural face or a wall, selects that face
 * instead of running the multi-select end step. GetBackgroundObject decides what lies under the
 * point, and OnEndOperation turns the result into a select command followed by a forced redraw.
 */
using System;
using System.Linq;
using Priteza.Framework.UI.Tools;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Geom2D;
using Priteza.Datamodel.Architect.RoofDormers;

namespace ApertureCommands
{
    public class RoomFaceMultiSelectTool : MultiSelectTool
    {
        public RoomFaceMultiSelectTool(ToolManager toolManager)
            : base(toolManager)
        {
        }

        /// <summary>
        /// Returns false here, so mural faces are only hit-tested in a subclass that overrides this
        /// to return true.
        /// </summary>
        protected virtual bool AllowConstructionFaceHit
        {
            get
            {
                return false;
            }
        }

        protected override void OnEndOperation()
        {
            // With nothing under the press point, the ordinary multi-select behaviour runs; on any
            // hit, the base end step is skipped.
            object backgroundObject = GetBackgroundObject(base.ToolEventArgs.OriginalCursorPosition);
            if (backgroundObject == null)
            {
                base.OnEndOperation();
                return;
            }

            ConstructionFace face = backgroundObject as ConstructionFace;
            if (face != null && face.Construction is Mural)
            {
                // A mural face is selected on its own, and the wall face selection does not run
                // afterwards at the same point.
                new SelectFaceCommand2((ConstructionFace)backgroundObject).Invoke(true);
                base.View.HardInvalidate();
                return;
            }

            // Any other hit, including a wall face, is selected by point, so the command does its
            // own lookup at the press position.
            new SelectWallFaceCommand("!", base.ToolEventArgs.OriginalCursorPosition).Invoke(true);
            base.View.HardInvalidate();
        }

        protected override object GetBackgroundObject(Point2D p)
        {
            Room curRoom = Priteza.Framework.Get.CurRoom;
            if (curRoom != null)
            {
                if (AllowConstructionFaceHit)
                {
                    ConstructionFace muralConstructionFace = WallProjectionSelectTool.FindNearestConstructionFace(p);
                    if (muralConstructionFace != null)
                    {
                        return muralConstructionFace;
                    }
                }

                // Wall faces are tried in the room's order, and the first whose wall ground shape
                // contains the point wins.
                foreach (WallFace wfc in curRoom.WallFaces)
                {
                    if (wfc.Wall.GetShapeOnGround().Contains(p))
                    {
                        return wfc;
                    }
                }
            }

            return base.GetBackgroundObject(p);
        }
    }
}

/*
 * Opens or closes an edge border, rebuilds its faces and flips its orientation, returning the
 * opposite toggle as its undo.
 */
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools.Util;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Framework.Command;
using Priteza.Geom2D.Shapes.BorderTools;
using Priteza.Datamodel.Regions;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Architect;
using System;

namespace ApertureCommands
{
	internal class ToggleBorderClosedCommand : Command
	{
		private readonly EdgeBorder border;
		private readonly bool closed;

		public ToggleBorderClosedCommand(string description, EdgeBorder border, bool closed)
			: base(description)
		{
			this.border = border;
			this.closed = closed;
		}

		protected override Command DoCommand()
		{
			// Already in the requested state, so there is nothing to change or undo.
			if (border.IsClosedBorder == closed)
			{
				return DoNothing;
			}
			border.SetBorderClosed(closed);
			// Left becomes Right; any other orientation becomes Left.
			CreatingTypes orientation = border.Orientation == CreatingTypes.Left ? CreatingTypes.Right : CreatingTypes.Left;
			LightConstruction newFaces = FacesHelper.GetFacesFrom(border.BorderPath);
            try
            {
                // A stored construction replaces the path faces: each shape is copied and moved by
                // the faces' Location, so Location (5, 2) shifts every copy 5 in X and 2 in Y.
                var construction = border.ConstructionShape;
                if (construction != null)
                {
                    var cons = new LightFaceCollection();
                    var cp = newFaces.Location;
                    var af = AffineTransform.GetTranslateInstance(cp.X, cp.Y);
                    foreach (var shape in construction)
                    {
                        var cs = (ShapePart)shape.Copy();
                        cs.ApplyTransformation(af);
                        cons.Add(new LightFace(cs));
                    }
                    newFaces.SetFaces(cons);
                }
            }
            catch (Exception)
            {
                // Any failure above falls back to faces rebuilt from the border path.
                newFaces = FacesHelper.GetFacesFrom(border.BorderPath);
            }
		    var cvb = new EditBorderCommand(border, border.BorderPath, newFaces, orientation);
		    cvb.BlankInvoke();
			return new ToggleBorderClosedCommand(base.Description, border, !closed);
		}
	}
}

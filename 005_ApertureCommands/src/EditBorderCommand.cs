/*
 * Replaces the path, orientation and construction of a border. The border is an explicit edge
 * border if one was given, otherwise the current free border, otherwise the free border parent of
 * the current visible region. Before changing anything, it snapshots the cosmetic regions,
 * construction, orientation, border path and original path. It passes these, together with the
 * region that was current, to the returned BorderStateRestoreCommand. A border whose area becomes
 * empty is moved to the front of its parent's cosmetic regions.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.BorderTools;
using Priteza.Geom2D.Shapes.Tools;

namespace ApertureCommands
{
    class EditBorderCommand : Command
    {
        private readonly LightConstruction m_construction;
        private readonly GeneralPath m_path;
        private readonly CreatingTypes m_creatingType;
        private readonly EdgeBorder m_edgeBorder = null;

        public EditBorderCommand(string description, GeneralPath path, LightConstruction construction, CreatingTypes type)
            : base(description)
        {
            m_path = path;
            // The construction is cloned so that later changes the caller makes to the passed
            // construction do not reach this command.
            m_construction = construction?.Clone();
            m_creatingType = type;
        }

        internal EditBorderCommand(EdgeBorder edgeBorder, GeneralPath path, LightConstruction construction, CreatingTypes type)
            : this("EditBorder", path, construction, type)
        {
            m_edgeBorder = edgeBorder;
        }

        protected override Command DoCommand()
        {
            var region = RegionCommands.CurrentRegion;
            var currentRegion = RegionCommands.CurrentRegion;
            var border = m_edgeBorder ?? currentRegion as FreeBorderRegion;
            if (border == null)
            {
                var visRegion = currentRegion as VisibleRegion;
                if (visRegion != null) border = visRegion.ParentRegion as FreeBorderRegion;
            }
            if (border == null) return DoNothing;

            List<Priteza.Datamodel.Regions.Region> originalCosmeticRegions = border.CosmeticRegions.ToList();
            List<Shape> originalConstruction = border.GetConstructionShapeCopy();
            var originalOrientation = border.Orientation;
            GeneralPath originalPath = border.BorderPath.Clone();

            // A clone is assigned, so the command's own path stays unchanged and can be applied
            // again.
            border.BorderPath = m_path.Clone();
            border.Orientation = m_creatingType;
            border.ConstructionShape = m_construction?.GetConstruction();

            // The construction shapes are shifted by the construction's Location, the same offset
            // CreateFreeBorderCommand applies to copied faces.
            if (border.ConstructionShape != null)
            {
                var loc = m_construction.Location;
                var tr = AffineTransform.GetTranslateInstance(loc.X, loc.Y);
                foreach (var shape in border.ConstructionShape)
                {
                    ((ShapePart)shape).ApplyTransformation(tr);
                }
            }


            border.InvalidateArea();

            if (border.Surface != null)
                border.Surface.Invalidate();

            // The original path is taken before it is cleared, so that the restore command can put
            // it back.
            var previousOriginalPath = border.GetOriginalPath();
            border.ClearOriginalPath();
            if (border.Surface != null)
                ChangeManager.Invalidate(border.Surface, ChangeAspect.Visual);

            if (Area.IsNullOrEmpty(border.Area))
            {
                var parent = border.ParentRegion;
                int prev = parent.CosmeticRegions.IndexOf(border);
                // Index 0 (already first) and -1 (not found) both leave the list as it is.
                if (prev > 0)
                {
                    parent.CosmeticRegions.RemoveAt(prev);
                    parent.CosmeticRegions.Insert(0, border);
                }
            }

            return new BorderStateRestoreCommand(this, border, originalConstruction, originalPath,
                originalCosmeticRegions, previousOriginalPath, region, originalOrientation);
        }
    }
}

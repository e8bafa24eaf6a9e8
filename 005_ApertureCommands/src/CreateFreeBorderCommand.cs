/*
 * Creates a free border region from creation parameters, inserts it at the front of the cosmetic
 * regions of the surface's main region, makes it current and aligns its tiles. Its construction is
 * either passed in or built from the parameter shape, and its faces are copied into the region
 * shifted by the construction's Location. The returned RemoveCosmeticRegionCommand receives the
 * new region and the region that was current before.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Framework.UI.Tools.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.BorderTools;
using Priteza.Geom2D.Shapes.Tools;

namespace ApertureCommands
{
    class CreateFreeBorderCommand : RegionCommandBase3
    {
        readonly BorderCreationParams m_params;
        private readonly RegionInView m_regionInView;
        FreeBorderRegion m_newRegion;
        private LightConstruction m_construction;

        public CreateFreeBorderCommand(String description, BorderCreationParams parameters, LightConstruction construction, RegionInView regionInView)
            : base(description)
        {
            m_construction = construction;
            m_regionInView = regionInView;
            m_params = parameters;
        }

        protected override Command DoCommand()
        {
            // The shape is split in view coordinates, then each part is mapped back through the
            // inverse matrix, so the built construction is in region coordinates.
            if (m_construction == null)
            {
                var shapes = ShapeTools.GetSeparatedShapes(m_params.Shape.CreateTransformedPath(m_regionInView.Matrix));

                var t = m_regionInView.Matrix.Inverse;
                foreach (var shape in shapes)
                {
                    var shapePart = shape as ShapePart;
                    if (shapePart != null)
                        shapePart.ApplyTransformation(t);
                }

                m_construction = FacesHelper.BuildConstructionFromShapes(shapes);
            }

            // The region is built once and kept in the field, so a repeated run inserts the same
            // instance again.
            if (m_newRegion == null)
            {
                m_newRegion = new FreeBorderRegion(m_params);
                if (m_construction != null)
                {
                    List<Shape> shapes = new List<Shape>();
                    var loc = m_construction.Location;
                    var tr = AffineTransform.GetTranslateInstance(loc.X, loc.Y);
                    foreach (var face in m_construction.Faces)
                    {
                        // Faces are copied before the Location offset is applied, which leaves the
                        // construction's own shapes unchanged.
                        ShapePart newShape = (ShapePart) ((ICloneableShape) face.Shape).Copy();
                        newShape.ApplyTransformation(tr);
                        shapes.Add(newShape);
                    }
                    m_newRegion.ConstructionShape = shapes;
                }
            }

            // A region border gets an additional thickness of 0; any other border passes NaN.
            double additionalThickness = m_params.IsRegionBorder ? 0 : double.NaN;
            m_newRegion.SetRegionBorder(m_params.IsRegionBorder, additionalThickness);

            m_regionInView.Region.Surface.MainRegion.CosmeticRegions.Insert(0, m_newRegion);

            // The previous current region is kept so that the returned command can restore it.
            var prevCommand = RegionCommands.CurrentRegion;
            RegionCommands.CurrentRegion = m_newRegion;

            TilingAligner.AlignRegionTiles(m_newRegion);

            RegionCommands.CurrentRegion.Surface.Invalidate();
            ChangeManager.Invalidate(m_newRegion.Surface, ChangeAspect.Visual);
            return new RemoveCosmeticRegionCommand(this, m_newRegion, prevCommand);
        }
    }
}

/*
 * Projects the regions of a loaded CAD model onto a plane as 2D paths. The model is drawn through
 * a RegionCollector built from the plane, and the number of resulting paths is checked. All paths
 * are then shifted together so that their common bounding box starts at the origin.
 */
using System.Collections.Generic;
using System.IO;

using DxfConvert.Collectors;

using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

using WW.Cad.Model;
using WW.Cad.Drawing;

namespace DxfConvert.Import
{
    public sealed class DxfRegionProjector
    {
        public DxfRegionProjector(DxfModel model, Plane plane)
        {
            // A null model leaves both properties unset.
            if (model == null)
                return;

            Model = model;
            ProjectionPlane = plane;
        }

        private DxfModel Model { get; set; }
        private Plane ProjectionPlane { get; set; }

        public List<GeneralPath> GetDxfRegionProjection()
        {
            new BoundsCalculator().GetBounds(Model);
            GraphicsConfig graphicsConfig = new GraphicsConfig { NoOfSplineLineSegments = 1 };
            RegionCollector graphicsFactory = new RegionCollector(ProjectionPlane);
            var modelSpaceNavigation = new WW.Cad.Drawing.DrawContext.Wireframe.ModelSpace(Model, graphicsConfig, WW.Math.Matrix4D.Identity);
            Model.Draw(modelSpaceNavigation, graphicsFactory);

            // More than 129 collected paths are rejected with an exception.
            if (graphicsFactory.m_paths.Count > 129)
                throw new InvalidDataException("File contains too many regions");

            Rectangle2D underlayRect = new Rectangle2D();
            if (graphicsFactory.m_paths.Count != 0)
                underlayRect = new Rectangle2D((graphicsFactory.m_paths[0].GetBounds()).X, (graphicsFactory.m_paths[0].GetBounds()).Y,
                    (graphicsFactory.m_paths[0].GetBounds()).Width, (graphicsFactory.m_paths[0].GetBounds()).Height);

            foreach (var path in graphicsFactory.m_paths)
            {
                underlayRect.Add(path.GetBounds());
            }
            // Example: if the union of the path bounds starts at (5, -3), every path is shifted by
            // (-5, 3). The paths are changed in place, and the collector's own list is returned.
            AffineTransform translateTransform = AffineTransform.GetTranslateInstance(-underlayRect.MinX, -underlayRect.MinY);

            foreach (var path in graphicsFactory.m_paths)
            {
                path.Transform(translateTransform);
            }

            return graphicsFactory.m_paths;
        }
    }
}

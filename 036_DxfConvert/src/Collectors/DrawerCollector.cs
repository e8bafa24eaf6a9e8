/*
 * Flattens a drawn CAD model into 2D outlines grouped by layer. Each path, shape and line the
 * drawing reports is projected onto the plane given at construction. It is then appended to the
 * GeneralPath of its entity's layer, and a layer entry is created on first use. Block inserts are
 * expanded by drawing their block's entities through this same collector, so their outlines land
 * in the same layer list. Collection stops once all layers together reach a platform-dependent
 * coordinate limit, and ScaleLayers can then apply one affine transform to every layer path.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Priteza.Datamodel;
using Priteza.Datamodel.Additional;
using Priteza.Geom2D.Shapes;

using WW.Cad.Drawing;
using WW.Cad.Model;
using WW.Cad.Model.Entities;
using WW.Drawing;
using WW.Math.Geometry;

using Plane = Priteza.Geom3D.Plane;
using Point2D = Priteza.Geom2D.Point2D;
using Point3D = Priteza.Geom3D.Point3D;
using Vector4D = WW.Math.Vector4D;

namespace DxfConvert.Collectors
{
    internal class DrawerCollector : BaseWireframeGraphicsFactory
    {
        /// <summary>
        /// Layer entries are kept in order of first use. GetCurrentLayer returns index 0 for
        /// entities without a layer, so an entry must already be at index 0 (set through Layers)
        /// before such entities are drawn; indexing an empty list throws.
        /// </summary>
        private List<UnderlayDxfLayer> m_Layers = new List<UnderlayDxfLayer>();

        public DrawerCollector(Plane projectionPlane)
        {
            ProjectionPlane = projectionPlane;
        }

        /// <summary>
        /// Создает оболочку для сущности и добавляет ее на графическую область
        /// </summary>
        public override void CreatePath(DxfEntity entity, WW.Cad.Drawing.DrawContext.Wireframe drawContext,
            ArgbColor color, bool forText, IList<Polyline4D> polylines, bool fill, bool correctForBackgroundColor)
        {
            CollectPoints(polylines, GetCurrentLayer(entity));
        }

        /// <summary>
        /// Создает оболочку для сущности и добавляет ее на графическую область
        /// </summary>
        public override void CreatePathAsOne(DxfEntity entity, WW.Cad.Drawing.DrawContext.Wireframe drawContext,
            ArgbColor color, bool forText, IList<Polyline4D> polylines, bool fill, bool correctForBackgroundColor)
        {
            CollectPoints(polylines, GetCurrentLayer(entity));
        }

        public override void CreateShape(DxfEntity entity, WW.Cad.Drawing.DrawContext.Wireframe drawContext, ArgbColor color, bool forText, IShape4D shape)
        {
            CollectPoints(shape.ToPolylines4D(0.1f), GetCurrentLayer(entity));
        }

        public override void CreateLine(DxfEntity entity, WW.Cad.Drawing.DrawContext.Wireframe drawContext,
            ArgbColor color, bool forText, Vector4D start, Vector4D end)
        {
            CollectPoints(start, end, GetCurrentLayer(entity));
        }

        public override void BeginEntity(DxfEntity entity, WW.Cad.Drawing.DrawContext.Wireframe drawContext)
        {
            // Only inserts are handled here, and the base BeginEntity is not called. The block's
            // entities are put into a temporary model and drawn with an identity matrix and one
            // segment per spline. Every path they produce comes back into this collector's
            // methods, and the temporary model is disposed afterwards.
            if (entity is DxfInsert)
            {
                var dxfInsert = (DxfInsert)entity;

                DxfModel mod = new DxfModel();

                foreach (var ent in dxfInsert.Block.Entities)
                    mod.Entities.Add(ent);

                var graphicsConfig = new GraphicsConfig { NoOfSplineLineSegments = 1 };
                var modelSpaceNavigation = new WW.Cad.Drawing.DrawContext.Wireframe.ModelSpace(mod, graphicsConfig, WW.Math.Matrix4D.Identity);
                mod.Draw(modelSpaceNavigation, this);

                mod.Dispose();
            }
        }
        
        /// <summary>
        /// The lookup is a linear scan with ordinal, case-sensitive name comparison. An unknown
        /// name gets a new entry with an empty path, stored so that later entities on that layer
        /// reuse it.
        /// </summary>
        private UnderlayDxfLayer GetCurrentLayer(DxfEntity entity)
        {
            if (entity.Layer == null)
                return m_Layers[0];

            foreach (var layerItem in m_Layers)
            {
                if (entity.Layer.Name == layerItem.Name)
                    return layerItem;
            }

            UnderlayDxfLayer underlayDxfLayer = new UnderlayDxfLayer(new GeneralPath(), entity.Layer.Name, true);

            m_Layers.Add(underlayDxfLayer);
            return underlayDxfLayer;
        }

        public void CollectPoints(IList<Polyline4D> polylines, UnderlayDxfLayer layer)
        {
            // The total is recounted over all layers on every call. A batch that starts below the
            // limit is added in full and can pass it. Once the limit is reached, every later path
            // or line is dropped without notice.
            TotalCoorNum = Layers.Sum(d => d.GeneralPath.GetNumCoords());
            if (TotalCoorNum >= MaximumCoorNum)
                return;

            foreach (Polyline4D polyline in polylines)
            {
                // An empty polyline has no first point to move to, so it is skipped.
                if (polyline.Count == 0)
                    continue;

                // Each polyline opens a new subpath at its first point; the loop below then draws
                // a line to every point, the first one included.
                var firstPoint = new Point3D(polyline[0].X, polyline[0].Y, polyline[0].Z);

                layer.GeneralPath.MoveTo(ProjectionPlane.Project(firstPoint));

                foreach (Vector4D point in polyline)
                {
                    var result = new Point3D(point.X, point.Y, point.Z);

                    layer.GeneralPath.LineTo(ProjectionPlane.Project(result));
                }
            }
        }

        public void CollectPoints(Vector4D start, Vector4D end, UnderlayDxfLayer layer)
        {
            TotalCoorNum = Layers.Sum(d => d.GeneralPath.GetNumCoords());
            if (TotalCoorNum >= MaximumCoorNum)
                return;

            // Lines are projected as polylines are. A new subpath starts only when the start
            // point differs from the current point, so connected lines continue one subpath.
            Point2D startPoint = ProjectionPlane.Project(new Point3D(start.X, start.Y, start.Z));
            if (layer.GeneralPath.GetCurrentPoint() != startPoint)
                layer.GeneralPath.MoveTo(startPoint);

            layer.GeneralPath.LineTo(ProjectionPlane.Project(new Point3D(end.X, end.Y, end.Z)));
        }

        public List<UnderlayDxfLayer> Layers
        {
            get { return m_Layers; }
            set { m_Layers = value; }
        }

        private Plane ProjectionPlane { get; set; }

        private int TotalCoorNum { get; set; }

        private int MaximumCoorNum
        {
            get
            {
                // Mac allows 1,500,000 coordinates; every other platform allows 9,000,000.
                switch (ApplicationPlatform.GetPlatform())
                {
                    case Platform.Mac: return 1500000;
                    default: return 9000000;
                }
            }
        }

        /// <summary>
        /// Each layer path is transformed in place. Because this goes through Layers, it also
        /// covers a list assigned through the setter.
        /// </summary>
        public void ScaleLayers(AffineTransform transform)
        {
            foreach (var layer in Layers)
            {
                layer.GeneralPath.Transform(transform);
            }
        }
    }
}

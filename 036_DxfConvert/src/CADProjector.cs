/*
 * Projects a CAD model onto a plane as a list of 2D underlay layers, then normalizes their size
 * and position. CreateProjection can first reject a model that is not flat. It then draws the
 * model space through a DrawerCollector built on the plane and scales the collected layers with
 * ScaleLayers. Last, it shifts all layers so their combined bounds start at (0; 0). Scaling runs
 * before the shift, so the shift works on the scaled bounds.
 */
using System;
using System.Collections.Generic;
using WW.Cad.Drawing;
using WW.Cad.Model;
using WW.Math;
using DxfConvert.Collectors;
using Matrix4D = WW.Math.Matrix4D;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Additional;

namespace DxfConvert
{
    /// <summary>
    /// Проекция
    /// </summary>
    public sealed class CADProjector
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="model"></param>
        /// <param name="projectionPlane"></param>
        public CADProjector(DxfModel model, Plane projectionPlane)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            Model = model;
            ProjectionPlane = projectionPlane;
        }

        private DxfModel Model { get; set; }

        private Plane ProjectionPlane { get; set; }

        public List<UnderlayDxfLayer> CreateProjection(bool forRegion = false)
        {
            // In region mode, a model whose bounds have any Z extent counts as not flat and yields
            // null instead of layers; for example Min.Z 0 and Max.Z 10 gives null.
            if (forRegion)
            {
                BoundsCalculator boundsCalc = new BoundsCalculator();
                boundsCalc.GetBounds(Model);
                if (boundsCalc.Bounds.Max.Z - boundsCalc.Bounds.Min.Z != 0)
                {
                    return null;
                }
            }
            GraphicsConfig cfg = new GraphicsConfig() { NoOfSplineLineSegments = 1 };
            // The collector is given the projection plane and exposes the drawn result as Layers,
            // which every later step reads and transforms in place.
            DrawerCollector adapater = new DrawerCollector(ProjectionPlane);

            DrawContext.Wireframe.ModelSpace modelSpace = new DrawContext.Wireframe.ModelSpace(Model, cfg, Matrix4D.Identity);
            Model.Draw(modelSpace, adapater);
            ScaleLayers(ref adapater);

            //сместим в (0; 0)
            Priteza.Geom2D.Shapes.Rectangle2D boundsRect = new Priteza.Geom2D.Shapes.Rectangle2D();
            if (adapater.Layers.Count > 0)
            {
                // Seeding with the first layer's bounds keeps the union from starting at a default
                // rectangle; adding that layer again in the loop below leaves the union unchanged.
                boundsRect = new Priteza.Geom2D.Shapes.Rectangle2D(adapater.Layers[0].GeneralPath.GetBounds().X, adapater.Layers[0].GeneralPath.GetBounds().Y, adapater.Layers[0].GeneralPath.GetBounds().Width, adapater.Layers[0].GeneralPath.GetBounds().Height);
            }
            foreach (UnderlayDxfLayer l in adapater.Layers)
            {
                boundsRect.Add(l.GeneralPath.GetBounds());
            }
            // Example: if the layers together span X 100..600 and Y -50..200, every path moves by
            // (-100, 50), so the union spans 0..500 and 0..250.
            AffineTransform at = AffineTransform.GetTranslateInstance(-boundsRect.MinX, -boundsRect.MinY);
            foreach (UnderlayDxfLayer l in adapater.Layers)
            {
                l.GeneralPath.Transform(at);
            }
            return adapater.Layers;
        }

        /// <summary>
        /// Finds the largest width or height among all layer bounds and scales every layer
        /// uniformly by one factor. Drawings under 2000 units grow to 2000. Drawings larger than
        /// the current room's larger side shrink to that size, or to 30000 when there is no room.
        /// Sizes in between are left as they are.
        /// </summary>
        private static void ScaleLayers(ref DrawerCollector adapater)
        {
            double maxSize = 0;
            foreach (UnderlayDxfLayer l in adapater.Layers)
            {
                Priteza.Geom2D.Shapes.Rectangle2D boundRect = l.GeneralPath.GetBounds();
                double curSize = Math.Max(boundRect.Width, boundRect.Height);
                if (curSize > maxSize)
                {
                    maxSize = curSize;
                }
            }

            Priteza.Geom2D.Shapes.Rectangle2D roomBounds = Priteza.Framework.Get.CurRoom != null ? Priteza.Framework.Get.CurRoom.GetShape().GetBounds() : Priteza.Geom2D.Shapes.Rectangle2D.Empty;
            double maxRoomSize = roomBounds.IsEmpty() ? 30000.0 : Math.Max(roomBounds.Width, roomBounds.Height);
            double scale = 1.0;
            // Example: maxSize 500 gives scale 4; maxSize 45000 with no room gives 30000 / 45000,
            // about 0.67.
            if (maxSize < 2000.0)
            {
                scale = 2000.0 / maxSize;
            }
            else if (maxSize > maxRoomSize)
            {
                scale = maxRoomSize / maxSize;
            }

            if (scale != 1.0)
            {
                adapater.ScaleLayers(AffineTransform.GetScaleInstance(scale, scale));
            }
        }
    }
}

// Stand-in for CadLib's wireframe drawing pipeline (namespaces WW.Cad.Drawing,
// WW.Cad.Base): what 036_DxfConvert calls to draw a model into its
// collectors, to measure it and to place it on paper.
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using WW.Cad.Model;
using WW.Cad.Model.Entities;
using WW.Drawing;
using WW.Math;
using WW.Math.Geometry;

namespace WW.Cad.Drawing
{
    public class GraphicsConfig
    {
        /// <summary>Line segments per spline span.</summary>
        public int NoOfSplineLineSegments { get; set; } = 8;

        /// <summary>Drawing on white paper: white (ACI 7) is drawn black.</summary>
        public static GraphicsConfig WhiteBackgroundCorrectForBackColor => new GraphicsConfig { whiteBackground = true };

        private bool whiteBackground;

        /// <summary>Line segments of a full circle.</summary>
        internal int NoOfArcLineSegments => 72;

        /// <summary>RGB of the first AutoCAD colour indices; others are drawn as index 7.</summary>
        private static readonly int[] AciColors =
        {
            0x000000, 0xFF0000, 0xFFFF00, 0x00FF00, 0x00FFFF, 0x0000FF, 0xFF00FF, 0xFFFFFF, 0x808080, 0xC0C0C0,
        };

        internal ArgbColor ToArgb(short aciIndex)
        {
            // Only ACI indices 1 to 9 get their own colour in this stub, and every other index,
            // including 0 and 256, is drawn as index 7. The AutoCAD colour index itself defines
            // distinct colours for all indices 1 to 255.
            int index = aciIndex > 0 && aciIndex < AciColors.Length ? aciIndex : 7;
            int rgb = AciColors[index];
            if (whiteBackground && rgb == 0xFFFFFF)
                rgb = 0x000000;
            return new ArgbColor(unchecked((int)0xFF000000) | rgb);
        }
    }

    /// <summary>
    /// Receives the drawn geometry of a model. Every method does nothing here; collectors override
    /// those they need.
    /// </summary>
    public abstract class BaseWireframeGraphicsFactory
    {
        public virtual void BeginEntity(DxfEntity entity, DrawContext.Wireframe drawContext)
        {
        }

        public virtual void BeginInsert(DxfInsert insert)
        {
        }

        public virtual void CreateLine(DxfEntity entity, DrawContext.Wireframe drawContext, ArgbColor color, bool forText, Vector4D start, Vector4D end)
        {
        }

        public virtual void CreatePath(DxfEntity entity, DrawContext.Wireframe drawContext, ArgbColor color, bool forText, IList<Polyline4D> polylines, bool fill, bool correctForBackgroundColor)
        {
        }

        public virtual void CreatePathAsOne(DxfEntity entity, DrawContext.Wireframe drawContext, ArgbColor color, bool forText, IList<Polyline4D> polylines, bool fill, bool correctForBackgroundColor)
        {
        }

        public virtual void CreateShape(DxfEntity entity, DrawContext.Wireframe drawContext, ArgbColor color, bool forText, IShape4D shape)
        {
        }

        public virtual void CreateXLine(DxfEntity entity, DrawContext.Wireframe drawContext, ArgbColor color, Vector4D? startPoint, Segment4D segment)
        {
        }
    }

    /// <summary>What a drawing draws: model, settings and the transform applied to it.</summary>
    public abstract class DrawContext
    {
        private protected DrawContext(DxfModel model, GraphicsConfig config, Matrix4D transform)
        {
            Model = model ?? throw new ArgumentNullException(nameof(model));
            Config = config ?? new GraphicsConfig();
            Transform = transform;
        }

        internal DxfModel Model { get; }
        internal GraphicsConfig Config { get; }
        internal Matrix4D Transform { get; }

        /// <summary>Drawing as lines (wireframe).</summary>
        public abstract class Wireframe : DrawContext
        {
            private protected Wireframe(DxfModel model, GraphicsConfig config, Matrix4D transform) : base(model, config, transform)
            {
            }

            /// <summary>Wireframe drawing of the model space.</summary>
            public sealed class ModelSpace : Wireframe
            {
                public ModelSpace(DxfModel model, GraphicsConfig config, Matrix4D transform) : base(model, config, transform)
                {
                }
            }
        }
    }

    /// <summary>Measures the drawn geometry of a model.</summary>
    public class BoundsCalculator
    {
        public Bounds3D Bounds { get; private set; } = new Bounds3D();

        public void GetBounds(DxfModel model)
        {
            Bounds = new Bounds3D();
            model.Draw(new DrawContext.Wireframe.ModelSpace(model, new GraphicsConfig(), Matrix4D.Identity), new BoundsFactory(Bounds));
        }

        private sealed class BoundsFactory : BaseWireframeGraphicsFactory
        {
            private readonly Bounds3D bounds;

            public BoundsFactory(Bounds3D bounds)
            {
                this.bounds = bounds;
            }

            public override void CreateLine(DxfEntity entity, DrawContext.Wireframe drawContext, ArgbColor color, bool forText, Vector4D start, Vector4D end)
            {
                bounds.Update(start.X, start.Y, start.Z);
                bounds.Update(end.X, end.Y, end.Z);
            }

            public override void CreatePath(DxfEntity entity, DrawContext.Wireframe drawContext, ArgbColor color, bool forText, IList<Polyline4D> polylines, bool fill, bool correctForBackgroundColor)
            {
                foreach (Polyline4D polyline in polylines)
                    foreach (Vector4D p in polyline)
                        bounds.Update(p.X, p.Y, p.Z);
            }
        }
    }
}

namespace WW.Cad.Base
{
    public static class DxfUtil
    {
        /// <summary>
        /// Uniform scale that fits the box from1-from2 into the box to1-to2, moving fromReference
        /// onto toReference.
        /// </summary>
        public static Matrix4D GetScaleTransform(Point3D from1, Point3D from2, Point3D fromReference, Point3D to1, Point3D to2, Point3D toReference)
        {
            double fromWidth = System.Math.Abs(from2.X - from1.X), fromHeight = System.Math.Abs(from2.Y - from1.Y);
            double toWidth = System.Math.Abs(to2.X - to1.X), toHeight = System.Math.Abs(to2.Y - to1.Y);
            double scale;
            if (fromWidth > 0 && fromHeight > 0)
                scale = System.Math.Min(toWidth / fromWidth, toHeight / fromHeight);
            else if (fromWidth > 0)
                scale = toWidth / fromWidth;
            else if (fromHeight > 0)
                scale = toHeight / fromHeight;
            else
                scale = 1;
            return Matrix4D.Translation(toReference.X, toReference.Y, toReference.Z)
                * Matrix4D.Scaling(scale, scale, scale)
                * Matrix4D.Translation(-fromReference.X, -fromReference.Y, -fromReference.Z);
        }
    }

    public static class PaperSizes
    {
        /// <summary>Paper size in hundredths of an inch.</summary>
        public static PaperSize GetPaperSize(PaperKind kind)
        {
            switch (kind)
            {
                case PaperKind.Letter: return new PaperSize("Letter", 850, 1100) { RawKind = (int)kind };
                case PaperKind.Legal: return new PaperSize("Legal", 850, 1400) { RawKind = (int)kind };
                case PaperKind.A4: return new PaperSize("A4", 827, 1169) { RawKind = (int)kind };
                case PaperKind.A3: return new PaperSize("A3", 1169, 1654) { RawKind = (int)kind };
                default: throw new NotSupportedException("Paper kind " + kind + " is not known to this stand-in.");
            }
        }
    }
}

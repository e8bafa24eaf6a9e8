/*
 * Builds the inner grid of bars of a window aperture, both as a flat wall drawing and as 3D
 * geometry. Vertical and horizontal beams are spaced evenly inside the bounds of Shape, after
 * those bounds are shrunk by Margin on every side. Both outputs use the same rule: gap = (free
 * length - count * beam width) / (count + 1). Construct wraps the faces from CreateCrossBeams in a
 * material made from TextureName. CreateBeam adds each beam as a box centred on BasePlane along
 * its normal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Datamodel.Materials;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Details;

namespace Priteza.Datamodel.Architect.Apertures
{
    /// <summary>
    /// Inner frame of the window aperture.
    /// </summary>
    public class CrossBeams : ApertureElement
    {
        /// <summary>
        /// By default there are two beams in each direction. Width is measured in the plane and
        /// thickness along the plane normal.
        /// </summary>
        private uint m_verticalBeamCount = 2u;
        private double m_verticalBeamWidth = 15;
        private double m_verticalBeamThickness = 20;
        private uint m_horizontalBeamCount = 2u;
        private double m_horizontalBeamWidth = 25;
        private double m_horizontalBeamThickness = 30;

        /// <summary>
        /// Margin is kept as given and only applied when geometry or a presentation is built, so
        /// changing it later through the setter affects every later build.
        /// </summary>
        public CrossBeams(Area shape, Plane basePlane, Point3D location, double margin)
        {
            Location = location;
            Shape = shape;
            BasePlane = basePlane;
            Margin = margin;

            TextureName = ApertureConstructor.WindowInnerFrameTextureName;
        }

        /// <summary>
        ///  Containing plane of the glass element, center of the coordinate system of the ventilator in the XY plane.
        /// </summary>
        public Plane BasePlane
        {
            // In the code shown, only the constructors assign BasePlane, Shape and Location.
            get;
            private set;
        }

        /// <summary>
        /// Shape of the element.
        /// </summary>
        public Shape Shape
        {
            get;
            private set;
        }

        /// <summary>
        /// Location of the element. The point is in the center of the coordinate system of the ventilator.
        /// </summary>
        public Point3D Location
        {
            get;
            private set;
        }

        /// <summary>
        /// Minimal width of the crossbeams.
        /// </summary>
        public const double MinimalCrossbeamsWidth = 10;

        /// <summary>
        /// Maximum width of the crossbeams.
        /// </summary>
        public const double MaximumCrossbeamsWidth = 200;

        /// <summary>
        /// Each beam adds one entry to the result. Each entry holds a clone of the shared path,
        /// taken right after that beam was appended, so the n-th entry holds every beam appended so
        /// far.
        /// </summary>
        public override List<ApertureSchematicPresentation> GetSchematicPresentationOnWall()
        {
            Material currentMaterial = new Material(TextureSourceFactory.Application(TextureName));
            GeneralPath shape = new GeneralPath();
            Rectangle2D elementBBox = Shape.GetBounds();
            // Both presentations do this same inset, so the 2D drawing lines up with the 3D beams.
            // For example, a bounds width of 1000 with margin 50 leaves 900.
            double margin = Margin;
            elementBBox.X += margin;
            elementBBox.Y += margin;
            elementBBox.Width -= 2 * margin;
            elementBBox.Height -= 2 * margin;

            // Worked example: inner width 900, two beams of width 15, so step = (900 - 30) / 3 =
            // 290. The beams start at 290 and 595 from the inner left edge, which leaves three
            // gaps of 290. If the beams are wider in total than the inner width, the step becomes
            // negative.
            double verticalStep = (elementBBox.Width - VerticalBeamCount * VerticalBeamWidth) / (VerticalBeamCount + 1u);
            double verticalBeamX = elementBBox.X;

            List<ApertureSchematicPresentation> result = new List<ApertureSchematicPresentation>();
            if (VerticalBeamCount > 0)
            {
                for (int i = 0; i < VerticalBeamCount; i++)
                {
                    verticalBeamX += verticalStep;
                    // The rectangle starts at the beam's left edge and spans the full inner
                    // height.
                    shape.Append(new Rectangle2D(verticalBeamX, elementBBox.Y, VerticalBeamWidth, elementBBox.Height), false);
                    result.Add(new ApertureSchematicPresentation(ElementType.Crossbeams, shape.Clone(), currentMaterial, false));
                    // Moving past the beam width means the next gap is measured from this beam's
                    // right edge, not from its left edge.
                    verticalBeamX += VerticalBeamWidth;
                }
            }

            // This uses the same gap rule along the height. Horizontal beams span the full inner
            // width, so they cross every vertical beam.
            double horizontalStep = (elementBBox.Height - HorizontalBeamCount * HorizontalBeamWidth) / (HorizontalBeamCount + 1u);
            double horizontalBeamY = elementBBox.Y;
            if (HorizontalBeamCount > 0)
            {
                for (int i = 0; i < HorizontalBeamCount; i++)
                {
                    horizontalBeamY += horizontalStep;
                    // The path is the same one the vertical beams went into, so every horizontal
                    // entry also contains all the vertical beam rectangles.
                    shape.Append(new Rectangle2D(elementBBox.X, horizontalBeamY, elementBBox.Width, HorizontalBeamWidth), false);
                    result.Add(new ApertureSchematicPresentation(ElementType.Crossbeams, shape.Clone(), currentMaterial, false));
                    horizontalBeamY += HorizontalBeamWidth;
                }
            }
            return result;
        }

        /// <summary>
        /// Crossbeams have no floor presentation, so this always returns an empty list.
        /// </summary>
        public override List<ApertureSchematicPresentation> GetSchematicPresentationOnFloor()
        {
            return new List<ApertureSchematicPresentation>();
        }

        /// <summary>
        /// Margin is the only geometry input with a public setter. It is read again on every build.
        /// </summary>
        public double Margin
        {
            get;
            set;
        }

        /// <summary>
        /// Count of vertical beams in the crossbeams element.
        /// </summary>
        public uint VerticalBeamCount
        {
            get
            {
                return m_verticalBeamCount;
            }
            set
            {
                m_verticalBeamCount = value;
            }
        }

        /// <summary>
        /// Width of vertical beams in the crossbeams element as viewed from front.
        /// </summary>
        public double VerticalBeamWidth
        {
            get
            {
                return m_verticalBeamWidth;
            }
            set
            {
                m_verticalBeamWidth = value;
            }
        }

        /// <summary>
        /// Thickness of vertical beams in the crossbeams element as viewed from side.
        /// </summary>
        public double VerticalBeamThickness
        {
            get
            {
                return m_verticalBeamThickness;
            }
            set
            {
                m_verticalBeamThickness = value;
            }
        }

        /// <summary>
        /// Count of horizontal beams in the crossbeams element.
        /// </summary>
        public uint HorizontalBeamCount
        {
            get
            {
                return m_horizontalBeamCount;
            }
            set
            {
                m_horizontalBeamCount = value;
            }
        }

        /// <summary>
        /// Width of horizontal beams in the crossbeams element as viewed from front.
        /// </summary>
        public double HorizontalBeamWidth
        {
            get
            {
                return m_horizontalBeamWidth;
            }
            set
            {
                m_horizontalBeamWidth = value;
            }
        }

        /// <summary>
        /// Thickness of horizontal beams in the crossbeams element as viewed from side.
        /// </summary>
        public double HorizontalBeamThickness
        {
            get
            {
                return m_horizontalBeamThickness;
            }
            set
            {
                m_horizontalBeamThickness = value;
            }
        }

        /// <summary>
        /// Creates 3D geometry of the element.
        /// </summary>
        /// <returns>Tree of 3D objects which define geometry of the element.</returns>
        protected override Object3D Construct()
        {
            // One material, made from TextureName, covers every beam face from CreateCrossBeams.
            Material textureMaterial = new Material(TextureSourceFactory.Application(TextureName));
            return new MaterialObejct3D(textureMaterial, CreateCrossBeams());
        }

        /// <summary>
        /// Builds the crossbeams.
        /// </summary>
        /// <returns>The crossbeams.</returns>
        protected IndexedFaceSet CreateCrossBeams()
        {
            IndexedFaceSet faceSet = new IndexedFaceSet();

            // This is the same inset by Margin as in the wall presentation, so the 3D beams fall
            // where the 2D rectangles are drawn.
            Rectangle2D elementBBox = Shape.GetBounds();
            double margin = Margin;
            elementBBox.X += margin;
            elementBBox.Y += margin;
            elementBBox.Width -= 2 * margin;
            elementBBox.Height -= 2 * margin;

            // If both thicknesses are equal, the stored vertical thickness is lowered by 0.1, so
            // 20 and 20 becomes 19.9. The faces of crossing beams then sit 0.05 apart instead of
            // in the same planes. The change is written back to the property, and because the
            // values now differ, later calls leave it alone.
            if (Math.Abs(VerticalBeamThickness - HorizontalBeamThickness) < 0.00001)
            {
                VerticalBeamThickness -= 0.1;
            }

            double step = (elementBBox.Width - VerticalBeamCount * VerticalBeamWidth) / (VerticalBeamCount + 1u);
            double x = elementBBox.X;
            if (VerticalBeamCount > 0)
            {
                for (int i = 0; i < VerticalBeamCount; i++)
                {
                    x += step;
                    // A vertical beam runs from the inner bottom edge to the inner top edge at x.
                    // CreateBeam then extends it by the width in +x.
                    CreateBeam(faceSet, x, elementBBox.Y, x, elementBBox.Y + elementBBox.Height, VerticalBeamThickness, VerticalBeamWidth, true);
                    x += VerticalBeamWidth;
                }
            }

            step = (elementBBox.Height - HorizontalBeamCount * HorizontalBeamWidth) / (HorizontalBeamCount + 1u);
            double y = elementBBox.Y;
            if (HorizontalBeamCount > 0)
            {
                for (int i = 0; i < HorizontalBeamCount; i++)
                {
                    y += step;
                    // A horizontal beam runs across the full inner width at y. CreateBeam then
                    // extends it by the width in +y.
                    CreateBeam(faceSet, elementBBox.X, y, elementBBox.Width + elementBBox.X, y, HorizontalBeamThickness, HorizontalBeamWidth, false);
                    y += HorizontalBeamWidth;
                }
            }
            return faceSet;
        }

        /// <summary>
        /// The segment (x1,y1)-(x2,y2) is one long edge of the beam, given in BasePlane
        /// coordinates. The width is added in +x for a vertical beam or +y for a horizontal one. p1
        /// to p4 form the front face, half the thickness out along the normal. p5 to p8 lie a full
        /// thickness behind p2, p4, p1 and p3, so the beam is centred on the plane.
        /// </summary>
        private void CreateBeam(IndexedFaceSet faceSet, double x1, double y1, double x2, double y2, double thickness, double width, bool isVertical)
        {
            Vector3D dir = BasePlane.Normal;

            Plane plane = BasePlane;
            double halfThickness = thickness / 2;

            var p1 = plane.TransformTo3D(new Point2D(x1, y1)) + (dir * halfThickness);
            Point3D p2;
            if (isVertical)
                p2 = plane.TransformTo3D(new Point2D(x1 + width, y1)) + (dir * halfThickness);
            else
                p2 = plane.TransformTo3D(new Point2D(x1, y1 + width)) + (dir * halfThickness);
            var p3 = plane.TransformTo3D(new Point2D(x2, y2)) + (dir * halfThickness);
            Point3D p4;
            if (isVertical)
                p4 = plane.TransformTo3D(new Point2D(x2 + width, y2)) + (dir * halfThickness);
            else
                p4 = plane.TransformTo3D(new Point2D(x2, y2 + width)) + (dir * halfThickness);

            var p5 = p2 - dir * thickness;
            var p6 = p4 - dir * thickness;
            var p7 = p1 - dir * thickness;
            var p8 = p3 - dir * thickness;

            // The two branches list the corners in different orders because p2 lies beside p1 in a
            // vertical beam but above it in a horizontal one. With these orders, both front faces
            // run in the same rotational sense in plane coordinates, for example (x,y) to (x,y2)
            // to (x+w,y2) to (x+w,y) for a vertical beam. Only four faces are added per beam.
            if (isVertical)
            {
                faceSet.AddRectangle(p1, p3, p4, p2, true, 500); //Front Side
                faceSet.AddRectangle(p2, p4, p6, p5, true, 500); //Right Side
                faceSet.AddRectangle(p7, p8, p3, p1, true, 500); //Left Side
                faceSet.AddRectangle(p8, p7, p5, p6, true, 500); //Back Side
            }
            else
            {
                faceSet.AddRectangle(p2, p4, p3, p1, true, 500); //Front Side
                faceSet.AddRectangle(p5, p6, p4, p2, true, 500); //Right Side
                faceSet.AddRectangle(p8, p7, p1, p3, true, 500); //Left Side
                faceSet.AddRectangle(p7, p8, p6, p5, true, 500); //Back Side
            }
        }
        #region Clonable and deep clonable

        /// <summary>
        /// Helper of the deep clone function.
        /// </summary>
        /// <param name="mapDict">The dictionary of all already cloned cloneables.</param>
        /// <returns>Cloned object.</returns>
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            // Goes through the private copy constructor, passing mapDict on to the base class.
            return new CrossBeams(this, mapDict);
        }

        /// <summary>
        /// Copy constructor of the class.
        /// </summary>
        /// <param name="s">Source object copy.</param>
        /// <param name="mapDict"></param>
        private CrossBeams(CrossBeams s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
        : base(s, mapDict)
        {
            // The plane is cloned and the shape copied, so the clone gets its own objects for
            // these two instead of the source's references, and null stays null. Location is
            // assigned as it stands.
            BasePlane = s.BasePlane != null ? s.BasePlane.Clone() : null;
            Shape = s.Shape != null ? s.Shape.Copy() : null;
            Location = s.Location;

            // The beam settings are copied through the properties. This includes a vertical
            // thickness that CreateCrossBeams may already have lowered by 0.1.
            HorizontalBeamCount = s.HorizontalBeamCount;
            HorizontalBeamThickness = s.HorizontalBeamThickness;
            HorizontalBeamWidth = s.HorizontalBeamWidth;
            Margin = s.Margin;
            VerticalBeamCount = s.VerticalBeamCount;
            VerticalBeamThickness = s.VerticalBeamThickness;
            VerticalBeamWidth = s.VerticalBeamWidth;
        }
        #endregion
    }
}

/*
 * Builds a plate outline from a width and height, with optional rounded corners at the top-right
 * and bottom-right, and hands it to the base constructor. It then records which face indices stand
 * for the front, the rounded bottom front, the bottom, the left and the right faces, since their
 * positions depend on how many segments the rounded outline produced. SetTexture and
 * GetOppositeFace read those stored indices to pick out faces. Serialization and cloning copy the
 * indices and rounding flags as stored and do not work them out again from the geometry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Architect.Apertures;

namespace Priteza.Datamodel.Architect.Murals
{
    /// <summary>
    /// Cuadro.
    /// </summary>
    [Serializable]
    public class NaturalPlate : VerticalRoundedMural, IAperturable
    {
        /// <summary>
        /// Face indices fixed by the constructor; -1 means the outline produced no such face.
        /// </summary>
        private readonly int m_indexFrontFace;
        private readonly int m_indexFrontRoundedBottomFace;
        private readonly int m_indexBottomFace;
        private readonly int m_indexLeftFace;
        private readonly int m_indexRightFace;
        private readonly double m_roundedRadius;
        private readonly bool m_roundedTop;
        private readonly bool m_roundedBottom;

        /// <summary>
        /// Traces the outline counter-clockwise from the origin: up the left edge, along the top,
        /// down the right edge, back along the bottom, then closes it. Each corner curve comes from
        /// one unit curve running from (0,1) to (1,0), which is scaled by the clamped radius and
        /// moved into place.
        /// </summary>
        private static Area BuildShape(double width, double height, double thickness, double roundedRadius, bool roundedTop, bool roundedBottom)
        {
            GeneralPath path = new GeneralPath();
            path.MoveTo(0, 1);
            path.CurveTo(0.5, 1, 1, 0.5, 1, 0);

            // The clone is taken before the top corner scales and moves path, so the bottom corner
            // starts from the same unit curve.
            GeneralPath path2 = path.Clone();

            // The radius is clamped to each side so a corner never reaches past the plate. With
            // width 600, height 400 and radius 100, rw = rh = 100, y = 300 and x = 500, which is
            // where the corners start.
            double rw = Math.Min(roundedRadius, width);
            double rh = Math.Min(roundedRadius, height);
            double y = height - rh;
            if (y < 0)
            {
                y = 0;
            }

            double x = width - rw;
            if (x < 0)
            {
                x = 0;
            }

            double eps = 0.001;


            GeneralPath bpath = new GeneralPath();
            bpath.MoveTo(0, 0);
            bpath.LineTo(0, height);

            if (roundedTop)
            {
                // The control point lies on the top edge, so this quadratic is a straight run from
                // (0, height) to (x, height).
                bpath.QuadTo(x / 2, height, x, height);

                AffineTransform t = new AffineTransform();
                t.Scale(rw, rh);
                // The unit curve is scaled first and then translated. With the numbers above, it
                // runs from (0,100) to (100,0) and then from (500,400) to (600,300), ending the
                // top edge at the start of the right edge.
                path.Transform(t);

                t = new AffineTransform();
                t.Translate(x, y);
                path.Transform(t);

                bpath.Append(path, true);
            }
            else
            {
                bpath.LineTo(width, height);
            }

            if (roundedBottom)
            {
                if (roundedTop)
                {
                    // The right edge is a quadratic whose control point is shifted 0.001 outward,
                    // so the edge is almost straight. With both corners rounded it runs from
                    // (width, y) to (width, rh).
                    bpath.QuadTo(width + eps, height / 2, width, rh);
                }
                else
                {
                    // With only the bottom rounded, the edge starts at the top-right corner
                    // (width, height). Its control point sits at rh + y/2, which is 250 in the
                    // example: halfway between 400 and 100.
                    bpath.QuadTo(width + eps, rh + y / 2, width, rh);
                }


                AffineTransform t = new AffineTransform();
                // Rotating by -π/2 maps each (x, y) to (y, -x). The unit curve then runs from
                // (1,0) to (0,-1), and after scaling and translating by (x, rh) it runs from
                // (600,100) to (500,0), along the bottom-right corner.
                t.Rotate(-Math.PI / 2);
                path2.Transform(t);

                t = new AffineTransform();
                t.Scale(rw, rh);
                path2.Transform(t);

                t = new AffineTransform();
                t.Translate(x, rh);
                path2.Transform(t);

                bpath.Append(path2, true);
            }
            else
            {
                if (roundedTop)
                {
                    bpath.QuadTo(width + eps, y / 2, width, 0);
                }
                else
                {
                    bpath.LineTo(width, 0);
                }
            }

            // Returns along the bottom edge to the origin. This holds whether or not the bottom
            // corner added a curve.
            bpath.LineTo(0, 0);
            bpath.ClosePath();

            return new Area(bpath);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public NaturalPlate(double width, double height, double thickness, double roundedRadius, bool roundedTop, bool roundedBottom)
            : base(BuildShape(width, height, thickness, roundedRadius, roundedTop, roundedBottom))
        {
            m_roundedRadius = roundedRadius;
            m_roundedBottom = roundedBottom;
            m_roundedTop = roundedTop;

            // Bottom, left and right are counted from the number of faces the base built from the
            // outline, so they move when rounding adds segments.
            int n = Faces.Count;

            // Default indices for when some rounding is active: front 3, rounded bottom front 4.
            // The branches below only override them.
            m_indexFrontFace = 3;
            m_indexFrontRoundedBottomFace = 4;
            m_indexBottomFace = n - 1;
            m_indexLeftFace = n;
            m_indexRightFace = n + 1;
            if (roundedRadius > 0 && (roundedBottom || roundedTop))
            {
                if (roundedTop && !roundedBottom)
                {
                    m_indexFrontRoundedBottomFace = -1;
                    // When the radius reaches the height, the rounded top corner takes up the whole
                    // right edge, so no flat front face is left. There is no tolerance, so a
                    // radius just under the height keeps the face.
                    if (height <= roundedRadius)
                    {
                        m_indexFrontFace = -1;
                    }
                }
                if (!roundedTop && roundedBottom)
                {
                    // With only the bottom rounded, the flat front face comes first at 2 and the
                    // rounded bottom face follows at 3. If the radius reaches the height, the flat
                    // face goes away and the rounded face takes index 2.
                    m_indexFrontRoundedBottomFace = 3;
                    m_indexFrontFace = 2;
                    if (height <= roundedRadius)
                    {
                        m_indexFrontFace = -1;
                        m_indexFrontRoundedBottomFace = 2;
                    }
                }
                // Uses exact floating equality. Radius 200 with height 400 matches, but 200.0001
                // does not, and then the defaults of 3 and 4 stay in place.
                if (roundedTop && roundedBottom && roundedRadius * 2 == height)
                {
                    m_indexFrontRoundedBottomFace = 3;
                    m_indexFrontFace = -1;
                }

            }
            else
            {
                // Reached when the radius is zero or less, or when neither corner is rounded; the
                // rounding flags are still stored as given.
                m_indexFrontFace = 2;
                m_indexFrontRoundedBottomFace = -1;
            }
            // Thickness is assigned only after the base constructor has built the faces from the
            // outline.
            Thickness = thickness;

        }

        /// <summary>
        /// Índice de la cara frontal. Esta es el cuadro base.
        /// </summary>
        public int IndexFrontFace
        {
            get { return m_indexFrontFace; }
        }

        /// <summary>
        /// Índice de la cara frontal roundeada para las esquinas bottom.
        /// </summary>
        public int IndexFrontRoundedBottomFace
        {
            get { return m_indexFrontRoundedBottomFace; }
        }

        /// <summary>
        /// Índice de la cara inferior.
        /// </summary>
        public int IndexBottomFace
        {
            get { return m_indexBottomFace; }
        }

        /// <summary>
        /// Índice de la cara superior.
        /// </summary>
        public int IndexTopFace
        {
            get { return 1; }
        }

        /// <summary>
        /// Índice de la cara izquierda.
        /// </summary>
        public int IndexLeftFace
        {
            get { return m_indexLeftFace; }
        }

        /// <summary>
        /// Índice de la cara derecha.
        /// </summary>
        public int IndexRightFace
        {
            get { return m_indexRightFace; }
        }

        /// <summary>
        /// Radio de la esquina.
        /// </summary>
        public double RoundedRadius
        {
            get { return m_roundedRadius; }
        }

        /// <summary>
        /// Determina si la esquina superior es redonda.
        /// </summary>
        public bool RoundedTop
        {
            get { return m_roundedTop; }
        }

        /// <summary>
        /// Determina si la esquina inferior es redonda.
        /// </summary>
        public bool RoundedBottom
        {
            get { return m_roundedBottom; }
        }

        /// <summary>
        ///  Assigns the raw material of the surfaces and also the search texture.
        /// </summary>
        /// <param name="material"></param>
        public void SetTexture(RegionMaterial material)
        {

            ConstructionFace frontFace = AllFaces[1];
            ConstructionFace leftFace = AllFaces[2];

            // Faces 1 and 2 set the overall texture extent. Face 2 adds its bounds width when any
            // corner is rounded and its bounds height otherwise.
            Rectangle2D frontBounds = frontFace.Surface.MainRegion.FillRegion.Area.GetBounds();
            Rectangle2D leftBounds = leftFace.Surface.MainRegion.FillRegion.Area.GetBounds();

            double ldepth = (RoundedTop || RoundedBottom) ? leftBounds.Width : leftBounds.Height;
            double width = frontBounds.Width + ldepth;
            double height = frontBounds.Height;
            double rwidth = height;
            double random_eps = 5;

            // The UV offset depends on the extent: 5 from 2000 up, 4 for widths above 1000 and
            // below 2000, and 2 at 1000 or less. For example, 1500 gives 4 and exactly 1000 gives
            // 2.
            if (width < 2000 && width > 1000)
            {
                random_eps = 4;
            }
            else if (width <= 1000)
            {
                random_eps = 2;
            }


            double frontBackThickness = 0.0;

            // Each face gets a new textured region with a default UV frame of size width by
            // rwidth. The region is attached only if the face's index matches one of the branches
            // below. The checks do not exclude each other, so when a face matches more than one,
            // the last matching branch decides its fill.
            foreach (ConstructionFace cf in AllFaces)
            {
                TexturedRegion trFill = new TexturedRegion(material);
                Rectangle2D bounds = cf.Surface.MainRegion.Area.GetBounds();
                double w = bounds.Width;
                double h = bounds.Height;


                // Reflectivity is set on the region's material before any UV transform is built.
                trFill.Material.Reflectivity = 0.1f;
                trFill.UVTransform = AffineTransform.BuildUVTransform(0, 0, width, rwidth);

                //cara frontal
                if (cf.Index == 0)
                {
                    trFill.UVTransform = AffineTransform.BuildUVTransform(width - h, 0, width, rwidth);
                    trFill.UVTransform.Rotate(-Math.PI / 2);
                    trFill.UVTransform.Scale(1, -1);
                    cf.Surface.MainRegion.FillRegion = trFill;
                }
                if (cf.Index == 1)
                {
                    trFill.UVTransform = AffineTransform.BuildUVTransform(0, 0, width, rwidth);




                    cf.Surface.MainRegion.FillRegion = trFill;
                }
                if (cf.Index == 2 && RoundedTop)
                {
                    trFill.UVTransform = AffineTransform.BuildUVTransform(width - frontBounds.Width + random_eps, 0, width, rwidth);

                    cf.Surface.MainRegion.FillRegion = trFill;
                }
                // A -1 index marks a face that does not exist, so this branch matches no face
                // whose Index is non-negative.
                if (cf.Index == IndexFrontFace)
                {
                    trFill.UVTransform = AffineTransform.BuildUVTransform(random_eps, 0, width, rwidth);


                    if (!RoundedTop && !RoundedBottom)
                    {
                        trFill.UVTransform.Rotate(-Math.PI / 2);
                    }

                    trFill.UVTransform.Scale(-1, 1);


                    cf.Surface.MainRegion.FillRegion = trFill;
                    // The front face's bounds width is saved so the rounded bottom face can start
                    // its texture where the front ends. If the front face is missing or comes
                    // later in AllFaces, the offset stays 0.
                    frontBackThickness = w;
                }
                if (cf.Index == IndexFrontRoundedBottomFace)
                {
                    trFill.UVTransform = AffineTransform.BuildUVTransform(frontBackThickness, 0, width, rwidth);
                    trFill.UVTransform.Scale(-1, 1);

                    cf.Surface.MainRegion.FillRegion = trFill;
                }
                if (cf.Index == IndexBottomFace)
                {
                    // Uses the bounds height of face 1, not the constructor's height. The match is
                    // exact, just as in the constructor's half-height case.
                    if (RoundedTop && RoundedBottom && height / 2 == RoundedRadius)
                    {
                        trFill.UVTransform = AffineTransform.BuildUVTransform(width - h, 0, width, rwidth);
                        trFill.UVTransform.Scale(1, -1);
                    }
                    else
                    {
                        trFill.UVTransform = AffineTransform.BuildUVTransform(0, 0, width, rwidth);
                        trFill.UVTransform.Scale(-1, 1);

                    }
                    cf.Surface.MainRegion.FillRegion = trFill;
                }
                if (cf.Index == IndexLeftFace)
                {
                    // The left and right faces use opposite vertical offsets (h - rwidth against
                    // rwidth - h) and different transforms, so the texture lines up as a mirror
                    // across the plate.
                    trFill.UVTransform = AffineTransform.BuildUVTransform(0, h - rwidth, width, rwidth);

                    trFill.UVTransform.Rotate(Math.PI);
                    trFill.UVTransform.Scale(1, -1);
                    cf.Surface.MainRegion.FillRegion = trFill;
                }
                if (cf.Index == IndexRightFace)
                {
                    trFill.UVTransform = AffineTransform.BuildUVTransform(0, rwidth - h, width, rwidth);
                    trFill.UVTransform.Scale(1, -1);
                    cf.Surface.MainRegion.FillRegion = trFill;
                }

            }
        }

        /// <summary>
        /// Obtiene el índice de la cara opuesta a la cara dada.
        /// </summary>
        public int GetOppositeFace(int faceIndex)
        {
            // Only the bottom and top faces form a pair; every other index gives -1.
            if (faceIndex == IndexBottomFace)
            {
                return IndexTopFace;
            }
            if (faceIndex == IndexTopFace)
            {
                return IndexBottomFace;
            }
            return -1;
        }
        /// <summary>
        /// Las caras principales paralelas al aperture.
        /// </summary>
        public void GetApertureFaces(out ConstructionFace frontFace, out ConstructionFace backFace)
        {
            // Both out parameters are always null, so callers must handle having no front or back
            // face.
            frontFace = null;
            backFace = null;
        }

        /// <summary>
        /// Nivel del muro desde su propietario.
        /// </summary>
        public Level Level
        {
            get
            {
                if (Room != null)
                {
                    return Room.Level;
                }
                return null;
            }
        }


        /// <summary>
        /// Ancho del muro.
        /// </summary>
        /// <param name="aperture"></param>
        public double GetApertureThickness(Aperture aperture)
        {
            // A horizontal aperture passes through the plate's height, and any other orientation
            // passes through its thickness.
            if (aperture.GetBasePlaneOrientationType() == SurfaceOrientationType.Horizontal)
            {
                return Height;
            }
            else
            {
                return Thickness;
            }
        }


        /// <summary>
        /// Determina si el aperture es vertical.
        /// </summary>
        public bool EnabledVerticalAperture
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Determina si el mural soporta un aperture de tipo hueco vertical
        /// </summary>
        /// <returns></returns>
        public bool IsEnabledVerticalAperture(OpeningType openingType)
        {
            // The opening type is ignored; every type is reported as supported.
            return EnabledVerticalAperture;
        }

        /// <summary>
        /// Altura por defecto de montaje.
        /// </summary>
        protected override double GetDefaultMountingHeightInternal()
        {
            // A fixed mounting height that does not depend on the plate's size or rounding.
            return 850;
        }

        /// <summary>
        /// Forbids auto tiling of Room grid on main and cap faces, must be overriden by derived classes
        /// </summary>
        public override bool ForbidAutoTiling
        {
            get { return true; }
        }

        /// <summary>
        /// Constructor por serialización.
        /// </summary>
        protected NaturalPlate(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The indices are read back as they were saved, so the key names must match those
            // written in GetObjectData.
            m_indexBottomFace = info.GetInt32("m_indexBottomFace");
            m_indexFrontFace = info.GetInt32("m_indexFrontFace");
            m_indexFrontRoundedBottomFace = info.GetInt32("m_indexFrontRoundedBottomFace");
            m_indexLeftFace = info.GetInt32("m_indexLeftFace");
            m_indexRightFace = info.GetInt32("m_indexRightFace");
            m_roundedBottom = info.GetBoolean("m_roundedBottom");
            m_roundedRadius = info.GetDouble("m_roundedRadius");
            m_roundedTop = info.GetBoolean("m_roundedTop");
        }

        /// <summary>
        /// Serialización.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_indexBottomFace", m_indexBottomFace);
            info.AddValue("m_indexFrontFace", m_indexFrontFace);
            info.AddValue("m_indexFrontRoundedBottomFace", m_indexFrontRoundedBottomFace);
            info.AddValue("m_indexLeftFace", m_indexLeftFace);
            info.AddValue("m_indexRightFace", m_indexRightFace);
            info.AddValue("m_roundedBottom", m_roundedBottom);
            info.AddValue("m_roundedRadius", m_roundedRadius);
            info.AddValue("m_roundedTop", m_roundedTop);
        }

        /// <summary>
        /// Internal helper for deep cloning of derived class
        /// </summary>
        /// <param name="mapDict"></param>
        /// <returns>an instance of the new object built from this one</returns>
        protected override Details.Common.DeepCloneable DeepCloneHelper(IDictionary<Details.Common.DeepCloneable, Details.Common.DeepCloneable> mapDict)
        {
            // The source is disconnected while the clone constructor copies it, and the clone
            // constructor reconnects it as its last step.
            DisconnectMural();
            return new NaturalPlate(this, mapDict);
        }

        /// <summary>
        /// Constructor por clonación.
        /// </summary>
        protected NaturalPlate(NaturalPlate srcObj, IDictionary<Details.Common.DeepCloneable, Details.Common.DeepCloneable> mapDict)
            : base(srcObj, mapDict)
        {
            m_indexBottomFace = srcObj.m_indexBottomFace;
            m_indexFrontFace = srcObj.m_indexFrontFace;
            m_indexFrontRoundedBottomFace = srcObj.m_indexFrontRoundedBottomFace;
            m_indexLeftFace = srcObj.m_indexLeftFace;
            m_indexRightFace = srcObj.m_indexRightFace;
            m_roundedRadius = srcObj.m_roundedRadius;
            m_roundedTop = srcObj.m_roundedTop;
            m_roundedBottom = srcObj.m_roundedBottom;
            // Reconnects the source mural only after all of its fields have been copied.
            srcObj.RestoreMuralConnections();
        }
    }
}

/*
 * Builds the 3D solid of an opening's frame. The outline in Shape becomes a band FrameWidth wide
 * along its edge, each piece of that band is extruded by FrameThickness on BasePlane, and the mesh
 * is wrapped in a textured material. Construct, inherited from ApertureElement, calls CreateFrame.
 * Both schematic methods return empty lists, so a frame adds nothing to wall or floor plans. Width
 * and thickness default to 30 and can be set through object initializers before the geometry is
 * built.
 */
using System;
using System.Collections.Generic;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Materials;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes.BorderTools;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Materials.Textures;

namespace Priteza.Datamodel.Architect.Apertures
{
    /// <summary>
    /// Рамка - элемент оконного проема
    /// </summary>
    public class Frame : ApertureElement
    {
        /// <summary>
        /// Создание рамки
        /// </summary>
        /// <param name="shape">Фигура рамки</param>
        /// <param name="basePlane">Плоскость рамки</param>
        /// <param name="location">Точка вращения</param>
        public Frame(Area shape, Plane basePlane, Point3D location)
        {
            // Location is passed through to the geometry builder; the texture defaults to a wood
            // image that TextureName can replace.
            Location = location;
            Shape = shape;
            BasePlane = basePlane;
            TextureName = "DoorWindow\\Wood1.jpg";
        }

        public override List<ApertureSchematicPresentation> GetSchematicPresentationOnWall()
        {
            return new List<ApertureSchematicPresentation>();
        }

        public override List<ApertureSchematicPresentation> GetSchematicPresentationOnFloor()
        {
            return new List<ApertureSchematicPresentation>();
        }

        /// <summary>
        /// Плоскость, в котрой находится съект рамки
        /// </summary>
        public Plane BasePlane { get; private set; }

        /// <summary>
        /// Фигура съеченя
        /// </summary>
        public Shape Shape { get; private set; }

        /// <summary>
        /// Точка вращения 
        /// </summary>
        public Point3D Location { get; private set; }

        private double m_frameWidth = 30.0;

        /// <summary>
        /// Ширина 
        /// </summary>
        public double FrameWidth
        {
            get { return m_frameWidth; }
            set { m_frameWidth = value; }
        }

        private double m_frameThickness = 30.0;

        /// <summary>
        /// Толщина рамки
        /// </summary>
        public double FrameThickness
        {
            get
            {
                return m_frameThickness;
            }
            set
            {
                m_frameThickness = value;
            }
        }

        /// <summary>
        /// Тип рамки
        /// </summary>
        public override ElementType ElementType
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Создание геометрии рамки
        /// </summary>
        /// <returns>Возвращает 3d объект</returns>
        protected override Object3D Construct()
        {
            // A Material built from TextureName with Glossiness 0.3 wraps the mesh produced by
            // CreateFrame.
            return new MaterialObejct3D(new Material(new OldVersionFileTextureSource(TextureName))
                {
                    Glossiness = 0.3f,
                }, CreateFrame());
        }

        public override Plane GetChildBasePlane(ApertureElement element)
        {
            throw new NotImplementedException();
        }

        public override RectangularShape GetChildBBox(ApertureElement element)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Создание рамки
        /// </summary>
        /// <returns>Возвращает 3d объект</returns>
        protected IndexedFaceSet CreateFrame()
        {
            // A new Area made from Shape is scaled by -FrameWidth, and
            // ComplexBorder.CalculateBorder builds a border FrameWidth wide from the result,
            // giving one or more SingleBorder pieces. Each piece's outline is turned
            // counter-clockwise so every ring is wound the same way, cleared of repeated points
            // only when it has more than four points, and extruded by FrameThickness on BasePlane,
            // with points[0] as the reference point.
            IndexedFaceSet bs = new IndexedFaceSet();
            foreach (SingleBorder oborder in
                ComplexBorder.CalculateBorder(ShapeScaler.ScaleShapeProtected(new Area(this.Shape), -this.FrameWidth, false),
                this.FrameWidth, false))
            {
                Point2DCollection points = oborder.Shape.CreatePointsFromShape(null, 1d);
                if (points.GetRingBypassDirection() == Directions.Clockwise)
                {
                    points.Reverse();
                }
                if (points.Count > 4)
                {
                    points.RemoveRepeatingPoints(true);
                }
                GeometryBuilder.AddPointsToFaceSet(bs, BasePlane, Location, BasePlane.OrtX, points, FrameThickness, points[0], 500d);
            }

            return bs;
        }

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new Frame(this, mapDict);
        }

        private Frame(Frame s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            // BasePlane may be null and is cloned only when present; Shape must be set because it
            // is copied unconditionally.
            BasePlane = s.BasePlane != null ? s.BasePlane.Clone() : null;
            m_frameThickness = s.m_frameThickness;
            m_frameWidth = s.m_frameWidth;
            Location = s.Location;
            Shape = s.Shape.Copy();

        }
    }
}

/*
 * Builds a rectangular frame that fills the box its parent element gives it, with a border of
 * Width on every side. The wall schematic draws it as a ring, and in 3D it becomes four mitred
 * bars. Depth comes from Thickness, falling back to the parent aperture's thickness when Thickness
 * is NaN. The material is created from the default on first read. A Frame needs a parent element
 * and cannot host children.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Materials;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Util;

#pragma warning disable 1591


namespace Priteza.Datamodel.Architect.Apertures.Elements
{
    /// <summary>
    /// Рама проема
    /// </summary>
    [Serializable]
    public class Frame : ApertureElement
    {

        public Frame(StandardAperture parentAperture, ApertureElement parentElement)
            : this(parentAperture, parentElement, double.NaN)
        {
        }

        /// <summary>
        /// A NaN thickness means the depth is taken from the parent aperture at build time. A null
        /// parent throws, since the frame sizes itself from the parent's child box.
        /// </summary>
        public Frame(StandardAperture parentAperture, ApertureElement parentElement, double thickness)
            : base(parentAperture, parentElement)
        {
            if (parentElement == null)
            {
                throw new ArgumentNullException("parentElement", "Frame can't be the root element");
            }
            this.Width = ApertureConstructor.DoorFrameWidth;
            this.Thickness = thickness;
        }

        public override ApertureElement Copy()
        {
            Frame res = (Frame)base.Copy();
            // Material is read through the property, so an unset material becomes the default
            // before it is copied.
            res.m_material = this.Material.Copy();
            res.Thickness = this.Thickness;
            res.Width = this.Width;
            return res;
        }

        public override void CopyParameters(ApertureElement element)
        {
            base.CopyParameters(element);
            Frame copy = element as Frame;
            if (copy == null)
            {
                return;
            }
            copy.m_material = this.Material.Copy();
            copy.Thickness = this.Thickness;
            copy.Width = this.Width;
        }

        /// <summary>
        /// Ring formed by the parent's box minus its inner rectangle; a 900 by 2100 box with Width
        /// 60 leaves a 780 by 1980 hole. The ring is then moved relative to the parent aperture's
        /// shape bounds, as DoorWindow does.
        /// </summary>
        public override List<ApertureSchematicPresentation> GetSchematicPresentationOnWall()
        {
            RectangularShape bounds = ParentElement.GetChildBBox(this);
            Area frame = new Area(bounds);
            Rectangle2D frameHole = new Rectangle2D(bounds.X + Width, bounds.Y + Width, bounds.Width - 2 * Width, bounds.Height - 2 * Width);
            frame.Subtract(new Area(frameHole));

            Rectangle2D paBounds = ParentAperture.Shape.GetBounds();
            Rectangle2D schemeBounds = frame.GetBounds();
            AffineTransform tr = AffineTransform.GetTranslateInstance(-schemeBounds.MinX, -schemeBounds.MinY);
            tr.Translate(schemeBounds.X - paBounds.X, schemeBounds.Y - paBounds.Y);
            frame.Transform(tr);


            return new List<ApertureSchematicPresentation> {
                new ApertureSchematicPresentation(ElementType, frame, Material, false)};
        }

        public override List<ApertureSchematicPresentation> GetSchematicPresentationOnFloor()
        {
            // Не имеет схематического представления на полу - пустой список.
            return new List<ApertureSchematicPresentation>();
        }

        /// <summary>
        /// Ширина
        /// </summary>
        public double Width { get; set; }

        /// <summary>
        /// Толщина 
        /// </summary>
        public double Thickness { get; set; }

        /// <summary>
        /// Материал
        /// </summary>
        public Material Material
        {
            get
            {
                // The first read stores a copy of the default frame material. Assigning null makes
                // the next read create a new one.
                return m_material ?? (m_material = ApertureConstructor.DefaultFrameMaterial.Copy());
            }
            set
            {
                m_material = value;
            }
        }

        protected override Object3D Construct()
        {
            return new MaterialObejct3D(Material, CreateFrame());
        }

        private IndexedFaceSet CreateFrame()
        {
            IndexedFaceSet res = new IndexedFaceSet();

            // A thickness near zero gives an empty face set. NaN fails this test and falls through
            // to the aperture's thickness below.
            if (Math.Abs(Thickness) < 1e-5)
            {
                return res;
            }

            Plane basePlane = ParentElement.GetChildBasePlane(this);
            RectangularShape bounds = ParentElement.GetChildBBox(this);
            double t = double.IsNaN(Thickness) ? ParentAperture.Thickness : Thickness;

            // a..d are the outer corners clockwise from (MinX, MinY), and e..h are the inner
            // corners set Width inside them.
            Point2D a = new Point2D(bounds.MinX, bounds.MinY);
            Point2D b = new Point2D(bounds.MinX, bounds.MaxY);
            Point2D c = new Point2D(bounds.MaxX, bounds.MaxY);
            Point2D d = new Point2D(bounds.MaxX, bounds.MinY);
            Point2D e = new Point2D(bounds.MaxX - Width, bounds.MinY + Width);
            Point2D f = new Point2D(bounds.MaxX - Width, bounds.MaxY - Width);
            Point2D g = new Point2D(bounds.MinX + Width, bounds.MaxY - Width);
            Point2D h = new Point2D(bounds.MinX + Width, bounds.MinY + Width);

            // Each bar is a trapezoid of two outer and two inner corners: left a-b-g-h, right
            // e-f-c-d, top b-c-f-g, bottom h-e-d-a. This mitres the corners along the diagonals.
            GeometryBuilder.AddBarToFaceset(basePlane, res, a, b, g, h, t, Material.TextureSize);
            GeometryBuilder.AddBarToFaceset(basePlane, res, e, f, c, d, t, Material.TextureSize);
            GeometryBuilder.AddBarToFaceset(basePlane, res, b, c, f, g, t, Material.TextureSize);
            GeometryBuilder.AddBarToFaceset(basePlane, res, h, e, d, a, t, Material.TextureSize);
            return res;
        }

        /// <summary>
        /// Opening inside the border, in the parent's child-box coordinates; it is the same
        /// rectangle as the schematic's hole.
        /// </summary>
        public RectangularShape GetInnerRectangle()
        {
            RectangularShape parentBox = ParentElement.GetChildBBox(this);
            return new Rectangle2D(parentBox.MinX + Width, parentBox.MinY + Width, parentBox.Width - 2 * Width, parentBox.Height - 2 * Width);
        }

        protected override Material[] GetElementMaterials()
        {
            return new Material[] { this.Material };
        }

        public override ElementType ElementType
        {
            get { return ElementType.Frame; }
        }

        /// <summary>
        /// A frame hosts no children; both child queries throw.
        /// </summary>
        public override Plane GetChildBasePlane(ApertureElement element)
        {
            throw new NotImplementedException();
        }

        public override RectangularShape GetChildBBox(ApertureElement element)
        {
            throw new NotImplementedException();
        }

        public Frame(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The field is set directly, so a stored null is replaced by the default on first
            // read.
            m_material = (Material)info.GetValue("Material", typeof(Material));
            Width = info.GetDouble("Width");
            Thickness = info.GetDouble("Thickness");
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // Written through the property, so the default material is stored when none was set.
            info.AddValue("Material", Material);
            info.AddValue("Width", Width);
            info.AddValue("Thickness", Thickness);
        }

        private Material m_material;

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new Frame(this, mapDict);
        }

        /// <summary>
        /// Reading s.Material means a source without a material gets the default created before it
        /// is copied.
        /// </summary>
        private Frame(Frame s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            m_material = s.Material.Copy();
            Width = s.Width;
            Thickness = s.Thickness;
        }
    }
}

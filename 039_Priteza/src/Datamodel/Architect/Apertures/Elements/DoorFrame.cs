/*
 * Builds a door frame (jamb set) for an aperture from a bounding rectangle, a base plane, a column
 * width and a ledge width and depth. Construct picks a material and extrudes cross-section
 * profiles around the frame rectangle. That rectangle is the aperture box with an enabled sight
 * window's height taken off the top. The frame also gives its Platband, SightWindow and DoorSill
 * children their planes and boxes, and draws flat outlines for wall and floor views. Copy,
 * CopyParameters, serialization and deep cloning all carry the same seven fields: material, plane,
 * box, ledge depth and width, width and position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect.Apertures.Elements
{
    [Serializable]
    public class DoorFrame : ApertureElement, IRootElement
    {
        /// <summary>
        /// Tag set on the material object returned by Construct, so the built geometry can be
        /// recognised by this name.
        /// </summary>
        public const string GEOMETRY_NAME = "Door_frane_part";
        /// <summary>
        /// Thickness of the thin covering strips in the profiles. With a thickness of 100, the main
        /// profile runs from 0.5 to 99.5, leaving exactly 0.5 at each face for the front and outer
        /// strips.
        /// </summary>
        private const double m_minimalCoveringValue = 0.5;
        /// <summary>
        /// "Колонка" 
        /// </summary>
        /// <param name="parent">Ссылка на экземпляр объекта, которому  принадлежит элемент проема</param>
        /// <param name="boundingBox">Габаритный прямоугольник проема</param>
        /// <param name="basePlane">
        /// Плоскость определения элемента. 
        /// Это плоскость, повторяющая контуры плоскости стены (или другого 
        /// построительного элемента), содержащего проем.
        /// </param>
        public DoorFrame(StandardAperture parent, ApertureElement parentElement, Rectangle2D boundingBox, Plane basePlane)
            : base(parent,parentElement)
        {
            // Every dimension starts from the ApertureConstructor defaults. Position is set only
            // here, so the overload below keeps the default position.
            Width = ApertureConstructor.DoorFrameWidth;
            Position = ApertureConstructor.DoorFramePosition;
            LedgeWidth = ApertureConstructor.DoorFrameLedgeWidth;
            LedgeDepth = ApertureConstructor.DoorFrameLedgeDepth;
            BBox = boundingBox;
            BasePlane = basePlane;
        }

        /// <summary>
        /// Chains to the constructor above, then replaces three of its defaults with the given
        /// values.
        /// </summary>
        public DoorFrame(StandardAperture parent, ApertureElement parentElement, Rectangle2D boundingBox, Plane basePlane, double doorFrameWidth, double doorFrameLedgeWidth, double doorFrameLedgeDepth) :
            this(parent, parentElement, boundingBox, basePlane)
        {
            Width = doorFrameWidth;
            LedgeWidth = doorFrameLedgeWidth;
            LedgeDepth = doorFrameLedgeDepth;
        }

        /// <summary>
        /// Sets no box, plane or dimensions. SetBoundingBox and SetBasePlane must be called before
        /// geometry or child boxes are requested, because CreateFrame and GetChildBBox read BBox
        /// and BasePlane directly.
        /// </summary>
        public DoorFrame(StandardAperture parent, ApertureElement parentElement)
            : base(parent, parentElement)
        {
        }

        private Rectangle2D BBox { get; set; }
        private Plane BasePlane { get; set; }
        /// <summary>
        /// Stays null until set, copied or first filled in by Construct.
        /// </summary>
        public Datamodel.Materials.Material Material { get; set; }
        /// <summary>
        /// Ширина колонки в которой размещается проём.
        /// </summary>
        public double Width { get; set; }
        /// <summary>
        /// Read only by CalculateWorkingPlane, Copy, CopyParameters, serialization and deep clone.
        /// </summary>
        private DoorFramePosition Position { get; set; }

     

        public override ElementType ElementType
        {
            get
            {
                return ElementType.DoorFrame;
            }
        }

        #region Значения расчитывыемые на основе основных параметров.

        private double LedgeWidth { get; set; }
        private double LedgeDepth { get; set; }
        #endregion


        public override ApertureElement Copy()
        {

            // The copy gets the same Plane and Rectangle2D instances as this element, so both
            // share them; only Material is duplicated. DeepCloneHelper clones all three instead.
            DoorFrame other = (DoorFrame)base.Copy();
            other.BasePlane = this.BasePlane;
            other.BBox = this.BBox;
            other.LedgeDepth = this.LedgeDepth;
            other.LedgeWidth = this.LedgeWidth;
            other.Material = (this.Material != null) ? this.Material.Copy() : null;
            other.Position = this.Position;
            other.Width = this.Width;

            return other;
        }

        public override void CopyParameters(ApertureElement element)
        {
            base.CopyParameters(element);
            // The base parameters are copied first. If the target is not a DoorFrame, nothing
            // frame-specific is copied and no error is raised.
            DoorFrame df = element as DoorFrame;
            if (df == null)
                return;

            df.BasePlane = this.BasePlane;
            df.BBox = this.BBox;
            df.LedgeDepth = this.LedgeDepth;
            df.LedgeWidth = this.LedgeWidth;
            df.Material = (this.Material != null) ? this.Material.Copy() : null;
            df.Position = this.Position;
            df.Width = this.Width;

        }

        /// <summary>
        /// Строит 3d-геометрию элемента в его рабочей плоскости.
        /// </summary>
        /// <returns>Объект, представляющий геометрию элемента</returns>
        protected override Object3D Construct()
        {
            // Fills in a copy of the default material on the first build and keeps it on the
            // element. Later builds reuse that copy rather than the current default.
            if (Material == null)
            {
                Material = ApertureConstructor.DoorFrameMaterial.Copy();
            }
            MaterialObejct3D res = new MaterialObejct3D(Material, CreateFrame()) { Tag = GEOMETRY_NAME };
            return res;
        }

        private IndexedFaceSet CreateFrame()
        {
            // The three planes are offset from the base plane, which runs through the middle of
            // the wall. With a thickness of 200, outPlane sits at -99, inPlane at +99 and
            // mainPlane at -100 along the normal.
            double wallThickness = ParentAperture.Thickness;
            Plane outPlane = BasePlane.Clone();
            outPlane.BasePoint -= BasePlane.Normal * ((wallThickness / 2) - 1);
            Plane inPlane = BasePlane.Clone();
            inPlane.BasePoint += BasePlane.Normal * ((wallThickness / 2) - 1);
            Plane mainPlane = BasePlane.Clone();
            mainPlane.BasePoint -= mainPlane.Normal * (wallThickness / 2);
            // Only the main extrusion receives this plane, which is mainPlane turned a quarter
            // turn about Z.
            Plane orthToMainPlane =
                mainPlane.BuildTransforedPlane(Matrix4D.BuildRotationZ(Math.PI / 2));

            RectangularShape bbox = GetFrameBoundingBox();
            // An empty frame box yields an empty face set, and no extrusion is attempted.
            if (bbox.IsEmpty())
            {
                return new IndexedFaceSet();
            }

            IndexedFaceSet frontFace = GeometryBuilder
               .ConstructFrameExtrusion(GetMainProfileShape(), bbox,
                    Width, mainPlane,
                    false, orthToMainPlane,
                    false, true);
            GeometryBuilder.ConstructFrameExtrusion(GetFrontProfileShape(), bbox,
                    Width, inPlane,
                    false, null,
                    false, true);
            IndexedFaceSet outerFace = GeometryBuilder
                .ConstructFrameExtrusion(GetOuterProfileShape(), bbox,
                    Width, outPlane,
                    false, null,
                    false, true);
          
            // The pieces are merged first so that box texture mapping covers the combined mesh in
            // one pass.
            IndexedFaceSet x = new IndexedFaceSet();
            x.Add(outerFace);
            x.Add(frontFace);
            if(TextureMappingInfo != null)
            {
                Datamodel.Priteza.Geom3D.TextureCoordinateBuilder.ApplyBoxMapping(x, TextureMappingInfo);
            }
            return x;
        }

        private RectangularShape GetFrameBoundingBox()
        {
            // Only the first SightWindow child counts. For example, a 2100-high box with an
            // enabled 300-high window gives an 1800-high frame box.
            List<SightWindow> sl = GetChildElementsOfType<SightWindow>();
            // Works on a clone, so reducing the height leaves BBox itself unchanged.
            Rectangle2D bbox = BBox.Clone();
            if (sl.Count > 0 && sl[0].Enabled)
            {
                bbox.Height -= sl[0].Height;
            }
            return bbox;
        }

        private RectangularShape GetSightWindowBoundingBox()
        {
            List<SightWindow> sl = GetChildElementsOfType<SightWindow>();
            // A disabled window gets an empty rectangle. When there is no child at all, the
            // default sight window height is used.
            if (sl.Count > 0 && !sl[0].Enabled)
            {
                return Rectangle2D.Empty;
            }
            double height = sl.Count > 0 ? sl[0].Height : ApertureConstructor.DoorSightWindowHeight;
            // The window box spans the full aperture width along the top edge. With MaxY 2100 and
            // height 300, it runs from Y 1800 to 2100.
            return new Rectangle2D(BBox.MinX, BBox.MaxY - height,
                BBox.Width, height);
        }


        /// <summary>
        /// Возвращает профиль дверной коробки в монтажном положении, с малыми габаритами
        /// </summary>
        private Shape GetMainProfileShape()
        {
            double th = ParentAperture.Thickness;
            // For a HiddenDoor the profile depth grows by the tile thickness on the back side. For
            // a wall this is the back face. For a mural it is the first face holding the back half
            // of this aperture.
            if (ParentAperture is Datamodel.Priteza.Datamodel.Architect.Apertures.HiddenDoor)
            {

                if (ParentAperture.Owner is Wall)
                {
                    Wall w = ParentAperture.Owner as Wall;
                    th += w.BackFace.Surface.FillRegionTilesThickness;
                }
                else if (ParentAperture.Owner is Datamodel.Architect.Murals.Mural)
                {
                    // Both loops stop at the first matching face, so the tile thickness is added
                    // at most once.
                    foreach (var cf in (ParentAperture.Owner as Datamodel.Architect.Murals.Mural).Faces)
                    {
                        bool fOk = false;
                        foreach (var item in cf.HalfsApertures)
                        {
                            if (item.Aperture == ParentAperture && item.IsBackHalf)
                            {
                                th += cf.Surface.FillRegionTilesThickness;
                                fOk = true;
                                break;
                            }
                        }
                        if (fOk)
                            break;
                    }
                }
            }
            // The outline steps down to form the ledge. For th 100, Width 80, LedgeWidth 20 and
            // LedgeDepth 40, it runs (0,0.5), (0,99.5), (80,99.5), (80,40), (60,40), (60,0.5).
            GeneralPath gp = new GeneralPath();
            gp.MoveTo(0, 0.5);
            gp.LineTo(0, th - m_minimalCoveringValue);
            gp.LineTo(Width, th - m_minimalCoveringValue);
            gp.LineTo(Width, LedgeDepth);
            gp.LineTo(Width - LedgeWidth, LedgeDepth);
            gp.LineTo(Width - LedgeWidth, 0.5);
            gp.ClosePath();
            // After the quarter turn, x runs through the wall thickness. Mirroring x for an
            // Outside opening therefore moves the ledge to the opposite face.
            gp.Transform(AffineTransform.GetRotateInstance(Math.PI / 2));
            gp.Normalize();
            if (ParentAperture.OpeningDirection == OpeningDirections.Outside)
            {
                gp.Transform(AffineTransform.GetScaleInstance(-1, 1));
                gp.Normalize();
            }
            Area area = new Area(gp);

            return area;
        }

        /// <summary>
        /// Возвращает контур ладнив в монтажном положении, 
        /// лежащий в плоскости дверной коробки
        /// </summary>
        /// <returns></returns>
        private Shape GetFrontProfileShape()
        {

            // A 0.5-deep strip at depth 0 to 0.5, spanning Width minus LedgeWidth. This fills the
            // gap the main profile leaves at that face.
            GeneralPath gp = new GeneralPath();
            gp.MoveTo(0, 0);
            gp.LineTo(0, 0 + m_minimalCoveringValue);
            gp.LineTo(Width - LedgeWidth, 0 + m_minimalCoveringValue);
            gp.LineTo(Width - LedgeWidth, 0);
            gp.ClosePath();
            // Rotated and, for an Outside opening, mirrored in the same way as the main profile,
            // so the strip lines up with it.
            gp.Transform(AffineTransform.GetRotateInstance(Math.PI / 2));
            gp.Normalize();
            if (ParentAperture.OpeningDirection == OpeningDirections.Outside)
            {
                gp.Transform(AffineTransform.GetScaleInstance(-1, 1));
                gp.Normalize();
            }
            return gp;
        }

        private Shape GetOuterProfileShape()
        {
            // Unlike the main profile, this ignores any added tile thickness. The strip always
            // sits at th minus 0.5 to th and spans the full Width.
            double th = ParentAperture.Thickness;
            GeneralPath gp = new GeneralPath();
            gp.MoveTo(0, th);
            gp.LineTo(Width, th);
            gp.LineTo(Width, th - m_minimalCoveringValue);
            gp.LineTo(0, th - m_minimalCoveringValue);
            gp.ClosePath();
            gp.Transform(AffineTransform.GetRotateInstance(Math.PI / 2));
            gp.Normalize();
            if (ParentAperture.OpeningDirection == OpeningDirections.Outside)
            {
                gp.Transform(AffineTransform.GetScaleInstance(-1, 1));
                gp.Normalize();
            }
            return gp;
        }

        /// <summary>
        /// Устанавливает значение свойства, определяющего ширину колонки.
        /// </summary>
        /// <param name="width">Ширина колонки косяков</param>
        /// <returns>
        /// Значение <b>true</b> - при успешной установке,
        /// <b>false</b> - если установить значение невозможно
        /// из-за того, что тогда проём полностью закроет другой
        /// проём в объекте (например, дверь закроет нишу).
        /// </returns>
        public bool CanSetWidth(double width)
        {
            // Only the upper bound is checked. 299.9 is accepted, 300 is rejected, and zero or
            // negative widths pass.
            return (width < 300);
        }

        /// <summary>
        /// Высчитывает положение рабочей плоскости колонок.
        /// </summary>
        /// <returns>Плоскость для размещения профильной заготовки.</returns>
        private Plane CalculateWorkingPlane()
        {
            // The plane returned is always a clone of BasePlane, whatever the Position.
            Plane p = BasePlane.Clone();
            if(Position == DoorFramePosition.Inner)
                p.BasePoint += p.Normal * 0;
            else if(Position == DoorFramePosition.Outer)
                p.BasePoint -= p.Normal * 0;
            return p;
        }

        /// <summary>
        /// Возвращает плоскость, проходящую через середину колонки.
        /// </summary>
        /// <returns>Пллоскость, проходящая через середину колонки.</returns>
        public Plane GetMiddlePlane()
        {
            // Returns exactly what CalculateWorkingPlane gives.
            return CalculateWorkingPlane();
        }

        /// <summary>
        /// Получить внутренний габаритый прямоугольник, проём внутни которого граничит с косяками первого уровня.
        /// </summary>
        /// <returns>Габаритный прямоугольник внутренней части проёма.</returns>
        public Rectangle2D GetInnerBoundingBox()
        {
            Rectangle2D bbox = BBox.Clone();
            // A disabled frame hands back the whole aperture box, so its children use the full
            // opening.
            if (!Enabled)
                return bbox;
            // Trims the enabled sight window from the top, one Width from each side, and one Width
            // from the top; the bottom edge is left as is. For BBox (0,0,900,2100), Width 80 and a
            // 300 window, the result is X 80, width 740, height 1720.
            bbox.Height -= GetSightWindowHeight();
            bbox.X += Width;
            bbox.Width -= 2 * Width;
            bbox.Height -= Width;
            return bbox;
        }

        private double GetSightWindowHeight()
        {
            // Only the first SightWindow child counts. A missing or disabled window counts as zero
            // height.
            List<SightWindow> list = GetChildElementsOfType<SightWindow>();
            if (list.Count == 0)
                return 0;
            if (!(list[0].Enabled))
                return 0;
            return list[0].Height;
        }

        public override Plane GetChildBasePlane(ApertureElement element)
        {
            // Only these three child types are supported; any other type throws.
            if (element is Platband || element is SightWindow
                || element is DoorSill)
                return BasePlane.Clone();
            else
                throw new NotImplementedException("DoorFrame::GetChildBasePlane() is not implemented for specified element");
        }

        public override RectangularShape GetChildBBox(ApertureElement element)
        {
            if (element as Platband != null)
                return this.BBox.Clone();
            else if (element as SightWindow != null)
                return GetSightWindowBoundingBox();
            else if (element as DoorSill != null)
            {
                // The sill reaches under the ledges. With the example inner box above and
                // LedgeWidth 20, it becomes X 60, width 780.
                Rectangle2D r = GetInnerBoundingBox();
                r.X = r.X - LedgeWidth;
                r.Width = r.Width + 2 * LedgeWidth;
                return r;
            }
            else
                throw new NotImplementedException("DoorFrame::GetChildBBox() is not implemented for specified element");
        }


        /// <summary>
        /// Устанавливает значение свойства, описывающего
        /// габаритный прямоугольник колонки.
        /// </summary>
        /// <param name="bbox">Габаритный прямоугольник колонки.</param>
        public void SetBoundingBox(Rectangle2D bbox)
        {
            if (bbox == null)
                throw new ArgumentNullException("bbox");
            // Stores the given instance itself, so later changes by the caller to that rectangle
            // affect this frame.
            this.BBox = bbox;
        }

        /// <summary>
        /// Устанавливает рабочую плоскость колонки.
        /// </summary>
        /// <param name="plane">Рабочаяя плоскость колонки.</param>
        public void SetBasePlane(Plane plane)
        {
            if (plane == null)
                throw new ArgumentNullException("plane");
            this.BasePlane = plane;
        }


        public override List<ApertureSchematicPresentation> GetSchematicPresentationOnWall()
        {
            GeneralPath gp = new GeneralPath();
            // A missing or empty box yields an empty list before any outline is built.
            if (BBox == null || BBox.IsEmpty())
            {
                return new List<ApertureSchematicPresentation>(0);
            }
            
            // The frame box is moved to the origin, so the outline is drawn in the aperture's own
            // coordinates.
            RectangularShape bbox = GetFrameBoundingBox();
            bbox.X = 0;
            bbox.Y = 0;
            // Three trapezoids with mitred corners form the left jamb, the head and the right
            // jamb; there is no bottom piece. For a 900 by 1800 box with Width 80, the left jamb
            // is (0,0), (0,1800), (80,1720), (80,0).
            GeneralPath left = new GeneralPath();
            left.MoveTo(bbox.Min);
            left.LineTo(bbox.MinX, bbox.MaxY);
            left.LineTo(bbox.MinX + Width, bbox.MaxY - Width);
            left.LineTo(bbox.MinX + Width, bbox.MinY);
            left.ClosePath();
            GeneralPath top = new GeneralPath();
            top.MoveTo(bbox.MinX, bbox.MaxY);
            top.LineTo(bbox.Max);
            top.LineTo(bbox.MaxX - Width, bbox.MaxY - Width);
            top.LineTo(bbox.MinX + Width, bbox.MaxY - Width);
            top.ClosePath();
            GeneralPath right = new GeneralPath();
            right.MoveTo(bbox.Max);
            right.LineTo(bbox.MaxX, bbox.MinY);
            right.LineTo(bbox.MaxX - Width, bbox.MinY);
            right.LineTo(bbox.MaxX - Width, bbox.MaxY - Width);
            right.ClosePath();
            
            // The pieces are appended without connecting them, so each stays a separate closed
            // outline in one path.
            gp.Append(left, false);
            gp.Append(top, false);
            gp.Append(right, false);
            List<ApertureSchematicPresentation> l = new List<ApertureSchematicPresentation>();
            l.Add(new ApertureSchematicPresentation(ElementType, gp, Material, false));
            return l;
        }

        public override List<ApertureSchematicPresentation> GetSchematicPresentationOnFloor()
        {
            // Unlike the wall view, a disabled frame has no floor outline.
            if (!Enabled)
            {
                return new List<ApertureSchematicPresentation>(0);
            }
            List<ApertureSchematicPresentation> l = new List<ApertureSchematicPresentation>();
            // The floor outline is the projection of the built 3D geometry onto the XY plane at
            // the origin.
            Plane projectionPlane = new Plane(Point3D.Zero, Vector3D.OrtX, Vector3D.OrtY, false);
            GeneralPath gp = GetSingleGeometry().BuildProjection(projectionPlane);
            l.Add(new ApertureSchematicPresentation(Architect.Apertures.Elements.ElementType.DoorFrame, gp, Material, true));
            return l;
        }

        protected override Datamodel.Materials.Material[] GetElementMaterials()
        {
            // The array can hold null if Material has not yet been set by a setter, a copy or
            // Construct.
            return new Datamodel.Materials.Material[] { Material };
        }

        #region Serialization stuff
        /// <summary>
        /// The keys read here must match those written in GetObjectData.
        /// </summary>
        protected DoorFrame(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            Material = (Datamodel.Materials.Material)info.GetValue("Material", typeof(Datamodel.Materials.Material));
            BasePlane = (Plane)info.GetValue("BasePlane", typeof(Plane));
            BBox = (Rectangle2D)info.GetValue("BBox", typeof(Rectangle2D));
            LedgeDepth = info.GetDouble("LedgeDepth");
            LedgeWidth = info.GetDouble("LedgeWidth");
            Width = info.GetDouble("Width");
            Position = (DoorFramePosition)info.GetValue("Position", typeof(DoorFramePosition));
        }

        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Material", Material);
            info.AddValue("BasePlane", BasePlane);
            info.AddValue("BBox", BBox);
            info.AddValue("LedgeDepth", LedgeDepth);
            info.AddValue("LedgeWidth", LedgeWidth);
            info.AddValue("Width", Width);
            info.AddValue("Position", Position);
            
        }
        #endregion
        #region DeepClonable members
        protected override Datamodel.Details.Common.DeepCloneable DeepCloneHelper(IDictionary<Datamodel.Details.Common.DeepCloneable, Datamodel.Details.Common.DeepCloneable> mapDict)
        {
            return new DoorFrame(this, mapDict);
        }

        private DoorFrame(DoorFrame s, IDictionary<Datamodel.Details.Common.DeepCloneable, Datamodel.Details.Common.DeepCloneable> mapDict)
            :base(s, mapDict)
        {
            // Plane, material and box are duplicated, so the clone shares none of them with the
            // source. Null values stay null.
            this.BasePlane = (s.BasePlane != null) ? s.BasePlane.Clone() : null;
            this.Material = (s.Material != null) ? s.Material.Copy() : null;
            this.BBox = (s.BBox != null) ? s.BBox.Clone() : null;
            this.LedgeDepth = s.LedgeDepth;
            this.LedgeWidth = s.LedgeWidth;
            this.Width = s.Width;
            this.Position = s.Position;
        }
        #endregion
    }

}

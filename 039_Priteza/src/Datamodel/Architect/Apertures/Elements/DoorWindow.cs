/*
 * Models a glazed pane set into a door element. The pane has an outline (WindowShape), kept in
 * coordinates local to the parent's child bounding box, and a frame profile section that is swept
 * along that outline. GetWindowShape converts the local outline into parent coordinates on every
 * call. The sizing properties, FitIntoBounds, the wall schematic and the 3D construction all read
 * the outline from there. Construct builds one slab for the glass and one mitred profile bar per
 * outline edge. Before that, it rescales the outline once to four stored edge distances when all
 * of them are set.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using static Priteza.Datamodel.Architect.Building;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Materials;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Util;
#pragma warning disable 1591


namespace Priteza.Datamodel.Architect.Apertures.Elements
{
    /// <summary>
    /// Окно из дверной конструкции
    /// </summary>
    [Serializable]
    public class DoorWindow : ApertureElement
    {

        /// <summary>
        /// Builds a pane from an outline and a profile section. The initial file names,
        /// thicknesses, transparency and materials are taken from ApertureConstructor settings.
        /// </summary>
        public DoorWindow(StandardAperture parentAperture, ApertureElement parentElement, Shape windowShape, Shape profileShape)
            : base(parentAperture, parentElement)
        {
            if (windowShape == null)
            {
                throw new ArgumentNullException("windowShape");
            }
            if (profileShape == null)
            {
                throw new ArgumentNullException("profileShape");
            }
            this.WindowShape = new Area(windowShape);
            // The profile is rotated and recentred before storage; see NormalizeProfileShape.
            this.ProfileShape = NormalizeProfileShape(profileShape);

            this.WindowShapeFileName = ApertureConstructor.WindowShapeFileName;
            this.ProfileShapeFileName = ApertureConstructor.ProfileShapeFileName;

            this.WindowThickness = ApertureConstructor.DoorWindowThickness;

            this.WindowMaterial = ApertureConstructor.DoorWindowMaterial.Copy();
            // The 0–255 transparency setting is inverted into the material's 0–1 transparency. A
            // setting of 51 gives 1 - 51/255 = 0.8, and a setting of 255 gives 0.
            this.WindowMaterial.Transparency = 1 - ApertureConstructor.DoorWindowTransparency / 255f;
            this.ProfileThickness = ApertureConstructor.DoorWindowProfileThickness;
            this.ProfileMaterial = ApertureConstructor.DoorWindowProfileMaterial.Copy();
        }

        public DoorWindow(StandardAperture parentAperture, ApertureElement parentElement)
            : base(parentAperture, parentElement)
        {
        }

        public override ApertureElement Copy()
        {
            // base.Copy creates the new instance, and the fields of this class are then set on it
            // one by one.
            DoorWindow res = (DoorWindow)base.Copy();
            res.ProfileMaterial = this.ProfileMaterial.Copy();
            res.ProfileShape = this.ProfileShape.Copy();
            res.ProfileThickness = this.ProfileThickness;
            res.ProfileShapeFileName = this.ProfileShapeFileName;
            res.WindowMaterial = this.WindowMaterial.Copy();
            res.WindowShape = this.WindowShape.Clone();
            res.WindowThickness = this.WindowThickness;
            res.WindowShapeFileName = this.WindowShapeFileName;
            // The pending edge distances are carried over, so the copy still fits its outline to
            // them when it is first constructed.
            res.m_leftDistance = m_leftDistance;
            res.m_rightDistance = m_rightDistance;
            res.m_topDistance = m_topDistance;
            res.m_bottomDistance = m_bottomDistance;
            return res;
        }

        public override void CopyParameters(ApertureElement element)
        {
            base.CopyParameters(element);
            // When the target is another element type, only the base parameters are applied.
            DoorWindow copy = element as DoorWindow;
            if (copy == null)
            {
                return;
            }
            copy.ProfileMaterial = this.ProfileMaterial.Copy();
            copy.ProfileShape = this.ProfileShape.Copy();
            copy.ProfileThickness = this.ProfileThickness;
            copy.ProfileShapeFileName = this.ProfileShapeFileName;
            copy.WindowMaterial = this.WindowMaterial.Copy();
            copy.WindowShape = this.WindowShape.Clone();
            copy.WindowThickness = this.WindowThickness;
            copy.WindowShapeFileName = this.WindowShapeFileName;
            copy.m_leftDistance = m_leftDistance;
            copy.m_rightDistance = m_rightDistance;
            copy.m_topDistance = m_topDistance;
            copy.m_bottomDistance = m_bottomDistance;
        }

        public override List<ApertureSchematicPresentation> GetSchematicPresentationOnWall()
        {
            // The window is placed by the parent's child bounding box. The two translations add up
            // to (bounds.X - bounds.MinX - paBounds.X, bounds.Y - bounds.MinY - paBounds.Y), which
            // re-expresses the outline relative to the corner of the parent aperture's shape
            // bounds.
            Area windowBoundsArea = new Area(ParentElement.GetChildBBox(this));
            Rectangle2D bounds = windowBoundsArea.GetBounds();
            AffineTransform tr = AffineTransform.GetTranslateInstance(-bounds.MinX, -bounds.MinY);
            Rectangle2D paBounds = ParentAperture.Shape.GetBounds();
            tr.Translate(bounds.X - paBounds.X, bounds.Y - paBounds.Y);

            Area resWindow = GetWindowShape().Clone();
            resWindow.Transform(tr);
            // The stored profile's height equals the original section's width, because
            // NormalizeProfileShape turned it by a quarter turn.
            double profileWidth = ProfileShape.GetBounds().Height;
            // Insetting the outline by the profile width gives the glazing area, and subtracting
            // that from the outline leaves the band under the profile. So resWindow ends up as the
            // profile band and resProfile as the glass, and the materials below are paired to
            // match.
            Area resProfile = ShapeScaler.ScaleShapeProtected(resWindow, -profileWidth, false);
            resWindow.Subtract(resProfile);
            return new List<ApertureSchematicPresentation> {
                new ApertureSchematicPresentation(ElementType.Frame, resWindow, ProfileMaterial, false),
                new ApertureSchematicPresentation(ElementType.DoorWindow, resProfile, WindowMaterial, true)};
        }

        public override List<ApertureSchematicPresentation> GetSchematicPresentationOnFloor()
        {
            // Окно не обладает представлением на полу - пустой список
            return new List<ApertureSchematicPresentation>();
        }

        /// <summary>
        /// Контур окна (словно форточки в раме).
        /// </summary>
        public Area WindowShape
        {
            get
            {
                return m_windowShape;
            }
            set
            {
                m_windowShape = value;
                // Setting the outline drops the cached positioned outline.
                InvalidateCachedShape();
            }
        }

        /// <summary>
        /// Replaces the outline's form. Only the first assignment takes the area as given; after
        /// that, a new area is fitted into the current outline's bounds, so the pane keeps its
        /// place and size. A null area throws.
        /// </summary>
        public void SetWindowShape(Area area)
        {
            if (area == null)
            {
                throw new ArgumentNullException("area");
            }

            if (WindowShape == null)
            {
                WindowShape = area;
                return;
            }
            var bounds = WindowShape.GetBounds();
            WindowShape = ShapeTools.FitShapeToBounds(area, bounds);
        }

        private void InvalidateCachedShape()
        {
            m_windowCachedShape = null;
        }

        /// <summary>
        /// Путь к файлу, содержащему контур окна
        /// </summary>
        public string WindowShapeFileName
        {
            get { return m_windowShapeFileName; }
            set { m_windowShapeFileName = value; }
        }

        /// <summary>
        /// Путь к файлу, содержащему контур сечения рамы окна
        /// </summary>
        public string ProfileShapeFileName
        {
            get { return m_profileShapeFileName; }
            set { m_profileShapeFileName = value; }
        }

        /// <summary>
        /// Контур сечения рамы окна
        /// </summary>
        public Shape ProfileShape { get; set; }

        /// <summary>
        /// Материал окна
        /// </summary>
        public Material WindowMaterial { get; set; }

        /// <summary>
        /// Толщина окна
        /// </summary>
        public double WindowThickness { get; set; }

        /// <summary>
        /// Материал профиля
        /// </summary>
        public Material ProfileMaterial { get; set; }

        /// <summary>
        /// Толщина профиля
        /// </summary>
        public double ProfileThickness { get; private set; }

        public override ElementType ElementType
        {
            get { return ElementType.DoorWindow; }
        }

        /// <summary>
        /// Width of the positioned outline, or NaN when there is none or it is empty. The setter
        /// scales horizontally by the ratio of new to current width, so 800 set to 1200 gives a
        /// factor of 1.5. A NaN current width yields a NaN factor.
        /// </summary>
        public double WindowWidth
        {
            get
            {
                var shape = GetWindowShape();
                if (!Area.IsNullOrEmpty(shape))
                    return shape.GetBounds().Width;

                return double.NaN;
            }
            set
            {
                var shape = WindowWidth;
                ScaleWindowShape(value / shape, 1);
            }
        }

        /// <summary>
        /// Scales the local outline, then shifts it back so its bounds corner at (X, Y) stays put.
        /// Because Y grows upward here, this keeps the left and bottom edges fixed.
        /// </summary>
        private void ScaleWindowShape(double sx, double sy)
        {
            var bounds = WindowShape.GetBounds();
            WindowShape.Scale(sx, sy);
            var newBounds = WindowShape.GetBounds();
            WindowShape.Translate(bounds.X - newBounds.X, bounds.Y - newBounds.Y);
        }

        /// <summary>
        /// Vertical counterpart of WindowWidth. The bottom edge stays fixed, so changing the height
        /// moves the top edge.
        /// </summary>
        public double WindowHeight
        {
            get
            {
                var shape = GetWindowShape();
                if (!Area.IsNullOrEmpty(shape))
                    return shape.GetBounds().Height;
                return double.NaN;
            }
            set
            {
                var h = WindowHeight;
                ScaleWindowShape(1, value / h);
            }
        }

        /// <summary>
        /// Gap between the left edge of the parent's child box and the outline's left edge. The
        /// setter shifts the outline by the difference, so a gap of 50 set to 120 moves it right by
        /// 70.
        /// </summary>
        public double WindowLeft
        {
            get
            {
                Area windowShape = GetWindowShape();
                RectangularShape bbox = ParentElement.GetChildBBox(this);
                return windowShape.GetBounds().MinX - bbox.MinX;
            }
            set
            {
                double wl = WindowLeft;
                WindowShape.Translate(value - wl, 0);
            }
        }

        /// <summary>
        /// Gap between the box's top (MaxY) and the outline's top. Setting 40 when the gap is 100
        /// translates the outline up by 100 - 40 = 60.
        /// </summary>
        public double WindowTop
        {
            get
            {
                Area windowShape = GetWindowShape();
                RectangularShape bbox = ParentElement.GetChildBBox(this);
                return bbox.MaxY - windowShape.GetBounds().MaxY;
            }
            set
            {
                double wt = WindowTop;
                WindowShape.Translate(0, wt - value);
            }
        }

        /// <summary>
        /// After normalization, the section's X extent is the width swept across the outline edges.
        /// Returns 0 when there is no profile.
        /// </summary>
        public double GetProfileShapeThickness()
        {
            return ProfileShape == null ? 0 : ProfileShape.GetBounds().Width;
        }

        protected override Object3D Construct()
        {
            // The distance fit runs only when the parent is not a SightWindow and none of the four
            // distances is NaN.
            if (!(ParentElement is SightWindow) &&
                !(double.IsNaN(m_leftDistance) || double.IsNaN(m_rightDistance) || double.IsNaN(m_topDistance) || double.IsNaN(m_bottomDistance)))
            {
                FixWindowShapeToDistances();
            }
            Area windowShape = GetWindowShape();
            Object3DGroup res = new Object3DGroup();
            // An outline emptied by the distance fit yields an empty group with no geometry.
            if (windowShape.IsEmpty())
            {
                return res;
            }
            // The glass and the profile are separate children, so each keeps its own material.
            MaterialObejct3D windowObject = new MaterialObejct3D(WindowMaterial, CreateDoorWindowGeometry(windowShape));
            MaterialObejct3D profileObject = new MaterialObejct3D(ProfileMaterial, CreateProfileGeometry());

            res.Children.Add(windowObject);
            res.Children.Add(profileObject);

            return res;
        }

        /// <summary>
        /// Rescales the local outline so its margins inside the available bounds match the four
        /// distances. With bounds 1000 by 2000 and distances left 100, right 100, top 200, bottom
        /// 300, the target is 800 by 1500, moved by (100, 300). If either target size is zero or
        /// negative, the outline becomes Area.Empty. The distances are reset to NaN afterwards, so
        /// the fit happens once and later outline edits are kept.
        /// </summary>
        private void FixWindowShapeToDistances()
        {
            Rectangle2D bounds = GetAvailableBounds();

            m_windowShape.Normalize();
            double scaleX = bounds.Width - m_leftDistance - m_rightDistance;
            double scaleY = bounds.Height - m_topDistance - m_bottomDistance;
            if (scaleX > 0 && scaleY > 0)
            {
                m_windowShape.Scale(scaleX / m_windowShape.GetBounds().Width, scaleY / m_windowShape.GetBounds().Height);
                m_windowShape.Translate(m_leftDistance, m_bottomDistance);
            }
            else
            {
                m_windowShape = Area.Empty;
            }

            m_leftDistance = double.NaN;
            m_rightDistance = double.NaN;
            m_topDistance = double.NaN;
            m_bottomDistance = double.NaN;
        }

        /// <summary>
        /// The start plane lies half the thickness back along the base normal, and the outline is
        /// extruded from 0 to WindowThickness from there. A parent that returns no plane causes an
        /// exception. Texture coordinates are mapped from the outline bounds with the width
        /// negated.
        /// </summary>
        private IndexedFaceSet CreateDoorWindowGeometry(Area windowShape)
        {
            Plane basePlane = ParentElement.GetChildBasePlane(this);
            if (basePlane == null)
            {
                throw new NotImplementedException("Parent element didn't return child Plane");
            }
            Plane offsetedPlane = basePlane.Clone();
            offsetedPlane.BasePoint = offsetedPlane.BasePoint + offsetedPlane.Normal * WindowThickness / -2;
            Rectangle2D rect2d = windowShape.GetBounds();
            AffineTransform tr = AffineTransform.BuildUVTransform(rect2d.X, rect2d.Y, -rect2d.Width, rect2d.Height);
            IndexedFaceSet indexedFaceSet = BaseTool3D.ExtrudeWithCaps(offsetedPlane, windowShape, 0, WindowThickness, true, true);
            indexedFaceSet.AddTexCoords(offsetedPlane, tr);
            return indexedFaceSet;
        }

        /// <summary>
        /// Rebuilds the positioned outline on every call, so the result follows both the current
        /// local outline and the parent's current box.
        /// </summary>
        public Area GetWindowShape()
        {
            UpdateWindowCachedShape();
            return m_windowCachedShape;
        }

        /// <summary>
        /// Bounds of the space the parent gives this element; the distance fit measures its margins
        /// against them.
        /// </summary>
        public Rectangle2D GetAvailableBounds()
        {
            var bounds = ParentElement.GetChildBBox(this);
            return bounds.GetBounds();
        }

        /// <summary>
        /// The positioned outline is a clone of the local outline shifted by the box's minimum
        /// corner, so a local point (0, 0) lands on that corner.
        /// </summary>
        private void UpdateWindowCachedShape()
        {
            RectangularShape bounds = ParentElement.GetChildBBox(this);
            double x = bounds.MinX, y = bounds.MinY;

            if (x < bounds.MinX)
                x = bounds.MinX;

            if (y < bounds.MinY)
                y = bounds.MinY;

            Area transformed = WindowShape.Clone();
            transformed.Translate(x, y);
            m_windowCachedShape = transformed;
        }

        protected override void OnSizeChanged()
        {
        }

        /// <summary>
        /// Sweeps the profile along each outline edge. ShapeReducer splits the positioned outline
        /// into bars whose border lines carry two points per corner: the source cross point on the
        /// outline and a scaled cross point. Each edge becomes one extrusion of the profile between
        /// end planes through those corner pairs, textured along the edge.
        /// </summary>
        private IndexedFaceSet CreateProfileGeometry()
        {
            Plane plane = ParentElement.GetChildBasePlane(this);
            if (plane == null)
            {
                throw new NotImplementedException("Parent element didn't return child Plane");
            }
            IndexedFaceSet res = new IndexedFaceSet(true);
            double width = ProfileShape.GetBounds().Width;

            Area ws = GetWindowShape();
            List<ReducedShape> bars = ShapeReducer.ReduceShape(ws, BaseTool3D.DefaultFlatness, width);

            Area area = new Area(ProfileShape);

            foreach (ReducedShape rs in bars)
            {
                foreach (BorderLine line in rs.BorderLines)
                {
                    Point2D nostartpoint = line.StartBorderCorner.m_sourceCrossPoint;
                    Point2D noendpoint = line.EndBorderCorner.m_sourceCrossPoint;
                    Point2D startpoint = line.StartBorderCorner.ScaledCrossPoint;
                    Point2D endpoint = line.EndBorderCorner.ScaledCrossPoint;

                    Point3D base3d = plane.TransformTo3D(nostartpoint);
                    // The extrusion plane sits at the edge's start corner. One axis runs along the
                    // base plane's normal and the other is opposite the edge's in-plane normal, so
                    // the section stands across the edge.
                    Vector3D normal = -plane.TransformTo3D(line.LineSegment.Vector.Normal());
                    Vector3D direction = plane.Normal;
                    Plane face1Plane = new Plane(base3d, direction, normal);

                    // The offset only needs to be non-zero. Each end plane passes through two
                    // corner points in the base plane and one point off it, so it contains the
                    // base normal, and any offset length gives the same plane.
                    Point3D start = plane.TransformTo3D(nostartpoint) + plane.Normal * 100;//рандом - на пересечении куба с плоостью
                    Point3D end = plane.TransformTo3D(noendpoint) + plane.Normal * 100;

                    if (nostartpoint == startpoint || noendpoint == endpoint)
                    {
                        continue; //без этого могут вывалиться ошибки, когда стык профиля с окном сильно скошен. затем мы просто удаляем этот стык.
                    }

                    // The end planes cut the extrusion along the line from each source corner to
                    // its scaled corner.
                    Plane boundaryplaneStart = new Plane(plane.TransformTo3D(nostartpoint), plane.TransformTo3D(startpoint), start);
                    Plane boundaryplaneEnd = new Plane(plane.TransformTo3D(noendpoint), plane.TransformTo3D(endpoint), end);

                    ExtrudeMaker extruder = new ExtrudeMaker(face1Plane, boundaryplaneStart, boundaryplaneEnd);
                    IndexedFaceSet extr = extruder.Extrude(area);
                    // The UV origin is the edge's start corner, scaled by the material's texture
                    // size. The rotation by the edge's angle to the Y axis aligns the texture with
                    // the bar.
                    AffineTransform tr = AffineTransform.BuildUVTransform(nostartpoint.X, nostartpoint.Y, ProfileMaterial.TextureSize.Width, ProfileMaterial.TextureSize.Height);
                    tr.Rotate(line.TheVector.GetAngle(Vector2D.OrtY));

                    extr.AddTexCoords(plane, tr);
                    res.Add(extr);
                }
            }

            return res;

        }

        /// <summary>
        /// Turns the section by a quarter turn and shifts it so it is centred on x = 0 with its top
        /// edge on y = 0. For example, rotated bounds x 10..50, y 0..30 are moved by (-10 - 20, -0
        /// - 30) to x -20..20, y -30..0.
        /// </summary>
        private static Shape NormalizeProfileShape(Shape shape)
        {
            Area area = new Area(shape);
            area.Transform(AffineTransform.GetRotateInstance(Math.PI / 2));
            Rectangle2D bounds = area.GetBounds();
            area.Transform(AffineTransform.GetTranslateInstance(-bounds.MinX - bounds.Width / 2, -bounds.MinY - bounds.Height));
            return area;
        }

        protected override Material[] GetElementMaterials()
        {
            return new Material[] { this.WindowMaterial, this.ProfileMaterial };
        }

        /// <summary>
        /// A pane hosts no child elements, so both child queries throw.
        /// </summary>
        public override Plane GetChildBasePlane(ApertureElement element)
        {
            throw new NotImplementedException();
        }

        public override RectangularShape GetChildBBox(ApertureElement element)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Sets m_windowShape directly, bypassing the setter. Missing edge distances stay NaN, so
        /// no fit runs. A missing Transparency entry is read as -1 and leaves the material's stored
        /// value; a present one maps from 0–255 as in the first constructor.
        /// </summary>
        public DoorWindow(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            var helper = new SerializationInfoEx(info);

            ProfileMaterial = (Material)info.GetValue("ProfileMaterial", typeof(Material));
            ProfileShape = (Shape)info.GetValue("ProfileShape", typeof(Shape));
            ProfileThickness = info.GetDouble("ProfileThickness");

            WindowMaterial = (Material)info.GetValue("WindowMaterial", typeof(Material));
            m_windowShape = (Area)info.GetValue("WindowShape", typeof(Area));
            WindowThickness = info.GetDouble("WindowThickness");
            WindowShapeFileName = info.GetString("WindowShapeFileName");
            ProfileShapeFileName = info.GetString("ProfileShapeFileName");

            m_leftDistance = helper.GetValue<double>("LeftDistance", double.NaN);
            m_rightDistance = helper.GetValue<double>("RightDistance", double.NaN);
            m_topDistance = helper.GetValue<double>("TopDistance", double.NaN);
            m_bottomDistance = helper.GetValue<double>("BottomDistance", double.NaN);

            int windowTransparency = helper.GetValue<int>("Transparency", -1);
            if (windowTransparency >= 0)
            {
                WindowMaterial.Transparency = 1 - windowTransparency / 255f;
            }
        }

        /// <summary>
        /// The edge distances and the transparency entry are not written, so after a save and
        /// reload they take their defaults.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("ProfileMaterial", ProfileMaterial);
            info.AddValue("ProfileShape", ProfileShape);
            info.AddValue("ProfileThickness", ProfileThickness);

            info.AddValue("WindowMaterial", WindowMaterial);
            info.AddValue("WindowShape", WindowShape);
            info.AddValue("WindowThickness", WindowThickness);
            info.AddValue("WindowShapeFileName", WindowShapeFileName);
            info.AddValue("ProfileShapeFileName", ProfileShapeFileName);
        }

        /// <summary>
        /// Keeps the pane inside the parent's box. Negative top and left gaps are raised to 0, then
        /// width and height are cut so the right and bottom edges stay within the box.
        /// </summary>
        public void FitIntoBounds()
        {
            var bounds = this.ParentElement.GetChildBBox(this);

            if (WindowTop < 0)
            {
                WindowTop = 0;
            }
            if (WindowLeft < 0)
            {
                WindowLeft = 0;
            }

            // Width changes keep the left edge fixed, so the left gap needs no restoring.
            if (WindowLeft + WindowWidth > bounds.Width)
            {
                WindowWidth = bounds.Width - WindowLeft;
            }

            // Height changes keep the bottom fixed and move the top, so the top gap is saved and
            // put back. Example: box height 2000, top gap 300, height 1900 (bottom 200 below the
            // box). Cutting the height to 1700 moves the top gap to 500, and restoring it to 300
            // lifts the pane so its bottom sits on the box's bottom.
            if (WindowTop + WindowHeight > bounds.Height)
            {
                double top = WindowTop;
                WindowHeight = bounds.Height - top;
                WindowTop = top;
            }
        }

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new DoorWindow(this, mapDict);
        }

        /// <summary>
        /// Deep-clone counterpart of Copy, including the pending edge distances. The outline is
        /// cloned straight into the field.
        /// </summary>
        private DoorWindow(DoorWindow s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            this.ProfileMaterial = s.ProfileMaterial.Copy();
            this.ProfileShape = s.ProfileShape.Copy();
            this.ProfileThickness = s.ProfileThickness;

            this.WindowMaterial = s.WindowMaterial.Copy();
            this.m_windowShape = s.WindowShape.Clone();
            this.WindowThickness = s.WindowThickness;
            this.WindowShapeFileName = s.WindowShapeFileName;
            this.ProfileShapeFileName = s.ProfileShapeFileName;

            m_leftDistance = s.m_leftDistance;
            m_rightDistance = s.m_rightDistance;
            m_topDistance = s.m_topDistance;
            m_bottomDistance = s.m_bottomDistance;
        }

        /// <summary>
        /// Outline in coordinates local to the parent's child box, with its origin at the box's
        /// minimum corner.
        /// </summary>
        private Area m_windowShape;
        /// <summary>
        /// Positioned outline last built by UpdateWindowCachedShape.
        /// </summary>
        private Area m_windowCachedShape;
        private string m_windowShapeFileName = ApertureConstructor.WindowShapeFileName;
        private string m_profileShapeFileName = ApertureConstructor.ProfileShapeFileName;
        /// <summary>
        /// Margins for the one-time fit in FixWindowShapeToDistances. NaN means unset, and the fit
        /// runs only when all four are set.
        /// </summary>
        private double m_leftDistance = double.NaN;
        private double m_rightDistance = double.NaN;
        private double m_topDistance = double.NaN;
        private double m_bottomDistance = double.NaN;
    }
}

/*
 * Models a room's ceiling as a flat slab whose bottom face lies on the level's ceiling plane and
 * whose top face sits above it. The outline is the room shape minus the ground shapes of any
 * available wall roof bevels, projected onto the ceiling. Update runs the base update and then
 * UpdateCapSurfaces, which rebuilds both faces. Side surfaces and the base shape are never updated
 * here, so the slab's geometry comes only from its two cap faces. It exposes aperture queries with
 * vertical apertures turned off, and its deserialization constructor rebuilds a missing top face.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Document;
using Vector=Priteza.Geom3D.Vector3D;
using Area = Priteza.Geom2D.Shapes.Area;
using Rectangle2D = Priteza.Geom2D.Shapes.Rectangle2D;
using Shape = Priteza.Geom2D.Shapes.Shape;
using AreaTools = Priteza.Geom2D.Shapes.Tools.AreaTools;
using TexturedRegion = Priteza.Datamodel.Regions.TexturedRegion;
using LightPlane = Priteza.Geom3D.LightPlane;
using Plane = Priteza.Geom3D.Plane;
namespace Priteza.Datamodel.Architect
{
    [Serializable()]
    public class RoomCeil : Construction, IAperturable
    {
        #region Constructors
        internal RoomCeil(Room room) : base(true, true, false)
        {
            SetParent(room);
            Surface.Type = SurfaceType.Ceil;
            Connector = new DefaultConnector();
            // The material parameters are set only when the main fill region is a TexturedRegion;
            // other fill types keep their defaults.
            if (Surface.MainRegion.FillRegion is TexturedRegion region)
            {
                region.Material.SetParameter("Ambient", 0.6F);
                region.Material.SetParameter("Glossiness", 0.3f);
                region.Material.SetParameter("ao_ambient", System.Drawing.Color.Gray);
                region.Material.SetParameter("CastShadowOverride", "NotCast");
            }
        }
        #endregion
        #region Overriden Methods
        /// <summary>
        /// The ceiling has no side surfaces, and its outline is set in UpdateCapSurfaces rather
        /// than through these overrides.
        /// </summary>
        protected override void AddSideSurfaces()
        {
            //do nothing
        }
        /// <inheritdoc/>
        public override void UpdateBaseShape()
        {
            //do nothing
        }
        /// <inheritdoc/>
        public override void UpdateSideSurfaces(bool reshape)
        {
            //do nothing
        }

        /// <inheritdoc/>
        public override void UpdateCapSurfaces(bool reshape)
        {
            // Starts again from the level's ceiling plane and the room shape on every call, so
            // earlier cuts are not carried over.
            Surface.Plane = Room.Level.Ceil.PlaneSurface.Plane.Clone();
            var area = Room.GetShape();
            foreach (var face in Room.WallFaces)
            {
                // The cast assumes every entry in WallFaces is a WallFace; any other type throws
                // InvalidCastException.
                var roofBevel = ((WallFace)face).Wall.RoofBevel;
                if (roofBevel.IsAvailable)
                {
                    // The bevel's ground shape is projected onto this ceiling's surface and then
                    // cut out of the outline.
                    var sectionShape = Surface.Project(roofBevel.GetShapeOnGround(), Room.Ceil.Surface, true);
                    area.Subtract(sectionShape);
                }
            }
            // The outline is cleaned after all the subtractions and before it is assigned to the
            // bottom region.
            area = new Area(AreaTools.CleanShape(area));
            Surface.MainRegion.FullArea = area;
            this.BasePlane.BasePoint = Surface.Plane.BasePoint;
            ((PlaneSurface)(TopFace.Surface)).Plane.BasePoint = Surface.Plane.BasePoint + Room.Level.Ceil.Width * Vector.OrtZ;
            TopFace.Surface.MainRegion.FullArea = TopFace.Surface.Project(area, BasePlane, false);

        }

        ///<summary>
        ///возвращает поверхность
        ///</summary>
        public PlaneSurface Surface
        {
            get
            {
                return (PlaneSurface)BottomFace.Surface;
            }
        }

        /// <inheritdoc /> 
        public override void Update()
        {
            // The base update runs first, so the cap geometry rebuilt here is what remains
            // afterwards.
            base.Update();
            this.UpdateCapSurfaces(false);
        }
        #endregion
        ///<summary>
        ///возвращает площадь
        ///</summary>
        public Area Area
        {
            get
            {
                return Surface.MainRegion.Area;
            }
        }
        public Rectangle2D GetInnerBounds()
        {
            // Uses FullArea, or falls back to Area when FullArea is null; if both are null, it
            // returns Rectangle2D.Empty.
            var area = Surface.MainRegion.FullArea ?? Surface.MainRegion.Area;
            return area != null ? area.GetBounds() : Rectangle2D.Empty;
        }

        public LightPlane LightPlane
        {
            get { return new LightPlane(0, 0, 1, this.Room.Level.Height); }
        }

        public Level Level
        {
            // Null when the ceiling has no room.
            get { return Room?.Level; }
        }

        #region Apertures
        public bool EnabledVerticalAperture
        {
            get { return false; }
        }
        public int GetOppositeFace(int faceIndex)
        {
            // Returns the AllFaces index of the other cap face, or -1 when the index matches
            // neither face.
            if (faceIndex == BottomFace.Index && TopFace != null)
                return AllFaces.IndexOf(TopFace);
            else if (faceIndex == TopFace.Index && BottomFace != null)
                return AllFaces.IndexOf(BottomFace);
            else
                return -1;
        }
        public void GetApertureFaces(out ConstructionFace frontFace, out ConstructionFace backFace)
        {
            frontFace = TopFace;
            backFace = BottomFace;
        }
        public double GetApertureThickness(Aperture aperture)
        {
            // The thickness is always the slab Width, whatever the aperture is.
            return Width;
        }
        public bool IsEnabledVerticalAperture(OpeningType openingType)
        {
            return false;
        }
        #endregion
        #region XMLserialize
        protected RoomCeil(SerializationInfo info, StreamingContext context)
          : base(info, context)
        {
            // When the deserialized data has no top face, a default one is built. It is offset by
            // a fixed 150 along Z, unlike the level width that UpdateCapSurfaces uses.
            if (TopFace == null)
            {
                var plane = new Plane(false);
                var surface = new PlaneSurface(SurfaceType.ConstructionTop);
                surface.Plane = plane.Clone();
                TopFace = new ConstructionFace(surface, true);
                SetDefaultMaterialForface(TopFace);
                if (Surface?.Plane != null)
                {
                    ((PlaneSurface)(TopFace.Surface)).Plane.BasePoint = Surface.Plane.BasePoint + 150 * Vector.OrtZ;
                    this.BasePlane.BasePoint = Surface.Plane.BasePoint;
                    // The top region is projected only if the bottom outline exists; its
                    // visibility follows the bottom face.
                    if (Surface.MainRegion.FullArea != null)
                        TopFace.Surface.MainRegion.FullArea = TopFace.Surface.Project(Surface.MainRegion.FullArea, BasePlane, false);
                    TopFace.Visible = BottomFace.Visible;
                }
            }
        }
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new RoomCeil(this, mapDict);
        }
        private RoomCeil(RoomCeil s, IDictionary<DeepCloneable, DeepCloneable> mapDict) :
          base(s, mapDict)
        {

        }
        #endregion
    }
}

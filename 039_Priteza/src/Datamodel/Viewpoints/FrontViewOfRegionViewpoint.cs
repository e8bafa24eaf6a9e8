/*
 * Aims the camera square onto one region or area of a room surface. Each constructor fixes the
 * source, a Region or an Area with its Surface, and GetRectangle and GetSurface prefer the
 * explicit area and surface over the region. Recreate centres on the rectangle's centre in 3D,
 * computes a distance that fits the rectangle into the camera's view angle, then sets Location,
 * Pan and Tilt per kind of construction and records that kind in TypeOfConstruction.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Regions;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
namespace Priteza.Datamodel.Viewpoints
{
    public class FrontViewOfRegionViewpoint: AutoViewpointEx
    {
        /// <summary>
        /// Muro1, Muro2 and UpperLimit carry explicit values 8 to 10, after HalfAperture at 7;
        /// Recreate only sets RoomFloor through HalfAperture.
        /// </summary>
        public enum ConstructionTypes { Unknown, RoomFloor, Wall, RoofBevel, Mural, RoomCeil, RoofDormer, HalfAperture,
 Muro1 = 8,
 Muro2 = 9,
 UpperLimit = 10,
 }

        public static string DEFAULT_NAME = string.Empty;
        /// <summary>
        /// Only AngleOfView is read from the camera.
        /// </summary>
        private readonly global::Priteza.Geom3D.Camera m_camera;
        private readonly Region m_region;
        private readonly Area m_area;
        private readonly Surface m_surface;
        /// <summary>
        /// Keeps its previous value when Recreate returns early or meets an unhandled construction.
        /// </summary>
        private ConstructionTypes m_typeOfConstruction;


        public FrontViewOfRegionViewpoint(global::Priteza.Geom3D.Camera camera, Region region)
            : base(DEFAULT_NAME)
        {
            this.m_camera = camera;
            m_region = region;
        }

        public FrontViewOfRegionViewpoint(global::Priteza.Geom3D.Camera camera, Area area, Surface surface)
            : base(DEFAULT_NAME)
        {
            this.m_camera = camera;
            m_area = area;
            m_surface = surface;
        }

        public ConstructionTypes TypeOfConstruction
        {
            get { return m_typeOfConstruction; }
            set { m_typeOfConstruction = value; }
        }

        private Rectangle2D GetRectangle()
        {
            if (m_area != null)
            {
                return m_area.GetBounds();
            }

            // Returns null when there is no region or area; an empty Area bound falls back to
            // FullArea.
            var rec = m_region?.Area?.GetBounds();

            if (rec == null)
                return null;

            if (rec.IsEmpty() && m_region.FullArea != null)
            {
                rec = m_region.FullArea?.GetBounds();
            }
            return rec;
        }

        private Surface GetSurface()
        {
            if (m_surface != null)
            {
                return m_surface;
            }

            if (m_region != null)
            {
                // Null when the region's Surface is not a Surface.
                return m_region.Surface as Surface;
            }
            return null;
        }

        

        public override void Recreate(Architect.Room room)
        {
            // Any missing input leaves the viewpoint unchanged.
            if (room == null)
            {
                return;
            }

            if (m_region == null && m_area == null)
            {
                return;
            }

            var rect = GetRectangle();

            if (rect == null)
            {
                return;
            }

            var surface = GetSurface();

            if (surface == null)
            {
                return;
            }

            var centerPoint = surface.TransformTo3D(rect.Center);

            // cameraDist = half the longer side / tan(half the view angle), plus 10%, so the
            // longer side just fits. Example: a 400 × 200 rectangle with a view angle of π/2 gives
            // 200 / 1 × 1.1 = 220.
            var longerSide = Math.Max(rect.Width, rect.Height) / 2;
            var halfAngle = this.m_camera.AngleOfView / 2.0;
            var cameraDist = longerSide * (1.0 / Math.Tan(halfAngle)) * 1.1;
            var normal = surface.GetNormalAt(rect.Center);

            // On a curved surface each normal component is rounded to a whole number.
            if(surface is CurvedSurface)
            {
                normal = new Vector3D(Math.Round(normal.X), Math.Round(normal.Y), Math.Round(normal.Z));
            }

            switch (surface.Construction)
            {
                case RoomFloor _:
                    this.Location = centerPoint + new Vector3D(0, 0, cameraDist);
                    this.Tilt = -1.57079632679489661923;
                    m_typeOfConstruction = ConstructionTypes.RoomFloor;
                    break;
                // Walls, murals and dormers share a pattern: step out along the normal, then Pan
                // is the negated angle between the reversed normal and −Y.
                case Wall _:
                    this.Location = centerPoint + cameraDist * normal;
                    normal = normal * -1;
                    this.Pan = normal.GetAngle(-Vector3D.OrtY);
                    this.Pan = this.Pan * -1;
                    m_typeOfConstruction = ConstructionTypes.Wall;
                    break;
                case RoofBevel _:
                    // A roof bevel puts the camera a fixed 1000 units below the centre instead of
                    // cameraDist, and Tilt divides the angle to −Z by twice the normal's Z.
                    this.Location = centerPoint - new Vector3D(0, 0, 1000);
                    normal = normal * -1;
                    this.Pan = normal.GetAngle(-Vector3D.OrtY);
                    this.Pan = this.Pan * -1;
                    this.Tilt = normal.GetAngle(-Vector3D.OrtZ) / (normal.Z * 2);
                    m_typeOfConstruction = ConstructionTypes.RoofBevel;
                    break;
                case Mural currentMural:
                    this.Location = centerPoint + cameraDist * new Vector3D(normal.X, normal.Y, 0);
                    normal = normal * -1;
                    this.Pan = normal.GetAngle(-Vector3D.OrtY);
                    this.Pan = this.Pan * -1;

                    // If the reversed normal points down, the camera is raised by cameraDist and
                    // looks straight down.
                    if (normal.Z < 0)
                    {
                        this.Tilt = -1.57079632679489661923;
                        this.Location += new Vector3D(0, 0, cameraDist);
                    }
                    m_typeOfConstruction = ConstructionTypes.Mural;
                    break;
                case RoomCeil _:
                    this.Location = centerPoint - new Vector3D(0, 0, cameraDist);
                    this.Tilt = 1.57079632679489661923;
                    m_typeOfConstruction = ConstructionTypes.RoomCeil;
                    break;
                case RoofDormer _:
                    this.Location = centerPoint + cameraDist * new Vector3D(normal.X, normal.Y, 0);
                    normal = normal * -1;
                    this.Pan = normal.GetAngle(-Vector3D.OrtY);
                    this.Pan = this.Pan * -1;

                    // When the face's GlobalDirection.Y is exactly 0, the camera drops by
                    // cameraDist and looks straight up.
                    if (surface.Face.GlobalDirection.Y.Equals(0))
                    {
                        this.Location -= new Vector3D(0, 0, cameraDist);
                        this.Tilt = 1.57079632679489661923;
                    }
                    m_typeOfConstruction = ConstructionTypes.RoofDormer;
                    break;
                case HalfAperture _:
                    // A half aperture ignores the region rectangle: it frames the aperture's own
                    // shape from 1.3 × its longer side along the base plane normal, with Pan
                    // measured to +Y rather than −Y.
                    var halfAperture = surface.Construction as HalfAperture;
                    var bounds = halfAperture.Aperture.Shape.GetBounds();
                    centerPoint = halfAperture.Aperture.BasePlane.TransformTo3D(bounds.Center);
                    cameraDist = Math.Max(bounds.Width, bounds.Height);
                    this.Location = centerPoint + cameraDist * 1.3 * new Vector3D(halfAperture.Aperture.BasePlane.Normal);
                    this.Pan = halfAperture.Aperture.BasePlane.Normal.GetAngle(Vector3D.OrtY);
                    this.Pan = this.Pan * -1;
                    m_typeOfConstruction = ConstructionTypes.HalfAperture;
                    break;
                default:
                    break;
            }

            // Keeps the camera from ending below Z = 0.
            if (this.Location.Z < 0)
            {
                this.Location = new Point3D(this.Location.X, this.Location.Y, 0);
            }
        }

        public FrontViewOfRegionViewpoint(SerializationInfo info, StreamingContext context)
            : base(info, context) { }

        /// <summary>
        /// Always enabled, whatever the room.
        /// </summary>
        public override bool IsEnabled(Architect.Room room)
        {
            return true;
        }
    }
}

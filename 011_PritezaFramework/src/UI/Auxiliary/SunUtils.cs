/*
 * Works out where the sun sits on a hemisphere around the site's buildings and how its light falls
 * through a portal light's aperture onto the current room floor. The hemisphere radius comes from
 * the building extents, the maximum building height and large murals. Its centre is the centre of
 * the buildings' bounds, lifted onto the land surface plane. GetLocation and GetLightDirection
 * rotate the land area's north direction by altitude about the surface X axis and then by minus
 * the azimuth about Z. The sunlight methods trace aperture outlines along the light direction onto
 * the floor plane and intersect the resulting areas.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Rectangle = System.Drawing.Rectangle;

namespace Priteza.Framework.UI.Auxiliary
{
    public static class SunUtils
    {
        #region  Coordinat Calculates

        /// <summary>
        /// Loaded on first access and then reused by all later calls.
        /// </summary>
        private static Icon _sunIcon;
        public static Icon SunIcon
        {
            get { return _sunIcon ?? (_sunIcon = Get.SkinManager.GetIconById(@"LevelEditor\Sun.ico", 64)); }
        }

        private static Icon _sunOffIcon;
        public static Icon SunOffIcon
        {
            get { return _sunOffIcon ?? (_sunOffIcon = Get.SkinManager.GetIconById(@"LevelEditor\Sun_off.ico", 64)); }
        }

        /// <summary>
        /// The icon size is scaled by the screen DPI over 96, so at 144 DPI a 64 wide icon gives a
        /// 96 wide rectangle placed at the origin.
        /// </summary>
        public static Rectangle2D GetSunIconBounds()
        {
            var c = new Control();
            float scale = c.CreateGraphics().DpiX / 96;
            c.Dispose();
            float width = SunIcon.Width * scale;
            float height = SunIcon.Height * scale;
            return new Rectangle2D(0, 0, width, height);
        }

        /// <summary>
        /// The radius combines the distance from the bounds centre to the farthest bounds corner
        /// with the highest building height, so the buildings fit under the hemisphere.
        /// </summary>
        public static double GetTrajectorySemiSphereRadius(LandArea landArea)
        {
            Rectangle2D bounds = landArea.GetBuildingsBounds();
            // With no buildings the radius falls back to 100.
            if (bounds == null)
                return 100;
            // The centre is taken before murals widen the bounds, so dx and dy are measured from
            // the buildings' centre and not from the centre of the grown rectangle.
            Point2D center = bounds.Center;
            double zheight = landArea.GetMaxBuildingHeight();
            double framethres = 1000;
            foreach (Building b in landArea.Buildings)
            {
                foreach (Level l in b.Levels)
                {
                    foreach (Room r in l.Rooms)
                    {
                        foreach (Datamodel.Architect.Murals.Mural m in r.Murals)
                        {
                            // Only murals at least 1000 wide or thick extend the bounds; smaller
                            // ones, and murals with empty or NaN bounding boxes, are skipped.
                            if (m.Width < framethres && m.Thickness < framethres) continue;

                            BoundingBox bbox = m.GetBoundingBox();
                            if (bbox.IsEmpty || bbox.IsNaN()) continue;
                            bounds.Add(new Rectangle2D(bbox.MinX, bbox.MinY, bbox.MaxX - bbox.MinX, bbox.MaxY - bbox.MinY));
                        }
                    }
                }
            }

            // Example: with the centre at (0,0), bounds from -30 to 40 in X and -20 to 10 in Y,
            // and a height of 12, dx is 40 and dy is 20, so the radius is sqrt(144+1600+400),
            // about 46.3.
            double dx = Math.Max(center.X - bounds.MinX, bounds.MaxX - center.X);
            double dy = Math.Max(center.Y - bounds.MinY, bounds.MaxY - center.Y);

            return Math.Sqrt(zheight * zheight + (dx * dx + dy * dy));
        }

        /// <summary>
        /// Gives the hemisphere seen from above, as a circle around the buildings' bounds centre,
        /// or null when there are no buildings.
        /// </summary>
        public static Shape GetTrajectoryProjection2D(LandArea landArea)
        {
            double semisphereRadius = GetTrajectorySemiSphereRadius(landArea);
            Rectangle2D bounds = landArea.GetBuildingsBounds();
            if (bounds == null)
                return null;
            return new Ellipse2D(bounds.CenterX - semisphereRadius, bounds.CenterY - semisphereRadius,
                                      semisphereRadius * 2, semisphereRadius * 2);
        }

        /// <summary>
        /// The bounds are dereferenced directly, so the land area must have buildings before this
        /// is called.
        /// </summary>
        public static Point3D GetTrajectorySemiSphereCenter(LandArea landArea)
        {
            Point2D b = landArea.GetBuildingsBounds().Center;
            return landArea.Surface.Plane.TransformTo3D(b);
        }

        /// <summary>
        /// Projects the hemisphere centre onto the face's surface and draws a circle of the full
        /// radius there; a null face gives null.
        /// </summary>
        public static Shape GetTrajectoryProjectionOnFace(LandArea landArea, ConstructionFace face)
        {
            if (face == null)
                return null;
            Point3D center = GetTrajectorySemiSphereCenter(landArea);
            Point2D proj2D = face.Surface.Project(center);
            double semisphereRadius = GetTrajectorySemiSphereRadius(landArea);
            return new Ellipse2D(proj2D, semisphereRadius);
        }

        public static Point2D GetLocationProjection2D(Sun sun)
        {
            Point3D location = GetLocation(sun);
            return sun.Document.LandArea.Surface.Plane.Project(location);
        }

        /// <summary>
        /// A null face gives Point2D.NaN instead of a point.
        /// </summary>
        public static Point2D GetLocationProjectionOnFace(Sun sun, ConstructionFace face)
        {
            if (face == null)
                return Point2D.NaN;
            Point3D location = GetLocation(sun);
            return face.Surface.Project(location);
        }

        /// <summary>
        /// Starts from a north-pointing vector whose length is the radius, tilts it up by the
        /// altitude in degrees about the land plane's X axis, turns it by minus the azimuth about
        /// Z, then moves it by the hemisphere centre. Example: with altitude 0 and azimuth 0 the
        /// sun lies one radius due north of the centre.
        /// </summary>
        public static Point3D GetLocation(this Sun sun)
        {
            double semisphereRadius = GetTrajectorySemiSphereRadius(sun.Document.LandArea);
            Point3D center = GetTrajectorySemiSphereCenter(sun.Document.LandArea);
            var locationV3D = semisphereRadius * sun.Document.LandArea.NorthDirection;
            locationV3D = Matrix4D.BuildRotation(sun.Document.LandArea.Surface.Plane.OrtX, sun.Altitude * Math.PI / 180).Transform(locationV3D);
            locationV3D = Matrix4D.BuildRotationZ(-sun.Azimuth * Math.PI / 180).Transform(locationV3D);
            locationV3D = locationV3D + new Vector3D(center);
            return new Point3D(locationV3D.X, locationV3D.Y, locationV3D.Z);
        }

        /// <summary>
        /// Uses the same rotations as GetLocation, without the scaling or the offset, and negates
        /// the result so the vector points from the sun toward the scene. With no document the sun
        /// is treated as straight overhead, which gives (0,0,-1).
        /// </summary>
        public static Vector3D GetLightDirection(this Sun sun)
        {
            Vector3D locationV3D;
            if (sun.Document != null)
            {
                locationV3D = sun.Document.LandArea.NorthDirection;
                locationV3D = Matrix4D.BuildRotation(sun.Document.LandArea.Surface.Plane.OrtX, sun.Altitude * Math.PI / 180).Transform(locationV3D);
                locationV3D = Matrix4D.BuildRotationZ(-sun.Azimuth*Math.PI/180).Transform(locationV3D);
            }
            else
            {
                locationV3D = new Vector3D(0, 0, 1);
            }
            return -locationV3D;
        }

        /// <summary>
        /// Returns, in degrees, the angle between north projected on the land plane and the vector
        /// from the trajectory centre to the aperture centre of the first portal light that is not
        /// a door. Without such a light the sun's current azimuth is returned unchanged.
        /// </summary>
        public static double CalculateSunAzimuth(Sun sun)
        {
            foreach (var light in sun.Document.Lights)
            {
                var portalLight = light as PortalLight;
                if (portalLight != null)
                {
                    if (!(portalLight.Aperture is Datamodel.Architect.Apertures.IDoor))
                    {
                        Point3D p = portalLight.BasePoint;
                        // Moves from the base point by half the aperture width along the plane's X
                        // axis and half its height along its Y axis, which reaches the aperture
                        // centre.
                        p += portalLight.Aperture.Width/2*portalLight.BasePlane.OrtX + portalLight.Aperture.Height/2*portalLight.BasePlane.OrtY;
                        Point2D center = GetTrajectoryProjection2D(sun.Document.LandArea).GetBounds().Center;
                        var apVector = new Vector2D(p.X - center.X, p.Y - center.Y);
                        var nVector = sun.Document.LandArea.Surface.Plane.Project(sun.Document.LandArea.NorthDirection);
                        return apVector.GetAngle(nVector)*180/Math.PI;
                    }
                }
            }
            return sun.Azimuth;
        }

        #endregion

        #region Sunlight

        /// <summary>
        /// Casts each transparent shape of the aperture onto surfaceTo. Each shape is translated by
        /// the offset when that is nonzero, split into line segments, and the start point of each
        /// segment is sent from surfaceFrom along the light. The footprints are united into one
        /// area, and null is returned when there are no transparent shapes.
        /// </summary>
        private static Area CreateSunlightProjection(PortalLight a, Vector2D offset, Plane surfaceTo, Plane surfaceFrom, Vector3D directionOfLight)
        {
            List<Shape> shapes = a.Aperture.GetTransparentShapes();
            if (shapes == null || shapes.Count == 0) return null;

            Area a1 = null;
            foreach (Shape sh in shapes)
            {
                Shape shape1 = sh;
                if (!offset.IsZero()) shape1 = AffineTransform.GetTranslateInstance(offset).CreateTransformedShape(sh);

                var g = new GeneralPath();
                Line2DCollection lines = ShapeTools.CreateLinesFromShape(shape1, new AffineTransform(), 5);
                for (int i = 0; i < lines.Count; i++)
                    ADd(Trnasform(lines[i].GetP1(), surfaceFrom, surfaceTo, directionOfLight), g);

                g.ClosePath();
                var area = new Area(g);
                // The first footprint becomes the accumulator, and later footprints are added into
                // it.
                if (a1 == null)
                    a1 = area;
                else
                    a1.Add(area);
            }
            return a1;
        }

        /// <summary>
        /// Lifts the 2D point into 3D on surfaceFrom, intersects the line through it along the
        /// scaled light direction with surfaceTo, and returns the hit point in surfaceTo's
        /// coordinates.
        /// </summary>
        private static Point2D Trnasform(Point2D p, Plane surfaceFrom, Plane surfaceTo, Vector3D directionOfLight)
        {
            var point3D = surfaceFrom.TransformTo3D(p);
            var intersection = surfaceTo.Intersect(point3D, directionOfLight * 10000);
            return surfaceTo.Project(intersection);
        }

        /// <summary>
        /// NaN points are dropped; the first valid point starts the path and each later one extends
        /// it.
        /// </summary>
        private static void ADd(Point2D p, GeneralPath g)
        {
            if (p.IsNaN()) return;
            if (g.IsEmpty())
                g.MoveTo(p);
            else
                g.LineTo(p);
        }

        /// <summary>
        /// Returns intersection of all areas.
        /// </summary>
        /// <param name="areas"></param>
        /// <returns></returns>
        private static Area GetIntersectionArea(IEnumerable<Area> areas)
        {
            // Null areas are skipped, and null is returned when there are none. The first non-null
            // area is itself changed by the later intersections.
            Area intersectionArea = null;
            foreach (Area area in areas)
            {
                if(area == null) continue;
                if (intersectionArea == null)
                    intersectionArea = area;
                else intersectionArea.Intersect(area);
            }
            return intersectionArea;
        }

        /// <summary>
        /// Returns projection area of Sun radiation (that appears through the PortalLight's aperture) on the floor of the PortalLight.
        /// </summary>
        /// <param name="portalLight"></param>
        /// <param name="sun"></param>
        /// <returns>
        /// Returns Null if sun's or portal light's information is insufficient to build the projection.
        /// Returns Null if portal light casts no rays at all.
        /// </returns>
        public static Area CalculateSunlightProjectionOnFloor(this PortalLight portalLight, Sun sun)
        {
            // A current room is needed, because its floor plane and floor area are the target.
            if (portalLight == null || sun == null)
                return null;
            Plane floorPlane = Get.CurRoom.Floor.BasePlane;
            Vector3D directionOfLight = sun.GetLightDirection();
            // Compares the aperture normal and the light direction after both are projected on the
            // floor plane; a negative product means the light arrives from the other side, so no
            // projection is made.
            if ((floorPlane.Project(new Vector3D(portalLight.BasePlane.Normal)))*(floorPlane.Project(directionOfLight)) < 0) //Light facing not th floor
                return null;

            // The aperture shape is cloned so that translating it below leaves the aperture's own
            // shape untouched.
            Area apertureArea = portalLight.Aperture.Shape.Clone();
            var surfaceFrom = portalLight.BasePlane.Clone();
            Vector2D apertureAreaOffset = Vector2D.Zero;

            //For dormer's rear light - move aperture area to roof surface
            if (portalLight.Aperture.Parent is Datamodel.Architect.RoofDormers.RoofDormer parent)
            {
                var apertureAreaBounds = apertureArea.GetBounds();
                var roofSurface = parent.RoofBevel.InnerWallFace;
                var apertureAreaCenterOnSurface = roofSurface.Surface.Project(portalLight.BasePoint); //aperture are center on roof surface
                // This offset moves the bounds corner of the shape to the base point projected on
                // the roof's inner surface. Example: bounds at (2,3) and a projected point at
                // (10,7) give an offset of (8,4).
                apertureAreaOffset = new Vector2D(-apertureAreaBounds.X + apertureAreaCenterOnSurface.X, -apertureAreaBounds.Y + apertureAreaCenterOnSurface.Y);
                apertureArea.Translate(apertureAreaOffset.X, apertureAreaOffset.Y);

                //Slightly shift home surface
                if (roofSurface.Surface is PlaneSurface p)
                {
                    // Changes the base point of the cloned plane; the portal light's own BasePlane
                    // stays as it is.
                    surfaceFrom.BasePoint = p.Plane.BasePoint + surfaceFrom.Normal * (portalLight.Aperture.Depth + portalLight.Aperture.FrameThickness / 2);
                }
            }

            

            //Projection on aperture transpatrency area.
            Area projectonOnApertureArea = CreateSunlightProjection(portalLight, apertureAreaOffset, surfaceFrom, floorPlane, directionOfLight);
            // This is null when the aperture has no transparent shapes.
            if (projectonOnApertureArea == null)
                return null;

            //Projection on aperture visibility area.
            var aperturePlane = surfaceFrom.Clone();
            // Shifts the start plane along its normal by the aperture depth plus half the frame
            // thickness, which gives the outer edge of the opening.
            var ingoingDirection = surfaceFrom.Normal * (portalLight.Aperture.Depth + portalLight.Aperture.FrameThickness / 2);
            aperturePlane.Transform(new Matrix4D(ingoingDirection.X, ingoingDirection.Y, ingoingDirection.Z));

            var innerPlane = aperturePlane.Clone();
            var thickness = portalLight.Aperture.Thickness;
            // A thickness under 0.1 is replaced by the summed heights of the aperture halves plus
            // the frame thickness.
            if (Math.Abs(thickness - 0) < 0.1)
            {
                thickness += portalLight.Aperture.Halfs.Cast<Datamodel.Architect.Apertures.HalfAperture>().Sum(a => a.Height);
                thickness += portalLight.Aperture.FrameThickness;
            }
            // The inner plane is moved back against the normal by that thickness, which gives the
            // opposite edge of the opening.
            ingoingDirection = -surfaceFrom.Normal * thickness;
            innerPlane.Transform(new Matrix4D(ingoingDirection.X, ingoingDirection.Y, ingoingDirection.Z));

            // The same outline is cast from both planes, so g1 and g2 are the footprints of the
            // two edges of the opening, and only their overlap with the glass footprint is lit.
            Line2DCollection lines = ShapeTools.CreateLinesFromShape(apertureArea, new AffineTransform(), 5);
            var g1 = new GeneralPath();
            var g2 = new GeneralPath();
            for (int i = 0; i < lines.Count; i++)
            {
                ADd(Trnasform(lines[i].GetP1(), aperturePlane, floorPlane, directionOfLight), g1);
                ADd(Trnasform(lines[i].GetP1(), innerPlane, floorPlane, directionOfLight), g2);
            }
            g1.ClosePath();
            g2.ClosePath();

            //intersection of areas
            var intersectionArea = GetIntersectionArea(new List<Area> { new Area(g1), new Area(g2), projectonOnApertureArea });

            if (intersectionArea == null)
                return null;

            //intersect area with floor
            intersectionArea.Intersect(Get.CurRoom.Floor.Area);

            // The result has already been clipped to the current room's floor area, so light
            // falling outside the room is removed.
            return intersectionArea;
        }
        #endregion
    }
}

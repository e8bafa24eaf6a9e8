/*
 * Builds naming and geometry helpers for room elements: name strings from an element's runtime
 * type and IDs, normals and points with Y and Z swapped, a room centroid at floor height, and a
 * bounding box over a level's current room walls. All methods are static and share no state.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Common;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace GltfExporter.Helpers;

public static class RoomHelper
{
    /// <summary>
    /// The name starts with the runtime type name and only some types add more; e.g. a plain
    /// GroupObject with ID 7 gives "GroupObject_7", and unmatched types get the bare type name.
    /// </summary>
    public static string GenerateName(AbstractChild association)
    {
        var name = association.GetType().Name;

        // guid room elements from architect in order to search by them later
        switch (association)
        {
            case ConstructionFace face:
                name += $"_{face.Type}";
                break;
            case RoomObject roomObject:
                //sanitaries
                if (roomObject.SanitaryObject != null)
                {
                    // The object type ID is wrapped in '#' signs so it can be picked out of the
                    // name.
                    name += $"_{roomObject.ID}_{roomObject.SanitaryObject.BrandID}_{roomObject.SanitaryObject.ObjectID}_OType#{roomObject.SanitaryObject.GetObjectTypeID()}#";
                }
                else
                {
                    name += $"_{roomObject.ID}_{roomObject.OrderNumber}{roomObject.Name}";
                }
                break;
            case GroupObject groupObject:
                name += $"_{groupObject.ID}";
                break;
        }

        return name;
    }

    public static string GenerateTagName(AbstractChild obj)
    {
        // Types not matched below return an empty string.
        var tagName = string.Empty;
        switch (obj)
        {
            case Wall wall:
                tagName = $"{wall.GetType().Name}{wall.ID}";
                break;

            case RoofBevel roof:
                tagName = $"{roof.GetType().Name}{roof.ID}";
                break;

            case Mural mural:
                tagName = $"{mural.GetType().Name}{mural.ID}";
                break;

            case Aperture aperture:
                tagName = $"{aperture.GetType().Name}{aperture.ID}";
                break;
        }

        return tagName;
    }

    public static Vector3D GetNormal(RoofBevel roofBevel)
    {
        // The top face is used unless it has no Room, then the bottom face; the cast throws if
        // that face's surface is not a PlaneSurface.
        var face = roofBevel.Wall.RoofBevel.TopFace;

        if (face.Room == null)
        {
            face = roofBevel.Wall.RoofBevel.BottomFace;
        }

        var normal = ((PlaneSurface)face.Surface).Plane.Normal;
        // Y and Z are swapped, e.g. (1, 2, 3) becomes (1, 3, 2).
        return new Vector3D(normal.X, normal.Z, normal.Y);
    }

    public static Vector3D GetNormal(Wall wall)
    {
        // The back face's light-plane normal is negated, then Y and Z are swapped as for roof
        // bevels.
        var wallNormal = -wall.BackFace.LightPlane.Normal;
        return new Vector3D(wallNormal.X, wallNormal.Z, wallNormal.Y);
    }

    public static Point3D CalculateRoomCentroid(Room room)
    {
        double totalX = 0;
        double totalZ = 0;

        // Both endpoints of every face are summed, so shared corners count twice; 2D Y goes into
        // Z.
        foreach (var wallFace in room.WallFaces)
        {
            totalX += wallFace.StartPoint.X;
            totalZ += wallFace.StartPoint.Y;

            totalX += wallFace.EndPoint.X;
            totalZ += wallFace.EndPoint.Y;
        }

        // With no wall faces this is 0/0 in double, giving NaN.
        totalX /= room.WallFaces.Count * 2;
        totalZ /= room.WallFaces.Count * 2;

        var floorHeight = room.Level.Floor.MountingHeight;

        return new Point3D(totalX, floorHeight, totalZ);
    }

    public static BoundingBox GetBoundingBox() => GetBoundingBox(Priteza.Framework.Get.CurLevel);

    /// <summary>
    /// Return the bounding box of a given room by looking at the wall faces surfaces
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public static BoundingBox GetBoundingBox(Level level)
    {
        BoundingBox? bbox = null;

        var surfaces = new List<Surface>();
        foreach (var wallFace in level.CurrentRoom.WallFaces.GetAsCollection())
        {
            if (wallFace.Surface != null)
                surfaces.Add(wallFace.Surface);
        }

        // Only plane surfaces count; each 2D bound corner is mapped to 3D, and the first point
        // seeds the box.
        foreach (var surface in surfaces.OfType<PlaneSurface>())
            foreach (var p in surface.MainRegion.Area.GetBounds().GetBoundPoints().Select(boundPoint => surface.TransformTo3D(boundPoint)))
            {
                if (bbox == null)
                    bbox = new BoundingBox(p.X, p.Y, p.Z, p.X, p.Y, p.Z);
                else
                    bbox.Add(p);
            }

        // With no points, a default BoundingBox is returned.
        return bbox ?? new BoundingBox();
    }
}

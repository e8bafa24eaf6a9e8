/*
 * Converts a room object into a geometry mural for tiling, and uses a triangle-area heuristic to
 * decide whether its 3D model is suitable. IsAvailable runs cheap checks first and then
 * IsEligibleForTiling, which walks the model's leaf objects and counts triangles through the
 * predicate overload of GetPolygonsCount. Reset drops the stored object, after which OnInitialize
 * falls back to the current room object.
 */
namespace ApertureCommands;

using System;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Tiling;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Sanitary.IDM.Helpers;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

public class TilingAction : ActionBase
{
    /// <summary>
    /// Leaf objects with more polygons than this are passed over by the eligibility check.
    /// </summary>
    private const long UnifyPolygonsMaxCount = 2000;
    /// <summary>
    /// Area threshold separating large from small triangles in the eligibility heuristic.
    /// </summary>
    private const double MinPolygonArea = 1000;

    private RoomObject _roomObject;

    public TilingAction(RoomObject roomObject)
    {
        _roomObject = roomObject;
    }

    public override bool IsAvailable
    {
        get
        {
            if (_roomObject?.Room == null)
                return false;

            if (_roomObject.Group is ShowerDrainGroup)
                return false;

            if (Get.CurRoom.GetSelectedElements().Count > 0)
                return false;

            if (!IsEligibleForTiling(_roomObject))
                return false;

            // With the explorer active grouped objects pass; otherwise only ungrouped objects do.
            if (Get.UIManager.ExplorerActivated())
                return true;

            return _roomObject.Group == null;
        }
    }

    public override void Reset()
    {
        base.Reset();
        _roomObject = null;
    }

    private bool UndoDS(RoomObject roomObject)
    {
        var rootObj = roomObject.Object3D.Clone();
        foreach (var k in rootObj.GetGeometries()) {
            if (k is IndexedFaceSet indexedFaceSet && indexedFaceSet.IsDoubleSided) {
                indexedFaceSet.UndoDoubleside();
            }
        }

        return true;
    }

    protected override void OnInitialize()
    {
        // Falls back to the current room object when Reset has cleared the stored one.
        new ConvertToGeometryMuralCommand(_roomObject ?? Get.CurRoomObject, null).Invoke(true);
    }

    /// <summary>
    /// A model qualifies as soon as one non-empty leaf has at most 2000 polygons, at least two
    /// triangles larger than 1000, and no more than 85% of its polygon count in small triangles
    /// (area above 10 but under 1000). For example, a leaf with 1000 polygons fails once 851 small
    /// triangles are counted, even if large ones exist. A model whose clone is not an Object3DGroup
    /// never qualifies.
    /// </summary>
    internal static bool IsEligibleForTiling(RoomObject roomObject)
    {
        if (!(roomObject.Object3D.Clone() is Object3DGroup rootObj))
            return false;
        rootObj.CalculateBoundingBox();
        foreach (var obj in GroupObjectsCommand.GetLeafChildren(rootObj)) {
            if (obj.CalculateBoundingBox().IsEmpty)
                continue;

            long polygonsCount = GetPolygonsCount(obj);
            if (polygonsCount <= UnifyPolygonsMaxCount) {
                if (GetPolygonsCount(obj, bArea => bArea > MinPolygonArea, count => count >= 2)) {
                    if (!GetPolygonsCount(obj, bArea => bArea < MinPolygonArea, (count) => count > polygonsCount * 0.85)) {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    private static long GetPolygonsCount(Object3D obj)
    {
        return obj.GetCountPolygons();
    }

    /// <summary>
    /// Counts the triangles whose area passes acceptRule and returns true as soon as stopCondition
    /// holds for the running count, so counting stops early; false means the condition was never
    /// reached. Double-sided face sets go through UndoDoubleside before they are counted.
    /// </summary>
    private static bool GetPolygonsCount(Object3D objToCalculate, Func<double, bool> acceptRule, Func<int, bool> stopCondition)
    {
        int localPolygonsCount = 0;

        foreach (Geometry3D geometry in objToCalculate.GetGeometries()) {
            if (geometry is IndexedFaceSet iff && iff.IsDoubleSided) {
                iff.UndoDoubleside();
            }

            Point3DFCollection pc = geometry.Coords;
            Priteza.Geom2D.Int32Collection ic = geometry.Indexes;

            // Indexes are read in triples as triangles, and a trailing one or two indexes that do
            // not complete a triple are ignored.
            for (int i = 0; i < ic.Count - 2; i += 3) {
                Point3DF pi1 = pc[ic[i]];
                Point3DF pi2 = pc[ic[i + 1]];
                Point3DF pi3 = pc[ic[i + 2]];

                if (pi1 == pi2 || pi1 == pi3 || pi2 == pi3)
                    continue;

                StreightLine3D ln12 = new StreightLine3D(new Point3D(pi1), new Point3D(pi2));
                StreightLine3D ln23 = new StreightLine3D(new Point3D(pi2), new Point3D(pi3));
                StreightLine3D ln13 = new StreightLine3D(new Point3D(pi1), new Point3D(pi3));
                Vector3D lv12 = ln12.Vector;
                Vector3D lv23 = ln23.Vector;
                Vector3D lv13 = ln13.Vector;

                double a = lv12.Length();
                double b = lv23.Length();
                double c = lv13.Length();

                // Heron's formula works from the three side lengths: sides 3, 4 and 5 give ph = 6
                // and area = sqrt(6*3*2*1) = 6.
                double ph = 0.5 * (a + b + c);
                double area = Math.Sqrt(ph * (ph - a) * (ph - b) * (ph - c));

                // Slivers of area 10 or less never count, whatever acceptRule says.
                if (area <= 10)
                    continue;

                if (!acceptRule(area))
                    continue;

                ++localPolygonsCount;
                if (stopCondition(localPolygonsCount))
                    return true;
            }
        }

        return false;
    }

    private bool ParentContainsConvexHull(RoomObject roomObject)
    {
        foreach (RoomObject ch in GroupObjectsCommand.EnumerateComponents(roomObject))
        {
            if(!(ch.Object3D is Object3DGroup convexHullObject))
                return false;

            foreach (Object3D o in GroupObjectsCommand.GetLeafChildren(convexHullObject))
            {
                BoundingBox bb = o.CalculateBoundingBox();
                if (bb.IsEmpty)
                    continue;

                if (Math.Round(bb.SizeX) <= 0)
                    return false;
                if (Math.Round(bb.SizeY) <= 0)
                    return false;
                if (Math.Round(bb.SizeZ) <= 0)
                    return false;

                return true;
            }
        }

        return true;
    }
}

/*
 * Chooses where reflection probes go in a level's current room. Build adds one global high-quality
 * probe at the centre of the largest room sub-box from the light calculator, stretched to the wall
 * height. It then adds low-quality local probes at the centres of room objects that yield a
 * ReflectionProbeSource. Those candidates are ranked by ReflectionProbeComparer, which scores each
 * by its volume relative to the wall bounding box, its maximum reflectivity and its place in a
 * list of preferred sanitary types. Only the top maxLocalReflections - 1 candidates get probes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Wrapper3D;
using GalmeRel;

namespace VeltaZa.Exporter
{

  public static class ReflectionProbeAssistant
  {
    /// <summary>
    /// maxLocalReflections caps the total probe count, including the global one. With 4, the result
    /// holds the global probe plus at most 3 local ones. With 0 or less it is empty, because the
    /// global probe is skipped and the loop bound maxLocalReflections - 1 is negative.
    /// </summary>
    public static List<ReflectionProbe> Build(Priteza.Datamodel.Architect.Level level, int maxLocalReflections)
    {
      Console.WriteLine("------ ReflectionProbeAssistant::Build(), maxLocalReflections: {0} ------", maxLocalReflections);

      var result = new List<ReflectionProbe>();

      // A missing level or current room gives an empty list rather than an exception.
      if (level == null || level.CurrentRoom == null) return result;

      var bbox = calculateEditableAreaBoundingBox(level);
      // Local probes use this wall box as their proxy, while the global probe uses the room
      // sub-box built on the next line.
      var aabb = bbox.ToGalmeRelBoundingBoxRightUpForward();
      var roomAabb = calculeRoomSubBoundingBoxMaximizingRoomHeight(level).ToGalmeRelBoundingBoxRightUpForward();
      if (maxLocalReflections > 0)
      {
        result.Add(new ReflectionProbe(origin: roomAabb.GetCenter(),
                                       isGlobal: true, 
                                       quality: ReflectionProbeQuality.High, 
                                       proxy: new ReflectionProbeAabbProxy(roomAabb),
                                       linkedObjectID: -1));
        Console.WriteLine("room center probe, orig: " + result.Last().Origin);
      }

      List<ReflectionProbeSource> targets = getProbeSources(level);
      // The comparer returns y minus x, so higher-rated sources come first, and these are the ones
      // the loop keeps.
      targets.Sort(new ReflectionProbeSorting.ReflectionProbeComparer(bbox.Volume));

      for (int i = 0; i < Math.Min(targets.Count, maxLocalReflections - 1); ++i)
      {
        result.Add(new ReflectionProbe(origin: targets[i].BoundingBox.CenterPoint.ToGalmeRelFloat3RightUpForward(), 
                                       isGlobal: false,
                                       quality: ReflectionProbeQuality.Low,
                                       proxy: new ReflectionProbeAabbProxy(aabb),
                                       linkedObjectID: targets[i].LinkedObjectID));

        Console.WriteLine("probe, orig: {0}; type: {1}", result.Last().Origin, targets[i].SaniType);
      }

      return result;
    }

    private static List<ReflectionProbeSource> getProbeSources(Level level)
    {
      var res = new List<ReflectionProbeSource>();
      
      ReflectionProbeSource source_buffer;
      // Only the current room is scanned; objects that TryCreateReflectionProbeSource rejects are
      // skipped.
      foreach (Room room in new[] { level.CurrentRoom })
      {
        // The loop runs over a copy of the room's object list rather than over RoomObjects itself.
        var room_objects_copy = new List<RoomObject>(room.RoomObjects);
        foreach (RoomObject roomObject in room_objects_copy)
        {
          if (ReflectionProbeSource.TryCreateReflectionProbeSource(roomObject, out source_buffer))
          {
            res.Add(source_buffer);
          }
        }
      }

      return res;
    }
    
    /// <summary>
    /// Builds the 3D box around the bound points of every planar wall surface: the first point
    /// seeds a zero-size box and each later point extends it. Walls without a surface and
    /// non-planar surfaces are ignored, and if no point is found an empty BoundingBox is returned.
    /// </summary>
    private static BoundingBox calculateEditableAreaBoundingBox(Level level)
    {
      BoundingBox res = null;

      var surfaces = new List<Surface>();
      foreach (ConstructionFace wall in level.CurrentRoom.WallFaces.GetAsCollection())
      {
        if (wall.Surface != null)
        {
          surfaces.Add(wall.Surface);
        }
      }

      foreach (PlaneSurface surface in surfaces.OfType<PlaneSurface>())
      {
        var areaBoundPoints = surface.MainRegion.Area.GetBounds().GetBoundPoints();
        foreach (var p in areaBoundPoints.Select(x => surface.TransformTo3D(x)))
        {
          if (res == null)
          {
            res = new BoundingBox(p.X, p.Y, p.Z, p.X, p.Y, p.Z);
            continue;
          }

          res.Add(p);
        }
      }

      return res ?? new BoundingBox();
    }

    /// <summary>
    /// Extrudes each 2D sub-box from the light calculator between the wall box's MinZ and MaxZ and
    /// keeps the one with the largest volume. Because the test is strict, the earlier box wins a
    /// tie. With no sub-boxes, the wall box itself is used.
    /// </summary>
    private static BoundingBox calculeRoomSubBoundingBoxMaximizingRoomHeight(Level level)
    {
      var editableAreaBoundingBox = calculateEditableAreaBoundingBox(level);

      BoundingBox result = null;
      foreach (BoundingBox2D box in Priteza.Framework.Document.LightCalculator.CalculateRoomSubBoxesForReflectionProbes(level.Document))
      {
        var generated_bb2d = new BoundingBox(box.MinX, box.MinY, editableAreaBoundingBox.MinZ, box.MaxX, box.MaxY, editableAreaBoundingBox.MaxZ);

        if (result == null)
        {
          result = generated_bb2d;
          continue;
        }

        if (result.Volume < generated_bb2d.Volume)
        {
          result = generated_bb2d;
        }
      }

      if (result == null)
      {
        result = editableAreaBoundingBox;
      }

      return result ?? new BoundingBox();
    }
  }
}

namespace ReflectionProbeSorting
{
  internal class ReflectionProbeComparer : IComparer<VeltaZa.Exporter.ReflectionProbeSource>
  {
    /// <summary>
    /// Reference volume for the ratio in Compare; Build passes the wall bounding box's volume.
    /// </summary>
    public double RoomVolume { get; }

    public ReflectionProbeComparer(double roomVolume)
    {
      RoomVolume = roomVolume;
    }

    public int Compare(VeltaZa.Exporter.ReflectionProbeSource x, VeltaZa.Exporter.ReflectionProbeSource y)
    {
      const uint weight0 = 10;

      // The volume ratio is clamped to 0..1 and scaled to 0..65535 before the shift. A source with
      // half the room's volume gives 32767, which shifted left by 4 is 524272.
      uint xRating = (uint)(System.Math.Max(System.Math.Min((x.Volume / RoomVolume), 1.0), 0.0) * 0xffff) << 4;
      uint yRating = (uint)(System.Math.Max(System.Math.Min((y.Volume / RoomVolume), 1.0), 0.0) * 0xffff) << 4;

      // Reflectivity is scaled to 0..255, shifted left by 2 and combined into the rating with a
      // bitwise OR.
      xRating |= (uint)(x.MaxReflectivity * 0xff) << 2;
      yRating |= (uint)(y.MaxReflectivity * 0xff) << 2;

      int xTypeIndex = EnlistedLargestTypes.IndexOf(x.SaniType);
      int yTypeIndex = EnlistedLargestTypes.IndexOf(y.SaniType);

      // A listed type multiplies the rating by (17 - index) * 10, so the first entry multiplies it
      // by 170 and the last by 10; unlisted types keep their plain rating.
      if (xTypeIndex >= 0) xRating *= (uint)(EnlistedLargestTypes.Count - xTypeIndex) * weight0;
      if (yTypeIndex >= 0) yRating *= (uint)(EnlistedLargestTypes.Count - yTypeIndex) * weight0;

      return (int)(yRating - xRating);
    }

    /// <summary>
    /// Order matters here, because earlier entries get a larger multiplier in Compare.
    /// </summary>
    private static readonly List<Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategoryTypes> EnlistedLargestTypes = new List<Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategoryTypes>()
    {
      Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategoryTypes.Standard_Shower_Cabin_305000,
      Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategoryTypes.Special_Shower_Room_509000,
      Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategoryTypes.Long_Bathtub_104000,
      Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategoryTypes.Standard_Bathtub_101000,
      Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategoryTypes.Corner_Bathtub_102000,
      Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategoryTypes.Tapered_Bathtub_103000,
      Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategoryTypes.Bathtub_100000,
      Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategoryTypes.Shower_507000,
      Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategoryTypes.Shower_Tray_501000,
      Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategoryTypes.Shower_Cabin_508000,
      Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategoryTypes.Shower_head_502000,
      Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategoryTypes.Two_layer_shower_head_504000,
      Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategoryTypes.Shower_path_505000,
      Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategoryTypes.Toilet_4500,
      Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategoryTypes.Basin_4000,
      Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategoryTypes.Rainwater_Pipe05168254Fr005R_11000,
      Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategoryTypes.Sewerage_pipe_10000,
    };
  }
}

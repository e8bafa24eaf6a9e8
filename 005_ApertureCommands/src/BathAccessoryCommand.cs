/*
 * Base for bath accessory commands: it keeps the bath being fitted and offers a face search
 * bounded by a region segment and a height range.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework.Command;

namespace ApertureCommands
{
  /// <summary>
  /// Команда применения набора аксессуаров для ванны
  /// </summary>
  internal abstract class BathAccessoryCommand : AccessoryPlacementBase
  {
    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="accessorySet"></param>
    /// <param name="bath"></param>
    /// <param name="commandName"></param>
    protected BathAccessoryCommand(AccessorySet accessorySet, RoomObject bath, string commandName) : base(accessorySet, commandName)
    {
      Bath = bath;
    }

    /// <summary>
    /// Settable, so derived commands can replace the bath after construction.
    /// </summary>
    protected RoomObject Bath { get; set; }

    /// <summary>
    /// A face counts when its negated normal has a non-negative dot product with the vector from P2
    /// to P1; the distance comes from GetCrossingDistance measured from P1, and the smallest wins.
    /// Wall faces are always considered, mural faces only when the mural overlaps the height range.
    /// Returns null when nothing qualifies.
    /// </summary>
    protected ConstructionFace FindNearestWallFace(Priteza.Geom2D.Segment2D regionSegment, double minHeight, double maxHeight)
    {
      double nearestRange = Double.MaxValue;
      ConstructionFace wall = null;

      foreach (ConstructionFace face in EffectiveRoom.WallFaces)
      {
        Priteza.Geom2D.Segment2D segment = new Priteza.Geom2D.Segment2D(face.GlobalStartPoint, face.GlobalEndPoint);
        Priteza.Geom2D.Vector2D directionOfFace = face.GlobalDirection;
        if (((-directionOfFace.Normal()) * new Priteza.Geom2D.Vector2D(regionSegment.P2, regionSegment.P1)) >= 0)
        {
          double distance = GetCrossingDistance(segment, regionSegment, regionSegment.P1);
          if (distance < nearestRange)
          {
            nearestRange = distance;
            wall = face;
          }
        }
      }
      foreach (Priteza.Datamodel.Architect.Murals.Mural mural in EffectiveRoom.Murals)
      {
        // Example: with minHeight 0 and maxHeight 900, a mural starting at Z 1000 is skipped,
        // while one at Z 200 with height 600 is kept.
        if (mural.GlobalConnector.Location.Z > maxHeight)
        {
          continue;
        }
        if (mural.GlobalConnector.Location.Z + mural.Height < minHeight)
        {
          continue;
        }
        List<ConstructionFace> faces = GetMuralFaces(mural);
        if (faces == null)
        {
          continue;
        }
        foreach (ConstructionFace face in faces)
        {
          Priteza.Geom2D.Segment2D segment = new Priteza.Geom2D.Segment2D(face.GlobalStartPoint, face.GlobalEndPoint);
          if (((-face.GlobalDirection.Normal()) * new Priteza.Geom2D.Vector2D(regionSegment.P2, regionSegment.P1)) >= 0)
          {
            double distance = GetCrossingDistance(segment, regionSegment, regionSegment.P1);
            if (distance < nearestRange)
            {
              nearestRange = distance;
              wall = face;
            }
          }
        }
      }
      return wall;
    }
  }
}

/*
 * Room object kinds; the enum is marked Flags, yet Sanitary is 0 and so carries no bit.
 */
using System;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect
{
  [Flags]
  public enum RoomObjectType
  {
    Sanitary = 0,
    Furniture = 1,
    Unknown = 2,
    Electrical = 3
  }
}

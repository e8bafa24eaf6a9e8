/*
 * Face kinds as bit flags. Specific sides add a low bit to Side (64), so LeftSide is 65 = 64 + 1.
 * LeftFrontSide, 1097, combines ConnectionSide 1024, FrontSide 72 and the left bit 1.
 */
using System;

namespace Priteza.Datamodel.Architect
{
  [Flags]
  public enum ConstructionFaceType
  {
    None = 0,
    Additional = 512,
    Top = 256,
    Bottom = 128,
    Side = 64,
    DiagonalSide = 80,
    FrontSide = 72,
    BackSide = 68,
    RightSide = 66,
    LeftSide = 65,
    ConnectionSide = 1024,
    LeftFrontSide = 1097,
    RightFrontSide = 1098,
    LeftBackSide = 1093,
    RightBackSide = 1094,
    ApertureSide = 2048,
    BackPlinthFace = BackSide,
    DefaultSide = 8192,
    FreeFace = 16384,
    FrontPlinthFace = FrontSide,
    LeftFrontSurface = LeftFrontSide,
    LeftPlinthFace = LeftSide,
    RightFrontSurface = RightFrontSide,
    RightPlinthFace = RightSide,
    Undefined = 1048576,
  }
}

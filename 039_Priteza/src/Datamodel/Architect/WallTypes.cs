/*
 * Wall types; DefaultWallType is an alias of Inner.
 */
namespace Priteza.Datamodel.Architect
{
  public enum WallTypes
  {
    Center = 0,
    Inner = 1,
    Outer = 2,
    DefaultWallType = Inner,
    Normal = 4,
    SimpleWallStroke = 5,
  }
}

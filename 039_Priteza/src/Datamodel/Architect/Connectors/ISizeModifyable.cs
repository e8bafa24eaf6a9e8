/*
 * Reports which angle, size, distance and mounting-height values an object allows to be changed.
 */
namespace Priteza.Datamodel.Architect.Connectors
{
  public interface ISizeModifyable
  {
    bool CanModifyAngle { get; }
    bool CanModifyWidth { get; }
    bool CanModifyThickness { get; }
    bool CanModifyHeight { get; }
    bool CanModifyDistanceX { get; }
    bool CanModifyDistanceY { get; }
    bool CanModifyMountingHeight { get; }
  }
}

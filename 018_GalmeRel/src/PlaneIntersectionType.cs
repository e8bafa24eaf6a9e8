/*
 * Three outcomes for testing an object against a plane: crossing it, or lying wholly on one side.
 */
namespace GalmeRel
{
  public enum PlaneIntersectionType
  {
    Intersecting, 
    Front,
    Back
  }
}

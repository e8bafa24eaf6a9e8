/*
 * Three opening shapes; their implicit values are 0, 1 and 2.
 */
namespace Priteza.LevelEditor.ApertureConstructor.XMLDescriptor
{
  public enum OpeningShapeType
  {
    Rectangular,
    TopRounded,
    Circlular
  }
}

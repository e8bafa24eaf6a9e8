/*
 * Names a triangle's three edges by their vertex index pairs, numbered 0 to 2.
 */
namespace Priteza.Wrapper3D.Tesselation
{
  public enum TriangleEdges { Edge01 = 0, Edge12 = 1, Edge20 = 2 };
}

/*
 * Three values, each naming a triangle edge by the pair of vertex indices it joins.
 */
namespace GalmeRel
{
  public enum TriangleEdges
  {
    Edge01,
    Edge12,
    Edge20
  }
}

/*
 * Pairs a primitive index with edge flags, shown as [index]:kind in the debugger.
 */
using System.Diagnostics;

namespace GalmeRel
{
  [DebuggerDisplay("[{PrimitiveIndex}]:{Kind}")]
  public struct TriangularMeshEdgeInfo
  {
    public int PrimitiveIndex;
    public TriangularMeshEdgeKind Kind;
  }
}

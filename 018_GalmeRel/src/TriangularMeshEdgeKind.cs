using System;

namespace GalmeRel
{
  /// <summary>
  /// Vertices are defined as -+
  ///                        -X-
  /// so:
  ///    for Vertex1 - Vertex2
  ///                  |    |
  ///                Side3/  \Side1
  ///                  |      |
  ///                Vertex3--+
  /// </summary>
  [Flags]
  public enum TriangularMeshEdgeKind
  {
    /// <summary>
    /// The values are single bits, so vertices and sides can be combined into one mask.
    /// </summary>
    None = 0,

    Vertex1 = 1,
    Vertex2 = 2,
    Vertex3 = 4,
    
    Side1 = 8,
    Side2 = 16,
    Side3 = 32
  }
}

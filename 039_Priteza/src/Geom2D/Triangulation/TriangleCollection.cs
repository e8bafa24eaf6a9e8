/*
 * Plain list of point-based Triangle objects.
 */
using System.Collections.Generic;

namespace Priteza.Geom2D.Triangulation
{
    public class TriangleCollection : List<Triangle>
    {
    }
}

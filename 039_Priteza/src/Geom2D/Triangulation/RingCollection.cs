/*
 * Plain list of Ring outlines used as triangulation input.
 */
using System.Collections.Generic;

namespace Priteza.Geom2D.Triangulation
{
    public class RingCollection : List<Ring>
    {
    }
}

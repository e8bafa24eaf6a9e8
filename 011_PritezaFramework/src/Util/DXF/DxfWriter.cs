/*
 * Static write entry points for 3D objects, an optional object or a Line2DCollection. Each body is
 * empty, so a call returns with no effect.
 */
using System.Collections.Generic;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace Priteza.Framework.Util.DXF
{
    public static class DxfWriter
    {
        public static void Write3D(string fileName, List<Dxf3DObjects> entities)
        {
        }

        public static void Write2D(string fileName, object obj = null)
        {
        }

        public static void Write2D(string fileName, Line2DCollection lines)
        {

        }
    }
}

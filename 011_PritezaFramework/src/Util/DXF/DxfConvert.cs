/*
 * Static DXF conversion entry points whose bodies are all empty. The two Write2D overloads,
 * Write3D and ExportMural2D return without doing anything, and Read2DRegion and GetShape return
 * null, so callers receive null from both.
 */
using System.Collections.Generic;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Datamodel.Additional;

namespace Priteza.Framework.Util.DXF
{
    public static class DxfConvert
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


        public static List<GeneralPath> Read2DRegion(string fileName)
        {
            return null;
        }

        public static List<UnderlayDxfLayer> GetShape(string fileName)
        {
            return null;
        }

        public static void ExportMural2D(string fileName, List<Area> areas)
        {
        }

    }
}

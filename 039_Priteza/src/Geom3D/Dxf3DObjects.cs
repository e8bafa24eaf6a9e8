/*
 * Holds a layer name with an array of 3D points and an int index array, set through the
 * constructor and writable afterwards.
 */
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Geom3D
{
    public class Dxf3DObjects 
    {
        public Dxf3DObjects(string layer, Point3DF[] vectors, int[] indexes)
        {
            Layer = layer;
            Vectors = vectors;
            Indexes = indexes;
        }

        public string Layer { get; set; }

	    public Point3DF[] Vectors { get; set; }

	    public int[] Indexes { get; set; }
    }
}

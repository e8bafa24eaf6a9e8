/*
 * A convex face of a solid. It holds its vertex list by reference, an opaque shared tag, and a
 * plane computed once from the first three vertex positions. The plane is not recomputed when
 * vertices change; flip keeps them consistent by reversing the winding and flipping the plane
 * together.
 */
using System.Collections.Generic;
using System.Linq;

namespace Priteza.Datamodel.Priteza.Geom3D.CSG
{
    public class CSGPolygon
    {
        #region ctor
        public CSGPolygon(List<CSGVertex> vertices_, object shared_ = null)
        {
            vertices = vertices_;
            shared = shared_;
            plane = CSGPlane.fromPoints(vertices[0].Position, vertices[1].Position, vertices[2].Position);
                
        }
        #endregion Ctor
        #region Public properties
        public List<CSGVertex> vertices { get; set; }
        public object shared { get; set; }
        public CSGPlane plane { get; set; }
        #endregion Public Properties
        #region Public Methods
        public CSGPolygon clone()
        {
            return new CSGPolygon(vertices.Select(vertex => vertex.clone()).ToList(), shared);
        }
        public void flip()
        {
            vertices.Reverse();
            foreach (var item in vertices)
            {
                item.flip();
            }
            plane.flip();
        }
        #endregion Public Methods
    }
}

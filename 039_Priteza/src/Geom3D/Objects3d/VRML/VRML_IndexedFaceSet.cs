/*
 * Holds one indexed face set as read: shared coordinate, normal and texture arrays, jagged index
 * arrays with one inner array per face, and a counter-clockwise flag. Values are stored as given
 * and are not checked. Coords, Normals, TexCoords and CoordIndexes can be replaced later, while
 * NormalIndexes, TexCoordIndexes and CCW are fixed by the constructor.
 */
using Priteza.Geom2D;

namespace Priteza.Geom3D.Objects3d.VRML
{
    public class VRML_IndexedFaceSet
    {
        bool m_ccw;
        /// <summary>
        /// WRML_FaceCollection looks up normal and texture indexes by the same flattened position
        /// as coordinate indexes, so their inner arrays should follow the same face layout.
        /// </summary>
        public VRML_IndexedFaceSet(Point3DF[] coords, Vector3D[] normals, Point2DF[] texCoords, uint[][] coordIndexes, uint[][] normalIndexes, uint[][] texCoordIndexes, bool ccw)
        {
            m_coords = coords;
            m_normals = normals;
            m_texCoords = texCoords;
            m_coordIndexes = coordIndexes;
            m_normalIndexes = normalIndexes;
            m_texCoordIndexes = texCoordIndexes;
            m_ccw = ccw;
        }

        public bool CCW { get { return m_ccw; } }

        Point3DF[] m_coords;
        public Point3DF[] Coords
        {
            get { return m_coords; }
            set { m_coords = value; }
        }
        Vector3D[] m_normals;
        public Vector3D[] Normals
        {
            get { return m_normals; }
            set { m_normals = value; }
        }
        Point2DF[] m_texCoords;
        public Point2DF[] TexCoords
        {
            get { return m_texCoords; }
            set { m_texCoords = value; }
        }
        uint[][] m_coordIndexes;
        public uint[][] CoordIndexes
        {
            get { return m_coordIndexes; }

            set { m_coordIndexes = value; }
        }
        uint[][] m_normalIndexes;
        public uint[][] NormalIndexes
        {
            get { return m_normalIndexes; }

        }

        
        uint[][] m_texCoordIndexes;
        public uint[][] TexCoordIndexes
        {
            get { return m_texCoordIndexes; }
           
        }
    }
}

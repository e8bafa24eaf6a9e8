/*
 * One polygon held as parallel per-corner collections of points, normals and texture coordinates;
 * all three stay null until WRML_FaceCollection assigns them, and entry k in each belongs to
 * corner k.
 */
using Priteza.Geom2D;

namespace Priteza.Geom3D.Objects3d.VRML
{
    class WRML_Face
    {
        Point3DFCollection m_points;
        Vector3DFCollection m_normals;
        Point2DFCollection m_texCoords;
        public WRML_Face()
        {
        }

        public Point3DFCollection Points
        {
            get { return m_points; }
            set { m_points = value; }
        }
        public Vector3DFCollection Normals
        {
            get { return m_normals; }
            set { m_normals = value; }
        }

        public Point2DFCollection TexCoords
        {
            get { return m_texCoords; }
            set { m_texCoords = value; }
        }
    }
}

/*
 * Holds a connection location in 3D space with its Z and X orientation vectors, a connection type
 * and a global object ID. Location, type and ID can be changed later, but the two vectors are set
 * only by the full constructor.
 */
using Priteza.Geom3D;

namespace Priteza.Datamodel.Drametro
{
    /// <summary>
    /// Summary description for ConnectionPoint.
    /// </summary>
    public class ConnectionPoint
    {
        private Point3D m_pointLocation;
        private Vector3D m_vectorOrtZ;
        private Vector3D m_vectorOrtX;
        private TypeConnection m_typeConnection;
        /// <summary>
        /// Starts as an empty string rather than null, so the parameterless constructor still
        /// yields a usable ID.
        /// </summary>
        private string m_globalObjectID = "";

        public ConnectionPoint()
        {
        }

        public ConnectionPoint(Point3D point, Vector3D vectorOrtZ, Vector3D vectorOrtX, TypeConnection typeConnection, string globalObjectID)
        {
            m_pointLocation = point;
            m_vectorOrtZ = vectorOrtZ;
            m_vectorOrtX = vectorOrtX;
            m_typeConnection = typeConnection;
            m_globalObjectID = globalObjectID;
        }

        public Point3D Location
        {
            get { return m_pointLocation; }
            set { m_pointLocation = value; }
        }

        /// <summary>
        /// There is no setter; an instance made with the parameterless constructor keeps the
        /// default value here.
        /// </summary>
        public Vector3D VectorOrtZ
        {
            get { return m_vectorOrtZ; }
        }

        public Vector3D VectorOrtX
        {
            get { return m_vectorOrtX; }
        }

        public string GlobalObjectID
        {
            get { return m_globalObjectID; }
            set { m_globalObjectID = value; }
        }

        public TypeConnection TypeConnection
        {
            get { return m_typeConnection; }
            set { m_typeConnection = value; }
        }
    }
}

/*
 * Connects a room object at one of its sockets. OnSet derives an inner matrix that carries the
 * attached object's pin orientation onto the socket's orientation. The axis properties use that
 * matrix when it exists and otherwise fall back to the socket's own axes. Origin is the socket
 * location, scaled on each axis by the room object's scale factors.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Connectors
{
    [System.Serializable]
    public sealed class SocketConnector : RoomObjectConnector
    {
        private readonly Socket m_socket;
        private Matrix4D m_innerMatrix;

        public SocketConnector(Socket socket)
            : base(socket.RoomObject)
        {
            m_socket = socket;
        }

        public Socket Socket => m_socket;

        public override void OnSet(IConnectable obj)
        {
            if (obj is RoomObject)
            {
                var pin = ((RoomObject)obj).Pin;
                if (pin != null)
                {
                    var s1 = pin.Clone();
                    var s2 = Socket.Clone();
                    // The clones are moved to Point3D.Zero so that their locations do not enter
                    // the transform, and the original pin and socket keep their own locations.
                    s1.Location = Point3D.Zero;
                    s2.Location = Point3D.Zero;
                    m_innerMatrix = Punkt.BuildTransform(s1, s2);                     
                }
                else m_innerMatrix = null;

                InvalidateMatrix();
            }
        }

        private Matrix4D InnerMatrix => m_innerMatrix;

        public void SetMatrixInternal(Matrix4D matrix)
        {
            if (matrix == null) throw new System.ArgumentNullException(nameof(matrix));
            m_innerMatrix = matrix;
        }

        public override Point3D Origin
        {
            get
            {
                var p = Socket.Location;
                // Location (10, 5, 100) with width, thickness and height scales of 2, 1 and 0.5
                // gives (20, 5, 50).
                return new Point3D(p.X * RoomObject.ScaleWidth, p.Y * RoomObject.ScaleThickness, p.Z * RoomObject.ScaleHeight);
            }
        }

        public override Vector3D OrtX => InnerMatrix == null ? Socket.OrtX : InnerMatrix.Transform(Vector3D.OrtX);

        /// <summary>
        /// Without an inner matrix, Y is the cross product of the socket's Z and X axes.
        /// </summary>
        public override Vector3D OrtY => InnerMatrix == null ? Socket.OrtZ.VectorProduct(Socket.OrtX) : InnerMatrix.Transform(Vector3D.OrtY);

        public override Vector3D OrtZ => InnerMatrix == null ? Socket.OrtZ : InnerMatrix.Transform(Vector3D.OrtZ);

        protected override AbstractConnector CopyConnectorClass()
        {
            // The copy shares the same socket and has no inner matrix until OnSet or
            // SetMatrixInternal runs.
            return new SocketConnector(Socket);
        }

        private SocketConnector(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            m_socket = (Socket)info.GetValue("m_socket", typeof(Socket));
            m_innerMatrix = (Matrix4D) info.GetValue("m_innerMatrix", typeof(Matrix4D));
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_socket", m_socket);
            info.AddValue("m_innerMatrix", m_innerMatrix);

        }

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new SocketConnector(this, mapDict);
        }

        private SocketConnector(SocketConnector s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            m_socket = CopyIfNotNull(s.m_socket, mapDict); 
            // The matrix is cloned so that the two connectors do not hold one shared instance.
            m_innerMatrix = s.m_innerMatrix != null ? s.m_innerMatrix.Clone() : null; 
        }

        public void SetRoomObject(RoomObject element, RoomObject parentElement)
        {
            // The connector's parent becomes element while the socket is rebound to parentElement.
            // OnSet then recomputes the inner matrix from element's pin.
            Parent = element;

            Socket.SetRoomObject(parentElement);
            OnSet(element); 
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Architect.Apertures;

namespace Priteza.Datamodel.Architect.Murals
{
    /// <summary>
    /// Sheet surface mural
    /// </summary>
    [Serializable]
    public class FreeMural : Mural, IShapeEditable, IAperturable
    {
        /// <summary>
        /// Public constructor
        /// </summary>
        public FreeMural(Area shape)
            : base(shape)
        {
            // Default height of 500 for both public constructors. SetSurfacesType runs after the
            // base has built the faces.
            Height = 500;
            SetSurfacesType();
        }

        /// <summary>
        /// Public constructor
        /// </summary>
        public FreeMural(List<Shape> facesShapes, bool inverted)
            : base(facesShapes, inverted)
        {
            Height = 500;
            SetSurfacesType();
        }

        /// <summary>
        /// La posición del mural en el plano Z=0, tomada del origen de su conector.
        /// </summary>
        public Point2D Origin
        {
            get
            {
                // Requires a connector, because Connector is dereferenced with no null check.
                global::Priteza.Geom3D.Point3D point3D = Connector.Origin;
                return new Point2D(point3D.X, point3D.Y);
            }
        }

        /// <summary>
        /// Unitary vector of the horizontal direction of the mural, taken from its connector on the plane Z=0.
        /// </summary>
        public Vector2D OrtX
        {
            get
            {
                global::Priteza.Geom3D.Vector3D ortX3D = Connector.OrtX;
                Vector2D ortX = new Vector2D(ortX3D.X, ortX3D.Y);
                // The Z component is dropped before normalizing, so the result has unit length in
                // the plane even when the connector's axis is tilted.
                ortX.Normalize();
                return ortX;
            }
        }

        #region IObjectSerializable Members

        /// <summary>
        /// Constructor por serialización
        /// </summary>
        protected FreeMural(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion

        #region DeepCloneable Members
        /// <summary>
        /// Clona los datos de la instancia actual en el objeto nuevo.
        /// </summary>
        /// <param name="mapDict">Mapa dado por el método base de modelo.</param>
        /// <returns>Nueva instancia del modelo.</returns>
        protected override Details.Common.DeepCloneable DeepCloneHelper(IDictionary<Details.Common.DeepCloneable, Details.Common.DeepCloneable> mapDict)
        {
            DisconnectMural();
            return new FreeMural(this, mapDict);
        }

        /// <summary>
        /// Constructor por clonación
        /// </summary>
        /// <param name="srcObj"></param>
        /// <param name="mapDict"></param>
        protected FreeMural(FreeMural srcObj, IDictionary<Details.Common.DeepCloneable, Details.Common.DeepCloneable> mapDict)
            : base(srcObj, mapDict)
        {
            srcObj.RestoreMuralConnections();
        }
        #endregion

        /// <summary>
        /// Constructor por defecto
        /// </summary>
        protected FreeMural()
        {
        }

        /// <summary>
        /// Retorna el índice de la cara opuesta.
        /// </summary>
        /// <param name="faceIndex">índice de cara</param>
        /// <returns></returns>
        public int GetOppositeFace(int faceIndex)
        {
            FaceCollection cfs = AllFaces;
            int refBottomIndex = cfs.IndexOf(BottomFace);
            int refTopIndex = cfs.IndexOf(TopFace);

            if (faceIndex == refBottomIndex)
            {
                return refTopIndex;
            }
            else if (faceIndex == refTopIndex)
            {
                return refBottomIndex;
            }

            return -1;
        }

        /// <summary>
        /// Regresa las caras principales del aperture, serán la que son paralelas a la superficie por donde pasa el aperture
        /// </summary>
        /// <param name="frontFace"></param>
        /// <param name="backFace"></param>
        public void GetApertureFaces(out  ConstructionFace frontFace, out  ConstructionFace backFace)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Nivel en el que se coloca el mural, se lee de la habitación a la que pertenece.
        /// </summary>
        public Level Level
        {
            get
            {
                if (Room == null)
                {
                    return null;
                }
                return Room.Level;
            }
        }


        /// <summary>
        /// Grosor del mural para un aperture horizontal (altura del mural).
        /// </summary>
        /// <param name="aperture"></param>
        public double GetApertureThickness(Aperture aperture)
        {
            // Only horizontal apertures are supported, and any other orientation throws.
            if (aperture.GetBasePlaneOrientationType() == SurfaceOrientationType.Horizontal)
            {
                return Height;
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Si el aperture se puede colocar verticalmente
        /// </summary>
        public bool EnabledVerticalAperture
        {
            get { return true; }
        }

        /// <summary>
        /// Determina si el mural soporta un aperture de tipo hueco vertical
        /// </summary>
        /// <returns></returns>
        public bool IsEnabledVerticalAperture(OpeningType openingType)
        {
            // Vertical apertures are limited to hollow openings.
            return openingType == OpeningType.Hollow;
        }
    }
}

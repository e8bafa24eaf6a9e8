using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Architect.Apertures;

namespace Priteza.Datamodel.Architect.Murals
{
    /// <summary>
    /// Clase que almacena los datos específicos de una columna
    /// </summary>
    [Serializable]
    public class ColumnMural : Mural, IAperturable
    {


        /// <summary>
        /// Constructor por defecto
        /// </summary>
        public ColumnMural()
            : base(new Area(new Ellipse2D(0, 0, 500, 500)))
        {
            // Default shape is an ellipse of 500 by 500 at the origin.
            SetSurfacesType();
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

            // Only the top and bottom faces have an opposite. Any other index throws, while the
            // other murals return -1.
            if (faceIndex == refBottomIndex)
            {
                return refTopIndex;
            }
            else if (faceIndex == refTopIndex)
            {
                return refBottomIndex;
            }
            else
            {
                throw new NotImplementedException();
            }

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
        /// Nivel en el que se coloca la columna, se lee de la habitación a la que pertenece.
        /// </summary>
        public Level Level
        {
            get
            {
                if (Room != null)
                {
                    return Room.Level;
                }
                return null;
            }
        }

        /// <summary>
        /// Regresa el ancho de la columna (altura del mural)
        /// </summary>
        /// <param name="aperture"></param>
        /// <returns>Regresa el ancho de las caras paralelas al aperture.</returns>
        public double GetApertureThickness(Aperture aperture)
        {
            // The column's thickness for every aperture is its height, whatever the aperture's
            // orientation.
            return Height;
        }

        /// <summary>
        /// Si el aperture tiene la propiedad de ser vertical
        /// </summary>
        public bool EnabledVerticalAperture
        {
            // Columns never accept vertical apertures, whatever the opening type.
            get { return false; }
        }

        /// <summary>
        /// Determina si la columna soporta un aperture de tipo hueco vertical
        /// </summary>
        /// <returns></returns>
        public bool IsEnabledVerticalAperture(OpeningType openingType)
        {
            return EnabledVerticalAperture;
        }

        /// <summary>
        /// Si se tiene alguna capa de recubrimiento
        /// </summary>
        public override bool EnabledCoveringlayer
        {
            get
            {
                return false;
            }
        }

        #region IObjectSerializable Members

        /// <summary>
        /// Constructor por serialización
        /// </summary>
        protected ColumnMural(SerializationInfo info, StreamingContext context)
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
            return new ColumnMural(this, mapDict);
        }

        /// <summary>
        /// Constructor por clonación
        /// </summary>
        /// <param name="srcObj"></param>
        /// <param name="mapDict"></param>
        protected ColumnMural(ColumnMural srcObj, IDictionary<Details.Common.DeepCloneable, Details.Common.DeepCloneable> mapDict)
            : base(srcObj, mapDict)
        {
            // Must come after base(...), which copies from the disconnected source.
            srcObj.RestoreMuralConnections();
        }


        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;

namespace Priteza.Datamodel.Architect.Murals
{
    /// <summary>
    /// Clase que almacena el modelo de datos específicos de un mural de esquina
    /// </summary>
    [Serializable]
    public class CornerMural : Mural, IAperturable
    {
        private double m_thickness = 300;
        private double m_width = 300;

        /// <summary>
        /// Constructor por defecto
        /// </summary>
        public CornerMural()
            : base(GetCornerShape())
        {
            // The default corner is 2000 high, and its triangle has 450 legs until UpdateShape
            // resizes it.
            Height = 2000;

            BackSide.Type = ConstructionFaceType.BackSide;
            LeftSide.Type = ConstructionFaceType.LeftSide;
            DiagonalSide.Type = ConstructionFaceType.DiagonalSide;
            SetSurfacesType();
        }

        /// <summary>
        /// Cara posterior
        /// </summary>
        public ConstructionFace BackSide
        {
            // Sides order comes from GetCornerShape's path: 0 is the leg along Y back to the
            // origin, 1 is the diagonal, and 2 starts at the origin.
            get { return this.Sides[2]; }
        }

        /// <summary>
        /// Cara izquierda
        /// </summary>
        public ConstructionFace LeftSide
        {
            get { return this.Sides[0]; }
        }

        /// <summary>
        /// Cara diagonal
        /// </summary>
        public ConstructionFace DiagonalSide
        {
            get { return this.Sides[1]; }
        }

        /// <summary>
        /// Grosor de la pared del mural de esquina
        /// </summary>
        public override double Thickness
        {
            get { return m_thickness; }
            set
            {
                m_thickness = value;
            }
        }
        /// <summary>
        /// Ancho del cuadro de definición.
        /// </summary>
        public override double Width
        {
            get { return m_width; }
            set
            {
                m_width = value;
            }
        }

        /// <summary>
        /// Angle es un valor invalido para este tipo de mural
        /// </summary>
        public override double Angle
        {
            // The getter reports NaN and the setter forces the base value to 0, whatever value is
            // passed. DistanceX and DistanceY follow the same rule.
            get { return double.NaN; }
            set
            {
                base.Angle = 0;
            }
        }

        /// <summary>
        /// DistanceX es un valor invalido para este tipo de mural
        /// </summary>
        public override double DistanceX
        {
            get { return double.NaN; }
            set
            {
                base.DistanceX = 0;
            }
        }

        /// <summary>
        /// DistanceY es un valor invalido para este tipo de mural
        /// </summary>
        public override double DistanceY
        {
            get { return double.NaN; }
            set
            {
                base.DistanceY = 0;
            }
        }

        /// <summary>
        /// Este metodo genera la forma geometrica triangular por defecto del mural de esquina, con el vértice de la esquina en el origen.
        /// </summary>
        /// <returns></returns>
        private static Area GetCornerShape()
        {
            double p1 = 450;
            double p2 = 450;
            GeneralPath path = new GeneralPath();
            path.MoveTo(Point2D.Zero);
            path.LineTo(Point2D.Zero + Vector2D.OrtX * p1);


            double angle = Math.PI / 2;
            Vector2D p3 = Vector2D.OrtX.Rotate(angle);
            path.LineTo(Point2D.Zero + p3 * p2);

            path.LineTo(Point2D.Zero);
            return new Area(path);
        }

        /// <summary>
        /// Actualiza las caras con respecto a los parámetros del mural
        /// </summary>
        public override void Update()
        {
            // The shape is rebuilt before the cap surfaces and the base update, so both work from
            // the current outline.
            UpdateShape();
            UpdateCapSurfaces(true);
            base.Update();

            if (Connector != null)
            {
                // Once connected, the offsets and angle are pinned back to 0.
                DistanceX = 0;
                DistanceY = 0;
                Angle = 0;
            }
        }

        /// <summary>
        /// Al darle la colocación desde el mueble
        /// </summary>
        protected override void OnSetConnector()
        {
            base.OnSetConnector();

            Update();
        }


        /// <summary>
        /// Actualiza la forma de las caras
        /// </summary>
        public void UpdateShape()
        {
            CornerConnector cc = Connector as CornerConnector;
            // Inside a room, the shape is only rebuilt when there is a corner connector. Outside a
            // room, it uses the default right angle.
            if (cc == null && Room != null)
            {
                return;
            }

            Point2D p = Point2D.Zero + Vector2D.OrtX * Width;
            // Backside's start and the diagonal's end share the point at Width on X, which keeps
            // the triangle closed.
            BackSide.StartPoint = p;
            DiagonalSide.EndPoint = p;
            BackSide.CalculateFaceArea(true);

            // The angle is measured between the two corner faces, with the main face reversed.
            // Without a connector it is -90 degrees, so the second leg lies along +Y.
            double angle = cc == null ? -Math.PI / 2 : (-cc.Face.Direction).GetAngle(cc.AdditionalFace.Direction);
            Vector2D p3 = Vector2D.OrtX.Rotate(-angle);
            Point2D p4 = Point2D.Zero + p3 * Thickness;

            LeftSide.EndPoint = p4;
            LeftSide.CalculateFaceArea(true);

            DiagonalSide.StartPoint = p4;
            DiagonalSide.CalculateFaceArea(true);

            UpdateBaseShape();
        }

        /// <summary>
        /// Grados en los que podra ser rotado el mural de esquina
        /// </summary>
        public override bool CanModifyAngle
        {
            get { return false; }
        }

        /// <summary>
        /// Distancia en X donde se puede colocar el mural de esquina
        /// </summary>
        public override bool CanModifyDistanceX
        {
            get { return false; }
        }

        /// <summary>
        /// Distancia en Y en donde se puede colocar el mural de esquina
        /// </summary>
        public override bool CanModifyDistanceY
        {
            get { return false; }
        }

        /// <summary>
        /// Se encarga de invalidar el mural, solo si su ubicación aún es válida.
        /// </summary>
        public override void InvalidateLocation()
        {
            // Does nothing if the location is already invalid, so invalidation happens at most
            // once until the location becomes valid again.
            if (!IsValidLocation)
            {
                return;
            }
            base.InvalidateLocation();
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
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Regresa las caras frontal y posterior, serán la que son paralelas a la superficie por donde pasa el aperture
        /// </summary>
        /// <param name="frontFace"></param>
        /// <param name="backFace"></param>
        public void GetApertureFaces(out  ConstructionFace frontFace, out  ConstructionFace backFace)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Nivel en el que se coloca el mural de esquina, se lee de la habitación a la que pertenece.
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
        /// Regresa el ancho del mural de esquina (altura del mural)
        /// </summary>
        /// <param name="aperture"></param>
        /// <returns>Regresa el ancho de las caras paralelas al aperture.</returns>
        public double GetApertureThickness(Aperture aperture)
        {
            return Height;
        }

        /// <summary>
        /// Si el aperture tiene la propiedad de ser vertical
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
            // Only hollow openings may pass vertically, even though EnabledVerticalAperture is
            // always true.
            return openingType == OpeningType.Hollow;
        }

        #region IObjectSerializable Members

        /// <summary>
        /// Constructor por serialización
        /// </summary>
        protected CornerMural(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            m_thickness = info.GetDouble("m_thickness");
            m_width = info.GetDouble("m_width");
        }

        /// <summary>
        /// Seriaizar datos
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_thickness", m_thickness);
            info.AddValue("m_width", m_width);
        }

        #endregion


        #region DeepCloneable Members Helpers
        /// <summary>
        /// Clona los datos de la instancia actual en el objeto nuevo.
        /// </summary>
        /// <param name="mapDict">Mapa dado por el método base de modelo.</param>
        /// <returns>Nueva instancia del modelo.</returns>
        protected override Details.Common.DeepCloneable DeepCloneHelper(IDictionary<Details.Common.DeepCloneable, Details.Common.DeepCloneable> mapDict)
        {
            DisconnectMural();
            return new CornerMural(this, mapDict);
        }

        /// <summary>
        /// Constructor por clonación
        /// </summary>
        /// <param name="srcObj"></param>
        /// <param name="mapDict"></param>
        protected CornerMural(CornerMural srcObj, IDictionary<Details.Common.DeepCloneable, Details.Common.DeepCloneable> mapDict)
            : base(srcObj, mapDict)
        {
            m_thickness = srcObj.m_thickness;
            m_width = srcObj.m_width;
            srcObj.RestoreMuralConnections();
        }
        #endregion
    }
}

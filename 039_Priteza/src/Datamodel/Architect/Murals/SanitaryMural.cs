using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Runtime.Serialization;

using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.Architect.Murals
{
    /// <summary>
    /// Murales corriente sanitaria, representa la pared que será utilizada para colocar un inodoro, 
    /// tiene dimensiones fijas y un propietario (<see cref="SanitaryImmurementParent"/>).
    /// </summary>
     [Serializable]
    public sealed class SanitaryMural : FreeMural
    {
        /// <summary>
        /// Establece la distancia máxima en la que el mural puede adyacente a otra superficie de la habitación ya sea otro conjunto de paredes u otros muros
        /// </summary>
        public double MaxAdjoiningDistance
        {
            // Default used both for new objects and for older files that lack this key.
            get;
            set;
        } = 300;

        // FOOTSPACE

        /// <summary>
        /// Establece la profundidad del FootSpace del mural sanitario
        /// </summary>
        public double FootSpaceDepth
        {
            // NaN means the foot space size has not been set. The deserializer keeps NaN when the
            // key is missing.
            get;
            set;
        } = double.NaN;

        /// <summary>
        /// Establece la altura del FootSpace del mural sanitario
        /// </summary>
        public double FootSpaceHeight
        {
            get;
            set;
        } = double.NaN;

        /// <summary>
        ///  Constructor a partir de una forma
        /// </summary>
        /// <param name="shape"></param>
        public SanitaryMural(Area shape) : base(shape) { }

        /// <summary>
        /// This constructor has been intentionally suppressed
        /// </summary>
        /// <param name="facesShapes"></param>
        /// <param name="inverted"></param>
        public SanitaryMural(List<Shape> facesShapes, bool inverted) : base(facesShapes, inverted)
        {
            // The base constructor has already run by the time this throws, so no object is ever
            // returned.
            throw new NotImplementedException("do not use this constructor");
        }

        /// <summary>
        /// Asigna los parámeros para la conformación del mural, dichos parámetros no cambian la altura o el ancho del mural, unicamente las propiedades del mismo.
        /// </summary>
        /// <param name="muralSize"></param>
        /// <param name="muralHeight"></param>
        /// <param name="segmentLength"></param>
        /// <param name="cutCorners"></param>
        public void SetParameters(double muralSize, double muralHeight, double segmentLength, bool cutCorners)
        {
            MuralSize = muralSize;
            MuralHeight = muralHeight;
            SegmentLength = segmentLength;
            CutCorners = cutCorners;
        }

        /// <summary>
        /// Corte de esquinas activado
        /// </summary>
        public bool CutCorners { get; private set; }

        /// <summary>
        /// Tamaño del mural, (medida de 3 lados del mural)
        /// </summary>
        public double MuralSize { get; private set; }

        /// <summary>
        /// Altura del mural
        /// </summary>
        public double MuralHeight { get; private set; }

        /// <summary>
        /// Longitud del segmento
        /// </summary>
        public double SegmentLength { get; private set; }

        /// <summary>
        /// Establece si el tamaño del mural sanitario será corregido de acuerdo con el superhecho o mientos de colocación
        /// </summary>
        public bool CorrectMuralSize { get; set; }

        /// <summary>
        /// Establece si esta activado el foot space
        /// </summary>
        public bool EnabledFootSpace { get; set; }

        /// <summary>
        /// Establece si esta activado la luz del foot space
        /// </summary>
        public bool EnabledFootSpaceLight { get; set; }

        /// <summary>
        /// Información de los materiales utilizados
        /// </summary>
        public object MuralMaterialInfo { get; set; }

        /// <summary>
        /// Propietario del mural sanitario
        /// </summary>
        public RoomObject SanitaryImmurementParent { get; set; }

        /// <summary>
        /// Constructor de deserialización
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        private SanitaryMural(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // These four keys are required, and loading fails if any of them is missing. The
            // fields read through infoEx are optional and fall back to their defaults.
            MuralSize = info.GetDouble("MuralSize");
            MuralHeight = info.GetDouble("MuralHeight");
            SegmentLength = info.GetDouble("SegmentLength");
            CutCorners = info.GetBoolean("CutCorners");

            // The fallback values here must match the property initializers, so that older files
            // load the same way as new objects.
            SerializationInfoEx infoEx = new SerializationInfoEx(info);
            MaxAdjoiningDistance = infoEx.GetValue("MaxAdjoiningDistance", 300.0);
            CorrectMuralSize = infoEx.GetValue("CorrectMuralSize", false);
            EnabledFootSpace = infoEx.GetValue("EnabledFootSpace", false);
            EnabledFootSpaceLight = infoEx.GetValue("EnabledFootSpaceLight", false);

            FootSpaceDepth = infoEx.GetValue("FootSpaceDepth", double.NaN);
            FootSpaceHeight = infoEx.GetValue("FootSpaceHeight", double.NaN);
        }

        /// <summary>
        /// Serialización del objeto
        /// </summary>
        /// <param name="info">Datos de información del objeto</param>
        /// <param name="context">Contexto</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Every key written here has to match a key read by the deserialization constructor.
            base.GetObjectData(info, context);
            info.AddValue("MuralSize", MuralSize);
            info.AddValue("MuralHeight", MuralHeight);
            info.AddValue("SegmentLength", SegmentLength);
            info.AddValue("CutCorners", CutCorners);
            info.AddValue("MaxAdjoiningDistance", MaxAdjoiningDistance);

            info.AddValue("EnabledFootSpace", EnabledFootSpace);
            info.AddValue("EnabledFootSpaceLight", EnabledFootSpaceLight);
            info.AddValue("FootSpaceDepth", FootSpaceDepth);
            info.AddValue("FootSpaceHeight", FootSpaceHeight);

            info.AddValue("CorrectMuralSize", CorrectMuralSize);
        }

        /// <summary>
        /// Clonación interna
        /// </summary>
        /// <param name="mapDict"></param>
        /// <returns></returns>
        protected override Details.Common.DeepCloneable DeepCloneHelper(IDictionary<Details.Common.DeepCloneable, Details.Common.DeepCloneable> mapDict)
        {
            // The source is disconnected while it is copied, and its connections are restored at
            // the end of the cloning constructor. Every DeepCloneHelper in these murals follows
            // this pattern.
            DisconnectMural();
            return new SanitaryMural(this, mapDict);
        }

        /// <summary>
        /// Constructor por clonación
        /// </summary>
        /// <param name="srcObj"></param>
        /// <param name="mapDict"></param>
        private SanitaryMural(SanitaryMural srcObj, IDictionary<Details.Common.DeepCloneable, Details.Common.DeepCloneable> mapDict)
            : base(srcObj, mapDict)
        {
            MuralSize = srcObj.MuralSize;
            MuralHeight = srcObj.MuralHeight;
            SegmentLength = srcObj.SegmentLength;
            CutCorners = srcObj.CutCorners;
            MaxAdjoiningDistance = srcObj.MaxAdjoiningDistance;
            EnabledFootSpace = srcObj.EnabledFootSpace;
            EnabledFootSpaceLight = srcObj.EnabledFootSpaceLight;
            FootSpaceDepth = srcObj.FootSpaceDepth;
            FootSpaceHeight = srcObj.FootSpaceHeight;
            CorrectMuralSize = srcObj.CorrectMuralSize;
            // Restores the source, not the clone. This must stay last so the base copy runs while
            // the source is still disconnected.
            srcObj.RestoreMuralConnections();
        }
    }
}

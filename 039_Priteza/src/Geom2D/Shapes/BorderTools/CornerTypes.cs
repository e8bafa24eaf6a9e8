namespace Priteza.Geom2D.Shapes.BorderTools
{
    public enum CornerTypes
    {
        /// <summary>
        /// Länge der Linien durch Überdeckung gleich Dicke des Einfassungsmaterials.
        /// </summary>
        Ort,
        /// <summary>
        /// Länge der Linien ergibt das Volle maß der Einfassungsmaterials. Zwei überlappende Kanten.
        /// </summary>
        Non,
        /// <summary>
        /// Corners are filled by pieces along the lines between the corner points.
        /// </summary>
        Line,
        Closed = 3,
        Empty = 4,
        MITER = 5,
        Normal = 6,
        OUTER_ROUNDED = 7,
        Round = 8,
        Sharp = 9,
        Tangent1 = 10,
    }
}

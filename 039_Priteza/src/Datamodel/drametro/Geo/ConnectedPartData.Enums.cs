/*
 * Enumerates two kinds of connected-part data and a set of transformation kinds.
 */
using System.Drawing.Drawing2D;
using Priteza.Geom3D;

namespace Priteza.Datamodel.drametro.Geo
{
    public enum ConnectedPartDataTypes
    {
        PunktGeometry = 1,
        Geometry = 2
    }

    public enum TransformationTypes
    {
        None,
        Rotation,
        Translation,
        Scaling,
        TranslationInXDirection,
        TranslationInYDirection,
        TranslationInZDirection,
        ScalingInXDirection,
        ScalingInYDirection,
        ScalingInZDirection,
        StretchInDirectionOfPositive_X_axis,
        StretchInDirectionOfPositive_Y_axis,
        StretchInDirectionOfPositive_Z_axis,
        StretchInDirectionOfNegative_X_axis,
        StretchInDirectionOfNegative_Y_axis,
        StretchInDirectionOfNegative_Z_axis,
        /// <summary>
        /// Sliding aliases Translation (2), so the implicit numbering continues from 2: Vector
        /// becomes 3 and Center 4, the same values as Scaling and TranslationInXDirection, and such
        /// pairs compare equal.
        /// </summary>
        Sliding = Translation,
        Vector,
        Center
    }
}

/*
 * Ways a sanitary object can be dimensioned, numbered zero to four.
 */
namespace Priteza.Datamodel.Architect.SanitaryObjects
{
    public enum SanitaryDimensioningTypes
    {
        Sides,
        TopCenter,
        Midpoint,
        SidesAndTopCenter,
        PointAndElevation
    }
}

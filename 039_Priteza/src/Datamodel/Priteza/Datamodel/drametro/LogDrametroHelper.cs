
/*
 * StateDrametroObject takes implicit values 0–2; LogLevel rises with severity from Debug 0 to
 * Fatal 4.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.drametro
{
    public enum StateDrametroObject
    {
        NormalsRebuild,
        NormalsFlip,
        DoubleSide,
    }

    public enum LogLevel
    {
        Debug = 0,
        Info = 1,
        Warning = 2,
        Error = 3,
        Fatal = 4
    }
}

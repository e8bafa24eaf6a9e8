/*
 * Lists the export file formats; Other is explicitly zero, so it is the default value.
 */
namespace Priteza.CylaRex.Export
{
    public enum FileFormats
    {
        Other = 0,
        Format3DS,
        Collada,
        AutoCadFormat,

    }
}

/*
 * Names three resource sources, File, Stream and Zip, with fixed values 0 to 2.
 */
namespace Priteza.LorleRel.Layout.Scene3DOpenDocument
{
    public enum ResourceOrigin
    {
        File = 0,
        Stream = 1,
        Zip = 2
    }
}

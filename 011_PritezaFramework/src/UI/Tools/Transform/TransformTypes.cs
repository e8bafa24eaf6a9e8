/*
 * Transform kinds: Standard is 1 and Free is -2, so neither is the default 0.
 */
namespace Priteza.Framework.UI.Tools.Transform
{
    public enum TransformTypes
    {
        Standard=0x01,
        Free=-2
    }
}

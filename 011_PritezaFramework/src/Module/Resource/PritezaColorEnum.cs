/*
 * Named color slots. Fixed is -1, so the other members count up from ControlDefault at 0.
 */
namespace Priteza.Framework.Module.Resource
{
    public enum PritezaColorEnum
    {
        Fixed = -1,
        ControlDefault,
        Main,
        MainLight,
        MainDark,
        Text,
        MainWhite
    }
}

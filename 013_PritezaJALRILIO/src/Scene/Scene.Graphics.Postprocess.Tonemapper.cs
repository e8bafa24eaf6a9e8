/*
 * Declares the tonemapping curve choices, the exposure modes and a parameterless delegate that
 * returns a yes-or-no activation answer.
 */
using System.Runtime.CompilerServices;

namespace Priteza.JALRILIO.Scene
{
    public enum TonemapperTypes {
        Standard,
        Filmic,
        ACES
    }

    public enum TonemapperExposureMode {
        Disabled,
        Auto,
        AutoLockedWrite,
        LockedRead,
    }

    public delegate bool TriggerActivation();
}

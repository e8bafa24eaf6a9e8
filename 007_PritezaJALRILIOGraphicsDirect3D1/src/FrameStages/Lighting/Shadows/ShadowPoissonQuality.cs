/*
 * Quality values skip 3 and jump to 4. In the technique flags Hard is 0, meaning neither the PCF
 * nor the PCSS bit is set.
 */
using System;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Shadows
{
    public enum ShadowPoissonQuality
    {
        Low = 0,
        Average = 1,
        High = 2,
        Ultra = 4,
    }

    [Flags]
    public enum ShadowTechniqueType
    {
        Hard = 0,
        PCF = 1,
        PCSS = 2
    }
    
}

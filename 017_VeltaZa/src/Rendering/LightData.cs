/*
 * Bit flags with one bit per light property, so they can be combined: Position | Color is 0xC.
 * Whole sets all 31 bits below the sign bit.
 */
using System;

namespace VeltaZa.Rendering
{
    [Flags]
    public enum LightData
    {
        Type = 0x1,
        
        Enabled = 0x2,
        
        Position = 0x4,
        
        Color = 0x8,
        
        Direction = 0x10,
        
        ConstAttenuation = 0x20,
        
        LinearAttenuation = 0x40,
        
        QuadraticAttenuation = 0x80,
        
        InnerConeAngle = 0x100,
        
        OuterConeAngle = 0x200,
        
        Whole = 0x7fffffff
    }
}

using System;
using GalmeRel;

namespace VeltaZa.Rendering
{
    /// <summary>
    /// Each member is one bit so attributes combine with |. New members need the next unused power
    /// of two, 0x8000.
    /// </summary>
    [Flags]
    public enum AdvancedEffectAttributes
    {
        /// <summary>
        /// Because Unknown is zero, HasFlag(Unknown) returns true for every value.
        /// </summary>
        Unknown = 0x0,

        // Summary:
        //     Vertex position
        Position = 0x1,
        
        // Summary:
        //     Vertex normal
        Normal = 0x2,
        
        // Summary:
        //     Texture coordinates
        Texture = 0x4,
        
        // Summary:
        //     Environment map for reflection effect
        EnvironmentMap = 0x8,
        
        // Summary:
        //     Stencil mirror effect
        StencilMirror = 0x10,
        
        // Summary:
        //     Reflection map for glossiness
        ReflectionMap = 0x20,
        
        // Summary:
        //     Bump map for phantom
        BumpMap = 0x40,
        
        // Summary:
        //     Make empty shadow map for partition room calculation algorithm
        MakeShadowMap = 0x80,

        GBufferPositionObjIDNormalMap = 0x100,

        GBufferPositionObjIDMap = 0x200,

        GBufferNormalMap = 0x400,

        AlphaChannel = 0x800,

        Normals = 0x1000,

        Wireframe = 0x2000,

        TransparencyVolume = 0x4000,

        /// <summary>
        /// All sets every bit below the sign bit, so it also covers members added later.
        /// </summary>
        All = 0x7fffffff
    }
}

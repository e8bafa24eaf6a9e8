using System;
using System.Runtime.InteropServices;

using GalmeRel;

namespace Priteza.JALRILIO.Graphics.Direct3D11
{
    public enum DeviceVersion
    {
        Direct3D11,
    }

    /// <summary>
    /// IExternalShaderBytecodeCompiler is used to move compiled shaders between RenderView.
    /// 
    /// ALL shaders are compiled by default, but are not shared by RenderView. Only the bytecode can be shared, 
    /// as PS, VS, VSStreamOutput... are separately created for every RenderView. 
    /// 
    /// ShaderBytecode can be shared between RenderViews if created with the same externalShaderBytecodeCompiler instance.
    /// </summary>
    public interface IExternalShaderBytecodeCompiler
    {
        /// <summary>
        /// Returns false when no bytecode is produced; the bytecode is shareable only between views
        /// using the same compiler instance.
        /// </summary>
        bool TryCompile(string srcFile, string functionName, string profileString, SharpDX.Direct3D.ShaderMacro[] defines, out SharpDX.D3DCompiler.ShaderBytecode bytecode);
    }

    public interface IRenderBuffer : IDisposable
    {
        string DebugName { get; set; }
    }

    /// <summary>
    /// Packed to 64 bytes: Float3 plus ten floats plus Float3 is 12 + 40 + 12; the layout must stay
    /// in step with the shader material struct.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MaterialShaderStruct
    {
        public const int SIZE_OF = 64;

        public Float3 diffuse;                 //Diffuse Color

        public float ambient;
        public float emissive;
        public float opacity;
        public float reflectivity;
        public float brdf0Degree;
        public float brdf90Degree;
        public float brdfCurve;
        public float glossiness;
        public float specular;                //Specaular Intensity
        public float metalMode;
        /// <summary>
        /// Padding that brings the struct up to SIZE_OF.
        /// </summary>
        public Float3 dummyMaterial;
    }
}

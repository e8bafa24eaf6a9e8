/*
 * Supplies the two shader stages that VXGI needs for voxelization. The geometry shader comes
 * straight from the VXGI system, and the given source, entry point and macros are not used for it.
 * The pixel shader is first compiled from the composed material code and then passed to VXGI,
 * which returns the final voxelization pixel shader. Both methods turn a non-OK VXGI status into
 * an InvalidOperationException.
 */
using System;
using SharpDX.D3DCompiler;

namespace Priteza.JALRILIO.Graphics.Direct3D11.VXGI
{
    internal partial class VxgiShaderCompiler
    {
        /// <summary>The geometry shader that VXGI supplies for voxelizing the scene.</summary>
        private unsafe ShaderBytecode CreateVoxelizationGeometryShaderBytecode(string srcFile, string functionName, string profileString, SharpDX.Direct3D.ShaderMacro[] defines)
        {
            var status = global::Module1.VxgiSystem_GetVoxelizationGeometryShader(m_pVxgiSystem, out byte[] bytecode);
            if (status != global::VXGI.Status.Enum.OK)
                throw new InvalidOperationException("VXGI failed to create the voxelization geometry shader: " + status);
            return new ShaderBytecode(bytecode);
        }

        /// <summary>
        /// Compiles the material pixel shader of the permutation from the composed lighting and
        /// voxelization code, and lets VXGI build the voxelization pixel shader around it.
        /// </summary>
        private unsafe ShaderBytecode CreateVoxelizationPixelShaderBytecode(string srcFile, string functionName, string profileString, SharpDX.Direct3D.ShaderMacro[] defines)
        {
            // Null macros become an empty array, so composing the code never has to handle null.
            string code = ComposeShaderCode(defines ?? new SharpDX.Direct3D.ShaderMacro[0]);
            // Includes are resolved from assembly resources. The compilation result is disposed
            // when the block ends, so its bytecode is handed to VXGI inside the block.
            using (CompilationResult userShader = ShaderBytecode.Compile(code, functionName, profileString, ShaderCompilerHelper.GetShaderFlags(), EffectFlags.None, null, new AssemblyResourceInclude(), srcFile))
            {
                // Null bytecode means compilation failed, and the compiler's message is added to
                // the exception text.
                if (userShader.Bytecode == null)
                    throw new InvalidOperationException("Compiling " + srcFile + " [" + functionName + "] failed: " + userShader.Message);

                var status = global::Module1.VxgiSystem_GetVoxelizationPixelShader(m_pVxgiSystem, userShader.Bytecode.Data, out byte[] bytecode);
                if (status != global::VXGI.Status.Enum.OK)
                    throw new InvalidOperationException("VXGI failed to create the voxelization pixel shader: " + status);
                return new ShaderBytecode(bytecode);
            }
        }
    }
}

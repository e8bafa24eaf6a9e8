/*
 * Supplies shader bytecode for the VXGI sources as an external compiler. The constructor reads the
 * voxelization and compose HLSL sources from embedded resources once and keeps them in fields.
 * TryCompile matches on the source file name: compose shaders are compiled directly from the
 * stored text with the D3D compiler, while voxelization shaders are dispatched by shader profile
 * to dedicated builders. ComposeShaderCode assembles one preprocessed source from the permutation
 * defines, fixed feature defines, lighting and shadow headers and the voxelization code.
 */
using System;
using Priteza.JALRILIO.Graphics.Direct3D11;
using Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting;

namespace Priteza.JALRILIO.Graphics.Direct3D11.VXGI
{
    internal partial class VxgiShaderCompiler : IExternalShaderBytecodeCompiler
    {
        private LightingFrameStageResources m_refStageResources;
        private unsafe VxgiSystem* m_pVxgiSystem;
        private string m_refVoxelizationpsHlslCode;
        private string m_refComposeHlslCode;

        public unsafe VxgiShaderCompiler(LightingFrameStageResources stageResources,
                                         VxgiSystem* vxgiSystem)
        {
            m_refStageResources = stageResources;
            m_pVxgiSystem = vxgiSystem;

            m_refVoxelizationpsHlslCode = null;
            m_refComposeHlslCode = null;

            // Load files.
            m_refVoxelizationpsHlslCode = ShaderCompilerHelper.ReadShaderSourceFromResources("VXGI_Voxelization.hlsl");
            m_refComposeHlslCode        = ShaderCompilerHelper.ReadShaderSourceFromResources("VXGI_Compose.hlsl");
        }

        /// <summary>
        /// Returns true when it produced bytecode and false, with null bytecode, for any file name
        /// it does not recognise, so the caller can tell an unhandled file apart.
        /// </summary>
        public virtual unsafe bool TryCompile(string srcFile, string functionName, string profileString, SharpDX.Direct3D.ShaderMacro[] defines, out SharpDX.D3DCompiler.ShaderBytecode bytecode)
        {
            if (srcFile == "VXGI_Compose.hlsl")
            {
                SharpDX.D3DCompiler.ShaderFlags shaderFlags = ShaderCompilerHelper.GetShaderFlags();

                // Include directives inside the compose source are resolved through this handler.
                SharpDX.D3DCompiler.Include includeHandler = new AssemblyResourceInclude();
                
                SharpDX.DataStream secondaryData = null;
                // Compiles the text cached in the constructor, not a file read from disk at this
                // point.
                SharpDX.D3DCompiler.CompilationResult compilationResult = SharpDX.D3DCompiler.ShaderBytecode.Compile(m_refComposeHlslCode, functionName, profileString, shaderFlags, SharpDX.D3DCompiler.EffectFlags.None, defines, includeHandler, string.Empty, SharpDX.D3DCompiler.SecondaryDataFlags.None, secondaryData);

                // CompilationResult converts implicitly to ShaderBytecode here.
                bytecode = compilationResult;
                return true;
            }           
            else if (srcFile == "VXGI_Voxelization.hlsl")
            {
                // Only the geometry and pixel shader model 5.0 profiles are handled for
                // voxelization; a vs_5_0 request, for example, reaches the throw below instead of
                // returning false.
                if (profileString == "gs_5_0")
                {
                    bytecode = CreateVoxelizationGeometryShaderBytecode(srcFile, functionName, profileString, defines);
                    return true;
                }
                else if (profileString == "ps_5_0")
                {
                    bytecode = CreateVoxelizationPixelShaderBytecode(srcFile, functionName, profileString, defines);
                    return true;
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
            }

            // Reached only for file names other than the two matched above.
            bytecode = null;
            return false;
        }

        private string ComposeShaderCode(SharpDX.Direct3D.ShaderMacro[] defines)
        {
            // Initialize the shader source preprocessor.            
            CustomShaderPreprocessor preprocessor = new CustomShaderPreprocessor();

            // Append permutation defines.
            for (int i = 0; i < defines.Length; i++)
            {
                SharpDX.Direct3D.ShaderMacro define = defines[i];
                preprocessor.AppendLine("#define " + define.Name + " " + define.Definition);
            }

            // Append JALRILIO specific defines.
            preprocessor.AppendLine("#define EFFECT_FEATURE_VXGI");
            preprocessor.AppendLine("#define EFFECT_FEATURE_SHADOWS_HARD");
            preprocessor.AppendLine();

            // Append only the shader files required for the compose shaders.
            preprocessor.AppendLine(ShaderCompilerHelper.ReadShaderSourceFromResources("LightingRendering.hlsl"));
            preprocessor.AppendLine(ShaderCompilerHelper.ReadShaderSourceFromResources("UE4_ShadingModelInterface.hlsl"));
            preprocessor.Include("UE4_Common.hlsl", ShaderCompilerHelper.ReadShaderSourceFromResources("UE4_Common.hlsl"));
            preprocessor.Include("UE4_LightAccumulator.hlsl", ShaderCompilerHelper.ReadShaderSourceFromResources("UE4_LightAccumulator.hlsl"));
            preprocessor.Include("UE4_Definitions.hlsl", ShaderCompilerHelper.ReadShaderSourceFromResources("UE4_Definitions.hlsl"));
            preprocessor.Include("UE4_ShadingModels.hlsl", ShaderCompilerHelper.ReadShaderSourceFromResources("UE4_ShadingModels.hlsl"));
            preprocessor.Include("UE4_BRDF.hlsl", ShaderCompilerHelper.ReadShaderSourceFromResources("UE4_BRDF.hlsl"));
            preprocessor.Include("LightingCommon.hlsl", ShaderCompilerHelper.ReadShaderSourceFromResources("LightingCommon.hlsl"));
            preprocessor.Include("UE4_LightingConstants.hlsl", ShaderCompilerHelper.ReadShaderSourceFromResources("UE4_LightingConstants.hlsl"));
            preprocessor.Include("LightingPerStageConstants.hlsl", ShaderCompilerHelper.ReadShaderSourceFromResources("LightingPerStageConstants.hlsl"));
            preprocessor.Include("LightingPerDrawConstants.hlsl", ShaderCompilerHelper.ReadShaderSourceFromResources("LightingPerDrawConstants.hlsl"));
            preprocessor.Include("ShadowsSimple.hlsl", ShaderCompilerHelper.ReadShaderSourceFromResources("ShadowsSimple.hlsl"));
            preprocessor.Include("ShadowConstants.hlsl", ShaderCompilerHelper.ReadShaderSourceFromResources("ShadowConstants.hlsl"));
            preprocessor.AppendLine(ShaderCompilerHelper.ReadShaderSourceFromResources("LightingPerDrawConstants2.hlsl"));
            // The voxelization source goes last, after all the lighting and shadow code appended
            // before it.
            preprocessor.AppendLine(m_refVoxelizationpsHlslCode);


            // Generate the shader source code by running the preprocessor.
            return preprocessor.ToString();
        }            
    }
}

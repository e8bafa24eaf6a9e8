using System.IO;
using System.Text;
using SharpDX.D3DCompiler;

namespace Priteza.JALRILIO.Graphics.Direct3D11
{
    /// <summary>
    /// Resolves the #include files of shader sources from the shaders embedded in this assembly.
    /// </summary>
    public class AssemblyResourceInclude : Include
    {
        public Stream Open(IncludeType type, string fileName, Stream parentStream)
        {
            return new MemoryStream(Encoding.UTF8.GetBytes(ShaderCompilerHelper.ReadShaderSourceFromResources(fileName)));
        }

        public void Close(Stream stream)
        {
            stream.Dispose();
        }
    }
}

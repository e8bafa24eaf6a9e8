// Stand-in for SharpDX.D3DCompiler (shader bytecode, compilation results, compile flags): only the
// members that the Direct3D 11 render system (007, 020) calls. Bytecode is kept and streamed as plain
// bytes; there is no HLSL compiler on this machine, so Compile returns a failed result.
using System;
using System.IO;
using SharpDX.Direct3D;

namespace SharpDX.D3DCompiler
{
    [Flags]
    public enum ShaderFlags
    {
        None = 0,
        Debug = 1,
        SkipValidation = 2,
        SkipOptimization = 4,
        PackMatrixRowMajor = 8,
        PackMatrixColumnMajor = 16,
    }

    [Flags]
    public enum EffectFlags
    {
        None = 0,
    }

    [Flags]
    public enum SecondaryDataFlags
    {
        None = 0,
    }

    public enum IncludeType
    {
        Local = 0,
        System = 1,
    }

    /// <summary>Resolves the #include files of a shader source.</summary>
    public interface Include
    {
        Stream Open(IncludeType type, string fileName, Stream parentStream);

        void Close(Stream stream);
    }

    /// <summary>Compiled shader code.</summary>
    public class ShaderBytecode : DisposeBase
    {
        public ShaderBytecode(byte[] data)
        {
            Data = data ?? throw new ArgumentNullException(nameof(data));
        }

        public byte[] Data { get; private set; }

        public static implicit operator byte[](ShaderBytecode shaderBytecode)
        {
            return shaderBytecode?.Data;
        }

        /// <summary>Writes the bytecode to the stream.</summary>
        public void Save(Stream stream)
        {
            stream.Write(Data, 0, Data.Length);
        }

        /// <summary>Reads bytecode from the current position of the stream to its end.</summary>
        public static ShaderBytecode FromStream(Stream stream)
        {
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return new ShaderBytecode(memory.ToArray());
            }
        }

        /// <summary>Compiles HLSL source. No HLSL compiler exists on this machine: the result holds no bytecode.</summary>
        public static CompilationResult Compile(string shaderSource, string entryPoint, string profile, ShaderFlags shaderFlags = ShaderFlags.None, EffectFlags effectFlags = EffectFlags.None, ShaderMacro[] defines = null, Include include = null, string sourceFileName = "unknown", SecondaryDataFlags secondaryDataFlags = SecondaryDataFlags.None, DataStream secondaryData = null)
        {
            if (shaderSource == null)
            {
                throw new ArgumentNullException(nameof(shaderSource));
            }

            return new CompilationResult(null, new Result(unchecked((int)0x8007007E)), sourceFileName + ": the HLSL compiler (d3dcompiler_47.dll) is not available.");
        }

        protected override void Dispose(bool disposing)
        {
            Data = null;
        }
    }

    /// <summary>Result of a compilation: the bytecode when it succeeded, and the compiler's messages.</summary>
    public class CompilationResult : DisposeBase
    {
        public CompilationResult(ShaderBytecode bytecode, Result resultCode, string message)
        {
            Bytecode = bytecode;
            ResultCode = resultCode;
            Message = message;
        }

        public ShaderBytecode Bytecode { get; private set; }

        public Result ResultCode { get; }

        public bool HasErrors => ResultCode.Failure;

        public string Message { get; }

        public static implicit operator ShaderBytecode(CompilationResult result)
        {
            return result?.Bytecode;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Bytecode?.Dispose();
            }
            Bytecode = null;
        }
    }
}

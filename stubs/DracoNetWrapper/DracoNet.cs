// Stand-in for DracoNetWrapper.DracoNet, the managed entry of the native Draco encoder. The
// encoder itself is not here: every call reports failure (-1) and leaves the file as it is,
// which GLTFExporter reports and treats as an uncompressed export.
using System.IO;

namespace DracoNetWrapper
{
    public class DracoNet
    {
        /// <summary>
        /// Would compress the meshes of a glTF file with the given position and texture coordinate
        /// quantization bits; returns -1 because no encoder is present.
        /// </summary>
        public int DracoEncodeGltf(string inputPath, string outputPath, int positionQuantization, int textureQuantization)
        {
            if (!File.Exists(inputPath))
                throw new FileNotFoundException("glTF file not found.", inputPath);
            return -1;
        }
    }
}

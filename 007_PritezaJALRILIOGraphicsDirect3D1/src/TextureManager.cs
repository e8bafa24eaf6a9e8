/*
 * Turns image files into shader-readable Direct3D 11 textures. LoadDDSFromFile reads the whole
 * file and pins it for LoadDDSFromMemory, which parses the header, picks a DXGI format and points
 * one DataBox per mip level into those same bytes. The buffer must therefore stay pinned until the
 * texture has been created. LoadHDRFromFile uses ReadLine to walk the Radiance header for the
 * size, decodes each run-length encoded scanline into float RGBA and uploads the result as an
 * immutable texture.
 */
using System;
using System.IO;
using System.Text;
using SharpDX;
using SharpDX.Direct3D11;
using SharpDX.DXGI;
using Device = SharpDX.Direct3D11.Device;

namespace Priteza.JALRILIO.Graphics.Direct3D11
{
    /// <summary>
    /// Reads DDS and Radiance HDR images into textures. Block compression of other images has no
    /// encoder here: <see cref="CreateBCTexture"/> gives null and the loader keeps them uncompressed.
    /// </summary>
    public static unsafe class TextureManager
    {
        private const uint DDS_MAGIC = 0x20534444; // "DDS "
        private const int DDS_HEADER_SIZE = 124;
        private const uint DDPF_FOURCC = 0x4;
        private const uint DDPF_RGB = 0x40;

        public static Texture2D LoadDDSFromFile(Device device, string path)
        {
            var data = File.ReadAllBytes(path);
            // The array stays pinned while LoadDDSFromMemory runs, which covers the texture
            // creation that reads the mip data from it.
            fixed (byte* pointer = data)
                return LoadDDSFromMemory(device, pointer, (ulong)data.Length);
        }

        /// <summary>Creates a texture from a DDS image of one 2D surface with its mip chain.</summary>
        public static Texture2D LoadDDSFromMemory(Device device, byte* data, ulong size)
        {
            // The check needs the 4-byte magic plus the 124-byte header, 128 bytes in all, before
            // any header field is read.
            if (size < 4 + DDS_HEADER_SIZE || *(uint*)data != DDS_MAGIC)
                throw new InvalidDataException("Not a DDS image.");

            // Indexes count uint fields after the magic, so header[2] sits at byte 12 of the file.
            uint* header = (uint*)(data + 4);
            int height = (int)header[2];
            int width = (int)header[3];
            // A mip count of 0 is read as a single level.
            int mipLevels = Math.Max(1, (int)header[6]);
            uint pixelFormatFlags = header[19];
            uint fourCC = header[20];
            uint rgbBitCount = header[21];
            uint redMask = header[22];
            long offset = 4 + DDS_HEADER_SIZE;

            Format format;
            if ((pixelFormatFlags & DDPF_FOURCC) != 0)
            {
                // The FourCC's four bytes are turned into an ASCII string so they can be matched
                // against the names below.
                switch (Encoding.ASCII.GetString(BitConverter.GetBytes(fourCC)))
                {
                    case "DXT1": format = Format.BC1_UNorm; break;
                    case "DXT3": format = Format.BC2_UNorm; break;
                    case "DXT5": format = Format.BC3_UNorm; break;
                    case "DX10":
                        // DX10 images carry a 20-byte extended header after the main one, and its
                        // first uint is the DXGI format. The pixel data starts after this extended
                        // header.
                        format = (Format)(*(uint*)(data + offset));
                        offset += 20;
                        break;
                    default: throw new NotSupportedException("Unsupported DDS pixel format.");
                }
            }
            else if ((pixelFormatFlags & DDPF_RGB) != 0 && rgbBitCount == 32)
            {
                // A red mask in the lowest byte means R,G,B,A byte order. Any other 32-bit mask is
                // read as B,G,R,A.
                format = redMask == 0x000000ff ? Format.R8G8B8A8_UNorm : Format.B8G8R8A8_UNorm;
            }
            else
            {
                throw new NotSupportedException("Unsupported DDS pixel format.");
            }

            // BC1 to BC5 and BC6H to BC7 are contiguous ranges of the DXGI format enumeration, so
            // two range checks find every block-compressed format.
            bool isBlockCompressed = format >= Format.BC1_Typeless && format <= Format.BC5_SNorm || format >= Format.BC6H_Typeless && format <= Format.BC7_UNorm_SRgb;
            // The BC1 and BC4 formats listed here use 8 bytes per 4x4 block, and every other
            // format uses 16.
            int blockBytes = format == Format.BC1_UNorm || format == Format.BC1_UNorm_SRgb || format == Format.BC4_UNorm || format == Format.BC4_SNorm ? 8 : 16;
            int bytesPerPixel = isBlockCompressed ? 0 : (int)(FormatHelper.SizeOfInBytes(format));

            var boxes = new DataBox[mipLevels];
            int mipWidth = width, mipHeight = height;
            for (int i = 0; i < mipLevels; i++)
            {
                // Example: BC1 at width 10 has (10+3)/4 = 3 blocks per row, so 3*8 = 24 bytes. A
                // 2x2 mip still takes one whole block.
                int rowPitch = isBlockCompressed ? Math.Max(1, (mipWidth + 3) / 4) * blockBytes : mipWidth * bytesPerPixel;
                int rows = isBlockCompressed ? Math.Max(1, (mipHeight + 3) / 4) : mipHeight;
                // Throws instead of letting a mip level reach past the end of the buffer.
                if (offset + (long)rowPitch * rows > (long)size)
                    throw new InvalidDataException("The DDS image is truncated.");
                // The box points into the caller's buffer rather than into a copy.
                boxes[i] = new DataBox((IntPtr)(data + offset), rowPitch, rowPitch * rows);
                offset += (long)rowPitch * rows;
                // Each level halves with rounding down but never drops below 1: a width of 5
                // becomes 2, then 1.
                mipWidth = Math.Max(1, mipWidth / 2);
                mipHeight = Math.Max(1, mipHeight / 2);
            }

            var description = new Texture2DDescription
            {
                Width = width,
                Height = height,
                MipLevels = mipLevels,
                ArraySize = 1,
                Format = format,
                SampleDescription = new SampleDescription(1, 0),
                Usage = ResourceUsage.Default,
                BindFlags = BindFlags.ShaderResource,
                CpuAccessFlags = CpuAccessFlags.None,
                OptionFlags = ResourceOptionFlags.None
            };
            return new Texture2D(device, description, boxes);
        }

        /// <summary>Creates a float RGBA texture from a run-length encoded Radiance HDR (RGBE) file.</summary>
        public static Texture2D LoadHDRFromFile(Device device, string path)
        {
            var data = File.ReadAllBytes(path);
            int position = 0;
            string line;
            int width = 0, height = 0;
            while ((line = ReadLine(data, ref position)) != null)
            {
                // A resolution line such as -Y 512 +X 768 gives height 512 from the second token
                // and width 768 from the fourth.
                if (line.StartsWith("-Y ") || line.StartsWith("+Y "))
                {
                    var parts = line.Split(' ');
                    height = int.Parse(parts[1]);
                    width = int.Parse(parts[3]);
                    break;
                }
            }
            // Also catches a file with no resolution line, where width and height are still 0.
            if (width <= 0 || height <= 0)
                throw new InvalidDataException("Not a Radiance HDR image.");

            var pixels = new float[width * height * 4];
            var scanline = new byte[width * 4];
            for (int y = 0; y < height; y++)
            {
                // Each scanline starts with 2, 2 and two width bytes. Only this run-length form is
                // decoded, and the two width bytes are skipped.
                if (position + 4 > data.Length || data[position] != 2 || data[position + 1] != 2)
                    throw new NotSupportedException("Only run-length encoded HDR images are supported.");
                position += 4;
                // Channels are stored one after another across the whole scanline: every R byte,
                // then G, then B, then the shared exponent.
                for (int channel = 0; channel < 4; channel++)
                {
                    for (int x = 0; x < width;)
                    {
                        int count = data[position++];
                        // A count above 128 is a run, so 130 repeats the next byte twice. A
                        // smaller count is followed by that many literal bytes.
                        if (count > 128)
                        {
                            count -= 128;
                            byte value = data[position++];
                            for (int i = 0; i < count; i++) scanline[(x++) * 4 + channel] = value;
                        }
                        else
                        {
                            for (int i = 0; i < count; i++) scanline[(x++) * 4 + channel] = data[position++];
                        }
                    }
                }
                for (int x = 0; x < width; x++)
                {
                    int exponent = scanline[x * 4 + 3];
                    // Each value is mantissa * 2^(e-136), which is 2^(e-128) scaled by 1/256.
                    // Example: mantissa 128 with exponent 129 gives 128 * 2^-7 = 1.0. Exponent 0
                    // decodes as black.
                    float scale = exponent == 0 ? 0f : (float)Math.Pow(2, exponent - 136);
                    int pixel = (y * width + x) * 4;
                    pixels[pixel] = scanline[x * 4] * scale;
                    pixels[pixel + 1] = scanline[x * 4 + 1] * scale;
                    pixels[pixel + 2] = scanline[x * 4 + 2] * scale;
                    pixels[pixel + 3] = 1f;
                }
            }

            var description = new Texture2DDescription
            {
                Width = width,
                Height = height,
                MipLevels = 1,
                ArraySize = 1,
                Format = Format.R32G32B32A32_Float,
                SampleDescription = new SampleDescription(1, 0),
                Usage = ResourceUsage.Immutable,
                BindFlags = BindFlags.ShaderResource,
                CpuAccessFlags = CpuAccessFlags.None,
                OptionFlags = ResourceOptionFlags.None
            };
            // The row pitch is width*16 bytes, four 4-byte floats per pixel. The array stays
            // pinned while the immutable texture receives its data.
            fixed (float* pointer = pixels)
                return new Texture2D(device, description, new DataRectangle((IntPtr)pointer, width * 16));
        }

        /// <summary>
        /// Block-compresses an image into the given format. No block encoder is available, so no
        /// texture is made and the alpha channel use stays unknown.
        /// </summary>
        public static Texture2D CreateBCTexture(Device device, byte* data, ulong size, int mipLevels, int format, int alphaFormat, bool isSRGB, out bool? hasAlphaChannel, string fileName)
        {
            // Always returns null and leaves hasAlphaChannel null, whatever the input.
            hasAlphaChannel = null;
            return null;
        }

        private static string ReadLine(byte[] data, ref int position)
        {
            // Returning null marks the end of the data, which ends the header loop in
            // LoadHDRFromFile.
            if (position >= data.Length)
                return null;
            int start = position;
            while (position < data.Length && data[position] != '\n')
                position++;
            var line = Encoding.ASCII.GetString(data, start, position - start);
            // Steps past the newline. A carriage return before it stays in the returned line.
            position++;
            return line;
        }
    }
}

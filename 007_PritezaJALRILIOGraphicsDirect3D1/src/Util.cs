/*
 * Static helpers for a Direct3D 11 renderer. They convert formats, device types and multisample
 * values between Direct3D 9 and DXGI, classify DXGI formats, and build vertex tangents, height-map
 * normals with tessellation density, camera and spot-light values, and quasi-random grain offsets.
 * The image helpers read a texture back through a staging copy to look for transparency, blank
 * near-black pixels through a locked-bitmap wrapper, scale images to BMP streams, and open image
 * files. When a file's leading bytes match one of two fixed patterns, the file is reversed out of
 * a byte-level transform. Streams, bitmaps and staging resources created here are handed to the
 * caller, who must dispose them.
 */
using System;
using System.Text;
using SharpDX;
using SharpDX.Direct3D11;
using D3D9 = SharpDX.Direct3D9;
using DXGI = SharpDX.DXGI;
using MVector3 = GalmeRel.Float3;
using MVector2 = GalmeRel.Float2;
using MMatrix = GalmeRel.Float4x4;
using System.Drawing;
using GalmeRel;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.IO;
namespace Priteza.JALRILIO.Graphics.Direct3D11
{
    /// <summary>
    /// The class is static and several members are declared with this, so ToSRgbFormat, ToByteArray
    /// and CompareNoCase can also be called as extension methods on DXGI.Format, Stream and string.
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// Shared color presets, each built once when the class is first used, from a packed 32-bit
        /// value passed to Float4.FromArgb.
        /// </summary>
        public static readonly Float4 White = Float4.FromArgb(0xFFFFFFFF);
        public static readonly Float4 Black = Float4.FromArgb(0xFF000000);
        public static readonly Float4 Red = Float4.FromArgb(0xFFFF0000);
        public static readonly Float4 Green = Float4.FromArgb(0xFF00FF00);
        public static readonly Float4 Blue = Float4.FromArgb(0xFF0000FF);
        public static readonly Float4 Yellow = Float4.FromArgb(0xFFFFFF00);
        public static readonly Float4 Pink = Float4.FromArgb(0xFFFF00FF);
        public static readonly Float4 Gray = Float4.FromArgb(0xFF808080);
        public static readonly Float4 DimGray = Float4.FromArgb(0xFF696969);
        public static readonly Float4 Violet = Float4.FromArgb(0xFFBF5FFF);
        public static readonly Float4 Brown = Float4.FromArgb(0xFFF4A460);
        public static readonly Float4 Transparent = Float4.FromArgb(0x00000000);

        /// <summary>
        /// 
        /// Size of C# type 'bool'
        /// </summary>
        public const int SIZE_OF_BOOL = 4;
        /// <summary>
        /// 
        /// Size of C# type 'int'
        /// </summary>
        public const int SIZE_OF_INT = 4;
        /// <summary>
        /// 
        /// Size of C# type 'uint'
        /// </summary>
        public const int SIZE_OF_UINT = 4;

        /// <summary>
        /// 
        /// Size of C# type 'float'
        /// </summary>
        public const int SIZE_OF_FLOAT = 4;
        /// <summary>
        /// 
        /// Size of C# type 'GalmeRel.Float2'
        /// </summary>
        public const int SIZE_OF_FLOAT2 = 4 * 2;
        /// <summary>
        /// 
        /// Size of C# type 'GalmeRel.Float3'
        /// </summary>
        public const int SIZE_OF_FLOAT3 = 4 * 3;
        /// <summary>
        /// 
        /// Size of C# type 'GalmeRel.Float4'
        /// </summary>
        public const int SIZE_OF_FLOAT4 = 4 * 4;
        /// <summary>
        /// 
        /// Size of C# type 'GalmeRel.Float4x4'
        /// </summary>
        public const int SIZE_OF_FLOAT4X4 = 4 * 16;

        /// <summary>
        /// Returns the bit width of one color channel for the listed DXGI formats and 0 for any
        /// other format, so 0 means the width is not known. R10G10B10A2 reports 10 although its
        /// alpha has only 2 bits, and both 16-bit B5 formats report 5 although B5G6R5 has 6-bit
        /// green.
        /// </summary>
        public static int GetColorBits(DXGI.Format format)
        {
            switch (format)
            {
                case DXGI.Format.R32G32B32A32_Typeless:
                case DXGI.Format.R32G32B32A32_Float:
                case DXGI.Format.R32G32B32A32_UInt:
                case DXGI.Format.R32G32B32A32_SInt:
                case DXGI.Format.R32G32B32_Typeless:
                case DXGI.Format.R32G32B32_Float:
                case DXGI.Format.R32G32B32_UInt:
                case DXGI.Format.R32G32B32_SInt:
                    return 32;
                case DXGI.Format.R16G16B16A16_Typeless:
                case DXGI.Format.R16G16B16A16_Float:
                case DXGI.Format.R16G16B16A16_UNorm:
                case DXGI.Format.R16G16B16A16_UInt:
                case DXGI.Format.R16G16B16A16_SNorm:
                case DXGI.Format.R16G16B16A16_SInt:
                    return 16;
                case DXGI.Format.R10G10B10A2_Typeless:
                case DXGI.Format.R10G10B10A2_UNorm:
                case DXGI.Format.R10G10B10A2_UInt:
                    return 10;
                case DXGI.Format.R8G8B8A8_Typeless:
                case DXGI.Format.R8G8B8A8_UNorm:
                case DXGI.Format.R8G8B8A8_UNorm_SRgb:
                case DXGI.Format.R8G8B8A8_UInt:
                case DXGI.Format.R8G8B8A8_SNorm:
                case DXGI.Format.R8G8B8A8_SInt:
                    return 8;
                case DXGI.Format.B5G6R5_UNorm:
                case DXGI.Format.B5G5R5A1_UNorm:
                    return 5;
            }
            // Formats without a case land here, including 8-bit BGRA, block-compressed and depth
            // formats.
            return 0;
        }

        /// <summary>
        /// Converts the <see cref="DXGI.Rational"/> structure to float type.
        /// </summary>
        /// <param name="rational">The <see cref="DXGI.Rational"/> structure.</param>
        /// <returns><see cref="float"/>.</returns>
        public static float ToFloat(DXGI.Rational rational)
        {
            // The denominator starts at 1, so a zero denominator returns the numerator itself
            // instead of dividing by zero. For example 60/0 gives 60, while 60000/1001 gives about
            // 59.94.
            float denominator = 1.0f;
            if (rational.Denominator != 0)
                denominator = rational.Denominator;

            // Dividing by a float promotes the integer numerator, so the fraction is kept rather
            // than truncated.
            return rational.Numerator / denominator;
        }

        /// <summary>
        /// Converts the <see cref="D3D9.DeviceType"/> to <see cref="D3D.DriverType"/>.
        /// </summary>
        /// <param name="type">The <see cref="D3D9.DeviceType"/>.</param>
        /// <returns><see cref="D3D.DriverType"/>.</returns>
        public static SharpDX.Direct3D.DriverType ToDirect3D11(D3D9.DeviceType type)
        {
            // Only these three device types have a counterpart, and any other D3D9 value becomes
            // DriverType.Null. The result is therefore always Hardware, Reference, Software or
            // Null.
            if (type == D3D9.DeviceType.Hardware)
                return SharpDX.Direct3D.DriverType.Hardware;
            if (type == D3D9.DeviceType.Reference)
                return SharpDX.Direct3D.DriverType.Reference;
            if (type == D3D9.DeviceType.Software)
                return SharpDX.Direct3D.DriverType.Software;
            return SharpDX.Direct3D.DriverType.Null;
        }

        /// <summary>
        /// Converts the <see cref="D3D.DriverType"/> to <see cref="D3D9.DeviceType"/>.
        /// </summary>
        /// <param name="type">The <see cref="D3D.DriverType"/>.</param>
        /// <returns><see cref="D3D9.DeviceType"/>.</returns>
        public static D3D9.DeviceType ToDirect3D9(SharpDX.Direct3D.DriverType type)
        {
            // Mirror of the method above. Hardware, Reference and Software map across, and every
            // other driver type, Warp and Unknown included, becomes NullReference. A round trip
            // therefore turns Warp into NullReference and then into Null.
            if (type == SharpDX.Direct3D.DriverType.Hardware)
                return D3D9.DeviceType.Hardware;
            if (type == SharpDX.Direct3D.DriverType.Reference)
                return D3D9.DeviceType.Reference;
            if (type == SharpDX.Direct3D.DriverType.Software)
                return D3D9.DeviceType.Software;
            return D3D9.DeviceType.NullReference;
        }

        /// <summary>
        /// Converts the <see cref="D3D9.MultisampleType"/> to <see cref="DXGI.SampleDescription"/>.
        /// </summary>
        /// <param name="type">The <see cref="D3D9.MultisampleType"/>.</param>
        /// <returns><see cref="int"/>.</returns>
        public static int ToDirect3D11(D3D9.MultisampleType type, int quality)
        {
            // NonMaskable has no sample count of its own, so the caller's quality value is
            // returned in its place.
            if (type == D3D9.MultisampleType.NonMaskable)
                return quality;
            // Any other member is cast to its numeric value. For the D3D9 sample-count members
            // this equals the count: FourSamples gives 4 and None gives 0.
            return (int)type;
        }

        /// <summary>
        /// Returns the depth bits of a D3D9 depth format and ignores stencil and padding bits, so
        /// D24S8 and D24X8 both give 24. Formats without a case, D32Lockable among them, give 0.
        /// </summary>
        public static int GetDepthBits(D3D9.Format format)
        {
            switch (format)
            {
                case D3D9.Format.D32:
                case D3D9.Format.D32SingleLockable:
                    return 32;
                case D3D9.Format.D24S8:
                case D3D9.Format.D24SingleS8:
                case D3D9.Format.D24X4S4:
                case D3D9.Format.D24X8:
                    return 24;
                case D3D9.Format.D16:
                case D3D9.Format.D16Lockable:
                    return 16;
                case D3D9.Format.D15S1:
                    return 15;
            }
            return 0;
        }

        /// <summary>
        /// Converts the <see cref="int"/> to <see cref="D3D9.MultisampleType"/>.
        /// </summary>
        /// <param name="type">The <see cref="int"/>.</param>
        /// <returns><see cref="D3D9.MultisampleType"/>.</returns>
        public static D3D9.MultisampleType ToDirect3D9(int type)
        {
            // A plain cast that undoes the int conversion above: 4 becomes FourSamples and 1
            // becomes NonMaskable. Values with no named member, such as 17, pass through as
            // unnamed enum values.
            return (D3D9.MultisampleType)type;
        }

        /// <summary>
        /// Converts the <see cref="D3D9.Format"/> to <see cref="DXGI.Format"/>.
        /// </summary>
        /// <param name="format">The <see cref="D3D9.Format"/>.</param>
        /// <returns><see cref="DXGI.Format"/>.</returns>
        public static DXGI.Format ToDxgi(D3D9.Format format)
        {
            // The mapping is many-to-one. The listed 8-, 4- and 3-bit RGB layouts all collapse to
            // R8G8B8A8_UNorm, and depth formats are grouped by depth width.
            // ToDirect3D9(DXGI.Format) therefore cannot always restore the input: A4R4G4B4, for
            // example, comes back as A8R8G8B8.
            switch (format)
            {
                case D3D9.Format.R8G8B8:
                case D3D9.Format.A8R8G8B8:
                case D3D9.Format.X8R8G8B8:
                case D3D9.Format.A4R4G4B4:
                case D3D9.Format.R3G3B2:
                case D3D9.Format.A8R3G3B2:
                case D3D9.Format.X4R4G4B4:
                    // Layouts without alpha (X8, X4 and plain R8G8B8) land here too, so the result
                    // always has an alpha channel, and HasAlpha returns true for it.
                    return DXGI.Format.R8G8B8A8_UNorm;
                case D3D9.Format.R5G6B5:
                    return DXGI.Format.B5G6R5_UNorm;
                // Both the X1 and the A1 layout map to the DXGI format that has a 1-bit alpha.
                case D3D9.Format.X1R5G5B5:
                case D3D9.Format.A1R5G5B5:
                    return DXGI.Format.B5G5R5A1_UNorm;
                case D3D9.Format.A8:
                    return DXGI.Format.A8_UNorm;
                case D3D9.Format.A2B10G10R10:
                case D3D9.Format.A2R10G10B10:
                    return DXGI.Format.R10G10B10A2_UNorm;
                // The reverse method maps B8G8R8A8_UNorm back to A8B8G8R8, so that pair
                // round-trips. X8B8G8R8 comes back as A8B8G8R8.
                case D3D9.Format.A8B8G8R8:
                case D3D9.Format.X8B8G8R8:
                    return DXGI.Format.B8G8R8A8_UNorm;
                case D3D9.Format.G16R16:
                    return DXGI.Format.R16G16_UNorm;
                case D3D9.Format.A16B16G16R16:
                    return DXGI.Format.R16G16B16A16_UNorm;
                case D3D9.Format.R16F:
                    return DXGI.Format.R16_Float;
                case D3D9.Format.G16R16F:
                    return DXGI.Format.R16G16_Float;
                case D3D9.Format.A16B16G16R16F:
                    return DXGI.Format.R16G16B16A16_Float;
                case D3D9.Format.R32F:
                    return DXGI.Format.R32_Float;
                case D3D9.Format.G32R32F:
                    return DXGI.Format.R32G32_Float;
                case D3D9.Format.A32B32G32R32F:
                    return DXGI.Format.R32G32B32A32_Float;
                // D15S1 joins the 16-bit group, and D16_UNorm has no stencil bit.
                case D3D9.Format.D16Lockable:
                case D3D9.Format.D15S1:
                case D3D9.Format.D16:
                    return DXGI.Format.D16_UNorm;
                // Every 24-bit depth format becomes the 24-bit depth format with 8-bit stencil,
                // including D24X8, which has no stencil.
                case D3D9.Format.D24S8:
                case D3D9.Format.D24X8:
                case D3D9.Format.D24X4S4:
                case D3D9.Format.D24SingleS8:
                    return DXGI.Format.D24_UNorm_S8_UInt;
                case D3D9.Format.D32:
                case D3D9.Format.D32SingleLockable:
                case D3D9.Format.D32Lockable:
                    return DXGI.Format.D32_Float;
            }
            // Any other D3D9 format, luminance and compressed formats included, gives Unknown,
            // which callers have to check for.
            return DXGI.Format.Unknown;
        }

        /// <summary>
        /// Converts the <see cref="DXGI.Format"/> to its sRGB equivalent format.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <returns><see cref="DXGI.Format"/>.</returns>
        public static DXGI.Format ToSRgbFormat(this DXGI.Format format)
        {
            // Swaps a UNorm format for its sRGB twin and returns any other format unchanged, so
            // calling it twice is harmless. Each value produced by a case here is one for which
            // IsSRgbFormat returns true.
            switch (format)
            {
                case DXGI.Format.R8G8B8A8_UNorm:
                    return DXGI.Format.R8G8B8A8_UNorm_SRgb;
                case DXGI.Format.B8G8R8A8_UNorm:
                    return DXGI.Format.B8G8R8A8_UNorm_SRgb;
                case DXGI.Format.BC1_UNorm:
                    return DXGI.Format.BC1_UNorm_SRgb;
                case DXGI.Format.BC2_UNorm:
                    return DXGI.Format.BC2_UNorm_SRgb;
                case DXGI.Format.BC3_UNorm:
                    return DXGI.Format.BC3_UNorm_SRgb;
                case DXGI.Format.BC7_UNorm:
                    return DXGI.Format.BC7_UNorm_SRgb;
                case DXGI.Format.B8G8R8X8_UNorm:
                    return DXGI.Format.B8G8R8X8_UNorm_SRgb;
                default:
                    // No equivalent sRgb format
                    return format;
            }
        }

        /// <summary>
        /// Rounds the value up to the next multiple of the alignment, a power of two; 20 aligned
        /// to 16 gives 32.
        /// </summary>
        public static int AlignUp(int value, int alignment)
        {
            // Adding alignment - 1 pushes any value that is not already a multiple past the next
            // boundary, and the mask then clears the low bits. A value that is already aligned is
            // unchanged: 32 with 16 stays 32, and 0 stays 0.
            return (value + alignment - 1) & ~(alignment - 1);
        }

        /// <summary>
        /// Reads the whole stream, from its beginning, into an array.
        /// </summary>
        public static byte[] ToByteArray(this Stream stream)
        {
            // Rewinds first, so the whole stream is copied whatever its current position. The
            // stream must be seekable, and its position is left at the end afterwards.
            stream.Seek(0, SeekOrigin.Begin);
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                // ToArray copies exactly the bytes written, not the larger internal buffer, and
                // the array stays valid after the using block disposes the MemoryStream.
                return memory.ToArray();
            }
        }

        /// <summary>
        /// True only for the seven sRGB formats listed. Typeless formats return false even though
        /// they can be viewed as sRGB.
        /// </summary>
        public static bool IsSRgbFormat(DXGI.Format format)
        {
            switch (format)
            {
                case DXGI.Format.R8G8B8A8_UNorm_SRgb:
                case DXGI.Format.BC1_UNorm_SRgb:
                case DXGI.Format.BC2_UNorm_SRgb:
                case DXGI.Format.BC3_UNorm_SRgb:
                case DXGI.Format.B8G8R8A8_UNorm_SRgb:
                case DXGI.Format.BC7_UNorm_SRgb:
                case DXGI.Format.B8G8R8X8_UNorm_SRgb:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Converts the <see cref="DXGI.Format"/> to <see cref="D3D9.Format"/>. This method is required to create dummy render targets, since the DepthStencilEffect
        /// </summary>
        /// <param name="format">The format of the <see cref="DXGI.Format"/>.</param>
        /// <returns><see cref="D3D9.Format"/>.</returns>
        public static D3D9.Format ToDirect3D9(DXGI.Format format)
        {
            // Reverse of ToDxgi for formats that have a D3D9 twin. Every depth format listed
            // becomes D24S8, so D16_UNorm goes to D24S8 and then back through ToDxgi as
            // D24_UNorm_S8_UInt. Unlisted formats, sRGB ones included, give Unknown.
            switch (format)
            {
                case DXGI.Format.R8G8B8A8_UNorm:
                    return D3D9.Format.A8R8G8B8;
                case DXGI.Format.B5G6R5_UNorm:
                    return D3D9.Format.R5G6B5;
                case DXGI.Format.B5G5R5A1_UNorm:
                    return D3D9.Format.A1R5G5B5;
                case DXGI.Format.A8_UNorm:
                    return D3D9.Format.A8;
                // ToDxgi maps A2B10G10R10 back to R10G10B10A2_UNorm, so this pair round-trips.
                case DXGI.Format.R10G10B10A2_UNorm:
                    return D3D9.Format.A2B10G10R10;
                case DXGI.Format.B8G8R8A8_UNorm:
                    return D3D9.Format.A8B8G8R8;
                case DXGI.Format.R16G16_UNorm:
                    return D3D9.Format.G16R16;
                case DXGI.Format.R16G16B16A16_UNorm:
                    return D3D9.Format.A16B16G16R16;
                case DXGI.Format.R16_Float:
                    return D3D9.Format.R16F;
                case DXGI.Format.R16G16_Float:
                    return D3D9.Format.G16R16F;
                case DXGI.Format.R16G16B16A16_Float:
                    return D3D9.Format.A16B16G16R16F;
                case DXGI.Format.R32_Float:
                    return D3D9.Format.R32F;
                case DXGI.Format.R32G32_Float:
                    return D3D9.Format.G32R32F;
                case DXGI.Format.R32G32B32A32_Float:
                    return D3D9.Format.A32B32G32R32F;
                case DXGI.Format.D16_UNorm:
                case DXGI.Format.D24_UNorm_S8_UInt:
                case DXGI.Format.D32_Float:
                    return D3D9.Format.D24S8;
            }
            return D3D9.Format.Unknown;
        }

        /// <summary>
        /// Converts Hue-only color to RGB color
        /// based on D3DXColorFromHue algorithm.
        /// </summary>
        /// <param name="hue">Attribute of a color, a hue has a direct relation to what is commonly thought of as color, such as red, green, or blue.</param>
        /// <returns><see cref="Float3"/> vector.</returns>
        public static Float3 HueToRGB(float hue)
        {
            // Scales hue from 0..1 to 0..6, so the integer part picks one of six sectors and f,
            // the fraction, moves one channel within that sector. Example: hue 0.25 gives h = 1.5,
            // sector 1 and f = 0.5, so the result is (0.5, 1, 0).
            var h = hue * 6.0f;

            // The cast truncates toward zero. A hue of 1.0 or more gives sector 6 or higher, and a
            // hue of -1/6 or less gives a negative sector; both fall to the default and return
            // black. A hue between -1/6 and 0 lands in sector 0 with a negative f.
            int i = (int)h;
            var f = h - i;
            // Each case holds one channel at 1 and one at 0 and moves the third with f or 1 - f.
            // Neighbouring sectors therefore meet at equal values: sector 0 at f = 1 gives (1, 1,
            // 0), the same as sector 1 at f = 0.
            switch (i)
            {
                case 0:
                    return new Float3(1, f, 0);

                case 1:
                    return new Float3(1 - f, 1, 0);

                case 2:
                    return new Float3(0, 1, f);

                case 3:
                    return new Float3(0, 1 - f, 1);

                case 4:
                    return new Float3(f, 0, 1);

                case 5:
                    return new Float3(1, 0, 1 - f);

                default:
                    return new Float3(0, 0, 0);
            }
        }

        /// <summary>
        /// Calculates tangent based on Lengyel's algorithm.
        /// </summary>
        /// <param name="vertex">Array of vertices.</param>
        /// <param name="normal">Array of normals.</param>
        /// <param name="texcoord">Array of texture coordinates.</param>
        /// <param name="index">Array of vertex indices.</param>
        /// <param name="tangent">Array of tangents.</param>
        /// <remarks>http://web.archive.org/web/20180620024439/http://www.geometrictools.com/Documentation/GenerateTangentSpaceVectors.pdf</remarks>
        public static void CalculateTangent(Float3[] vertex, Float3[] normal, Float2[] texcoord, ushort[] index, out Float3[] tangent)
        {
            // Both arrays are sized by vertex count, so normal and texcoord must have at least
            // vertex.Length entries and every index must be below it. tangentTemp collects
            // unnormalized face directions per vertex; a vertex that no triangle uses keeps a zero
            // sum.
            tangent = new Float3[vertex.Length];
            var tangentTemp = new Float3[vertex.Length];

            // Reads index as a triangle list, one triangle per step of 3. A length that is not a
            // multiple of 3 makes the last step read past the array and throw
            // IndexOutOfRangeException.
            for (var i = 0; i < index.Length; i += 3)
            {
                var i1 = index[i + 0];
                var i2 = index[i + 1];
                var i3 = index[i + 2];

                var v1 = vertex[i1];
                var v2 = vertex[i2];
                var v3 = vertex[i3];

                var w1 = texcoord[i1];
                var w2 = texcoord[i2];
                var w3 = texcoord[i3];

                // Position edges from the first corner to the other two. The matching UV edges
                // follow, and the tangent is the direction in which U grows across the triangle.
                float x1 = v2.X - v1.X;
                float x2 = v3.X - v1.X;
                float y1 = v2.Y - v1.Y;
                float y2 = v3.Y - v1.Y;
                float z1 = v2.Z - v1.Z;
                float z2 = v3.Z - v1.Z;

                float s1 = w2.X - w1.X;
                float s2 = w3.X - w1.X;
                float t1 = w2.Y - w1.Y;
                float t2 = w3.Y - w1.Y;

                // r is the inverse of the determinant of the 2x2 UV edge matrix. If a triangle's
                // UVs are collinear or repeated, the determinant is 0, r is infinite and that
                // triangle's contribution is not finite.
                var r = 1.0f / (s1 * t2 - s2 * t1);
                // Example: positions (0,0,0), (2,0,0), (0,2,0) with UVs (0,0), (1,0), (0,1) give
                // s1 = 1, t2 = 1, s2 = t1 = 0, so r = 1 and sdir = (2, 0, 0). Against the normal
                // (0, 0, 1) this later normalizes to (1, 0, 0).
                var sdir = new Float3((t2 * x1 - t1 * x2) * r, (t2 * y1 - t1 * y2) * r,
                    (t2 * z1 - t1 * z2) * r);

                // Each corner of the triangle receives the same face direction, so a vertex's sum
                // covers every triangle it belongs to. The sums are not normalized yet, so faces
                // that span more distance per unit of U weigh more.
                tangentTemp[i1] += sdir;
                tangentTemp[i2] += sdir;
                tangentTemp[i3] += sdir;
            }

            // Second pass, one vertex at a time. It removes the part of the summed tangent that
            // lies along the vertex normal and normalizes the rest, which gives a tangent
            // perpendicular to a unit normal. No handedness sign is stored.
            for (var a = 0; a < vertex.Length; a++)
            {
                Float3 n = normal[a];
                Float3 t = tangentTemp[a];

                // Gram-Schmidt orthogonalize
                tangent[a] = (t - n * Float3.Dot(n, t)).Normalize();

                // Any tangent with a NaN or infinite component, whether from degenerate UV
                // triangles or any other cause, is replaced by the X axis, so the output holds
                // only finite values.
                if (float.IsNaN(tangent[a].X) || float.IsInfinity(tangent[a].X) ||
                    float.IsNaN(tangent[a].Y) || float.IsInfinity(tangent[a].Y) ||
                    float.IsNaN(tangent[a].Z) || float.IsInfinity(tangent[a].Z))
                {
                    tangent[a] = Float3.UnitX;
                }
            }
        }

        /// <summary>
        /// Calculates tangent based on Lengyel's algorithm.
        /// </summary>
        /// <param name="vertex">Array of vertices.</param>
        /// <param name="normal">Array of normals.</param>
        /// <param name="texcoord">Array of texture coordinates.</param>
        /// <param name="index">Array of vertex indices.</param>
        /// <param name="tangent">Array of tangents.</param>
        /// <remarks>http://web.archive.org/web/20180620024439/http://www.geometrictools.com/Documentation/GenerateTangentSpaceVectors.pdf</remarks>
        public static void CalculateTangent(Float3[] vertex, Float3[] normal, Float2[] texcoord, int[] index, out Float3[] tangent)
        {
            // Same computation as the ushort overload, for 32-bit indices. The two bodies have to
            // be changed together to keep their results the same.
            tangent = new Float3[vertex.Length];
            var tangentTemp = new Float3[vertex.Length];
            for (var i = 0; i < index.Length; i += 3)
            {
                var i1 = index[i + 0];
                var i2 = index[i + 1];
                var i3 = index[i + 2];
                var v1 = vertex[i1];
                var v2 = vertex[i2];
                var v3 = vertex[i3];
                var w1 = texcoord[i1];
                var w2 = texcoord[i2];
                var w3 = texcoord[i3];

                float x1 = v2.X - v1.X;
                float x2 = v3.X - v1.X;
                float y1 = v2.Y - v1.Y;
                float y2 = v3.Y - v1.Y;
                float z1 = v2.Z - v1.Z;
                float z2 = v3.Z - v1.Z;
                
                float s1 = w2.X - w1.X;
                float s2 = w3.X - w1.X;
                float t1 = w2.Y - w1.Y;
                float t2 = w3.Y - w1.Y;

                var r = 1.0f / (s1 * t2 - s2 * t1);
                var sdir = new Float3((t2 * x1 - t1 * x2) * r, (t2 * y1 - t1 * y2) * r,
                    (t2 * z1 - t1 * z2) * r);

                tangentTemp[i1] += sdir;
                tangentTemp[i2] += sdir;
                tangentTemp[i3] += sdir;
            }

            for (var a = 0; a < vertex.Length; a++)
            {
                var n = normal[a];
                var t = tangentTemp[a];

                // Gram-Schmidt orthogonalize
                tangent[a] = (t - n * Float3.Dot(n, t)).Normalize();

                if (float.IsNaN(tangent[a].X) || float.IsInfinity(tangent[a].X) ||
                    float.IsNaN(tangent[a].Y) || float.IsInfinity(tangent[a].Y) ||
                    float.IsNaN(tangent[a].Z) || float.IsInfinity(tangent[a].Z))
                {
                    tangent[a] = Float3.UnitX;
                }
            }
        }

        /// <summary>
        /// Checks if the image format provides alpha channel.
        /// </summary>
        /// <param name="format">The <see cref="DXGI.Format"/> of the texture.</param>
        /// <returns><see cref="DXGI.Format"/>.</returns>
        public static bool HasAlpha(DXGI.Format format)
        {
            // Sorts the listed DXGI formats by whether they store alpha. Any format in neither
            // list throws ArgumentOutOfRangeException instead of returning false. Block-compressed
            // formats, BC2, BC3 and BC7 included, are reported as having no alpha.
            switch (format)
            {
                case DXGI.Format.R32G32B32A32_Typeless:
                case DXGI.Format.R32G32B32A32_Float:
                case DXGI.Format.R32G32B32A32_UInt:
                case DXGI.Format.R32G32B32A32_SInt:
                case DXGI.Format.R32G32B32_Typeless:
                case DXGI.Format.R16G16B16A16_Typeless:
                case DXGI.Format.R16G16B16A16_Float:
                case DXGI.Format.R16G16B16A16_UNorm:
                case DXGI.Format.R16G16B16A16_UInt:
                case DXGI.Format.R16G16B16A16_SNorm:
                case DXGI.Format.R16G16B16A16_SInt:
                case DXGI.Format.R10G10B10A2_Typeless:
                case DXGI.Format.R10G10B10A2_UNorm:
                case DXGI.Format.R10G10B10A2_UInt:
                case DXGI.Format.R8G8B8A8_Typeless:
                case DXGI.Format.R8G8B8A8_UNorm:
                case DXGI.Format.R8G8B8A8_UNorm_SRgb:
                case DXGI.Format.R8G8B8A8_UInt:
                case DXGI.Format.R8G8B8A8_SNorm:
                case DXGI.Format.R8G8B8A8_SInt:
                case DXGI.Format.A8_UNorm:
                case DXGI.Format.B5G5R5A1_UNorm:
                case DXGI.Format.B8G8R8A8_UNorm:
                case DXGI.Format.R10G10B10_Xr_Bias_A2_UNorm:
                case DXGI.Format.B8G8R8A8_Typeless:
                case DXGI.Format.B8G8R8A8_UNorm_SRgb:
                    return true;
                case DXGI.Format.Unknown:
                case DXGI.Format.R32G32B32_Float:
                case DXGI.Format.R32G32B32_UInt:
                case DXGI.Format.R32G32B32_SInt:
                case DXGI.Format.R32G32_Typeless:
                case DXGI.Format.R32G32_Float:
                case DXGI.Format.R32G32_UInt:
                case DXGI.Format.R32G32_SInt:
                case DXGI.Format.R32G8X24_Typeless:
                case DXGI.Format.D32_Float_S8X24_UInt:
                case DXGI.Format.R32_Float_X8X24_Typeless:
                case DXGI.Format.X32_Typeless_G8X24_UInt:
                case DXGI.Format.R11G11B10_Float:
                case DXGI.Format.R16G16_Typeless:
                case DXGI.Format.R16G16_Float:
                case DXGI.Format.R16G16_UNorm:
                case DXGI.Format.R16G16_UInt:
                case DXGI.Format.R16G16_SNorm:
                case DXGI.Format.R16G16_SInt:
                case DXGI.Format.R32_Typeless:
                case DXGI.Format.D32_Float:
                case DXGI.Format.R32_Float:
                case DXGI.Format.R32_UInt:
                case DXGI.Format.R32_SInt:
                case DXGI.Format.R24G8_Typeless:
                case DXGI.Format.D24_UNorm_S8_UInt:
                case DXGI.Format.R24_UNorm_X8_Typeless:
                case DXGI.Format.X24_Typeless_G8_UInt:
                case DXGI.Format.R8G8_Typeless:
                case DXGI.Format.R8G8_UNorm:
                case DXGI.Format.R8G8_UInt:
                case DXGI.Format.R8G8_SNorm:
                case DXGI.Format.R8G8_SInt:
                case DXGI.Format.R16_Typeless:
                case DXGI.Format.R16_Float:
                case DXGI.Format.D16_UNorm:
                case DXGI.Format.R16_UNorm:
                case DXGI.Format.R16_UInt:
                case DXGI.Format.R16_SNorm:
                case DXGI.Format.R16_SInt:
                case DXGI.Format.R8_Typeless:
                case DXGI.Format.R8_UNorm:
                case DXGI.Format.R8_UInt:
                case DXGI.Format.R8_SNorm:
                case DXGI.Format.R8_SInt:
                case DXGI.Format.R1_UNorm:
                case DXGI.Format.R9G9B9E5_Sharedexp:
                case DXGI.Format.R8G8_B8G8_UNorm:
                case DXGI.Format.G8R8_G8B8_UNorm:
                case DXGI.Format.BC1_Typeless:
                case DXGI.Format.BC1_UNorm:
                case DXGI.Format.BC1_UNorm_SRgb:
                case DXGI.Format.BC2_Typeless:
                case DXGI.Format.BC2_UNorm:
                case DXGI.Format.BC2_UNorm_SRgb:
                case DXGI.Format.BC3_Typeless:
                case DXGI.Format.BC3_UNorm:
                case DXGI.Format.BC3_UNorm_SRgb:
                case DXGI.Format.BC4_Typeless:
                case DXGI.Format.BC4_UNorm:
                case DXGI.Format.BC4_SNorm:
                case DXGI.Format.BC5_Typeless:
                case DXGI.Format.BC5_UNorm:
                case DXGI.Format.BC5_SNorm:
                case DXGI.Format.B5G6R5_UNorm:
                case DXGI.Format.B8G8R8X8_UNorm:
                case DXGI.Format.B8G8R8X8_Typeless:
                case DXGI.Format.B8G8R8X8_UNorm_SRgb:
                case DXGI.Format.BC6H_Typeless:
                case DXGI.Format.BC6H_Uf16:
                case DXGI.Format.BC6H_Sf16:
                case DXGI.Format.BC7_Typeless:
                case DXGI.Format.BC7_UNorm:
                case DXGI.Format.BC7_UNorm_SRgb:
                    return false;
                default:
                    throw new ArgumentOutOfRangeException("format");
            }
        }

        /// <summary>
        /// Identifies whether or not the given image (JPG files excluded) contains any pixel with transparency.
        /// </summary>
        /// <param name="textureFileName">Name of the texture.</param>
        /// <param name="deviceContext">The device context.</param>
        /// <param name="texture">The texture.</param>
        /// <remarks>
        /// <see cref="Texture2D"/> should have <see cref="CpuAccessFlags.Read"/>, otherwise it will be copied to newly
        /// created resource with such <see cref="ResourceUsage"/>.
        /// </remarks>
        /// <returns><c>true</c> if have transparent pixel; otherwise, <c>false</c>.</returns>
        public static bool ContainsTransparentPixel(string textureFileName, DeviceContext deviceContext, Texture2D texture)
        {
            // Files whose name ends in .jpg, in any letter case, are reported as opaque without
            // reading the texture at all.
            if (textureFileName.EndsWith(".jpg", StringComparison.InvariantCultureIgnoreCase) ||
                textureFileName.EndsWith("_bh16.jpg", StringComparison.InvariantCultureIgnoreCase))
                return false;

            var description = texture.Description;
            // Only 8-bit RGBA textures are scanned. Every other format, BGRA included, reaches the
            // final return false without a GPU read.
            switch (description.Format)
            {
                case DXGI.Format.R8G8B8A8_UNorm:
                case DXGI.Format.R8G8B8A8_UNorm_SRgb:
                    Texture2D subResource;
                    // A texture can be mapped for reading only if it was created with CPU read
                    // access; otherwise its data is first copied into a staging texture.
                    if ((description.CpuAccessFlags & CpuAccessFlags.Read) != CpuAccessFlags.Read)
                    {
                        var textureDescription = description;
                        // Should use MapSubreource from DeviceContext, thus we need to create
                        // new Texture with such flags. Later this temp texture should be disposed.
                        textureDescription.CpuAccessFlags = CpuAccessFlags.Read;
                        // The staging copy has one mip level and no bind or option flags, which a
                        // staging resource needs. Only subresource 0 is copied into it, so only
                        // mip 0 of the first slice is examined.
                        textureDescription.MipLevels = 1;
                        textureDescription.OptionFlags = ResourceOptionFlags.None;
                        textureDescription.BindFlags = BindFlags.None;
                        textureDescription.Usage = ResourceUsage.Staging;
                        try
                        {
                            subResource = new Texture2D(deviceContext.Device, textureDescription);
                            // A null region copies the whole of source subresource 0 into
                            // destination subresource 0 at its origin.
                            deviceContext.CopySubresourceRegion(texture, 0, null, subResource, 0);
                        }
                        catch (Exception exc)
                        {
                            // If creating or copying the staging texture fails, the error is
                            // written to the console and the texture counts as opaque.
                            Console.WriteLine("Unable to determine whether texture 2D has alpha channel. Reason: " + exc.Message);
                            return false;
                        }
                    }
                    else
                    {
                        // The texture is already CPU-readable, so it is mapped directly. The
                        // finally block below does not dispose it.
                        subResource = texture;
                    }

                    var hasTransparencyPixels = false;


                    try
                    {
                        // Mapping with no flags waits until the GPU copy above has finished.
                        var map = deviceContext.MapSubresource(subResource, 0, MapMode.Read, MapFlags.None);

                        // SlicePitch is the byte size of the whole 2D image including row padding,
                        // so one copy takes every row. The mapping is released straight after, so
                        // the scan runs on managed memory only.
                        int l = map.SlicePitch;
                        var data = new byte[l];
                        var length = data.Length;
                        Marshal.Copy(map.DataPointer, data, 0, l);
                        deviceContext.UnmapSubresource(subResource, 0);

                        // Width and height come from the source description, which matches mip 0
                        // of the staging copy.
                        var width = description.Width;
                        var height = description.Height;
                        // An RGBA8 pixel is 4 bytes, with alpha in the fourth byte.
                        const int BYTES_PER_PIXEL = 4;

                        for (var h = 0; h < height; h++)
                        {
                            for (var w = 0; w < width; w++)
                            {
                                // Uses RowPitch rather than width * 4 because mapped rows can be
                                // padded. With a RowPitch of 512, pixel (3, 2) is at 2 * 512 + 3 *
                                // 4 = 1036.
                                var pixelAddress = CalculateDataBoxIndex(w, h, map.RowPitch, BYTES_PER_PIXEL);

                                // Skips a pixel whose alpha byte would lie past the copied data,
                                // and treats any alpha below 255 as transparent. One partly
                                // transparent pixel is enough to make the result true.
                                var isWithinRange = pixelAddress + 3 < length;
                                isWithinRange = isWithinRange && data[pixelAddress + 3] < 255;

                                if (!isWithinRange)
                                    continue;

                                hasTransparencyPixels = true;
                                // This break leaves only the inner loop; the check after it ends
                                // the outer loop, so the scan stops at the first hit.
                                break;
                            }

                            if (hasTransparencyPixels)
                                break;
                        }
                    }
                    finally
                    {
                        // Only a staging copy created here is disposed; the caller's texture stays
                        // alive. This also runs when mapping throws, and that exception then
                        // reaches the caller.
                        if (texture != subResource)
                            subResource.Dispose();
                    }

                    return hasTransparencyPixels;
            }
            return false;
        }

        /// <summary>
        /// Returns image as MemoryStream with elimination of pixels whose color components
        /// are all at or below 16 (close to black)
        /// </summary>
        /// <param name="stream">The original image stream</param>
        public static MemoryStream GetBh16Stream(Stream stream)
        {
            // The result stream is created outside the using blocks so it outlives them. It is
            // returned to the caller, who owns it.
            MemoryStream output = new MemoryStream();

            using (System.Drawing.Image image = System.Drawing.Image.FromStream(stream))
            {
                // Copying into a new Bitmap gives an in-memory bitmap that the wrapper can lock,
                // whatever image type FromStream returned.
                using (var bmp = new System.Drawing.Bitmap(image))
                {
                    using (var b = new FastAccessBitmapWrapper(bmp))
                    {
                        // A pixel is cleared only when red, green and blue are all 16 or below;
                        // alpha is not checked. For example, (10, 16, 3) is cleared and (10, 17,
                        // 3) is kept.
                        var bhLimit = 16;
                        for (var x = 0; x < image.Width; x++)
                            for (var y = 0; y < image.Height; y++)
                            {
                                var pixel = b.GetPixel(x, y);
                                // Color.FromArgb(0) is zero in all four channels, so a cleared
                                // pixel becomes fully transparent black.
                                if (pixel.R <= bhLimit && pixel.G <= bhLimit && pixel.B <= bhLimit)
                                    b.SetPixel(x, y, System.Drawing.Color.FromArgb(0));
                            }
                    }

                    // Save runs after the wrapper's using block has unlocked the bits, so the
                    // bitmap is no longer locked when it is encoded. The output is always BMP,
                    // whatever the source format was.
                    bmp.Save(output, System.Drawing.Imaging.ImageFormat.Bmp);
                    // Rewound so the caller reads the image from its first byte.
                    output.Seek(0, SeekOrigin.Begin);
                }
            }


            return output;
        }

        /// <summary>
        /// This kind of method is similar to one described in "The Witcher 3: Wild Hunt - The Rendering Tech of The Witcher 3: Wild Hunt"
        /// </summary>
        /// <param name="normal">The normal.</param>
        /// <param name="density">The density.</param>
        /// <param name="u">The u-coordinate.</param>
        /// <param name="v">The v-coordinate.</param>
        /// <param name="data">The data</param>
        /// <param name="width">The texture width.</param>
        /// <param name="height">The texture height.</param>
        /// <param name="rowPitch">The scanline pitch (width * format byte size per pixel)</param>
        /// <param name="densityScale">The density scale. 1.0 should be enough</param>
        /// <param name="densityMeanDiff">The mean difference limit by which density value will be noticed significant. 0.01f should be enough</param>
        /// <see href="http://www.cdprojektred.com/en/"/>
        /// <seealso href="https://www.geogebra.org/m/aH9ZCpVs"/>
        public static void CalculateDeviationNormalAndTessellationDensityFromHeightMap(
            int u,
            int v,
            byte[] data,
            int width,
            int height,
            int rowPitch,
            float normalAmplitude,
            float densityScale,
            float densityMeanDiff,
            out Float3 normal,
            out float density)
        {

            // Offset of the fourth byte of each 4-byte pixel, where the height is read. data must
            // therefore use the 4-byte pixels that CalculateDataBoxIndex assumes by default.
            const int H_UNORM_CHANNEL_OFFSET = 3;

            // The centre sample is not clamped, so u and v must lie inside the image. The eight
            // neighbours are clamped to the edges, so at a border a missing neighbour repeats the
            // edge pixel. Each byte is divided by 255 to give a height between 0 and 1.
            var c_00 = (data[CalculateDataBoxIndex(u, v, rowPitch) + H_UNORM_CHANNEL_OFFSET] / 255.0f);
            var c_n1n1 = (data[CalculateDataBoxIndex(MathF.Clamp(u - 1, 0, width - 1), MathF.Clamp(v - 1, 0, height - 1), rowPitch) + H_UNORM_CHANNEL_OFFSET] / 255.0f);
            var c_n10 = (data[CalculateDataBoxIndex(MathF.Clamp(u - 1, 0, width - 1), MathF.Clamp(v, 0, height - 1), rowPitch) + H_UNORM_CHANNEL_OFFSET] / 255.0f);
            var c_n11 = (data[CalculateDataBoxIndex(MathF.Clamp(u - 1, 0, width - 1), MathF.Clamp(v + 1, 0, height - 1), rowPitch) + H_UNORM_CHANNEL_OFFSET] / 255.0f);
            var c_01 = (data[CalculateDataBoxIndex(MathF.Clamp(u, 0, width - 1), MathF.Clamp(v + 1, 0, height - 1), rowPitch) + H_UNORM_CHANNEL_OFFSET] / 255.0f);
            var c_11 = (data[CalculateDataBoxIndex(MathF.Clamp(u + 1, 0, width - 1), MathF.Clamp(v + 1, 0, height - 1), rowPitch) + H_UNORM_CHANNEL_OFFSET] / 255.0f);
            var c_10 = (data[CalculateDataBoxIndex(MathF.Clamp(u + 1, 0, width - 1), MathF.Clamp(v, 0, height - 1), rowPitch) + H_UNORM_CHANNEL_OFFSET] / 255.0f);
            var c_1n1 = (data[CalculateDataBoxIndex(MathF.Clamp(u + 1, 0, width - 1), MathF.Clamp(v - 1, 0, height - 1), rowPitch) + H_UNORM_CHANNEL_OFFSET] / 255.0f);
            var c_0n1 = (data[CalculateDataBoxIndex(MathF.Clamp(u, 0, width - 1), MathF.Clamp(v - 1, 0, height - 1), rowPitch) + H_UNORM_CHANNEL_OFFSET] / 255.0f);

            // A Sobel-style gradient over the 3x3 neighbourhood. x is the left column minus the
            // right column, and y is the row at v+1 minus the row at v-1, with the middle sample
            // weighted 2 in each. Example: heights of 1 in the left column and 0 elsewhere give x
            // = 4 and y = 0.
            var xComponent = c_n1n1 + 2 * c_n10 + c_n11 - c_1n1 - 2 * c_10 - c_11;
            var yComponent = c_n11 + 2 * c_01 + c_11 - c_n1n1 - 2 * c_0n1 - c_1n1;

            /*
             * Since Z component is used for unknown normalization factor, just normalize
             * final result to discard error of real amplification. 
             * 
             * Alternatively, normal compression with Z component deriving can be used instead, but it's impossible
             * since blending operations between normals should not mess mesh's tangent space
             */
            var normalRGB = new Float3(xComponent,
                                      yComponent,
                                     1.0f / normalAmplitude );
                
            // z is 1 / normalAmplitude, so a larger amplitude tilts the normal further. In the
            // example with amplitude 1, (4, 0, 1) normalizes to about (0.970, 0, 0.243); a flat
            // patch gives (0, 0, 1).
            normal = normalRGB.Normalize();

            
            // Border pixels skip the density estimate and get the maximum density of 1. Their
            // normal is still computed above.
            if (u == 0 ||  v == 0 || u == (width - 1) || v == (height - 1))
            {
                density = 1.0f;
                return;
            }
                

            // Accumulator. If no direction reaches the threshold it stays 0 until the clamp below
            // raises it to 1/255.
            density = 0.0f;
            /*
             *  The following lines of code ignore heuristics described in The Witcher 3: Wild Hunt technique overview
             *  
             *  However, additional conditions can be noticed:  most of the time we should be able to use mean values to 
             *  calculate center derivative. But in places where discontinuity occurs we can use left or right difference 
             *  values for optimal tessellation density.
             *  
             *  Some small optimizations can be made - sampling of the same pixels are required, used only alpha channel for H-channel - it should 
             *  reduce memory access. Otherwise, it's pretty optimal formula to calculate derivative heuristics.
             */
            var c_10Diff = Math.Abs(c_10 - c_00 - (c_00 - c_n10));
            // Each Diff is the absolute second difference through the centre along one direction,
            // |next - 2 * centre + previous|: horizontal just above, vertical here, and the two
            // diagonals below. It is 0 on a flat or evenly sloped surface and grows at creases.
            var c_01Diff = Math.Abs(c_01 - c_00 - (c_00 - c_0n1));
            var c_1n1Diff = Math.Abs(c_1n1 - c_00 - (c_00 - c_n11));
            var c_11Diff = Math.Abs(c_11 - c_00 - (c_00 - c_n1n1));

            // Only directions whose second difference reaches densityMeanDiff count. The two axis
            // weights of 0.293 and the two diagonal weights of 0.207 sum to 1.
            if ( c_10Diff >= densityMeanDiff)
                density += 0.293f * c_10Diff;// more wight contribution for further and closest pixels. ( 0.2937066602313664f for r = 1)
            if (c_01Diff >= densityMeanDiff)
                density += 0.293f * c_01Diff;
            if ( c_1n1Diff >= densityMeanDiff)
                density += 0.207f * c_1n1Diff;
            if ( c_11Diff >= densityMeanDiff)
                density += 0.207f * c_11Diff; // ( 0.206964229257546f for r = sqrt(2)). sum = 0.9999995335422158

            // Example: a horizontal second difference of 0.5, with all others below the threshold
            // and densityScale 1, gives 0.293 * 0.5 = 0.1465. The clamp then keeps the result
            // between 1/255 and 1 whatever densityScale is.
            density = density * densityScale;
            density = MathF.Clamp(density, 1.0f/255, 1.0f);

        }

        
        


        /// <summary>
        /// Calculates the index of 2D texture data.
        /// </summary>
        /// <param name="u">The u-coordinate.</param>
        /// <param name="v">The v-coordinate.</param>
        /// <param name="rowPitch">The pitch (1 scanline of image size).</param>
        /// <param name="bytesPerPixel">Amount of bytes per each pixel</param>
        /// <returns>Index of data as data</returns>
        public static int CalculateDataBoxIndex(int u, int v, int rowPitch, int bytesPerPixel = 4)
            => (v * rowPitch) + (u * bytesPerPixel);

        /// <summary>
        /// Checks whether the image was saved in SRGB color profile or not.
        /// </summary>
        /// <param name="fileName">Name of texture file.</param>
        /// <returns></returns>
        public static bool CheckImageSavedInSrgbProfile(string fileName) 
            => !fileName.EndsWith(".exr", StringComparison.OrdinalIgnoreCase) && 
                !fileName.EndsWith(".hdr", StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Adds 0.5 and truncates toward zero, which rounds halves up for non-negative values: 2.5
        /// gives 3 and 2.49 gives 2. For negative input the truncation moves toward zero, so -1.2
        /// gives 0.
        /// </summary>
        public static int TexRound(float x) => (int)(x + 0.5f);

        /// <summary>
        /// 
        /// Returns normalized view direction of given view matrix.
        /// </summary>
        public static Float3 GetViewDirectionFromViewMatrix(Float4x4 viewMatrix)
        {
            // Inverting undoes the view transform, and the direction is read from the inverse's
            // third row. That row has unit length whenever the view matrix carries no scale.
            var invertViewMatrix = MMatrix.Invert(viewMatrix);
            return new MVector3(invertViewMatrix.M31, invertViewMatrix.M32, invertViewMatrix.M33);
        }

        /// <summary>
        /// 
        /// Returns view position of given view matrix.
        /// </summary>
        public static Float3 GetViewPositionFromViewMatrix(Float4x4 viewMatrix)
        {
            // Same inversion as above. M41 to M43 are where the inverse keeps its translation,
            // which is returned as the position.
            var invertViewMatrix = MMatrix.Invert(viewMatrix);
            return new MVector3(invertViewMatrix.M41, invertViewMatrix.M42, invertViewMatrix.M43);
        }
        /// <summary>
        /// Determines whether the specified format is a type-less format.
        /// </summary>
        /// <param name="format">The format to check.</param>
        /// <returns>
        ///   <c>true</c> if the specified format is typeless; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsTypelessFormat(DXGI.Format format)
        {
            // Unknown counts as typeless and returns true along with every _Typeless format
            // listed. Mixed formats such as R32_Float_X8X24_Typeless and R24_UNorm_X8_Typeless
            // also count.
            switch (format)
            {
                case DXGI.Format.Unknown:
                case DXGI.Format.R32G32B32A32_Typeless:
                case DXGI.Format.R32G32B32_Typeless:
                case DXGI.Format.R16G16B16A16_Typeless:
                case DXGI.Format.R32G32_Typeless:
                case DXGI.Format.R32G8X24_Typeless:
                case DXGI.Format.R32_Float_X8X24_Typeless:
                case DXGI.Format.R10G10B10A2_Typeless:
                case DXGI.Format.R8G8B8A8_Typeless:
                case DXGI.Format.R16G16_Typeless:
                case DXGI.Format.R32_Typeless:
                case DXGI.Format.R24G8_Typeless:
                case DXGI.Format.R24_UNorm_X8_Typeless:
                case DXGI.Format.R8G8_Typeless:
                case DXGI.Format.R16_Typeless:
                case DXGI.Format.R8_Typeless:
                case DXGI.Format.BC1_Typeless:
                case DXGI.Format.BC2_Typeless:
                case DXGI.Format.BC3_Typeless:
                case DXGI.Format.BC4_Typeless:
                case DXGI.Format.BC5_Typeless:
                case DXGI.Format.B8G8R8A8_Typeless:
                case DXGI.Format.B8G8R8X8_Typeless:
                case DXGI.Format.BC6H_Typeless:
                case DXGI.Format.BC7_Typeless:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Approximate the spot light with bounding sphere.
        /// </summary>
        /// <param name="position">Position of the spotlight</param>
        /// <param name="direction">Direction of the spotlight</param>
        /// <param name="radius">Distance (radius?) of the spotlight</param>
        /// <param name="outerConeAngle">Angle of the outer light cone</param>
        /// <returns></returns>
        /// <seealso href="https://x-engine.warhorsestudios.cz/blog/2015/10/16/optimizing-the-rendering-of-a-modern-game/"/>
        public static GalmeRel.BoundingSphere CalculateSpotLightBouningBox(Float3 position, Float3 direction, float radius, float outerConeAngle)
        {
            // Takes the cosine of half the outer cone angle, passed to MathF.Cos as given.
            var cos = MathF.Cos(outerConeAngle / 2.0f);
            // Equals radius / (2 * cos^2). A half-angle cosine of 0.5 gives 2 * radius, while a
            // cosine near 1 (a narrow cone) gives about radius / 2, so the sphere spans from the
            // light out to the light's range.
            var boxDistance = radius / cos / 2 / cos;
            // The centre lies boxDistance along direction and the sphere's radius is also
            // boxDistance, so the sphere passes through the light position. This holds only when
            // direction has unit length.
            return new GalmeRel.BoundingSphere(position + direction * boxDistance, boxDistance);
        }

        /// <remarks>
        /// Used <see cref="https://www.shadertoy.com/view/MtjGWV"/> as reference implementation for <see cref="GrainRandomFromFrame(uint)"/>.
        /// </remarks>
        public static float GrainHalton(uint index, uint mbase)
        {
            // Radical inverse: the base-mbase digits of index are mirrored behind the radix point,
            // which gives a value from 0 up to, but not including, 1. An index of 0 returns 0.
            var r = 0.0f;
            var f = 1.0f / mbase;
            // Fixed copy of 1/mbase. Each pass multiplies f by it, so the next digit's weight is
            // one more power of 1/mbase.
            var noCompareToZeroButInPritezaEngineCode = f;

            while (index > 0)
            {
                // Trace for index 6 in base 2: digit 0 adds 0 (index becomes 3, f 0.25); digit 1
                // adds 0.25 (index 1, f 0.125); digit 1 adds 0.125. The result is 0.375.
                r = r + f * (index % mbase);
                index = index / mbase;
                f = f * noCompareToZeroButInPritezaEngineCode;
            }

            return r;
        }

        /// <summary>
        /// Masking with 1023 keeps the low 10 bits, so the sequence repeats every 1024 frames.
        /// Bases 2 and 3 give the two coordinates of a Halton point in the unit square; frame 1030
        /// masks to 6 and gives (0.375, 0.2222).
        /// </summary>
        public static Float2 GrainRandomFromFrame(uint frameNumber)
        {
            var res = new GalmeRel.Float2();
            res.X = GrainHalton((frameNumber & 1023), 2);
            res.Y = GrainHalton((frameNumber & 1023), 3);
            return res;
        }    

        /// <summary>
        /// Compares two strings case ignorance.
        /// </summary>
        /// <param name="str">The <see cref="string"/> to compare for.</param>
        /// <param name="stringToCompare">The another <see cref="string"/> to compare to.</param>
        /// <returns><c>true</c> if <paramref name="str"/> equals to <paramref name="stringToCompare"/>; <c>false</c> otherwise.</returns>
        public static bool CompareNoCase(this string str, string stringToCompare) =>
            string.Compare(str, stringToCompare, StringComparison.OrdinalIgnoreCase) == 0;

        public static bool CheckImageIsDds(string imageFileName)
        {
            // GetExtension includes the dot and returns an empty string for a name without one.
            // Only a name ending in .dds, in any letter case, returns true; file.dds.bak returns
            // false.
            var extension = System.IO.Path.GetExtension(imageFileName);
            return string.Equals(extension, ".dds", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Dot-separated prefixes for embedded resource names. The shader, texture and font paths
        /// each add one segment to EMBEDDED_RESOURCES_PATH, so renaming the root means changing all
        /// four.
        /// </summary>
        public const string EMBEDDED_RESOURCES_PATH = "Priteza.JALRILIO.Graphics.Direct3D11.Resources";
        public const string EMBEDDED_SHADERS_PATH = "Priteza.JALRILIO.Graphics.Direct3D11.Resources.Shaders";
        public const string EMBEDDED_TEXTURES_PATH = "Priteza.JALRILIO.Graphics.Direct3D11.Resources.Textures";
        public const string EMBEDDED_FONTS_PATH = "Priteza.JALRILIO.Graphics.Direct3D11.Resources.Fonts";

        /// <summary>
        /// Provides access to bitmap pixels for reading and writing
        /// </summary>
        public class FastAccessBitmapWrapper : IDisposable
        {
            /// <summary>
            /// The wrapper does not own the bitmap. Dispose only unlocks it, and the caller still
            /// has to dispose the bitmap.
            /// </summary>
            private readonly Bitmap m_bitmap;

            private readonly BitmapData m_bitmapData;

            public FastAccessBitmapWrapper(Bitmap bitmap)
            {
                if (bitmap == null)
                {
                    throw new ArgumentNullException("bitmap");
                }

                m_bitmap = bitmap;

                // Locks the whole bitmap for reading and writing as 32-bit ARGB, so every pixel is
                // 4 bytes whatever the bitmap's own format. The lock lasts until Dispose, so the
                // wrapper must be disposed before the bitmap is saved or drawn, as GetBh16Stream
                // does.
                m_bitmapData = m_bitmap.LockBits(new System.Drawing.Rectangle(0, 0, m_bitmap.Width, m_bitmap.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            }

            /// <summary>
            /// Address of the first locked scan line, valid only until Dispose.
            /// </summary>
            public IntPtr Scan0
            {
                get
                {
                    return m_bitmapData.Scan0;
                }
            }

            /// <summary>
            /// Ends the lock taken in the constructor. Pixels written through SetPixel belong to
            /// the bitmap only after this call.
            /// </summary>
            public void Dispose()
            {
                m_bitmap.UnlockBits(m_bitmapData);
            }

            public System.Drawing.Color GetPixel(int x, int y)
            {
                // Byte offset of pixel (x, y): y rows of Stride bytes, which can be more than
                // Width * 4, plus 4 bytes per pixel. With Stride 400, (3, 2) gives 812.
                // Coordinates are not checked, so callers must keep x below Width and y below
                // Height.
                var offset = (y * m_bitmapData.Stride) + (x * 4);
                // Reading the 4 bytes as a little-endian Int32 turns the in-memory B, G, R, A
                // order into the 0xAARRGGBB value that FromArgb expects.
                int res = Marshal.ReadInt32(m_bitmapData.Scan0, offset);
                return System.Drawing.Color.FromArgb(res);
            }

            public void SetPixel(int x, int y, System.Drawing.Color color)
            {
                var offset = (y * m_bitmapData.Stride) + (x * 4);
                // ToArgb gives the same 0xAARRGGBB packing, so this write exactly reverses
                // GetPixel.
                int res = color.ToArgb();
                Marshal.WriteInt32(m_bitmapData.Scan0, offset, res);
            }
        }

        /// <summary>
        /// Image loading and scaling helpers. Every member is static and the class keeps no state.
        /// </summary>
        public class Decoder
        {
            #region Public methods

            /// <summary>
            /// Scales the image down so that it fits into the given size
            /// </summary>
            /// <param name="img">The original image.</param>
            /// <param name="size">The max size of resulting image.</param>
            public static Image ScaleImage(Image img, Size size)
            {
                // Returns null for a null image or a zero target side. An image that already fits
                // is returned as the same instance, not a copy, so disposing the result disposes
                // the input.
                if (img == null || size.Height == 0 || size.Width == 0)
                    return null;

                if (img.Width <= size.Width && img.Height <= size.Height)
                    return img;

                // The larger of the two ratios decides, so both sides fit and the aspect ratio is
                // kept. Example: 800x600 into 400x400 gives max(2, 1.5) = 2 and a 400x300 result;
                // the new sizes are truncated toward zero.
                var devider = Math.Max((double)img.Width / (double)size.Width, (double)img.Height / (double)size.Height);
                var newSize = devider <= 1 ? img.Size : new Size(
                                (int)((double)img.Size.Width / devider),
                                (int)((double)img.Size.Height / devider));

                var outBmp = new Bitmap(newSize.Width, newSize.Height);
                var g = System.Drawing.Graphics.FromImage(outBmp);
                var rect = new System.Drawing.Rectangle(0, 0, newSize.Width, newSize.Height);
                g.DrawImage(img, rect);
                g.Dispose();
                // The caller owns the new bitmap.
                return outBmp;
            }

            /// <summary>
            /// Occurs when image decoded and returned as stream
            /// </summary>
            /// <param name="stream">The original image.</param>
            /// <param name="maxSize">The max size of resulting image.</param>
            public static MemoryStream ScaleImageMaxSize(Stream stream, Size maxSize)
            {
                MemoryStream result;
                try
                {
                    // On success the result holds BMP data rewound to the start. An
                    // ArgumentException or IOException while reading or saving gives null instead,
                    // and other exceptions reach the caller. maxSize needs non-zero sides, because
                    // ScaleImage returns null for a zero side and Save would then fail.
                    result = new MemoryStream();
                    using (var source = Image.FromStream(stream))
                    using (var scaled = ScaleImage(source, maxSize))
                        scaled.Save(result, ImageFormat.Bmp);
                    result.Flush();
                    result.Seek(0, SeekOrigin.Begin);
                }
                catch (ArgumentException)
                {
                    result = null;
                }
                catch (IOException)
                {
                    result = null;
                }

                return result;
            }

            /// <summary>
            /// Returns null for an empty name, a null name or a file that does not exist. Otherwise
            /// the caller owns the stream returned: a MemoryStream from either decoding branch, or
            /// the open FileStream rewound to 0 when neither pattern matches.
            /// </summary>
            public static Stream GetJpgStream(string name)
            {
                if (name == "")
                    return null;
                if (!System.IO.File.Exists(name))
                    return null;
                FileStream fileResource = null;
                try
                {
                    // Fixed marker. Guid.ToByteArray yields 16 bytes, which are compared with the
                    // first 16 bytes of the file.
                    Guid cipherGuid = new Guid("0A490C08-375D-11DF-BC0A-FF5955D89593");

                    // The whole file is read into memory to test for the marker; the branch below
                    // opens the file a second time.
                    byte[] cipher = System.IO.File.ReadAllBytes(name);
                    // Only a file longer than 16 bytes can carry the marker plus a payload.
                    // Shorter files go straight to the header check.
                    if (cipher.Length > 16)
                    {
                        byte[] cipherBytes = cipherGuid.ToByteArray();
                        bool isCiphered = true;
                        for (int i = 0; i < 16; i++)
                        {
                            if (cipherBytes[i] != cipher[i])
                            {
                                isCiphered = false;
                                break;
                            }
                        }

                        if (isCiphered)
                        {
                            // Marker found: the bytes after the first 16 are decoded and returned,
                            // and the file is never opened as a stream.
                            return DecodeSwappedBitsImage(cipher);
                        }
                    }

                    // t records whether the 4-byte header check below matched; it only ever holds
                    // 0 or HEADER_FORMAT.
                    const byte HEADER_FORMAT = 2;
                    var t = 0;

                    fileResource = new FileStream(name, FileMode.Open, FileAccess.Read);
                    var bytes = new byte[fileResource.Length];
                    // Only 4 bytes are read here although the array can hold the whole file. The
                    // rest is read only in the matching branch.
                    fileResource.Read(bytes, 0, 4);
                    var string1 = bytes[0].ToString();
                    var string5 = bytes[1].ToString();
                    var string9 = bytes[2].ToString();
                    var string13 = bytes[3].ToString();
                    // The header is compared as text. Each byte is written as a decimal number,
                    // and the second byte's digits are put before the first's (likewise the fourth
                    // before the third) before comparing with two fixed strings.
                    var format = string5 + string1;
                    var check = string13 + string9;
                    if (format.Equals("24224"))
                    {
                        if (check.Equals("16240"))
                        {
                            t = HEADER_FORMAT;
                        }
                    }

                    if (t == HEADER_FORMAT)
                    {
                        var output = new MemoryStream();

                        // Reads the rest of the file into the same array after the 4 header bytes.
                        // The file is then closed, because this branch returns a MemoryStream
                        // instead.
                        fileResource.Read(bytes, 4, (int)fileResource.Length - 4);
                        fileResource.Dispose();

                        const byte CIPHER_HEADER_0 = 0xD8;
                        const byte CIPHER_HEADER_1 = 0xFF;
                        const byte CIPHER_HEADER_2 = 0xE0;
                        const byte CIPHER_HEADER_3 = 0xFF;

                        // The four header bytes are overwritten with fixed constants in this order
                        // rather than being transformed.
                        bytes[0] = CIPHER_HEADER_1;
                        bytes[1] = CIPHER_HEADER_0;
                        bytes[2] = CIPHER_HEADER_3;
                        bytes[3] = CIPHER_HEADER_2;

                        byte xorKey = 0x00;
                        var counter = 0;
                        // Reverses a per-byte transform on everything after the header. A counter
                        // is 1 at byte 4 and counts up to 53, then resets to 0, so the pattern
                        // repeats every 53 bytes.
                        for (var j = 4; j < bytes.Length; j++)
                        {
                            var first = bytes[j];
                            counter++;
                            // The range the counter falls in picks this byte's XOR key. At 53 the
                            // last key is chosen and the counter is reset before use, so that byte
                            // is processed with counter 0.
                            if (counter > 0 && counter <= 7)
                                xorKey = 0x11;
                            if (counter > 7 && counter <= 23)
                                xorKey = 0xAA;
                            if (counter > 23 && counter <= 27)
                                xorKey = 0x32;
                            if (counter > 27 && counter <= 49)
                                xorKey = 0xBC;
                            if (counter > 49 && counter <= 52)
                                xorKey = 0x45;
                            if (counter > 52)
                            {
                                xorKey = 0x55;
                                counter = 0;
                            }

                            // Subtracts twice the counter, wrapping modulo 256, then XORs with the
                            // counter and then with the key. For counter 1 and key k, byte b
                            // becomes ((b - 2) & 0xFF) ^ 1 ^ k.
                            first -= (byte)(counter * 2);
                            first = (byte)(first ^ counter);
                            first = (byte)(first ^ xorKey);
                            bytes[j] = first;
                        }

                        // Writes the whole array, replaced header included, and rewinds so the
                        // caller reads from the start.
                        output.Write(bytes, 0, bytes.Length);

                        output.Seek(0, SeekOrigin.Begin);
                        return output;
                    }

                    // No pattern matched, so the opened file stream itself is returned from its
                    // start, and the caller must dispose it.
                    fileResource.Seek(0, SeekOrigin.Begin);
                    return fileResource;
                }
                catch (FileNotFoundException)
                {
                    // A missing file or folder found after the existence check is reported as
                    // FileNotFoundException naming the file. The original exception is not kept as
                    // the inner exception.
                    throw new FileNotFoundException("Cannot find image file:" + name);
                }
                catch (DirectoryNotFoundException)
                {
                    throw new FileNotFoundException("Cannot find image file:" + name);
                }
                catch (Exception exc)
                {
                    // Any other failure closes the file stream if it was opened, then wraps the
                    // error and keeps it as the inner exception.
                    fileResource?.Dispose();
                    throw new ImageDecoderException("Decoding of image failed", exc);
                }
            }

            /// <summary>
            /// Swaps the high and low 4 bits of every byte in place, so the caller's array is
            /// changed; 0x3C becomes 0xC3. The shift is done in int, which keeps the moved-up
            /// nibble, and the byte cast drops the bits above 8.
            /// </summary>
            private static Stream DecodeSwappedBitsImage(byte[] bytes)
            {
                for (int i = 0; i < bytes.Length; i++)
                {
                    byte val = (byte)((bytes[i] << 4) | (bytes[i] >> 4));
                    bytes[i] = val;
                }
                // The stream covers the array from offset 16, leaving out the marker bytes, and
                // cannot be resized.
                MemoryStream memoryStream = new MemoryStream(bytes, 16, bytes.Length - 16);
                memoryStream.Seek(0, SeekOrigin.Begin);
                return memoryStream;
            }

            #endregion
        }

        /// <summary>
        /// Error type thrown by GetJpgStream when decoding fails.
        /// </summary>
        public class ImageDecoderException : Exception
        {
            #region Constructors

            public ImageDecoderException(string message)
                : base(message)
            {
            }

            /// <summary>
            /// Folds the inner exception's type name and message into the text, giving for example
            /// "Decoding of image failed\nbecause of IOException : message", and keeps the
            /// exception as InnerException. exc must not be null.
            /// </summary>
            public ImageDecoderException(string message, Exception exc)
                : base(message + "\nbecause of " + exc.GetType().Name + " : " + exc.Message, exc)
            {
            }

            #endregion
        }
    }
}

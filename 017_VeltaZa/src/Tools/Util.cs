/*
 * Holds stateless static helpers for a SlimDX renderer. They map formats, device types and
 * multisample settings between the Direct3D 9 and DXGI/Direct3D 10 enums, and look up depth,
 * stencil and colour bit widths. They convert between the engine's Float2/3/4 and Float4x4 types
 * and the Vector*Image and MatrixImage types, do colour arithmetic, and pack stencil reference
 * values. They also cover ray picking and billboard matrices. The class keeps no mutable state;
 * its fields are constants, and the stencil helpers derive their bit split from one of them, while
 * array converters loop over single-element converters and TheadSafeCopy waits through YieldCpu
 * between retries.
 */
using System;
using SlimDX.Direct3D9;
using GalmeRel;
using VeltaZa.Scene.Culling;
using VeltaZa.Viewer.Images;
using SlimDX.Direct3D10;
using SlimDX.DXGI;
using Format = SlimDX.Direct3D9.Format;
using System.Runtime.InteropServices;
using DxColor = SlimDX.Color;
using System.Windows.Forms;
using System.Drawing;
using SlimDX;
using VeltaZa.Scene;
using UpdateKind = VeltaZa.Scene.UpdateManagment.ChangeKind;
using System.Collections.Generic;
using System.Collections;
using System.Threading;
using GalmeRel.Shapes2;
using System.Drawing.Imaging;
using System.Linq;

namespace VeltaZa.Tools
{
    /// <summary>
    /// Represents a utility class.
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// Environmnet map faces.
        /// </summary>
        public const int ENVIRONMENT_MAP_FACES = 6;

        /// <summary>
        /// The multiplier to convert from byte to float. (e.g. byte/BYTE_DIV = float).
        /// </summary>
        public const float BYTE_DIV = 1 / 255.0f;

        /// <summary>
        /// Face indices 0 to 5 in the order +X, -X, +Y, -Y, +Z, -Z, which is the same order as
        /// Direct3D's cube map faces. GetCubeFaceVectors switches on them, and
        /// ENVIRONMENT_MAP_FACES is their count.
        /// </summary>
        public const int POSITIVE_X = 0;
        public const int NEGATIVE_X = 1;
        public const int POSITIVE_Y = 2;
        public const int NEGATIVE_Y = 3;
        public const int POSITIVE_Z = 4;
        public const int NEGATIVE_Z = 5;

        /// <summary>
        /// Retrieves the number of bits per texel of the format given.
        /// </summary>
        /// <param name="format">The format to convert.</param>
        /// <returns>The number of bits per texel, or 0 on error.</returns>
        public static int GetDepthBits(Format format)
        {
            // Only depth bits are counted; stencil and padding bits are left out. So D24S8, D24X8
            // and D24X4S4 all give 24 although each texel takes 32 bits. Any format not listed,
            // colour formats included, falls to the default and gives 0.
            switch (format)
            {
                case Format.D32:
                case Format.D32SingleLockable:
                    return 32;
                case Format.D24X8:
                case Format.D24S8:
                case Format.D24SingleS8:
                case Format.D24X4S4:
                    return 24;
                case Format.D16:
                case Format.D16Lockable:
                    return 16;
                case Format.D15S1:
                    return 15;
                default:
                    return 0; // decode error
            }
        }

        /// <summary>
        /// Retrieves the number of stencil bits per texel of the format given.
        /// </summary>
        /// <param name="format">The format to convert.</param>
        /// <returns>The number of bits per texel, or 0 on error.</returns>
        public static int GetStencilBits(Format format)
        {
            // Depth formats without stencil, such as D24X8 or D16, fall to the default and give 0,
            // the same value as an unknown format. So 0 means "no stencil" as well as "not
            // decoded".
            switch (format)
            {
                case Format.D15S1:
                    return 1;
                case Format.D24X4S4:
                    return 4;
                case Format.D24S8:
                case Format.D24SingleS8:
                    return 8;
                default:
                    return 0; // decode error
            }
        }

        /// <summary>
        /// Retrieves the number of color bits per texel of the format given.
        /// </summary>
        /// <param name="format">The format to convert.</param>
        /// <returns>The number of bits per texel, or 0 on error.</returns>
        public static int GetColorBits(Format format)
        {
            // Returns the width of the narrowest colour channel, with alpha left out. R5G6B5 gives
            // 5 although green has 6 bits, R3G3B2 gives 2, and A2R10G10B10 gives 10. Float, depth
            // and unlisted formats give 0.
            switch (format)
            {
                case Format.R8G8B8:
                case Format.A8R8G8B8:
                case Format.X8R8G8B8:
                case Format.A8B8G8R8:
                    return 8;
                case Format.R5G6B5:
                case Format.X1R5G5B5:
                case Format.A1R5G5B5:
                    return 5;
                case Format.A4R4G4B4:
                case Format.X4R4G4B4:
                    return 4;
                case Format.R3G3B2:
                case Format.A8R3G3B2:
                    return 2;
                case Format.A2B10G10R10:
                case Format.A2R10G10B10:
                    return 10;
                case Format.A16B16G16R16:
                    return 16;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Retrieves the number of color bits per texel of the format given.
        /// </summary>
        /// <param name="format">The format to convert.</param>
        /// <returns>The number of bits per texel, or 0 on error.</returns>
        public static int GetColorBits(SlimDX.DXGI.Format format)
        {
            // Same rule for DXGI formats: the result is the bits of one channel, not of the whole
            // texel. R32G32B32A32_Float gives 32, not 128, and B5G6R5_UNorm gives 5. Typeless,
            // integer and normalized variants of one layout give the same value.
            switch (format)
            {
                case SlimDX.DXGI.Format.R32G32B32A32_Typeless:
                case SlimDX.DXGI.Format.R32G32B32A32_Float:
                case SlimDX.DXGI.Format.R32G32B32A32_UInt:
                case SlimDX.DXGI.Format.R32G32B32A32_SInt:
                case SlimDX.DXGI.Format.R32G32B32_Typeless:
                case SlimDX.DXGI.Format.R32G32B32_Float:
                case SlimDX.DXGI.Format.R32G32B32_UInt:
                case SlimDX.DXGI.Format.R32G32B32_SInt:
                    return 32;
                case SlimDX.DXGI.Format.R16G16B16A16_Typeless:
                case SlimDX.DXGI.Format.R16G16B16A16_Float:
                case SlimDX.DXGI.Format.R16G16B16A16_UNorm:
                case SlimDX.DXGI.Format.R16G16B16A16_UInt:
                case SlimDX.DXGI.Format.R16G16B16A16_SNorm:
                case SlimDX.DXGI.Format.R16G16B16A16_SInt:
                    return 16;
                case SlimDX.DXGI.Format.R10G10B10A2_Typeless:
                case SlimDX.DXGI.Format.R10G10B10A2_UNorm:
                case SlimDX.DXGI.Format.R10G10B10A2_UInt:
                    return 10;
                case SlimDX.DXGI.Format.R8G8B8A8_Typeless:
                case SlimDX.DXGI.Format.R8G8B8A8_UNorm:
                case SlimDX.DXGI.Format.R8G8B8A8_UNorm_SRGB:
                case SlimDX.DXGI.Format.R8G8B8A8_UInt:
                case SlimDX.DXGI.Format.R8G8B8A8_SNorm:
                case SlimDX.DXGI.Format.R8G8B8A8_SInt:
                    return 8;
                case SlimDX.DXGI.Format.B5G6R5_UNorm:
                case SlimDX.DXGI.Format.B5G5R5A1_UNorm:
                    return 5;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Converts the DriverType to Direct3D 10 type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>The converted type.</returns>
        public static SlimDX.Direct3D10.DriverType ToDirect3D10(DeviceType type)
        {
            // Maps the Direct3D 9 device type to the Direct3D 10 driver type. Any other value,
            // NullReference included, becomes DriverType.Null.
            switch (type)
            {
                case DeviceType.Hardware:
                    return SlimDX.Direct3D10.DriverType.Hardware;
                case DeviceType.Reference:
                    return SlimDX.Direct3D10.DriverType.Reference;
                case DeviceType.Software:
                    return SlimDX.Direct3D10.DriverType.Software;
                default:
                    return SlimDX.Direct3D10.DriverType.Null;
            }
        }

        /// <summary>
        /// Converts the DriverType to Direct3D 9 type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>The converted type.</returns>
        public static DeviceType ToDirect3D9(SlimDX.Direct3D10.DriverType type)
        {
            // Reverse of the mapping above. Any driver type other than the three listed becomes
            // NullReference, so Hardware survives a round trip while Null comes back as
            // NullReference.
            switch (type)
            {
                case SlimDX.Direct3D10.DriverType.Hardware:
                    return DeviceType.Hardware;
                case SlimDX.Direct3D10.DriverType.Reference:
                    return DeviceType.Reference;
                case SlimDX.Direct3D10.DriverType.Software:
                    return DeviceType.Software;
                default:
                    return DeviceType.NullReference;
            }
        }

        /// <summary>
        /// Converts the MutlisampleType to Direct3D 10 type. Quality is mandatory parameter in Direct3D 10.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="quality">The quality.</param>
        /// <returns>Tthe quality of the multisample.</returns>
        public static int ToDirect3D10(MultisampleType type, int quality)
        {
            // For counted types the enum's integer value is used as the Direct3D 10 sample count,
            // so FourSamples gives 4 and quality is ignored. NonMaskable carries no count, so the
            // quality value is passed through in its place.
            if (type == MultisampleType.NonMaskable)
                return quality;
            else
                return (int)type;
        }

        /// <summary>
        /// Converts the multisample type value of Direct3D 10 to Direct3D 9.
        /// </summary>
        /// <param name="type">The type to convert.</param>
        /// <returns>The converted type.</returns>
        public static MultisampleType ToDirect3D9(int type)
        {
            // A plain cast, so 4 gives FourSamples. A value produced for NonMaskable comes back as
            // whatever type shares its number, e.g. quality 2 becomes TwoSamples.
            return (MultisampleType)type;
        }

        /// <summary>
        /// Converts the Format to Direct3D 10 type.
        /// </summary>
        /// <param name="format">The format to convert</param>
        /// <returns>The converted format.</returns>
        public static SlimDX.DXGI.Format ToDirect3D10(Format format)
        {
            // The mapping loses detail. All seven 8-bit-or-smaller RGB layouts widen to
            // R8G8B8A8_UNorm, and the X formats gain an alpha channel. D15S1 and D16 both become
            // D16_UNorm, every 24-bit depth format becomes D24_UNorm_S8_UInt, and unlisted formats
            // become Unknown. Round trip example: A4R4G4B4 gives R8G8B8A8_UNorm, which maps back
            // to A8R8G8B8.
            switch (format)
            {
                case Format.R8G8B8:
                case Format.A8R8G8B8:
                case Format.X8R8G8B8:
                case Format.A4R4G4B4:
                case Format.R3G3B2:
                case Format.A8R3G3B2:
                case Format.X4R4G4B4:
                    return SlimDX.DXGI.Format.R8G8B8A8_UNorm;
                case Format.R5G6B5:
                    return SlimDX.DXGI.Format.B5G6R5_UNorm;
                case Format.X1R5G5B5:
                case Format.A1R5G5B5:
                    return SlimDX.DXGI.Format.B5G5R5A1_UNorm;
                case Format.A8:
                    return SlimDX.DXGI.Format.A8_UNorm;
                case Format.A2B10G10R10:
                case Format.A2R10G10B10:
                    return SlimDX.DXGI.Format.R10G10B10A2_UNorm;
                case Format.A8B8G8R8:
                case Format.X8B8G8R8:
                    return SlimDX.DXGI.Format.B8G8R8A8_UNorm;
                case Format.G16R16:
                    return SlimDX.DXGI.Format.R16G16_UNorm;
                case Format.A16B16G16R16:
                    return SlimDX.DXGI.Format.R16G16B16A16_UNorm;
                case Format.R16F:
                    return SlimDX.DXGI.Format.R16_Float;
                case Format.G16R16F:
                    return SlimDX.DXGI.Format.R16G16_Float;
                case Format.A16B16G16R16F:
                    return SlimDX.DXGI.Format.R16G16B16A16_Float;
                case Format.R32F:
                    return SlimDX.DXGI.Format.R32_Float;
                case Format.G32R32F:
                    return SlimDX.DXGI.Format.R32G32_Float;
                case Format.A32B32G32R32F:
                    return SlimDX.DXGI.Format.R32G32B32A32_Float;
                case Format.D16Lockable:
                case Format.D15S1:
                case Format.D16:
                    return SlimDX.DXGI.Format.D16_UNorm;
                case Format.D24S8:
                case Format.D24X8:
                case Format.D24X4S4:
                case Format.D24SingleS8:
                    return SlimDX.DXGI.Format.D24_UNorm_S8_UInt;
                case Format.D32:
                case Format.D32SingleLockable:
                case Format.D32Lockable:
                    return SlimDX.DXGI.Format.D32_Float;
                default:
                    return SlimDX.DXGI.Format.Unknown;
            }
        }

        /// <summary>
        /// Converts the format to Direct3D 9 %format.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <returns>The converted format.</returns>
        public static Format ToDirect3D9(SlimDX.DXGI.Format format)
        {
            // Only colour and float formats are mapped back, one Direct3D 9 format per DXGI
            // format. Depth formats such as D16_UNorm, and anything not listed, return Unknown.
            switch (format)
            {
                case SlimDX.DXGI.Format.R8G8B8A8_UNorm:
                    return Format.A8R8G8B8;
                case SlimDX.DXGI.Format.B5G6R5_UNorm:
                    return Format.R5G6B5;
                case SlimDX.DXGI.Format.B5G5R5A1_UNorm:
                    return Format.A1R5G5B5;
                case SlimDX.DXGI.Format.A8_UNorm:
                    return Format.A8;
                case SlimDX.DXGI.Format.R10G10B10A2_UNorm:
                    return Format.A2B10G10R10;
                case SlimDX.DXGI.Format.B8G8R8A8_UNorm:
                    return Format.A8B8G8R8;
                case SlimDX.DXGI.Format.R16G16_UNorm:
                    return Format.G16R16;
                case SlimDX.DXGI.Format.R16G16B16A16_UNorm:
                    return Format.A16B16G16R16;
                case SlimDX.DXGI.Format.R16_Float:
                    return Format.R16F;
                case SlimDX.DXGI.Format.R16G16_Float:
                    return Format.G16R16F;
                case SlimDX.DXGI.Format.R16G16B16A16_Float:
                    return Format.A16B16G16R16F;
                case SlimDX.DXGI.Format.R32_Float:
                    return Format.R32F;
                case SlimDX.DXGI.Format.R32G32_Float:
                    return Format.G32R32F;
                case SlimDX.DXGI.Format.R32G32B32A32_Float:
                    return Format.A32B32G32R32F;
                default:
                    return Format.Unknown;
            }
        }

        /// <summary>
        /// Converts the rational to float.
        /// </summary>
        /// <param name="rational">The rational to convert.</param>
        /// <returns>The result of the convertion.</returns>
        public static float ToFloat(Rational rational)
        {
            // A zero denominator is treated as 1, so the result is the numerator rather than a
            // division by zero. For example 60/0 gives 60, and 60000/1001 gives about 59.94.
            var denominator = 1f;

            if (rational.Denominator != 0)
                denominator = rational.Denominator;

            return rational.Numerator / denominator;
        }

        /// <summary>
        /// Calculates both vectors, forward and up.
        /// </summary>
        /// <param name="faceIndex">Index of face.</param>
        /// <param name="forward">Reference to forward.</param>
        /// <param name="up">The reference to up.</param>
        public static void GetCubeFaceVectors(int faceIndex, out Float3 forward, out Float3 up)
        {
            // Both outputs start at zero, so an index outside 0 to 5 returns zero vectors without
            // an error.
            forward = up = Float3.Zero;

            switch (faceIndex)
            {
                case Util.POSITIVE_X:
                    forward = new Float3(1, 0, 0);
                    up = new Float3(0, 1, 0);
                    break;
                case Util.NEGATIVE_X:
                    forward = new Float3(-1, 0, 0);
                    up = new Float3(0, 1, 0);
                    break;
                // For the ±Y faces forward lies along Y, so the usual +Y up would be parallel to
                // it. Up switches to -Z for +Y and to +Z for -Y.
                case Util.POSITIVE_Y:
                    forward = new Float3(0, 1, 0);
                    up = new Float3(0, 0, -1);
                    break;
                case Util.NEGATIVE_Y:
                    forward = new Float3(0, -1, 0);
                    up = new Float3(0, 0, 1);
                    break;
                case Util.POSITIVE_Z:
                    forward = new Float3(0, 0, 1);
                    up = new Float3(0, 1, 0);
                    break;
                case Util.NEGATIVE_Z:
                    forward = new Float3(0, 0, -1);
                    up = new Float3(0, 1, 0);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// W is set to 1, so the result acts as a point and picks up the translation row when
        /// multiplied by a 4x4 matrix. The ref overload reads the same three fields as the value
        /// overload.
        /// </summary>
        public static Float4 ToFloat4(ref Float3 vector3)
        {
            return new Float4(vector3.X, vector3.Y, vector3.Z, 1);
        }

        public static Float4 ToFloat4(Float3 vector3)
        {
            return new Float4(vector3.X, vector3.Y, vector3.Z, 1);
        }

        public static Float3 ToFloat3(Vector3Image image)
        {
            return new Float3(image.X, image.Y, image.Z);
        }

        /// <summary>
        /// Each array converter allocates an array of the same length and converts element by
        /// element in order through the matching single-element helper, leaving the input array
        /// unchanged.
        /// </summary>
        public static Float3[] ToFloat3Array(Vector3Image[] images)
        {
            var arr = new Float3[images.Length];

            for (var i = 0; i < images.Length; i++)
            {
                arr[i] = Util.ToFloat3(images[i]);
            }

            return arr;
        }

        public static Float2[] ToFloat2Array(Vector2Image[] images)
        {
            var arr = new Float2[images.Length];

            for (var i = 0; i < images.Length; i++)
            {
                arr[i] = Util.ToFloat2(images[i]);
            }

            return arr;
        }

        private static Float2 ToFloat2(Vector2Image image)
        {
            return new Float2(image.X, image.Y);
        }

        /// <summary>
        /// Copies the components into the image type; ToFloat3 above does the reverse.
        /// </summary>
        public static Vector3Image ToFloat3Image(Float3 direction)
        {
            return new Vector3Image(direction.X, direction.Y, direction.Z);
        }

        public static Vector3Image[] ToFloat3ImageArray(Float3[] vectors)
        {
            var arr = new Vector3Image[vectors.Length];

            for (var i = 0; i < vectors.Length; i++)
            {
                arr[i] = Util.ToFloat3Image(vectors[i]);
            }

            return arr;
        }

        public static Vector2Image[] ToFloat2ImageArray(Float2[] vectors)
        {
            var arr = new Vector2Image[vectors.Length];

            for (var i = 0; i < vectors.Length; i++)
            {
                arr[i] = Util.ToFloat2Image(vectors[i]);
            }

            return arr;
        }

        private static Vector2Image ToFloat2Image(Float2 vector2)
        {
            return new Vector2Image(vector2.X, vector2.Y);
        }

        /// <summary>
        /// Copies all sixteen elements row by row. ToMatrix below is the exact inverse, so a round
        /// trip keeps every element.
        /// </summary>
        public static MatrixImage ToMatrixImage(Float4x4 matrix)
        {
            return new MatrixImage(matrix.M11, matrix.M12, matrix.M13, matrix.M14,
                                    matrix.M21, matrix.M22, matrix.M23, matrix.M24,
                                    matrix.M31, matrix.M32, matrix.M33, matrix.M34,
                                    matrix.M41, matrix.M42, matrix.M43, matrix.M44);
        }

        public static Float4x4 ToMatrix(MatrixImage image)
        {
            var f = new Float4x4
            {
                M11 = image.M11,
                M12 = image.M12,
                M13 = image.M13,
                M14 = image.M14,

                M21 = image.M21,
                M22 = image.M22,
                M23 = image.M23,
                M24 = image.M24,

                M31 = image.M31,
                M32 = image.M32,
                M33 = image.M33,
                M34 = image.M34,

                M41 = image.M41,
                M42 = image.M42,
                M43 = image.M43,
                M44 = image.M44,
            };

            return f;
        }

        public static System.IO.Stream ProcessBH16Jpeg(System.IO.Stream stream)
        {
            // Decodes the image, copies it, clears dark pixels and encodes the result as PNG. The
            // input stream is read but not closed. The image and bitmap are disposed on exit, and
            // the returned MemoryStream belongs to the caller.
            using (var img = global::System.Drawing.Image.FromStream(stream))
            {
                // Pixels are edited on a Bitmap copy of the decoded image; this 32-bit ARGB copy
                // can hold the transparent values written below.
                using (var bmp = new global::System.Drawing.Bitmap(img))
                {
                    var minColorTrashHold = 16;

                    for (var y = 0; y < img.Height; y++)
                    {
                        for (var x = 0; x < img.Width; x++)
                        {
                            var color = bmp.GetPixel(x, y);
                            // A pixel is cleared only if all three colour channels are at or below
                            // 16, whatever its alpha: (10,16,3) becomes transparent, (10,17,3) is
                            // kept.
                            if ((color.R <= minColorTrashHold) && (color.G <= minColorTrashHold) && (color.B <= minColorTrashHold))
                            {
                                bmp.SetPixel(x, y, global::System.Drawing.Color.Transparent);
                            }
                        }
                    }

                    var ms = new global::System.IO.MemoryStream();
                    // PNG is written because it keeps the alpha channel set above. The stream is
                    // rewound so the caller reads from the first byte.
                    bmp.Save(ms, global::System.Drawing.Imaging.ImageFormat.Png);
                    ms.Seek(0, System.IO.SeekOrigin.Begin);
                    return ms;
                }
            }
        }

        /// <summary>
        /// Returns the specified Vector 4 of floating point values as a Vector 3 of floating value.
        /// W value will be lost.
        /// </summary>
        /// <param name="vector4">Vector 4 of floating point values as a Vector 3 of floating value.</param>
        /// <returns>The vector in Vector 3 format.</returns>
        public static Float3 ToFloat3(ref Float4 vector4)
        {
            // W is dropped without dividing by it, so (2,4,6,2) gives (2,4,6), not (1,2,3).
            return new Float3(vector4.X, vector4.Y, vector4.Z);
        }

        /// <summary>
        /// Multiplays the component of vectors.
        /// </summary>
        /// <param name="c1">The receiving color.</param>
        /// <param name="c2">The multiplied color.</param>
        /// <returns>The result of calculation.</returns>
        public static Float4 ChangeIntensity(Float4 c1, Float4 c2)
        {
            // This passes R, G, B, A, the order the Float4 constructor takes. ChangeIntensity
            // with a scalar passes them the same way.
            return new Float4(c1.R * c2.R, c1.G * c2.G, c1.B * c2.B, c1.A * c2.A);
        }

        /// <summary>
        /// Multiplays the component of a vector by a scalar number.
        /// </summary>
        /// <param name="color4">Vevtor.</param>
        /// <param name="intencity">Number by which vector to calculate.</param>
        /// <returns>Result of calculation</returns>
        internal static Float4 ChangeIntensity(Float4 color4, float intencity)
        {
            // Every component, alpha included, is scaled. (1,0.5,0.2,1) with 0.5 gives
            // (0.5,0.25,0.1,0.5).
            return new Float4(color4.R * intencity, color4.G * intencity, color4.B * intencity, color4.A * intencity);
        }

        public static int CalculateEdgeLenght(AxisAlignedBoundingBox aabb, int maxLength)
        {
            // The box's extents form a vector whose length is the box diagonal; a 10×10×10 box
            // gives about 17.32.
            var length = new Float3(aabb.MaxX - aabb.MinX, aabb.MaxY - aabb.MinY, aabb.MaxZ - aabb.MinZ);

            // log2 of the diagonal, about 4.11 for the 10×10×10 box.
            var pow = (float)Math.Log(length.Length(), 2);

            // Truncating the exponent rounds down to a power of two, and the integer division then
            // takes a quarter of it: 2^4 = 16, and 16/4 gives 4. Diagonals below 4 give 0 here.
            var length2n = (int)Math.Pow(2, (int)pow) / 4;
            // The quarter value is what is compared with maxLength. When it is larger, the result
            // becomes the largest power of two not above maxLength, with no quarter taken:
            // maxLength 100 gives 64, and 3 gives 2.
            if (length2n > maxLength)
            {
                pow = (int)(Math.Log(maxLength, 2));
                length2n = (int)Math.Pow(2, (int)pow);
            }

            // Keeps the result at least 1. For example, a diagonal of 3 gives 2/4 = 0, which
            // becomes 1.
            if (length2n <= 0)
                return 1;

            return length2n;
        }

        public static float GetDensity(Float4 diffuse, Float4 ambient, Float4 specular)
        {
            // Plain average of the nine red, green and blue values, with alpha ignored; all-white
            // inputs give 1.
            return (diffuse.R + diffuse.G + diffuse.B + ambient.R + ambient.G + ambient.B + specular.R + specular.G + specular.B) / 9f;
        }

        /// <summary>
        /// Reads one pixel from locked bitmap data that holds 32 bits per pixel. The byte offset is
        /// row times stride plus column times 4.
        /// </summary>
        private static System.Drawing.Color GetBitmapDataPixel(BitmapData bitmapData, int x, int y)
        {
            var bytesPerPixel = 4; //32-bit = 4 byte

            // Calculate the address of requested pixel 
            //(in general each horizontal scan line may be aligned to a number of bytes evenly divisible by some multiple of 32 
            // Width is the actual number of pixels, but Stride may be larger than Width * BytesPerPixel 
            var pixelStartAddress = y * bitmapData.Stride + x * bytesPerPixel;

            // On a little-endian machine the four bytes B, G, R, A form an int with alpha in the
            // top byte, so the masks and shifts split it into ARGB. For example 0x80FF0000 gives
            // a=128, r=255, g=0, b=0.
            var value = Marshal.ReadInt32(bitmapData.Scan0, pixelStartAddress);
            var a = (byte)((value & 0xFF000000) >> 24); //We need to bit shift integer value(value & RGBA_Masks[n]) to fit into 8 bit int (0-255) so we shift by multiplier of 8 
            var r = (byte)((value & 0x00FF0000) >> 16);
            var g = (byte)((value & 0x0000FF00) >> 8);
            var b = (byte)(value & 0x000000FF);

            return System.Drawing.Color.FromArgb(a, r, g, b);
        }

        public static List<T> TheadSafeCopy<T>(this IEnumerable<T> collection)
        {
            // Copy loop: the List constructor enumerates the source. If another thread changes it,
            // enumeration throws InvalidOperationException and the copy is retried after
            // YieldCpu's pause. There is no retry limit, so the loop runs until one enumeration
            // completes; other exception types propagate.
            var done = false;
            var list = new List<T>();

            while (!done)
            {
                try
                {
                    // Each attempt builds a fresh list, so a partly filled list from a failed
                    // attempt is never returned.
                    list = new List<T>(collection);
                    done = true;
                }
                catch (InvalidOperationException)
                {
                    done = false;
                    list.Clear();

                    YieldCpu();
                }
            }

            return list;
        }

        public static void YieldCpu()
        {
            // A fixed 50 ms sleep that blocks the calling thread; TheadSafeCopy waits on it
            // between retries.
            Thread.Sleep(50);
        }

        public static float GetBrightness(Float4 diffuse)
        {
            // The RGB average is scaled by alpha, so (0.9,0.6,0.3,0.5) gives 0.6 × 0.5 = 0.3.
            return diffuse.A * ((diffuse.R + diffuse.G + diffuse.B) / 3);
        }

        public static Cull GetInverseCull(this Cull cull)
        {
            // Only Clockwise maps to Counterclockwise; Counterclockwise and None both map to
            // Clockwise.
            return cull != Cull.Clockwise ? Cull.Clockwise : Cull.Counterclockwise;
        }

        public static Float3 GetNearestVector(AxisAlignedBoundingBox aabb, Float3 vector)
        {
            // On each axis this picks whichever of the min or max plane is closer, with ties going
            // to max. The result is always a box corner, even for a point inside the box. Box
            // (0,0,0)-(10,10,10) and point (2,8,5) give (0,10,10).
            return new Float3(Math.Abs(vector.X - aabb.MinX) < Math.Abs(vector.X - aabb.MaxX) ? aabb.MinX : aabb.MaxX,
                Math.Abs(vector.Y - aabb.MinY) < Math.Abs(vector.Y - aabb.MaxY) ? aabb.MinY : aabb.MaxY,
                Math.Abs(vector.Z - aabb.MinZ) < Math.Abs(vector.Z - aabb.MaxZ) ? aabb.MinZ : aabb.MaxZ);
        }

        public static PixelFormat DxFormatToGdiPixelFormat(Format format)
        {
            // X8R8G8B8 maps to 32bppRgb, so the unused byte is ignored, while A8R8G8B8 keeps
            // alpha. Any format other than these three throws NotImplementedException.
            switch (format)
            {
                case Format.X8R8G8B8:
                    return PixelFormat.Format32bppRgb;
                case Format.A8R8G8B8:
                    return PixelFormat.Format32bppArgb;
                case Format.R5G6B5:
                    // R5G6B5 is mapped to the 565 GDI format, so the green channel keeps its 6
                    // bits.
                    return PixelFormat.Format16bppRgb565;
                default:
                    throw new NotImplementedException();
            }
        }

        public static Float4 GetColorFromIntencity(float intensity)
        {
            // Builds a grey with alpha 1. GetIntensityFromColor reverses it for greys: 0.4 gives
            // (0.4,0.4,0.4,1), which gives back 0.4.
            return new Float4(intensity, intensity, intensity, 1);
        }

        public static float GetIntensityFromColor(Float4 color)
        {
            // Mean of red, green and blue with alpha ignored, so (0.9,0.6,0.3,any) gives 0.6.
            return (color.R + color.G + color.B) / 3;
        }

        public static ComObject DetectLeakedResource(SlimDX.Direct3D9.Device device, PresentParameters presentParameters)
        {
            // Walks SlimDX's ObjectTable from the end of the list backwards. It disposes each
            // object and retries Reset, then returns the first object whose disposal lets Reset
            // succeed; that object is already disposed. Objects disposed on failed tries stay
            // disposed. Null is returned if no disposal lets Reset succeed.
            for (var i = ObjectTable.Objects.Count - 1; i >= 0; i--)
            {
                var com = ObjectTable.Objects[i];
                com.Dispose();

                try
                {
                    // Any exception from Reset is swallowed, and the loop moves on to dispose the
                    // next object.
                    device.Reset(presentParameters);
                }
                catch { continue; }
                return com;
            }

            return null;
        }

        public static System.Drawing.Color ToColorSafe(Float4 color4)
        {
            // Each channel is scaled by 255, truncated toward zero and clamped to 0 to 255, so
            // out-of-range input never reaches FromArgb. For example 0.5 gives 127, 1.2 gives 306
            // and then 255, and -0.1 gives -25 and then 0.
            var a = (int)(color4.A * 255);
            var r = (int)(color4.R * 255);
            var g = (int)(color4.G * 255);
            var b = (int)(color4.B * 255);

            return System.Drawing.Color.FromArgb(a < 0 ? 0 : a > 255 ? 255 : a,
                                                    r < 0 ? 0 : r > 255 ? 255 : r,
                                                    g < 0 ? 0 : g > 255 ? 255 : g,
                                                    b < 0 ? 0 : b > 255 ? 255 : b);
        }

        public static System.Drawing.Color ToColorSafe(Vector4Image vector4Image)
        {
            // Same scaling and clamping, with W as alpha and X, Y, Z as red, green and blue.
            var a = (int)(vector4Image.W * 255);
            var r = (int)(vector4Image.X * 255);
            var g = (int)(vector4Image.Y * 255);
            var b = (int)(vector4Image.Z * 255);

            return System.Drawing.Color.FromArgb(a < 0 ? 0 : a > 255 ? 255 : a,
                r < 0 ? 0 : r > 255 ? 255 : r,
                g < 0 ? 0 : g > 255 ? 255 : g,
                b < 0 ? 0 : b > 255 ? 255 : b);
        }

        public static UInt16Collection ToInt32Collection(ushort[] indices)
        {
            // Copies each ushort in order into the UInt16Collection, unchanged.
            var res = new UInt16Collection();

            foreach (var i in indices)
            {
                res.Add(i);
            }

            return res;
        }

        public static Vector3ImageCollection Vector3ImageCollection(Float3[] vectors)
        {
            var arr = new Vector3ImageCollection();

            // Builds a new image per vector, keeping the array order; the two-component version
            // below works the same way.
            arr.AddRange(vectors.Select(vector3 => new Vector3Image(vector3.X, vector3.Y, vector3.Z)));

            return arr;
        }

        public static Vector2ImageCollection Vector2ImageCollection(Float2[] vectors)
        {
            var arr = new Vector2ImageCollection();

            arr.AddRange(vectors.Select(vector2 => new Vector2Image(vector2.X, vector2.Y)));

            return arr;
        }

        public static Float3[] ToFloat3Array(Vector3ImageCollection images)
        {
            // Reverse direction: a new array in the collection's order.
            return images.Select(image => new Float3(image.X, image.Y, image.Z)).ToArray();
        }

        public static Float2[] ToFloat2Array(Vector2ImageCollection images)
        {
            return images.Select(image => new Float2(image.X, image.Y)).ToArray();
        }

        public static int GetStencilRef(int index, int matAmount)
        {
            // Packs two values into one stencil reference. The low bits hold index+1, so index 0
            // gives 1, and the bits above hold the matt level. With the current shift of 6, index
            // 2 and matAmount 3 give 3 | 192 = 195.
            return (index + 1) | (matAmount << GetStencilRefMattShiftBits());
        }

        private static int GetStencilRefMattShiftBits()
        {
            // Reserves ceil(log2(count)) bits out of 8 for the matt level and returns the rest as
            // the shift. A count of 4 needs 2 bits, giving a shift of 6; a count of 5 would need 3
            // bits and give 5.
            return 8 - (int)(Math.Ceiling(Math.Log(STENCIL_REFLECTION_MATT_THRESHOLDS_COUNT, 2)));
        }

        private const int STENCIL_REFLECTION_MATT_THRESHOLDS_COUNT = 4;

        /// <summary>
        /// 2^shift, which is 64 with the current constant. index+1 has to stay below this for the
        /// index bits not to reach the matt bits.
        /// </summary>
        public static int StencilMirrorMaxIndex => (int)Math.Pow(2, GetStencilRefMattShiftBits());

        public static int GetStencilReflectionMatAmount(this DrawingObject drawingObject)
        {
            // Glossiness maps to a level from 0 to count-1, truncated. Glossiness 1 gives 0, 0.5
            // gives 1 (1.5 truncated), and 0 gives 3, which fits the two bits reserved above.
            return (int)((1 - drawingObject.Material.Glossiness) * (STENCIL_REFLECTION_MATT_THRESHOLDS_COUNT - 1));
        }

        public static UpdateKind GetChangeKingType(UpdateKind kind)
        {
            // Keeps the upper 16 bits and clears the lower 16, so 0x00020005 gives 0x00020000.
            // unchecked is needed because 0xFFFF0000 is above int.MaxValue.
            return (UpdateKind)((int)kind & unchecked((int)0xFFFF0000));
        }

        /// <summary>
        /// Clamp applies the lower bound first, then the upper one, so if min exceeds max the
        /// result is max. SmoothStep below clamps x and maps it linearly onto 0 to 1: min 2, max 6
        /// and x 3 give 0.25, while x 9 gives 1.
        /// </summary>
        public static float Clamp(float x, float min, float max) => Math.Min(Math.Max(x, min), max);
        // https://en.wikipedia.org/wiki/Smoothstep
        public static float SmoothStep(float min, float max, float x) => (Clamp(x, min, max) - min) / (max - min);
        /// <summary>
        /// s=0 gives x and s=1 gives y; s=0.25 between 10 and 20 gives 12.5. s is not clamped, so
        /// values outside 0 to 1 extrapolate.
        /// </summary>
        public static float Lerp(float x, float y, float s) => x * (1 - s) + y * s;

        /// <summary>
        /// ToFloat4 and ToColor4 below copy X, Y, Z, W straight across the same way.
        /// </summary>
        public static Float4 ToFloat4(Vector4Image vector4Image)
        {
            return new Float4(vector4Image.X, vector4Image.Y, vector4Image.Z, vector4Image.W);
        }

        /// <summary>
        /// Returns the specified Vector4 image of floating-point values as a color.
        /// </summary>
        /// <param name="vector4Image">The Vector 4.</param>
        /// <returns>The color.</returns>
        public static Float4 ToColor4(Vector4Image vector4Image)
        {
            return new Float4(vector4Image.X, vector4Image.Y, vector4Image.Z, vector4Image.W);
        }

        public static Vector4Image ToFloat4Image(System.Drawing.Color color)
        {
            // Each byte channel is divided by 255, so 255 becomes 1 and 0 stays 0, with R, G, B, A
            // going into X, Y, Z, W.
            return new Vector4Image(color.R / 255f, color.G / 255f, color.B / 255f, color.A / 255f);
        }

        /// <summary>
        /// Tests intersection of ray and the sphere with radius that equals the full drawingObject bounding sphere.
        /// </summary>
        /// <param name="rayDirection">The direction of the ray.</param>
        /// <param name="rayOrigin">The origin of the ray.</param>
        /// <param name="drawingObject">The drawingObject.</param>
        /// <param name="camera">The camera</param>
        /// <param name="hits">References to collection with hits.</param>
        /// <returns>true if ray pass through the sphere; otherwise false.</returns>
        public static bool PickDrawingObject(Float3 rayDirection, Float3 rayOrigin, DrawingObject drawingObject, Camera camera, out IEnumerable<IntersectHit> hits)
        {
            // Hits are collected here; hits is always set to this list, which is empty when
            // nothing is hit and never null.
            var intersectHits = new List<IntersectHit>();

            float dis;
            Float3 origin, direction;
            // The drawing object converts the ray into model space, so both the sphere and the
            // mesh tests run in the mesh's own coordinates.
            drawingObject.GetModelSpaceRay(rayOrigin, rayDirection, camera, out origin, out direction);
            var ray = new Ray<Float3>(origin, direction);

            if (drawingObject.Mesh != null && drawingObject.Mesh.IsValid)
            {
                // The bounding-sphere test is a cheap early reject; the mesh test runs only when
                // the sphere is hit. dis is overwritten by the mesh call.
                if (GalmeRel.BoundingSphere.Intersects(drawingObject.GetBoundingSphereInModelSpace(camera), ray, out dis))
                {
                    int faceIndex;
                    SlimDX.Direct3D9.IntersectInformation[] infos;
                    // infos lists each face the ray crosses. Each becomes one IntersectHit holding
                    // the effect, object ID, face index, barycentric U and V, and distance.
                    drawingObject.Mesh.Intersects(ray, out dis, out faceIndex, out infos);

                    if (infos != null)
                    {
                        for (var i = 0; i < infos.Length; i++)
                        {
                            var intersectHit = new IntersectHit(drawingObject.Effect, drawingObject.ID,
                                                                    infos[i].FaceIndex, infos[i].U, infos[i].V, infos[i].Distance);
                            intersectHits.Add(intersectHit);
                        }
                    }
                }
            }

            hits = intersectHits;

            // True only when at least one face is hit; hitting the sphere without any face hit
            // gives false.
            return intersectHits.Count > 0;
        }

        /// <summary>
        /// Calculates the transformation to apply to model.
        /// </summary>
        /// <param name="transform">The original transfromation.</param>
        /// <param name="rotationAxis">The rotation axis.</param>
        /// <param name="camera">The camera.</param>
        /// <returns>The resalted matrix.</returns>
        public static Float4x4 CalculateTransformation(Float4x4 transform, Float3 rotationAxis, Camera camera)
        {
            var result = transform;
            // A zero axis means a full billboard. It is built at the origin and multiplied on the
            // left of transform, so the model is turned to face the camera before the transform's
            // own rotation, scale and translation apply.
            if (rotationAxis == Float3.Zero)
            {
                result = Float4x4.Billboard(Float3.Zero, camera.Position, camera.UpVector, camera.CameraForward) * result;
            }
            else
            {
                // In the constrained case only the translation row of transform is kept. Its
                // rotation and scale are discarded and the matrix is rebuilt from the axes below.
                var position = new Float3(transform.M41, transform.M42, transform.M43);

                var lookAt = camera.Position - position;

                lookAt = lookAt.Normalize();

                var axisOne = rotationAxis;

                // -(axis × lookAt) equals lookAt × axis, a right vector perpendicular to both the
                // rotation axis and the direction to the camera. It is normalized because the axis
                // and lookAt need not be perpendicular.
                var axisTwo = -Float3.Cross(axisOne, lookAt);
                axisTwo = axisTwo.Normalize();

                // Recomputing look as axis × right makes it perpendicular to both, so the three
                // rows are orthogonal. The rotation axis is not normalized here, so its length
                // scales the up row.
                lookAt = -Float3.Cross(axisTwo, axisOne);

                // rotationAxis is used as the up row.
                result = Util.CreateBillboardMatrix(axisTwo, axisOne, lookAt, position);
            }

            return result;
        }

        private static Float4x4 CreateBillboardMatrix(Float3 right, Float3 up, Float3 look, Float3 pos)
        {
            // Rows 1 to 3 take right, up and look, row 4 takes the position, and the fourth column
            // is (0,0,0,1). This is the row-vector layout that CalculateTransformation reads the
            // translation from in M41 to M43.
            Float4x4 result;

            result.M11 = right.X;
            result.M12 = right.Y;
            result.M13 = right.Z;
            result.M14 = 0;

            result.M21 = up.X;
            result.M22 = up.Y;
            result.M23 = up.Z;
            result.M24 = 0;

            result.M31 = look.X;
            result.M32 = look.Y;
            result.M33 = look.Z;
            result.M34 = 0;

            result.M41 = pos.X;
            result.M42 = pos.Y;
            result.M43 = pos.Z;
            result.M44 = 1;

            return result;
        }

        /// <summary>
        /// Determines the work mode parameters of the scene.
        /// </summary>
        /// <param name="sceneGraph">The scenegraph.</param>
        /// <param name="drawingObject">The drawning object.</param>
        /// <param name="drawInGray">true if drawing object is in Gray level.</param>
        /// <param name="allmostInvisible">true if drawing object transparent or invisible.</param>
        public static void DetermineWorkModeOptions(SceneGraph sceneGraph, DrawingObject drawingObject, out bool drawInGray, out bool allmostInvisible)
        {
            // Every branch assigns both outputs. Only room objects can be almost invisible,
            // following DrawTransparentSanitary. Only construction faces can be drawn grey,
            // following DrawGrayConstructionFace. All other types get neither.
            switch (drawingObject.Type)
            {
                case DrawingObjectType.RoomObject:
                    drawInGray = false;
                    allmostInvisible = sceneGraph.Settings.DrawTransparentSanitary;
                    break;

                case DrawingObjectType.ConstructionFace:
                    drawInGray = sceneGraph.Settings.DrawGrayConstructionFace;
                    allmostInvisible = false;
                    break;

                default:
                    drawInGray = false;
                    allmostInvisible = false;
                    break;
            }
        }
    }
}

/*
 * Combines and generates normal maps by working directly on locked bitmap memory.
 * BlendChamferWithNormalMap walks each pixel of the chamfer map, optionally only a band along the
 * edges, and BlendPixels decodes the matching chamfer and normal pixels into vectors in the -1..1
 * range. UDNBlend then picks one of four combining formulas, and the result is encoded back to
 * bytes. GenerateNormalFromBumpMap builds a normal map from a height map by taking weighted
 * differences over each pixel's 3x3 neighbourhood. In both paths every locked bitmap is unlocked
 * before the new bitmap is returned, and pixels are read as B, G, R byte order with at least three
 * bytes per pixel.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using Priteza.Datamodel.Architect;
using GalmeRel;
using Rectangle = System.Drawing.Rectangle;

namespace Priteza.Framework.Materials
{
    public static class MapsBlender
    {
        /// <param name="chamferMap">RGB image, Blue channel has finall result. Usually a texture or normal map will fit.</param>
        /// <param name="normalMap">RGB normal map image</param>
        /// <param name="marginMaskSize">size in pixels of the margin that is blended; -1 blends the whole image</param>
        public static Bitmap BlendChamferWithNormalMap(Bitmap chamferMap, Bitmap normalMap, BlendMethod blendMethod = BlendMethod.PartialDeriative, int marginMaskSize = -1)
        {
            // The result starts as the normal map rescaled to the chamfer map's size, so pixels
            // skipped by the margin mask keep the normal map's values.
            Bitmap result = new Bitmap(normalMap, chamferMap.Width, chamferMap.Height);
            BitmapData sourceData1 = chamferMap.LockBits(new Rectangle(0, 0, chamferMap.Width, chamferMap.Height), ImageLockMode.ReadWrite, chamferMap.PixelFormat);
            BitmapData sourceData2 = normalMap.LockBits(new Rectangle(0, 0, normalMap.Width, normalMap.Height), ImageLockMode.ReadWrite, normalMap.PixelFormat);
            // The result is locked with the chamfer map's pixel format so that the bytesPerPixel
            // computed below describes all three buffers.
            BitmapData resultData = result.LockBits(new Rectangle(0, 0, result.Width, result.Height), ImageLockMode.ReadWrite, chamferMap.PixelFormat);

            // Loops step through bytes rather than pixels; for example, a 32-bit format gives 4
            // bytes per pixel, so x advances 0, 4, 8 and so on.
            int bytesPerPixel = Bitmap.GetPixelFormatSize(chamferMap.PixelFormat) / 8;
            int heightInPixels = chamferMap.Height;
            int widthInBytes = chamferMap.Width * bytesPerPixel;
            unsafe
            {
                byte* Map = (byte*)sourceData1.Scan0;
                byte* Normal = (byte*)sourceData2.Scan0;
                byte* Result = (byte*)resultData.Scan0;
                for (int y = 0; y < heightInPixels; y++)
                {
                    // Each row start comes from Stride rather than width, because bitmap rows can
                    // be padded beyond widthInBytes.
                    byte* currentLineMap = Map + (y * sourceData1.Stride);
                    byte* currentLineNormal = Normal + (y * sourceData2.Stride);
                    byte* currentLineResult = Result + (y * resultData.Stride);

                    for (int x = 0; x < widthInBytes; x += bytesPerPixel)
                    {
                        // With a mask, only pixels within marginMaskSize of any edge are blended.
                        // For example, with height 100 and margin 10, rows 0 to 10 and 90 to 99
                        // are processed, while interior pixels of the other rows are skipped.
                        if (marginMaskSize != -1 && !(y <= marginMaskSize || y >= heightInPixels - marginMaskSize || x <= marginMaskSize * bytesPerPixel || x >= widthInBytes - marginMaskSize * bytesPerPixel))
                            continue;
                        BlendPixels(blendMethod, x, currentLineMap, currentLineNormal, currentLineResult);
                    }
                }
            }
            chamferMap.UnlockBits(sourceData1);
            normalMap.UnlockBits(sourceData2);
            result.UnlockBits(resultData);
            return result;
        }

        private static unsafe void BlendPixels(BlendMethod method, int x, byte* currentLineMap, byte* currentLineNormal, byte* currentLineResult)
        {

            // In GDI+ memory the byte at offset 2 is red, 1 is green and 0 is blue, so the vector
            // is built as (R, G, B).
            byte rMap01 = currentLineMap[x + 2];
            byte gMap01 = currentLineMap[x + 1];
            byte bMap01 = currentLineMap[x + 0];
            Float3 map01Input = new Float3(rMap01, gMap01, bMap01);

            byte rMap02 = currentLineNormal[x + 2];
            byte gMap02 = currentLineNormal[x + 1];
            byte bMap02 = currentLineNormal[x + 0];
            Float3 map02Input = new Float3(rMap02, gMap02, bMap02);

            //These normalMaps are in 0-255 range. We need -1 - 1
            map01Input = map01Input / 127f - new Float3(1f);
            map02Input = map02Input / 127f - new Float3(1f);

            Float3 finalValue = UDNBlend(map01Input, map02Input, method);

            //Scale [-1 -> 1] to [0-255]
            finalValue = (finalValue + new Float3(1)) * 127;



            // X goes back to the red byte, Y to green and Z to blue, which mirrors how the inputs
            // were read.
            currentLineResult[x + 2] = (byte)finalValue.X;
            currentLineResult[x + 1] = (byte)finalValue.Y;
            currentLineResult[x + 0] = (byte)finalValue.Z;
        }

        public static unsafe Bitmap GenerateNormalFromBumpMap(Bitmap originalBumpMapBitmap,
            float bumpFactor)
        {
            // A negative bumpFactor inverts the heights, and its magnitude is used as the
            // strength.
            bool inverted = false;
            if (bumpFactor < 0)
            {
                bumpFactor = MathF.Abs(bumpFactor);
                inverted = true;
            }
            // k becomes the Z component as 1/k, so a larger factor gives steeper normals; for
            // example, bumpFactor 1 gives Z 1, and 1024 gives k 2 and Z 0.5.
            float k = MathF.Pow(bumpFactor, 0.1f);
            // Heights are read from a same-size copy, and the original bitmap itself is never
            // locked.
            Bitmap sourceBitmap = new Bitmap(originalBumpMapBitmap, new Size(originalBumpMapBitmap.Width, originalBumpMapBitmap.Height));
            // The clone supplies an output of the same size and format, and its first three bytes
            // per pixel are overwritten.
            Bitmap normalBitmap = (Bitmap)sourceBitmap.Clone();
            BitmapData sourceData = sourceBitmap.LockBits(new Rectangle(0, 0, sourceBitmap.Width, sourceBitmap.Height),
                           ImageLockMode.ReadWrite, sourceBitmap.PixelFormat);
            BitmapData normalData = normalBitmap.LockBits(new Rectangle(0, 0, normalBitmap.Width, normalBitmap.Height),
                           ImageLockMode.ReadWrite, normalBitmap.PixelFormat);

            int depth = Bitmap.GetPixelFormatSize(sourceBitmap.PixelFormat) / 8;
            int heightInPixels = sourceData.Height;
            int widthInBytes = sourceData.Width * depth;
            byte* scan0 = (byte*)sourceData.Scan0;
            byte* scanNormal = (byte*)normalData.Scan0;

            for (int y = 0; y < heightInPixels; y++)
            {
                byte* currentLineNormal = scanNormal + (y * normalData.Stride);
                byte* currentEvenLine = scan0 + (y * sourceData.Stride);
                // The row above and the row below are clamped at the image edges, so row 0 uses
                // itself as the row above and the last row uses itself as the row below.
                byte* currentOddLine = scan0 + (y == 0 ? 0 : (y - 1)) * sourceData.Stride;
                byte* currentOffLine = scan0 + (y >= heightInPixels - 1 ? heightInPixels - 1 : y + 1) * sourceData.Stride;
                for (int x = 0; x < widthInBytes; x = x + depth)
                {
                    // The left (offsetPlus) and right (offsetMin) neighbours are clamped the same
                    // way, so the first and last pixels of a row reuse themselves.
                    int offsetPlus = x == 0 ? 0 : x - depth;
                    int offsetMin = x >= widthInBytes - depth ? widthInBytes - depth : x + depth;

                    if (offsetMin < widthInBytes && offsetPlus < widthInBytes)
                    {
                        float scanXPlus, scanX, scanXMin;
                        float scanYPlus, scanY, scanYMin;
                        float scanZPlus, scanZ, scanZMin;

                        if (false == inverted)
                        {
                            // Only the byte at offset x, the blue channel, is sampled as the
                            // height, scaled to 0..1. The Odd line is the row above, Even is the
                            // current row and Off is the row below.
                            scanXPlus = currentOddLine[offsetPlus] / 255.0f;
                            scanX = currentOddLine[x] / 255.0f;
                            scanXMin = currentOddLine[offsetMin] / 255.0f;

                            scanYPlus = currentEvenLine[offsetPlus] / 255.0f;
                            scanY = currentEvenLine[x] / 255.0f;
                            scanYMin = currentEvenLine[offsetMin] / 255.0f;

                            scanZPlus = currentOffLine[offsetPlus] / 255.0f;
                            scanZ = currentOffLine[x] / 255.0f;
                            scanZMin = currentOffLine[offsetMin] / 255.0f;
                        }
                        else
                        {
                            // In inverted mode the heights become 255 minus the byte, so high and
                            // low areas swap.
                            scanXPlus = (255 - currentOddLine[offsetPlus]) / 255.0f;
                            scanX = (255 - currentOddLine[x]) / 255.0f;
                            scanXMin = (255 - currentOddLine[offsetMin]) / 255.0f;

                            scanYPlus = (255 - currentEvenLine[offsetPlus]) / 255.0f;
                            scanY = (255 - currentEvenLine[x]) / 255.0f;
                            scanYMin = (255 - currentEvenLine[offsetMin]) / 255.0f;

                            scanZPlus = (255 - currentOffLine[offsetPlus]) / 255.0f;
                            scanZ = (255 - currentOffLine[x]) / 255.0f;
                            scanZMin = (255 - currentOffLine[offsetMin]) / 255.0f;
                        }




                        // gx is the left column minus the right column, and gy is the lower row
                        // minus the upper row, each weighted 1, 2, 1. For example, a left column
                        // of 1.0 and a right column of 0 give gx = 4, and a flat area gives (0, 0,
                        // 1/k), which encodes as bytes 127, 127, 254 when k is 1.
                        float gx = (scanXPlus + 2.0f * scanYPlus + scanZPlus) - (scanXMin + (2.0f * scanYMin) + scanZMin);
                        float gy = (scanZPlus + 2.0f * scanZ + scanZMin) - (scanXPlus + 2.0f * scanX + scanXMin);
                        Float3 cur = new Float3(gx, gy, 1.0f / k).Normalize();

                        // The same 0..254 encoding as in BlendPixels is used, with X in red, Y in
                        // green and Z in blue.
                        currentLineNormal[x + 2] = (byte)((cur.X + 1) * 127);
                        currentLineNormal[x + 1] = (byte)((cur.Y + 1) * 127);
                        currentLineNormal[x + 0] = (byte)((cur.Z + 1) * 127);
                    }
                }

            }

            sourceBitmap.UnlockBits(sourceData);
            normalBitmap.UnlockBits(normalData);

            return normalBitmap;
        }


        /// <summary>
        /// Linear maps to Blend1, Overlay to Blend2, PartialDeriative to PartialDeriativeAddition
        /// and Whiteout to ReorientedNormalMap; any other value returns the first map's vector
        /// unchanged.
        /// </summary>
        private static Float3 UDNBlend(Float3 map01Input, Float3 map02Input, BlendMethod method)
        {
            switch (method)
            {
                case BlendMethod.Linear:
                    return Blend1(map01Input, map02Input);
                case BlendMethod.Overlay:
                    return Blend2(map01Input, map02Input);
                case BlendMethod.PartialDeriative:
                    return PartialDeriativeAddition(map01Input, map02Input);
                case BlendMethod.Whiteout:
                    return ReorientedNormalMap(map01Input, map02Input);
                default:
                    return map01Input;
            }
        }
        /// <summary>
        /// Adds the two vectors and normalizes the sum; for example, (0,0,1) and (1,0,0) give about
        /// (0.707, 0, 0.707).
        /// </summary>
        private static Float3 Blend1(Float3 a, Float3 b)
        {
            Float3 c = (a + b);
            c = c.Normalize();
            return c;
        }
        private static Float3 Blend2(Float3 a, Float3 b)
        {
            float BLEND(float x, float y)
            {
                // Inputs here lie in -1..1, so every component below 0.5, including all negative
                // ones, takes the multiply branch.
                if (x < 0.5) { return 2 * x * y; } else { return 1 - 2 * (1 - x) * (1 - y); }
            }
            Float3 ret = new Float3(BLEND(a.X, b.X), BLEND(a.Y, b.Y), BLEND(a.Z, b.Z));
            ret = ret.Normalize();
            return ret;
        }
        private static Float3 PartialDeriativeAddition(Float3 a, Float3 b)
        {
            // Scales each map's XY by the other map's Z and multiplies the Z values; with a flat
            // first map (0,0,1), the result is simply the second map normalized.
            Float3 ret = new Float3(a.XY() * b.Z + b.XY() * a.Z, a.Z * b.Z);
            return ret.Normalize();
        }
        private static Float3 ReorientedNormalMap(Float3 a, Float3 b)
        {
            // Sums the XY parts and multiplies the Z parts; a flat first map (0,0,1) again leaves
            // the second map's direction.
            Float3 ret = new Float3(a.XY() + b.XY(), a.Z * b.Z);
            ret = ret.Normalize();
            return ret;
        }
    }
}

/*
 * Loads and saves Radiance RGBE images as RGBA floats with alpha fixed at 1. FromFile checks the
 * text header, reads the resolution line and decodes each scanline through ReadScanline into a
 * buffer of four bytes per pixel. ToFloat4 then expands each pixel from its shared exponent. Save
 * writes a minimal header followed by one flat ToRgbe quadruple per pixel.
 */
using System;
using System.IO;
using System.Text;
using GalmeRel;

namespace HDFormatReading
{
    /// <summary>
    /// Radiance RGBE (.hdr): a text header, a resolution line "-Y height +X width", then the
    /// scanlines as shared-exponent RGBE bytes, flat or run-length encoded per channel.
    /// </summary>
    public class RgbeReader : BaseReader
    {
        public override void FromFile(string fileName)
        {
            using (var reader = new BinaryReader(File.OpenRead(fileName)))
            {
                string line = ReadLine(reader);
                if (!line.StartsWith("#?"))
                    throw new InvalidDataException("Not a Radiance file: " + fileName);
                // Header lines run up to the first empty line. Only FORMAT lines are checked, and
                // every other line is ignored.
                while ((line = ReadLine(reader)).Length != 0)
                {
                    if (line.StartsWith("FORMAT=") && line != "FORMAT=32-bit_rle_rgbe")
                        throw new NotSupportedException(line);
                }

                string[] resolution = ReadLine(reader).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (resolution.Length != 4 || resolution[0] != "-Y" || resolution[2] != "+X")
                    throw new NotSupportedException("Resolution " + string.Join(" ", resolution));
                // The third field is the height and the fifth the width, so "-Y 480 +X 640" gives
                // a 640 by 480 image.
                Allocate(int.Parse(resolution[3]), int.Parse(resolution[1]));

                // Holds one scanline as R, G, B, E bytes per pixel; it is reused for every line.
                var scanline = new byte[Width * 4];
                for (int y = 0; y < Height; y++)
                {
                    ReadScanline(reader, scanline);
                    for (int x = 0; x < Width; x++)
                        Data[y * Width + x] = ToFloat4(scanline[x * 4], scanline[x * 4 + 1], scanline[x * 4 + 2], scanline[x * 4 + 3]);
                }
            }
        }

        public override void Save(string fileName)
        {
            using (var writer = new BinaryWriter(File.Create(fileName)))
            {
                // Pixels are written flat, never run-length encoded, and alpha is not stored.
                writer.Write(Encoding.ASCII.GetBytes("#?RADIANCE\nFORMAT=32-bit_rle_rgbe\n\n-Y " + Height + " +X " + Width + "\n"));
                for (int i = 0; i < Width * Height; i++)
                    writer.Write(ToRgbe(Data[i]));
            }
        }

        /// <summary>
        /// Reads bytes up to a '\n' byte, which is dropped.
        /// </summary>
        private static string ReadLine(BinaryReader reader)
        {
            var text = new StringBuilder();
            for (byte b = reader.ReadByte(); b != '\n'; b = reader.ReadByte())
                text.Append((char)b);
            return text.ToString();
        }

        /// <summary>
        /// New run-length scanlines start with 2, 2 and the width; anything else is flat RGBE.
        /// </summary>
        private void ReadScanline(BinaryReader reader, byte[] scanline)
        {
            byte[] start = reader.ReadBytes(4);
            // A line is read flat when the width is below 8 or above 0x7fff, or when the first
            // bytes are not 2, 2 followed by a third byte without its high bit.
            if (Width < 8 || Width > 0x7fff || start[0] != 2 || start[1] != 2 || (start[2] & 0x80) != 0)
            {
                Array.Copy(start, scanline, 4);
                reader.Read(scanline, 4, scanline.Length - 4);
                return;
            }
            // The next two bytes are the width, high byte first: a width of 256 arrives as 2, 2,
            // 1, 0.
            if ((start[2] << 8 | start[3]) != Width)
                throw new InvalidDataException("Wrong scanline width.");

            // The encoded line stores all R values, then all G, B and E values; x * 4 + channel
            // interleaves them back into pixels.
            for (int channel = 0; channel < 4; channel++)
            {
                for (int x = 0; x < Width;)
                {
                    int count = reader.ReadByte();
                    // A count above 128 is a run, so the bytes 130, 7 write two 7s. A count of 128
                    // or less is followed by that many literal bytes.
                    if (count > 128)
                    {
                        count -= 128;
                        byte value = reader.ReadByte();
                        for (int i = 0; i < count; i++)
                            scanline[(x++) * 4 + channel] = value;
                    }
                    else
                    {
                        for (int i = 0; i < count; i++)
                            scanline[(x++) * 4 + channel] = reader.ReadByte();
                    }
                }
            }
        }

        private static Float4 ToFloat4(byte r, byte g, byte b, byte e)
        {
            if (e == 0)
                return new Float4(0f, 0f, 0f, 1f);
            // The exponent is biased by 128 and the mantissas carry 8 bits: bytes 128, 0, 0, 129
            // give red (128 + 0.5) * 2^-7 ≈ 1.004.
            float f = (float)Math.Pow(2, e - (128 + 8));
            return new Float4((r + 0.5f) * f, (g + 0.5f) * f, (b + 0.5f) * f, 1f);
        }

        private static byte[] ToRgbe(Float4 color)
        {
            float max = Math.Max(color.R, Math.Max(color.G, color.B));
            // Near-black colors are stored as four zero bytes, which ToFloat4 reads back as black.
            if (max < 1e-32f)
                return new byte[4];
            // The smallest power of two above the largest channel: for max = 1.0 the exponent is 1
            // and the scale is 128, so red 1.0 is stored as 128 with exponent byte 129.
            int exponent = (int)Math.Ceiling(Math.Log(max, 2) + 1e-6);
            float scale = (float)Math.Pow(2, -exponent) * 256f;
            return new[]
            {
                (byte)Math.Min(255, Math.Max(0f, color.R * scale)),
                (byte)Math.Min(255, Math.Max(0f, color.G * scale)),
                (byte)Math.Min(255, Math.Max(0f, color.B * scale)),
                (byte)(exponent + 128)
            };
        }
    }
}

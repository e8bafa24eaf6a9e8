/*
 * Loads and saves OpenEXR images as an array of RGBA floats. FromFile reads the header attributes,
 * then the table of chunk offsets. It then visits each chunk: a chunk smaller than its raw size is
 * inflated by Unzip and un-predicted, and ReadPixels spreads its samples into Data by channel
 * name. Save writes a fixed header, an offset table and uncompressed FLOAT lines in the A, B, G, R
 * channel order it declares. ReadString and WriteString handle the zero-ended names used
 * throughout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using GalmeRel;

namespace HDFormatReading
{
    /// <summary>
    /// OpenEXR (.exr), single part scanline images. Reads the R, G, B and A channels as HALF, FLOAT
    /// or UINT samples, uncompressed or ZIP compressed; writes uncompressed FLOAT RGBA.
    /// </summary>
    public class ExrReader : BaseReader
    {
        /// <summary>
        /// Compared with the first int32 of a file; Save writes the same value first.
        /// </summary>
        private const int Magic = 20000630;
        /// <summary>
        /// Compression codes as stored in the compression attribute. Only these three are read, and
        /// the two ZIP codes differ here only in how many scanlines one chunk holds.
        /// </summary>
        private const int NoCompression = 0;
        private const int ZipsCompression = 2;
        private const int ZipCompression = 3;

        /// <summary>
        /// One entry of the chlist attribute, kept in file order; that order fixes where each
        /// channel's row sits inside a chunk.
        /// </summary>
        private class Channel
        {
            public string Name;
            public int PixelType;

            /// <summary>
            /// Type 1 (HALF) takes two bytes; type 2 (FLOAT) and every other type, read as UINT,
            /// take four.
            /// </summary>
            public int SampleSize { get { return PixelType == 1 ? 2 : 4; } }
        }

        public override void FromFile(string fileName)
        {
            using (var reader = new BinaryReader(File.OpenRead(fileName)))
            {
                if (reader.ReadInt32() != Magic)
                    throw new InvalidDataException("Not an OpenEXR file: " + fileName);
                // The second int32 carries the version and flags; a file with any of the bits in
                // 0x1a00 set is rejected.
                if ((reader.ReadInt32() & 0x1a00) != 0)
                    throw new NotSupportedException("Only single part scanline OpenEXR files are read.");

                var channels = new List<Channel>();
                int compression = NoCompression;
                // The -1 maxima give a zero-sized image if the header has no dataWindow attribute.
                int xMin = 0, yMin = 0, xMax = -1, yMax = -1;
                // Attributes are name, type, int32 size and value, up to an empty name. Unhandled
                // attributes are skipped by their size, which keeps the reader aligned on the next
                // name.
                for (string name = ReadString(reader); name.Length != 0; name = ReadString(reader))
                {
                    string type = ReadString(reader);
                    int size = reader.ReadInt32();
                    if (type == "chlist")
                    {
                        for (string channel = ReadString(reader); channel.Length != 0; channel = ReadString(reader))
                        {
                            channels.Add(new Channel { Name = channel, PixelType = reader.ReadInt32() });
                            // Skips the remaining 12 bytes of the channel entry; the list itself
                            // ends with an empty name.
                            reader.ReadBytes(12);
                        }
                    }
                    else if (type == "compression")
                        compression = reader.ReadByte();
                    else if (name == "dataWindow")
                    {
                        xMin = reader.ReadInt32();
                        yMin = reader.ReadInt32();
                        xMax = reader.ReadInt32();
                        yMax = reader.ReadInt32();
                    }
                    else
                        reader.ReadBytes(size);
                }

                int linesPerChunk;
                if (compression == NoCompression || compression == ZipsCompression)
                    linesPerChunk = 1;
                else if (compression == ZipCompression)
                    linesPerChunk = 16;
                else
                    throw new NotSupportedException("OpenEXR compression " + compression + " is not read.");

                // The window bounds are inclusive, so a window from 0 to 1919 gives a width of
                // 1920.
                Allocate(xMax - xMin + 1, yMax - yMin + 1);
                // Every pixel starts as opaque black, so a channel missing from the file leaves 0
                // in color and 1 in alpha.
                for (int i = 0; i < Size; i++)
                    Data[i] = new Float4(0f, 0f, 0f, 1f);

                // Ceiling division: 100 lines at 16 lines per chunk give 7 chunks. The offset
                // table directly follows the header.
                int chunkCount = (Height + linesPerChunk - 1) / linesPerChunk;
                var offsets = new long[chunkCount];
                for (int i = 0; i < chunkCount; i++)
                    offsets[i] = reader.ReadInt64();

                foreach (long offset in offsets)
                {
                    reader.BaseStream.Position = offset;
                    // Each chunk starts with the y of its first line, made relative to yMin here,
                    // followed by its stored byte size.
                    int y = reader.ReadInt32() - yMin;
                    byte[] chunk = reader.ReadBytes(reader.ReadInt32());
                    // The last chunk can be short: with 100 lines and 16 per chunk, the chunk at y
                    // = 96 holds 4 lines.
                    int lines = Math.Min(linesPerChunk, Height - y);
                    int rawSize = 0;
                    foreach (Channel channel in channels)
                        rawSize += channel.SampleSize * Width * lines;
                    // A chunk smaller than its raw size is taken as compressed; a chunk of full
                    // size is used as stored.
                    if (chunk.Length < rawSize)
                        chunk = Unzip(chunk, rawSize);
                    ReadPixels(chunk, channels, y, lines);
                }
            }
        }

        /// <summary>
        /// Within a chunk, each scanline holds one full row per channel in list order. For that
        /// reason position advances over every sample, including samples that are ignored.
        /// </summary>
        private void ReadPixels(byte[] chunk, List<Channel> channels, int y, int lines)
        {
            int position = 0;
            for (int line = y; line < y + lines; line++)
            {
                foreach (Channel channel in channels)
                {
                    // Gives 0 to 3 for R, G, B, A, matching the component index of Float4.
                    int component = "RGBA".IndexOf(channel.Name, StringComparison.Ordinal);
                    for (int x = 0; x < Width; x++, position += channel.SampleSize)
                    {
                        // Skips channels not named R, G, B or A, including names such as "GB" that
                        // IndexOf also finds. The loop header still advances position past the
                        // skipped samples.
                        if (channel.Name.Length != 1 || component < 0)
                            continue;
                        float value;
                        if (channel.PixelType == 1)
                            value = HalfToFloat(BitConverter.ToUInt16(chunk, position));
                        else if (channel.PixelType == 2)
                            value = BitConverter.ToSingle(chunk, position);
                        else
                            value = BitConverter.ToUInt32(chunk, position);
                        // The pixel is read from Data, one component is set, and the pixel is
                        // stored back.
                        Float4 pixel = Data[line * Width + x];
                        pixel[component] = value;
                        Data[line * Width + x] = pixel;
                    }
                }
            }
        }

        /// <summary>
        /// ZIP data is zlib: after inflating, the bytes carry a delta predictor and are split into
        /// the even and the odd bytes of the original.
        /// </summary>
        private static byte[] Unzip(byte[] chunk, int rawSize)
        {
            var inflated = new byte[rawSize];
            // The two-byte zlib header is skipped so that DeflateStream receives raw deflate data.
            using (var stream = new DeflateStream(new MemoryStream(chunk, 2, chunk.Length - 2), CompressionMode.Decompress))
            {
                for (int read = 0, n; read < rawSize; read += n)
                {
                    n = stream.Read(inflated, read, rawSize - read);
                    // A stream that ends before rawSize bytes throws rather than leaving trailing
                    // zeros.
                    if (n == 0)
                        throw new InvalidDataException("Truncated OpenEXR chunk.");
                }
            }

            // Undoes the delta predictor, with byte wrap-around: inflated 10, 130, 126 become 10,
            // 12, 10.
            for (int i = 1; i < rawSize; i++)
                inflated[i] = (byte)(inflated[i - 1] + inflated[i] - 128);

            var result = new byte[rawSize];
            // The first half, rounded up, holds the even bytes and the rest holds the odd bytes.
            // For rawSize 5, half is 3 and the output is inflated[0], [3], [1], [4], [2].
            int half = (rawSize + 1) / 2;
            for (int i = 0; i < rawSize; i++)
                result[i] = i % 2 == 0 ? inflated[i / 2] : inflated[half + i / 2];
            return result;
        }

        public override void Save(string fileName)
        {
            using (var writer = new BinaryWriter(File.Create(fileName)))
            {
                writer.Write(Magic);
                // Version 2 with no flag bits set, the single part scanline form that FromFile
                // accepts.
                writer.Write(2);

                var channelList = new MemoryStream();
                using (var list = new BinaryWriter(channelList))
                {
                    // Each channel is FLOAT (type 2), followed by four zero bytes and x and y
                    // sampling of 1. These are the 12 bytes that FromFile skips after the type.
                    foreach (char name in "ABGR")
                    {
                        WriteString(list, name.ToString());
                        list.Write(2);
                        list.Write(new byte[4]);
                        list.Write(1);
                        list.Write(1);
                    }
                    // An empty name ends the channel list.
                    list.Write((byte)0);
                }
                WriteAttribute(writer, "channels", "chlist", channelList.ToArray());
                WriteAttribute(writer, "compression", "compression", new byte[] { NoCompression });
                // Both windows start at 0, so the file reads back with xMin and yMin of 0.
                byte[] window = Box(0, 0, Width - 1, Height - 1);
                WriteAttribute(writer, "dataWindow", "box2i", window);
                WriteAttribute(writer, "displayWindow", "box2i", window);
                WriteAttribute(writer, "lineOrder", "lineOrder", new byte[] { 0 });
                WriteAttribute(writer, "pixelAspectRatio", "float", BitConverter.GetBytes(1f));
                WriteAttribute(writer, "screenWindowCenter", "v2f", new byte[8]);
                WriteAttribute(writer, "screenWindowWidth", "float", BitConverter.GetBytes(1f));
                // An empty attribute name ends the header.
                writer.Write((byte)0);

                // Four FLOAT channels of Width samples each: a width of 10 gives 160 bytes per
                // line.
                int lineSize = Width * 4 * 4;
                // One int64 offset per line follows directly. Each chunk is an int32 y, an int32
                // size and the line data, so with width 10, line y starts at firstLine + 168 * y.
                long firstLine = writer.BaseStream.Position + 8L * Height;
                for (int y = 0; y < Height; y++)
                    writer.Write(firstLine + (long)y * (8 + lineSize));

                for (int y = 0; y < Height; y++)
                {
                    writer.Write(y);
                    writer.Write(lineSize);
                    // Indices 3, 2, 1, 0 are A, B, G, R in the RGBA indexing that FromFile uses,
                    // so the rows follow the declared channel order.
                    foreach (int component in new[] { 3, 2, 1, 0 })
                        for (int x = 0; x < Width; x++)
                            writer.Write(Data[y * Width + x][component]);
                }
            }
        }

        /// <summary>
        /// Packs a box2i value as four int32s in the order xMin, yMin, xMax, yMax.
        /// </summary>
        private static byte[] Box(int xMin, int yMin, int xMax, int yMax)
        {
            var box = new byte[16];
            BitConverter.GetBytes(xMin).CopyTo(box, 0);
            BitConverter.GetBytes(yMin).CopyTo(box, 4);
            BitConverter.GetBytes(xMax).CopyTo(box, 8);
            BitConverter.GetBytes(yMax).CopyTo(box, 12);
            return box;
        }

        private static void WriteAttribute(BinaryWriter writer, string name, string type, byte[] value)
        {
            WriteString(writer, name);
            WriteString(writer, type);
            writer.Write(value.Length);
            writer.Write(value);
        }

        /// <summary>
        /// ASCII bytes ended by a zero byte, the form that ReadString reads back.
        /// </summary>
        private static void WriteString(BinaryWriter writer, string text)
        {
            writer.Write(Encoding.ASCII.GetBytes(text));
            writer.Write((byte)0);
        }

        /// <summary>
        /// Reads bytes up to a zero byte. An immediate zero yields the empty string that ends both
        /// the header and the channel list.
        /// </summary>
        private static string ReadString(BinaryReader reader)
        {
            var text = new StringBuilder();
            for (byte b = reader.ReadByte(); b != 0; b = reader.ReadByte())
                text.Append((char)b);
            return text.ToString();
        }

        /// <summary>
        /// Splits the 16 bits into sign, a 5-bit exponent and a 10-bit mantissa: 0x3C00 has
        /// exponent 15 and mantissa 0 and gives 1.0.
        /// </summary>
        private static float HalfToFloat(ushort half)
        {
            int sign = half >> 15;
            int exponent = (half >> 10) & 0x1f;
            int mantissa = half & 0x3ff;
            float value;
            // Exponent 0 marks zero or a subnormal value, worth mantissa times 2^-24.
            if (exponent == 0)
                value = mantissa * (float)Math.Pow(2, -24);
            else if (exponent == 31)
                value = mantissa == 0 ? float.PositiveInfinity : float.NaN;
            else
                value = (1f + mantissa / 1024f) * (float)Math.Pow(2, exponent - 15);
            return sign == 0 ? value : -value;
        }
    }
}

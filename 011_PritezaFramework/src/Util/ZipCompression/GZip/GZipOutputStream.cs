using System;
using System.IO;
using Priteza.Framework;

namespace Priteza.Framework.Util.ZipCompression.GZip {
    using ICSharpCode.SharpZipLib.Checksum;
    using ICSharpCode.SharpZipLib.Zip.Compression;
    using ICSharpCode.SharpZipLib.Zip.Compression.Streams;

    /// <summary>
    /// This filter stream is used to compress a stream into a "GZIP" stream.
    /// The "GZIP" format is described in RFC 1952.
    /// </summary>
    public class GZipOutputStream : DeflaterOutputStream {
        #region Constructors
        /// <summary>
        /// Creates a GzipOutputStream with the default buffer size
        /// </summary>
        /// <param name="baseOutputStream">
        /// The stream to write compressed data to
        /// </param>
        public GZipOutputStream(Stream baseOutputStream)
            : this(baseOutputStream, 4096) {
        }

        /// <summary>
        /// Creates a GZipOutputStream with the specified buffer size
        /// </summary>
        /// <param name="baseOutputStream">
        /// The stream to write compressed data to
        /// </param>
        /// <param name="size">
        /// Size of the buffer to use
        /// </param>
        public GZipOutputStream(Stream baseOutputStream, int size)
            : base(baseOutputStream, new Deflater(-1, true), size) {
        }
        #endregion

        /// <summary>
        /// CRC-32 value for uncompressed data
        /// </summary>
        protected Crc32 checksum = new Crc32();
        /// <summary>
        /// Moves only forward: NotStarted, HeaderWritten, Finished, Closed. Data may be written
        /// only in the first two.
        /// </summary>
        private GZipState state_ = GZipState.NotStarted;

        #region Public API
        /// <summary>
        /// Sets the active compression level (1-9).  The new level will be activated
        /// immediately.
        /// </summary>
        /// <param name="level">The compression level to set.</param>
        /// <exception cref="ArgumentOutOfRangeException">Level specified is not supported.</exception>
        /// <see cref="Deflater"/>
        public void SetLevel(int level) {
            if (level < 1) {
                throw new ArgumentOutOfRangeException("level");
            }

            deflater_.SetLevel(level);
        }

        /// <summary>
        /// Get current compression level
        /// </summary>
        /// <returns>Returns the current compression level</returns>
        public int GetLevel() {
            return deflater_.GetLevel();
        }
        #endregion

        #region Stream overrides
        /// <summary>
        /// Write given buffer to output updating crc
        /// </summary>
        /// <param name="buffer">Buffer to write</param>
        /// <param name="offset">Offset of first byte in buf to write</param>
        /// <param name="count">Number of bytes to write</param>
        /// <see cref="Stream.Write"/>
        public override void Write(byte[] buffer, int offset, int count) {
            // The header is written on the first Write, so nothing reaches baseOutputStream_ until data
            // arrives or Finish is called.
            if (state_ == GZipState.NotStarted) {
                WriteHeader();
            }

            // After Finish or Close, writing throws instead of appending data after the footer.
            if (state_ != GZipState.HeaderWritten) {
                throw new InvalidOperationException("Write not permitted in current state");
            }
            // The CRC covers the uncompressed bytes, so it is updated before they are handed on
            // for compression.
            checksum.Update(new ArraySegment<byte>(buffer, offset, count));
            base.Write(buffer, offset, count);
        }

        /// <summary>
        /// Writes remaining compressed output data to the output steam
        /// and closes it.
        /// </summary>
        public override void Close() {
            // Finish runs first. The finally still marks the stream closed and closes baseOutputStream_
            // when owned, even if Finish throws. A second Close does not close it again.
            try {
                Finish();
            }
            finally {
                if (state_ != GZipState.Closed) {
                    state_ = GZipState.Closed;
                    if (IsStreamOwner) {
                        baseOutputStream_.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Finishes compression and writes the GZIP footer.
        /// </summary>
        public override void Finish() {
            // Finishing an empty stream still writes a header, then a footer with size 0.
            if (state_ == GZipState.NotStarted) {
                WriteHeader();
            }
            // Only the first call writes the footer. Later calls find Finished or Closed and do
            // nothing.
            if (state_ == GZipState.HeaderWritten) {
                state_ = GZipState.Finished;
                base.Finish();
                // Only the low 32 bits of the input size are kept, so 5,368,709,120 bytes are
                // stored as 1,073,741,824.
                var totalin = (uint)(deflater_.TotalIn & 0xffffffff);
                var crcval = (uint)(checksum.Value & 0xffffffff);
                // Both values are written least significant byte first: a CRC of 0x12345678
                // becomes 78 56 34 12.
                var gzipFooter = new byte[] {
                    // CRC-32 value
                    (byte)crcval, (byte)(crcval >> 8), 
                    (byte)(crcval >> 16), (byte)(crcval >> 24),
                    // Uncompressed size
                    (byte)totalin, (byte)(totalin >> 8), 
                    (byte)(totalin >> 16), (byte)(totalin >> 24)
                };
                baseOutputStream_.Write(gzipFooter, 0, gzipFooter.Length);
            }
        }
        #endregion

        private void WriteHeader() {
            if (state_ == GZipState.NotStarted) {
                state_ = GZipState.HeaderWritten;
                // Ticks are 100-nanosecond units, so dividing by 10,000,000 gives whole seconds
                // since the 1970 start value.
                var unixtime = (int)((DateTime.Now.Ticks - new DateTime(1970, 1, 1).Ticks) / 10000000L);
                var gzipHeader = new byte[] {    
				// GZIP file format header
                    31,
                    139,
                    8, // Compression method: deflate
                    0, // File Flags
                    // Modification Time
                    (byte)unixtime, (byte)(unixtime >> 8), 
                    (byte)(unixtime >> 16), (byte)(unixtime >> 24),
                    0, // Extra Flags
                    255 // Operating system: unknown
                };

                baseOutputStream_.Write(gzipHeader, 0, gzipHeader.Length);
            }
        }

        enum GZipState {
            NotStarted,
            HeaderWritten,
            Finished,
            Closed
        }
    }
}

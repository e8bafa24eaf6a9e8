/*
 * Packs named byte blobs into a single archive file. Writer keeps the entries in a dictionary
 * keyed by forward-slash paths. Pack lays them out in a temporary file: a header holding a marker
 * string, the entry count, and each entry's name, absolute offset and length, followed by the
 * blobs in the same order. Write copies that temporary file to a destination, so Pack must run
 * first. The temporary file is opened with DeleteOnClose, so it disappears when the writer is
 * disposed or packed again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Core;
using System.Linq;


namespace Priteza.MiroTo.OnlineServices
{
    public static class VVD
    {

        /// <summary>
        /// Written first as a length-prefixed string so that a reader can recognise the format.
        /// </summary>
        private static readonly string MAGIC_CODE = "53c5b05d-ed5d-41ff-93cc-3df99c9271cc";

        public class Writer : IDisposable
        {

            /// <summary>
            /// Keys are stored without leading backslashes and with backslashes turned into
            /// slashes.
            /// </summary>
            private readonly Dictionary<string, byte[]> m_Data;
            private FileStream m_BaseStream;

            public Writer()
            {
                this.m_Data = new Dictionary<string, byte[]>();
            }

            public void Dispose()
            {
                if (this.m_BaseStream != null)
                {
                    this.m_BaseStream.Flush();
                    this.m_BaseStream.Close();
                    this.m_BaseStream.Dispose();
                }
            }

            public void AddFile(string filePath, byte[] data)
            {
                // The lookup uses the path as given, before it is normalised; a duplicate that
                // differs only in separators reaches Dictionary.Add, which throws
                // ArgumentException.
                if (m_Data.ContainsKey(filePath))
                {
                    throw new InvalidOperationException("File already exists in VVD!");
                }
                m_Data.Add(filePath.TrimStart('\\').Replace("\\", "/"), data);
            }

            public void AddFile(string filePath, Stream data)
            {
                // GetBytes rewinds to position 0 first, so the whole stream is stored whatever its
                // current position; the stream must therefore be seekable.
                AddFile(filePath, GetBytes(data));
            }

            public void RemoveFile(string filePath)
            {
                // Normalised the same way as AddFile, so either separator style finds the entry.
                filePath = filePath.TrimStart('\\').Replace("\\", "/");
                if (!m_Data.ContainsKey(filePath))
                {
                    throw new InvalidOperationException("File does not exist in VVD!");
                }
                m_Data.Remove(filePath);
            }

            public void Pack()
            {
                // Closing the earlier stream deletes its temporary file; the field is replaced a
                // few lines below.
                if (m_BaseStream != null)
                {
                    Dispose();
                }

                var tempFile = Path.GetTempFileName();

                // DeleteOnClose removes the file that GetTempFileName created as soon as this
                // stream closes.
                m_BaseStream = new FileStream(tempFile, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None, 4096, FileOptions.DeleteOnClose);

                // step 1.: write dummy index
                //  1.1: count length of index first
                long indexLength;
                // These are placeholders only: BinaryWriter always writes a long as 8 bytes and an
                // int as 4, so the trial index is exactly as long as the real one.
                long longZero = 65535L;
                int intZero = 65535;
                using (var ms = new MemoryStream())
                {
                    using (BinaryWriter indexWriter = new BinaryWriter(ms))
                    {
                        indexWriter.Write(MAGIC_CODE);

                        indexWriter.Write(m_Data.Count);
                        foreach (var pair in m_Data)
                        {
                            indexWriter.Write(pair.Key);
                            indexWriter.Write(longZero);
                            indexWriter.Write(intZero);
                        }
                        indexWriter.Flush();
                        // indexLength is where the data region begins. For example, with entries
                        // of 10 and 20 bytes, their offsets become indexLength and indexLength +
                        // 10.
                        indexLength = ms.Length;
                    }
                }


                // 1.2
                BinaryWriter writer = new BinaryWriter(m_BaseStream);
                long offset = indexLength;

                writer.Write(MAGIC_CODE);
                writer.Write(m_Data.Count);
                // Both loops enumerate the same unchanged dictionary, so the blobs follow the
                // index in the order their offsets assume.
                foreach (var pair in m_Data)
                {
                    writer.Write(pair.Key);
                    writer.Write(offset);
                    // The length is written as an int, matching the 4-byte placeholder used when
                    // measuring.
                    writer.Write(pair.Value.Length);
                    offset += pair.Value.Length;
                }

                // Write file data
                foreach (var pair in m_Data)
                {
                    writer.Write(pair.Value);
                }
                // The stream stays open and positioned at its end; Write rewinds it.
                m_BaseStream.Flush();
            }

            public void Write(string file)
            {
                // Rewinding to 0 copies the header together with the data. File.Create replaces an
                // existing file at the target path.
                m_BaseStream.Position = 0;

                FileStream myFile = System.IO.File.Create(file);
                CopyStream(m_BaseStream, myFile);
                myFile.Flush();
                myFile.Close();
            }

            private static void CopyStream(Stream input, Stream output)
            {
                var buffer = new byte[32768];
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    output.Write(buffer, 0, read);
                }
            }

            /// <summary>
            /// Uses SharpZipLib's StreamUtils.Copy with a 4 KB buffer.
            /// </summary>
            private static byte[] GetBytes(Stream input)
            {
                var stream = new MemoryStream();
                input.Position = 0;
                StreamUtils.Copy(input, stream, new byte[4096]);
                return stream.ToArray();
            }

        }

        public class UnsupportedFormatException : Exception
        {
            public UnsupportedFormatException()
            {

            }
        }

        public class CorruptVVDFileException : Exception
        {
            public CorruptVVDFileException()
            {

            }
        }

    }
}

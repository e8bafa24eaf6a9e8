/*
 * Finds the format id of a stored room and builds the chain of registered steps that lead from
 * that format onward. A payload is first read as a zip whose "package.data" entry holds the
 * 16-byte id. If that fails, it is read as a gzip/base64 JSON text with a "format_id" field, the
 * layout ReadEncodedJson decodes. A static constructor keeps one ordered step list and refuses to
 * start if any concrete step type in the assembly is left out of it.
 */
namespace App.Contracts
{
    using App.Migrations;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using static ICSharpCode.SharpZipLib.Core.StreamUtils;
    using static ICSharpCode.SharpZipLib.Zip.Compression.Streams.DeflaterOutputStream;
    using static ICSharpCode.SharpZipLib.GZip.GZipInputStream;
    using ICSharpCode.SharpZipLib.Zip;
    using ICSharpCode.SharpZipLib.Zip.Compression;
    using ICSharpCode.SharpZipLib.GZip;
    using System.Text;

    public class Migrator
    {
        #region Fields

        /// <summary>
        /// The list order is the order LoadPipeline walks, so each step must come after the step
        /// that produces its source format.
        /// </summary>
        private static readonly List<MigrationStep> registeredMigrations;

        #endregion Fields

        /// <summary>
        /// Because this runs as a static constructor, the exception below surfaces as a
        /// TypeInitializationException on first use of Migrator.
        /// </summary>
        static Migrator()
        {
            registeredMigrations = new List<MigrationStep>
            {
                // registering future migrations here
                new BlocksAndAperturesMigration(),
                new WallsToMuralsMigration(),
                new ApertureHingesMigration(),
                new RoomPriceUpdater(),
                new TilingBandingUpdater(),
                new WallBindingRelocator(),
                new DefaultRoomPackager(),
                new TileMetadataUpgrader(),
                new SoftwareIdCleaner(),
                new ApertureMounting(),
                new FormatDimensions(),
                new AttachmentMigration(),
                new JsonPayloadNormalizer(),
                new ApertureOpeningUpgrader(),
                new ApertureAlignmentUpgrader(),
                new CeilingUpgrader()
            };

            //validate if there are some migrators that are not registered
            // (types that cannot load here, such as those with WPF fields on Mono, are no steps)
            Type[] types;
            // When some types of the assembly cannot load, only the types that did load are
            // checked.
            try { types = typeof(MigrationStep).Assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types.Where(T => T != null).ToArray(); }
            IEnumerable<Type> all = types
                .Where(T => T.IsSubclassOf(typeof(MigrationStep)) && !T.IsAbstract);

            var registered = registeredMigrations.Select(migration => migration.GetType());
            // Any concrete subclass of MigrationStep whose exact type has no instance in the list
            // counts as missing.
            var missing = all.Where(T => !registered.Contains(T)).ToArray();

            if (missing.Any())
            {
                throw new Exception("Not registered migrators: " + string.Join(", ", missing.Select(T => T.Name).ToArray()));
            }
        }

        /// <summary>
        /// Returns null when neither the zip layout nor the encoded JSON layout yields a format id.
        /// If no registered step accepts the found id, it returns a pipeline with no steps, which
        /// hands the input back unchanged.
        /// </summary>
        public MigrationPipeline LoadPipeline(byte[] uN)
        {
            Guid guid;

            try
            {
                using (var memoryStream = new MemoryStream(uN))
                {
                    ZipFile zipFile = new ZipFile(memoryStream);
                    ZipEntry entry = zipFile.GetEntry("package.data");
                    // The header holds a Guid.ToByteArray result, so anything over 16 bytes is
                    // rejected before a buffer is allocated.
                    if (entry.Size < 0 || entry.Size > 16)
                    {
                        throw new InvalidDataException("Invalid package header size");
                    }
                    byte[] buffer = new byte[entry.Size];

                    if (entry.IsFile)
                    {
                        ReadFully(zipFile.GetInputStream(entry), buffer);
                    }

                    // new Guid(byte[]) throws unless the buffer has exactly 16 bytes. That
                    // exception, like a missing entry or a non-zip payload, falls through to the
                    // JSON attempt below.
                    guid = new Guid(buffer);
                }
            }
            catch
            {
                try
                {
                    // A fresh stream over the same bytes is used, since the zip attempt may have
                    // moved or closed the first one.
                    using (var memoryStream = new MemoryStream(uN))
                    {
                        string result = ReadEncodedJson(memoryStream);
                        var room = JObject.Parse(result);

                        guid = new Guid((string)room["format_id"]);
                    }
                }
                catch (Exception e)
                {
                    return null;
                }
            }

            var list = new List<MigrationStep>();

            // The loop is a single forward pass that advances guid after every match. Example: id
            // 996A… matches BlocksAndAperturesMigration (→ A574…), then WallsToMuralsMigration (→
            // AB29…), then ApertureHingesMigration (→ 9DA2…). A step listed before its predecessor
            // would be passed over.
            foreach (var current in registeredMigrations)
            {
                if (current.SourceFormatId != guid)
                {
                    continue;
                }
                list.Add(current);
                guid = current.TargetFormatId;
            }

            return new MigrationPipeline(uN, list.ToArray());
        }

        /// <summary>
        /// Expects a 4-byte length followed by gzip data. It inflates at most that many bytes,
        /// reads them as ASCII Base64, and returns the decoded bytes as UTF-8 text.
        /// </summary>
        public static string ReadEncodedJson(Stream stream)
        {
            string inputText;

            using (var gZipInputStream = new GZipInputStream(stream))
            {
                using (var binaryReader = new BinaryReader(stream, Encoding.ASCII))
                {
                    // BinaryReader reads the length little-endian from the raw stream, not from
                    // the gzip stream; a negative value is rejected.
                    int length = binaryReader.ReadInt32();
                    if (length < 0)
                    {
                        throw new InvalidDataException("Invalid encoded data length");
                    }
                    byte[] buffer = ReadAtMost(gZipInputStream, length);
                    gZipInputStream.Close();
                    stream.Close();
                    inputText = Encoding.ASCII.GetString(buffer);
                    binaryReader.Close();
                }
            }

            return Encoding.UTF8.GetString(Convert.FromBase64String(inputText));
        }

        /// <summary>
        /// Copies from source until count bytes are gathered or the source ends. It never asks for
        /// more than the remaining count, so a short stream gives a shorter array.
        /// </summary>
        private static byte[] ReadAtMost(Stream source, int count)
        {
            using (var output = new MemoryStream())
            {
                var chunk = new byte[81920];
                int read;
                while (output.Length < count
                    && (read = source.Read(chunk, 0, (int)Math.Min(chunk.Length, count - output.Length))) > 0)
                {
                    output.Write(chunk, 0, read);
                }
                return output.ToArray();
            }
        }
    }
}
